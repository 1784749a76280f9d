using ZalsaRen.InterAction.API.Core.Models;
using static ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService.AddUserImpl;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
    /// <summary>
    /// Validates client add user request parameters before processing the request.
    /// </summary>
    public class AddUserTranslateValidator : UserAccountTranslateValidator
    {
        /// <summary>
        /// Validates the client add user request parameters before processing the service method.
        /// </summary>
        /// <param name="parameters">request parameters passed by the caller</param>
        public void Validate(Parameters parameters)
        {
            // The context marks this as a user add. The base Validate takes it but does not read
            // it in the shown code.
            var actionContext = new ActionContext()
            {
                Action = ActionType.Add,
                DetailedAction = DetailedActionType.User
            };
            // AddOptions carries the UserAccountData for the new user.
            Validate(parameters.AddOptions, actionContext);
        }        
    }
}
