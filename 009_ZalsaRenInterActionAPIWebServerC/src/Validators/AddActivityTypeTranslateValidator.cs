/*
 * Runs the shared activity type check on the add request's type, wrapped in an ActionContext whose
 * Action is Add.
 */
using ZalsaRen.InterAction.API.Core.Models;
using static ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService.AddActivityTypeImpl;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
    public class AddActivityTypeTranslateValidator : ActivityTypeTranslateValidator
    {
        public void Validate(Parameters parameters)
        {
            Validate(parameters.ActivityType, new ActionContext()
            {
                Action = ActionType.Add,
            });
        }
    }
}
