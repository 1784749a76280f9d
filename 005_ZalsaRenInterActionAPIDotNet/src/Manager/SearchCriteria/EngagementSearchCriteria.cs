/*
 * Declares no members, so it searches with ProjectSearchCriteria's fields and behavior unchanged.
 */
namespace ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria
{
    public class EngagementSearchCriteria : ProjectSearchCriteria
    {
    }
}
