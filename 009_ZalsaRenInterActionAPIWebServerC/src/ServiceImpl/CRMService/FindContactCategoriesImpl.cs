/*
 * Returns the contact categories visible to the current user: either one category looked up by id
 * or the full set. Both cases place the result in the response's ContactCategories list.
 */
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.Core.Controllers;
using System.Collections.Generic;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    public class FindContactCategoriesImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<
        FindContactCategoriesImpl.Parameters, FindContactCategoriesResponse>
    {
        public class Parameters : BaseRequest
        {
            public string ContactCategoryId { get; set; }
        }

        /// <summary>
        /// Execute a search for contact categories.
        /// </summary>
        /// <param name="token"></param>
        /// <param name="request"></param>
        /// <returns></returns>
        public FindContactCategoriesResponse Execute(string token, Parameters request)
        {
            FindContactCategoriesResponse response = new FindContactCategoriesResponse();
            Initialize(token, request.RequestId);

            ContactCategoryController controller = RequestContext.Controllers.GetContactCategoryController();

            // Null and empty ids are treated alike and select the full listing; a non-empty id
            // yields a one-element list holding whatever GetCategoryForCurrentUser returns for
            // that id.
            if (!string.IsNullOrEmpty(request.ContactCategoryId))
            {
                response.ContactCategories = new List<Transport.Objects.ContactCategoryData>();
                response.ContactCategories.Add(controller.GetCategoryForCurrentUser(request.ContactCategoryId));
            }
            else
            {
                // The controller's list is assigned directly as the response list, with no copy or
                // conversion here.
                response.ContactCategories = controller.FindCategoriesForCurrentUser();
            }

            return response;
        }
    }
}
