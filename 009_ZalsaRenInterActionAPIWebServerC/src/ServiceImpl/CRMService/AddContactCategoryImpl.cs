/*
 * Handles an add-contact-category call by passing the request's ContactCategory data straight to
 * the contact category controller obtained from RequestContext. The controller's id is returned as
 * a string. Unlike the other add handlers here, it runs no validator, uses no
 * ServerObjectTranslator step and sets no status code itself.
 */
using ZalsaRen.InterAction.API.Transport;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Core.Controllers;
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Translators;
using ZalsaRen.InterAction.API.Data.Enumeration;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    public class AddContactCategoryImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<AddContactCategoryImpl.Parameters, AddContactCategoryResponse>
    {
        /// <summary>
        /// Request body. ContactCategory reaches the controller as transport data, without being
        /// converted into a core model.
        /// </summary>
        public class Parameters : BaseRequest
        {
            /// <summary>
            /// ContactCategory object data that is being passed in.
            /// </summary>
            public ContactCategoryData ContactCategory { get; set; }
        }

        /// <summary>
        /// Executes AddContactCategory
        /// </summary>
        /// <param name="token"></param>
        /// <param name="request"></param>
        /// <returns></returns>
        public AddContactCategoryResponse Execute(string token, Parameters request)
        {
            var response = new AddContactCategoryResponse();

            // Called before RequestContext is read for the controller.
            Initialize(token, request.RequestId);

            // Add the contact category
            var contactCategory = RequestContext.Controllers.GetContactCategoryController();
            // The controller's returned id is converted into the string ContactCategoryId.
            response.ContactCategoryId = contactCategory.AddContactCategory(request.ContactCategory).ToString();

            return response;
        }
    }
}
