/*
 * Runs the shared contact check for an add request with both Action and DetailedAction set to Add.
 * DetailedAction matters here because the user-visibility rule in ContactTranslateValidator reads
 * it.
 */
using ZalsaRen.InterAction.API.Core.Models;
using static ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService.AddContactImpl;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
      public class AddContactTranslateValidator : ContactTranslateValidator
      {
            public void Validate(Parameters parameters)
            {
                  Validate(parameters.Contact, new ActionContext()
                  {
                        Action = ActionType.Add,
                        DetailedAction = DetailedActionType.Add,
                  });
            }
      }
}
