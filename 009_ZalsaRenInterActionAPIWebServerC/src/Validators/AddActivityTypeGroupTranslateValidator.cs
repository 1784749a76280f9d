/*
 * Runs the shared activity type group check on the add request's group under an Add action
 * context. The base check does not read that context.
 */
using ZalsaRen.InterAction.API.Core.Models;
using static ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService.AddActivityTypeGroupImpl;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
    public class AddActivityTypeGroupTranslateValidator : ActivityTypeGroupTranslateValidator
    {
        public void Validate(Parameters parameters)
        {
            Validate(parameters.ActivityTypeGroup, new ActionContext()
            {
                Action = ActionType.Add,
            });
        }
    }
}
