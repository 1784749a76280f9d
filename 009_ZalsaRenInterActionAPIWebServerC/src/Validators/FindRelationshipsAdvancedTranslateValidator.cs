/*
 * Checks an advanced relationship search. AdvancedSearchCriteria must be present, though none of
 * its fields are checked here. A sort context in the return options must use
 * RelationshipSortFields.
 */
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Core.Exceptions;
using static ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService.FindRelationshipsImpl;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
    /// <summary>
    /// Specifies the methods used by the TranslateEngine to validate parameter values passed to <see cref="ServiceImpl.CRMService.FindRelationshipsImpl"/>.
    /// </summary>
    public class FindRelationshipsAdvancedTranslateValidator : BaseTranslateValidator
    {
        public void Validate(Parameters parameters)
        {
            var criteria = parameters.AdvancedSearchCriteria;
            if (criteria == null)
            {
                MissingArgumentException.Throw("ServerRelationshipAdvancedSearchCriteria");
            }

            // This applies the same RelationshipSortFields check as the simple relationship
            // search.
            if (parameters.ReturnOptions != null)
            {
                this.ValidateSortContext<RelationshipSortFields>(parameters.ReturnOptions.SortContext);
            }
        }
    }
}
