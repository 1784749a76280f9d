/*
 * Returns custom entity definitions, either the single definition matching the requested entity
 * identifier or every loaded definition, each translated to transport form. Definitions are loaded
 * through the request's director first, then read through type-level members of
 * CustomEntityDefinitionDirector. The collected list can be sorted by display name using the sort
 * levels in the return options.
 */
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Translators;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using System;
using System.Collections.Generic;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    public class FindCustomEntityDefinitionsImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<FindCustomEntityDefinitionsImpl.Parameters, FindCustomEntityDefinitionsResponse>
    {
        public FindCustomEntityDefinitionsResponse Execute(string token, Parameters request)
        {
            Initialize(token, request.RequestId);
            var response = new FindCustomEntityDefinitionsResponse();
            // The list is created up front so the response never carries a null list, even when
            // nothing is added.
            response.CustomEntityDefinitions = new List<CustomEntityDefinitionData>();
            
            var customEntityDefinitionDirector = RequestContext.Directors.CustomEntityDefinitionDirector;
            // Loading happens before either lookup below reads the definitions.
            customEntityDefinitionDirector.LoadCustomEntityDefinitions();
            
            var customEntityDefinitionTranslator = new CustomEntityDefinitionTranslator();
            // A non-empty identifier selects one definition, and an unknown one is reported
            // through CustomEntityNotDefinedException.Throw; a null or empty identifier returns
            // all definitions instead.
            if (!string.IsNullOrEmpty(request.SearchCriteria.EntityIdentifier))
            {
                var customEntityDef = CustomEntityDefinitionDirector.GetDefinitionForEntityIdentifier(request.SearchCriteria.EntityIdentifier);
                if (customEntityDef == null)
                {
                    CustomEntityNotDefinedException.Throw(request.SearchCriteria.EntityIdentifier);
                }
                response.CustomEntityDefinitions.Add(customEntityDefinitionTranslator.TranslateToTransport(customEntityDef));
            }
            else
            {
                foreach (var definition in CustomEntityDefinitionDirector.CustomEntityDefinitions)
                {
                    response.CustomEntityDefinitions.Add(customEntityDefinitionTranslator.TranslateToTransport(definition));
                }

            }

            SortResponse(response.CustomEntityDefinitions, request.ReturnOptions?.SortContext);

            return response;
        }

        /// <summary>
        /// Sort
        /// </summary>
        private void SortResponse(List<CustomEntityDefinitionData> list, SortContextData sortContextData)
        {
            // With no ReturnOptions, SortContext or SortLevels the list keeps its lookup order.
            // Otherwise each non-null level re-sorts the whole list, so the last non-null level
            // decides the final order.
            if (sortContextData != null && sortContextData.SortLevels != null)
            {
                foreach (var sortLevel in sortContextData.SortLevels)
                {
                    if (sortLevel != null)
                    {
                        var dataComparer = new CustomEntityDefinitionDataComparer(sortLevel.SortExpression, sortLevel.SortDirection);
                        list.Sort(dataComparer);
                    }
                }
            }
        }

        /// <summary>
        /// Compares definitions by DisplayName when the sort field is name or default, in any
        /// letter case; any other field makes every pair compare equal.
        /// </summary>
        private class CustomEntityDefinitionDataComparer : IComparer<CustomEntityDefinitionData>
        {
            private string m_SortField;
            private bool m_IsAscending;

            public CustomEntityDefinitionDataComparer(string sortField, string sortDirection)
            {
                m_SortField = sortField;
                // Direction is ascending when the text is null, empty or asc in any case; any
                // other text, such as desc, makes it descending.
                m_IsAscending = string.IsNullOrEmpty(sortDirection) || string.Equals("asc", sortDirection, StringComparison.InvariantCultureIgnoreCase);
            }

            public int Compare(CustomEntityDefinitionData x, CustomEntityDefinitionData y)
            {
                var order = 0;

                switch (m_SortField.ToLowerInvariant())
                {
                    case "name":
                    case "default":
                        order = x.DisplayName.CompareTo(y.DisplayName);
                        break;
                }

                // Negating flips the order: if x's DisplayName sorts before y's, CompareTo gives a
                // negative value, and descending turns it positive so x goes after y.
                if (!m_IsAscending)
                {
                    order *= -1;
                }

                return order;
            }
        }

        public class Parameters : BaseRequest
        {            
            public CustomEntityDefinitionSearchCriteriaData SearchCriteria { get; set; }
            public CustomEntityDefinitionReturnOptionsData ReturnOptions { get; set; }
        }
    }
}
