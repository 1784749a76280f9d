/*
 * Converts a project search field between its request form and its domain form, parsing
 * DefinitionId into a DomainId one way and turning it back into a string the other, while Value is
 * copied unchanged in both directions.
 */
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;
using Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    internal class ProjectSearchFieldBuilder : Builder, IProjectSearchFieldBuilder
    {
        #region IBuilder Members

        public ProjectSearchField BuildDomainObject(ProjectSearchFieldData source)
        {
            ProjectSearchField result = new ProjectSearchField();

            result.DefinitionId = DomainId.Parse(source.DefinitionId);
            result.Value = source.Value;

            return result;
        }

        public ProjectSearchFieldData BuildTransportObject(ProjectSearchField source)
        {
            ProjectSearchFieldData result = new ProjectSearchFieldData();

            result.DefinitionId = source.DefinitionId.ToString();
            result.Value = source.Value;

            return result;
        }

        #endregion
    }
}
