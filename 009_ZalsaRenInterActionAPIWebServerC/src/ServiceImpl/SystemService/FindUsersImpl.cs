/*
 * Runs a user search in one of two modes chosen by the request: a simple search from
 * SearchCriteria, or an advanced search from AdvancedSearchCriteria, but never both. Each mode
 * initializes the request from the token and converts the optional return, sort and paging options
 * into models. It then asks the UserDirector from RequestContext for a FindResult and copies the
 * users, total count and next-page flag into a FindUsersResponse. Parameters formats its four
 * criteria and option properties for ToString.
 */
using System.Collections.Generic;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Core;
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Core.Models.AdvancedSearch;
using ZalsaRen.InterAction.API.Core.Translators;
using ZalsaRen.InterAction.API.Core.Validators;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;
using System.Text;
using ZalsaRen.InterAction.API.Common.Logging;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.SystemService
{
    public class FindUsersImpl :
        BaseServiceImpl,
        IServiceMethodTokenAndRequestImpl<FindUsersImpl.Parameters, FindUsersResponse>
    {
        public FindUsersResponse Execute(string token, Parameters request)
        {
            // The conflict is detected before Initialize, so a request with both criteria fails
            // with this error code before its token is processed.
            if ((request.AdvancedSearchCriteria != null) && (request.SearchCriteria != null))
            {
                throw new SimpleErrorCodeException(ErrorCode.WeCannotHaveBothAdvancedSearchCriteriaAndSearchCriteriaPopulated);
            }
            // The advanced path calls Initialize itself, so returning here keeps Initialize from
            // running twice for one request.
            if (request.AdvancedSearchCriteria != null)
            {
                return ExecuteAdvanced(token, request);
            }
            FindUsersResponse response = new FindUsersResponse();

            Initialize(token, request.RequestId);


            // Prepare the search request
            UserSearchCriteriaModel modelSearch = null;
            // The optional Id check runs only when criteria are present. Without SearchCriteria,
            // modelSearch stays null and the director gets no search model.
            if (request.SearchCriteria != null)
            {
                SimpleTranslateValidator validator = new SimpleTranslateValidator();
                validator.ValidateDomainIdArgument(request.SearchCriteria.Id, "Id", default(Interface.Foundation.Common.DomainId.IdType), RequiredIndicator.Optional);
                modelSearch = new UserSearchCriteriaModel(request.SearchCriteria);
            }

            // Return options, sorting and paging are each optional, and each stays a null model
            // when its source is missing.
            UserReturnOptionsModel modelReturn = null;
            if (request.ReturnOptions != null)
            {
                modelReturn = new UserReturnOptionsModel(request.ReturnOptions);
            }

            SortModel<UserSortFields> modelSort = null;
            // The SortContext is read only from inside ReturnOptions. A request without
            // ReturnOptions therefore gets no sort model, even if sorting was wanted.
            if (request.ReturnOptions != null && request.ReturnOptions.SortContext != null)
            {
                modelSort = new SortModel<UserSortFields>(request.ReturnOptions.SortContext);
            }

            PagingOptionsModel modelPaging = null;
            if (request.PagingOptions != null)
            {
                modelPaging = new PagingOptionsModel(request.PagingOptions);
            }

            // Get the user from our director
            UserDirector uDirector = RequestContext.Directors.UserDirector;
            UserDirector.FindResult result = uDirector.FindUsers(modelSearch, modelReturn, modelPaging, modelSort);

            // Build the response

            if (result.Users != null)
            {
                response.Users = ServerObjectTranslator.TranslateToTransportList(result.Users);
            }

            
            // TotalCount is nullable. When the director did not compute it, the response property
            // is left untouched.
            if (result.TotalCount.HasValue)
            {
                response.TotalCount = result.TotalCount;
            }
            

            // HasNextPage is copied every time, unlike the users and the count above.
            response.HasNextPage = result.HasAnotherPage;

            return response;
        }

        /// <summary>
        /// This method is public and dereferences request.AdvancedSearchCriteria without a check.
        /// It relies on Execute routing here only requests where that property is non-null. Any
        /// SearchCriteria on the request is not read here.
        /// </summary>
        public FindUsersResponse ExecuteAdvanced(string token, Parameters request)
        {
            FindUsersResponse response = new FindUsersResponse();

            Initialize(token, request.RequestId);

            // Prepare the search request
            UserAdvancedSearchModel userAdvancedSearchModel = new UserAdvancedSearchModel(request.AdvancedSearchCriteria.CompoundSearchExpression);
            // Both the compound expression and the user search options come from
            // AdvancedSearchCriteria, and neither is null-checked before its model constructor.
            UserAdvancedSearchOptionsModel userAdvancedSearchOptionsModel = new UserAdvancedSearchOptionsModel(request.AdvancedSearchCriteria.UserSearchOptions);

            UserReturnOptionsModel modelReturn = null;
            if (request.ReturnOptions != null)
            {
                modelReturn = new UserReturnOptionsModel(request.ReturnOptions);
            }

            SortModel<UserSortFields> modelSort = null;
            // The same rule applies as in the simple path: a sort model exists only when
            // ReturnOptions and its SortContext are both present.
            if (request.ReturnOptions != null && request.ReturnOptions.SortContext != null)
            {
                modelSort = new SortModel<UserSortFields>(request.ReturnOptions.SortContext);
            }

            PagingOptionsModel modelPaging = null;
            if (request.PagingOptions != null)
            {
                modelPaging = new PagingOptionsModel(request.PagingOptions);
            }
            // Get the user from our director
            UserDirector uDirector = RequestContext.Directors.UserDirector;
            // For example, a request with only AdvancedSearchCriteria and PagingOptions arrives
            // here with modelReturn and modelSort null and modelPaging built.
            UserDirector.FindResult result = uDirector.FindUsersAdvanced(userAdvancedSearchModel, userAdvancedSearchOptionsModel, modelReturn, modelPaging, modelSort);

            // Build the response
            
             
            if (result.Users != null)
            {
                response.Users = ServerObjectTranslator.TranslateToTransportList(result.Users);
            }
             
            if (result.TotalCount.HasValue)
            {
                response.TotalCount = result.TotalCount;
            }
            
            response.HasNextPage = result.HasAnotherPage;

            return response;
        
     }
        private static List<UserData> BuildResponse(IList<UserModel> users)
        {
            List<UserData> response = new List<UserData>();
            foreach (UserModel model in users)
            {
                response.Add(ServerObjectTranslator.Translate(model));
            }
            return response;
        }

        public class Parameters : BaseRequest
        {
            /// <summary>
            /// Lists the four search and option properties, each labelled and bracketed through
            /// StringBuilderTools. It does not call base.ToString, so fields from BaseRequest such
            /// as RequestId are not included.
            /// </summary>
            public override string ToString()
            {
                StringBuilder sb = new StringBuilder();
                StringBuilderTools.Append(sb, SearchCriteria, "SearchCriteria", BracketIndicator.Brackets);
                StringBuilderTools.Append(sb, AdvancedSearchCriteria, "AdvancedSearchCriteria", BracketIndicator.Brackets);
                StringBuilderTools.Append(sb, ReturnOptions, "ReturnOptions", BracketIndicator.Brackets);
                StringBuilderTools.Append(sb, PagingOptions, "PagingOptions", BracketIndicator.Brackets);
                return sb.ToString();
            }

            /// <summary>
            /// Used only when AdvancedSearchCriteria is null; Execute throws if both are set.
            /// </summary>
            public UserSearchCriteriaData SearchCriteria
            {
                get;
                set;
            }

            public UserAdvancedSearchCriteriaData AdvancedSearchCriteria
            {
                get;
                set;
            }

            /// <summary>
            /// Also the only source of SortContext, so without it no sort model is built.
            /// </summary>
            public UserReturnOptionsData ReturnOptions
            {
                get;
                set;
            }

            public PageContextData PagingOptions
            {
                get;
                set;
            }
        }
    }
}
