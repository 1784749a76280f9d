/*
 * Returns the field definitions of one custom entity type, looked up by the entity identifier in
 * the search criteria. Execute checks the identifier, reloads the custom entity definitions for
 * this request, finds the matching definition and reads its field definitions. The return options
 * then decide whether the translated list is included and sorted, and whether a total count is
 * set. Sorting runs through SortResponse, which applies one comparer per sort level to the
 * translated list in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Translators;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Validators;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    public class FindCustomEntityFieldDefinitionsImpl : BaseServiceImpl,
        IServiceMethodTokenAndRequestImpl<FindCustomEntityFieldDefinitionsImpl.Parameters,
            FindCustomEntityFieldDefinitionsResponse>
    {
        /// <summary>
        /// Request body: SearchCriteria names the entity, and ReturnOptions controls inclusion,
        /// counting and sorting.
        /// </summary>
        public class Parameters : BaseRequest
        {
            public CustomEntityFieldDefinitionSearchCriteriaData SearchCriteria { get; set; }
            public CustomEntityFieldDefinitionReturnOptionsData ReturnOptions { get; set; }
        }

        /// <summary>
        /// Execute reads SearchCriteria without a null check, so it must be supplied; missing
        /// ReturnOptions read as the default options. An empty or missing EntityIdentifier is
        /// rejected before any director is touched.
        /// </summary>
        public FindCustomEntityFieldDefinitionsResponse Execute(string token, Parameters request)
        {
            // Runs before any use of RequestContext, binding the call to the caller's token and
            // request id.
            this.Initialize(token, request.RequestId);

            if (String.IsNullOrEmpty(request.SearchCriteria.EntityIdentifier))
            {
                throw new MissingArgumentException {ArgumentName = "CustomEntityFieldDefinitionSearchCriteriaData.EntityIdentifier" };
            }
            if (request.ReturnOptions == null)
                request.ReturnOptions = new CustomEntityFieldDefinitionReturnOptionsData();
            // The list starts empty, so a response that skips the query results still carries a
            // list rather than null.
            var response = new FindCustomEntityFieldDefinitionsResponse()
            {
                CustomEntityFieldDefinitions = new List<Transport.Objects.CustomEntityFieldDefinitionData>()
            };
            var director = RequestContext.Directors.CustomEntityDefinitionDirector;
            
            // pre-loading the cache (lifetime of this request) ensures getting the directors to get the most
            // up-to-date records from the server so the service is doing what it is expected to.
            director.LoadCustomEntityDefinitions();
            var customEntityDefinitionModel =
                CustomEntityDefinitionDirector.GetDefinitionForEntityIdentifier(request.SearchCriteria.EntityIdentifier);

            // An identifier with no definition is reported through
            // CustomEntityNotDefinedException.Throw instead of returning an empty result.
            if (customEntityDefinitionModel == null)
            {
                CustomEntityNotDefinedException.Throw(request.SearchCriteria.EntityIdentifier);
            }

            // The field definitions come from the values of a dictionary keyed by field
            // identifier, so their order here is not a sort order.
            var definitions = customEntityDefinitionModel.FieldDefinitionsByFieldIdentifier.Values.ToList();

            // A null IncludeQueryResults counts as true; only an explicit false leaves the empty
            // list from the response initializer in place.
            if (request.ReturnOptions.IncludeQueryResults == null || request.ReturnOptions.IncludeQueryResults.Value)
            {
                //Build out the Transport List from the list.
                var transportDefinitions = ServerObjectTranslator.Translate(definitions);

                SortResponse(transportDefinitions, request.ReturnOptions.SortContext);

                response.CustomEntityFieldDefinitions = transportDefinitions;
            }

            // Only an explicit true sets the count, and it counts every field definition whether
            // or not the list was returned: with IncludeQueryResults false and IncludeTotalCount
            // true, a six-field entity returns an empty list and a TotalCount of 6.
            if (request.ReturnOptions.IncludeTotalCount == true)
            {
                response.TotalCount = definitions.Count;
            }

            return response;
        }

        #region Comparer Implementation

        /// <summary>
        /// Sorts the list in place; a missing context or a missing level list leaves the order as
        /// translated. Null levels are skipped, and each remaining level sorts the whole list
        /// again, so the last non-null level sets the final order.
        /// </summary>
        private void SortResponse(List<Transport.Objects.CustomEntityFieldDefinitionData> list, SortContextData sortContextData)
        {
            if (sortContextData?.SortLevels == null)
            {
                return;
            }
            CustomEntityFieldDefinitionComparer comparer;
            foreach (var sortLevelData in sortContextData.SortLevels)
            {
                if (sortLevelData == null)
                {
                    continue;
                }
                comparer = new CustomEntityFieldDefinitionComparer(sortLevelData.SortExpression, sortLevelData.SortDirection);
                list.Sort(comparer);
            }
        }
        /// <summary>
        /// Orders transport field definitions by one named field: "name" and "default", in any
        /// letter case, compare DisplayName, and any other field makes every pair compare as equal.
        /// </summary>
        private class CustomEntityFieldDefinitionComparer : IComparer<Transport.Objects.CustomEntityFieldDefinitionData>
        {
            private readonly String m_SortField;
            private readonly bool m_IsAscending;

            public CustomEntityFieldDefinitionComparer(String sortField, String sortDirection)
            {
                m_SortField = sortField;
                // Null, empty or "asc" in any letter case means ascending; any other value, such
                // as "desc", means descending.
                m_IsAscending = String.IsNullOrEmpty(sortDirection) ||
                                String.Equals("asc", sortDirection, StringComparison.InvariantCultureIgnoreCase);
            }
            public int Compare(Transport.Objects.CustomEntityFieldDefinitionData x, Transport.Objects.CustomEntityFieldDefinitionData y)
            {
                int result = 0;
                switch (m_SortField.ToLowerInvariant())
                {
                    case "name":
                    case "default":
                        result = x.DisplayName.CompareTo(y.DisplayName);
                        break;
                }
                if (!m_IsAscending)
                {
                    // Descending flips the sign, so comparing DisplayName "A" with "B" gives a
                    // positive result and "B" sorts first.
                    result = result * -1;
                }
                return result;
            }
        }


        #endregion
    }
}
