/*
 * Handles an add-user call. The request is validated, its AddOptions account data is converted
 * into a user model by UserAccountDataTranslator, and the user director adds that model. The new
 * id is read back from the model after AddUser, not taken from a return value.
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
    public class AddUserImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<AddUserImpl.Parameters, AddUserResponse>
    {
        public class Parameters : BaseRequest
        {
            /// <summary>
            /// Account data of the user to add.
            /// </summary>
            public ZalsaRen.InterAction.API.Transport.Requests.UserAccountData AddOptions { get; set; }
        }

        /// <summary>
        /// Executes AddUser
        /// </summary>
        /// <param name="token"></param>
        /// <param name="request"></param>
        /// <returns></returns>
        public AddUserResponse Execute(string token, Parameters request)
        {
            var response = new AddUserResponse();
            // Starts at 0 and is changed only when a positive id is read back below.
            response.UserId = 0;

            Initialize(token, request.RequestId);

            // Validate the input
            var translateValidator = new AddUserTranslateValidator();
            translateValidator.Validate(request);

            var userDirector = RequestContext.Directors.UserDirector;
            // Translate the user
            var userModel = (new UserAccountDataTranslator()).TranslateToModel(request.AddOptions);

            // AddUser's return value is not used. The code relies on AddUser writing the new id
            // into userModel.UserId.
            userDirector.AddUser(userModel);
            // Only a positive id counts as a creation. For example, UserId 42 yields UserId 42 and
            // status 201, while 0 leaves UserId at 0 and sets no status code here.
            if (userModel.UserId > 0)
            {
                response.UserId = userModel.UserId;
                response.HttpStatusCode = 201; // Created
            }

            return response;
        }
    }
}
