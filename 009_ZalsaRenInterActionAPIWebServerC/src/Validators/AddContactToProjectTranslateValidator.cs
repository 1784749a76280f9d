/*
 * Requires the project id, as a plain Id, and the contact id, as a company contact id, before a
 * contact is added to a project.
 */
using ZalsaRen.InterAction.API.Core.Validators;
using static ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.ProjectService.AddContactToProjectImpl;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
      public class AddContactToProjectTranslateValidator : BaseTranslateValidator
      {
            public void Validate(Parameters request)
            {
                  ValidateDomainIdArgument(request.ProjectId, "ProjectId",
                        Interface.Foundation.Common.DomainId.IdType.Id, RequiredIndicator.Required);
                  // The request field FirmContactId is checked under the argument name ContactId.
                  ValidateDomainIdArgument(request.FirmContactId, "ContactId", Interface.Foundation.Common.DomainId.IdType.CompanyContactId, RequiredIndicator.Required);
            }
      }
}
