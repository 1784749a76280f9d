/*
 * Deletes one contact category by its id through the contact category controller and returns an
 * empty response. No exception is caught here, so a failure in the controller propagates to the
 * caller.
 */
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.Core.Controllers;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    public class DeleteContactCategoryImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<DeleteContactCategoryImpl.Parameters, DeleteContactCategoryResponse>
    {
        public class Parameters : BaseRequest
        {
            public string ContactCategoryId { get; set; }
        }

        public DeleteContactCategoryResponse Execute(string token, Parameters request)
        {
            DeleteContactCategoryResponse response = new DeleteContactCategoryResponse();
            Initialize(token, request.RequestId);

            // invoke controller
            ContactCategoryController controller = RequestContext.Controllers.GetContactCategoryController();
            // The id string is handed to the controller without any check in this method.
            controller.DeleteContactCategory(request.ContactCategoryId);

            return response;
        }
    }
}
