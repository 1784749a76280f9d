/*
 * Handles a call that links a user to a firm personnel contact. After Initialize, the request is
 * validated, its AssociatedContactOptions are converted into a model by
 * AssociateUserToFirmPersonnelContactTranslator, and the user director performs the association.
 * No result comes back from the director. The response carries only status 200, set once the call
 * completes.
 */
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Common;
using System.ServiceModel;
using ZalsaRen.InterAction.API.Transport.Requests;
using System.ServiceModel.Activation;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;
using ZalsaRen.InterAction.API.Core.Controllers;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Translators.Object;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    public class AssociateUserToFirmPersonnelContactImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<AssociateUserToFirmPersonnelContactImpl.Parameters, AssociateUserToFirmPersonnelContactResponse>
    {
        /// <summary>
        /// Request body. AssociatedContactOptions is the only input, and it is read only after
        /// validation.
        /// </summary>
        public class Parameters : BaseRequest
        {
            /// <summary>
            /// Contains parameters for associating users with firm personnel contacts
            /// </summary>
            public ZalsaRen.InterAction.API.Transport.Requests.AssociatedContactForUserData AssociatedContactOptions { get; set; }
        }

        /// <summary>
        /// Executes AssociateUserToFirmPersonnelContact
        /// </summary>
        /// <param name="token"></param>
        /// <param name="request"></param>
        /// <returns></returns>
        public AssociateUserToFirmPersonnelContactResponse Execute(string token, Parameters request)
        {
            var response = new AssociateUserToFirmPersonnelContactResponse();

            Initialize(token, request.RequestId);

            // Validate the input
            var translateValidator = new AssociateUserToFirmPersonnelContactTranslateValidator();
            // Validation precedes both the translation and the director call, so if Validate
            // throws, nothing is associated.
            translateValidator.Validate(request);

            // The director is fetched here but used only after the translation step.
            var userDirector = RequestContext.Directors.UserDirector;

            // Translate the user
            var translator = new AssociateUserToFirmPersonnelContactTranslator();
            var associatedContactModel = translator.TranslateToModel(request.AssociatedContactOptions);

            // Status 200 is set only when this call returns, so an exception thrown from it leaves
            // no response.
            userDirector.AssociateUserToFirmPersonnelContact(associatedContactModel);
            response.HttpStatusCode = 200; // OK

            return response;
        }
    }
}
