/*
 * Opportunity variant of the forecast criteria, adding nothing to its base.
 */
namespace ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria
{
    public class OpportunityForecastSearchCriteria : ProjectForecastSearchCriteria
    {
        public OpportunityForecastSearchCriteria() : base()
        {
        }
    }
}
