/*
 * Checks a project member update. The member's contact must be present. Then the member's project
 * id and contact id, and the request's own project id and contact id, are each validated as
 * required ids: category ids for projects and system ids for contacts.
 */
using TransportCommonEnumeration = ZalsaRen.InterAction.API.Common.Enumeration;
using CoreException = ZalsaRen.InterAction.API.Core.Exceptions;
using CoreValidator = ZalsaRen.InterAction.API.Core.Validators;
using CrmService = ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.ProjectService.UpdateProjectMemberImpl;
using Foundation = Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
   /// <summary>
   /// Translate validator for services:
   /// UpdateProjectMember.
   /// </summary>
   public class UpdateProjectMemberTranslateValidator : BaseTranslateValidator
   {
      #region Validators

      /// <summary>
      /// Validates update request.
      /// </summary>
      public void Validate(CrmService.Parameters parameters)
      {
         // The contact is tested before its id is read, because the id check reaches through it.
         if (parameters.ProjectMemberToUpdate.Contact == null)
         {
            CoreException.MissingArgumentException.Throw("Contact");
         }

         ValidateDomainIdArgument(
               parameters.ProjectMemberToUpdate.ProjectId,
               "ProjectId",
               Foundation.DomainId.IdType.CategoryId,
               CoreValidator.RequiredIndicator.Required);
         ValidateDomainIdArgument(
            parameters.ProjectMemberToUpdate.Contact.Id,
            "ContactId",
            Foundation.DomainId.IdType.SystemId,
            CoreValidator.RequiredIndicator.Required);
         // These top-level ids are reported under the same names as the nested ones, so an error
         // naming ProjectId or ContactId can come from either copy.
         ValidateDomainIdArgument(
            parameters.ProjectId,
            "ProjectId",
            Foundation.DomainId.IdType.CategoryId,
            CoreValidator.RequiredIndicator.Required);
         ValidateDomainIdArgument(
            parameters.ContactId,
            "ContactId",
            Interface.Foundation.Common.DomainId.IdType.SystemId,
            Core.Validators.RequiredIndicator.Required);         
      }

      #endregion
   }
}
