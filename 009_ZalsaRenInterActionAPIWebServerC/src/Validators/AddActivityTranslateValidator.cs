/*
 * Adapts the add-activity request to the shared activity check. It passes an Add action context
 * and the request's contact ids, so that the regarding-type rule can require those ids.
 */
using ZalsaRen.InterAction.API.Core.Models;
using static ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService.AddActivityImpl;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
      public class AddActivityTranslateValidator : ActivityTranslateValidator
      {
            public void Validate(Parameters parameters)
            {
                  Validate(parameters.Activity, new ActionContext()
                  {
                        Action = ActionType.Add,
                  }, parameters.ContactIds);
            }
      }
}
