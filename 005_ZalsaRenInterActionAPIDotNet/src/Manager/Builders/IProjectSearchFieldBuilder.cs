/*
 * Ties ProjectSearchFieldData to ProjectSearchField, a type from the search-criteria namespace,
 * through IBuilder, and declares no members of its own.
 */
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    internal interface IProjectSearchFieldBuilder : IBuilder<ProjectSearchFieldData, ProjectSearchField>
    {
    }
}
