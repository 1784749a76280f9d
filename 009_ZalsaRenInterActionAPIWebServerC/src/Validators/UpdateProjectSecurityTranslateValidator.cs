/*
 * Checks a project security update. The security object must be present, and its id must be a
 * required category id.
 */
using CoreException = ZalsaRen.InterAction.API.Core.Exceptions;
using CoreValidator = ZalsaRen.InterAction.API.Core.Validators;
using CrmService = ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.ProjectService.UpdateProjectSecurityImpl;
using TransportCommonEnumeration = ZalsaRen.InterAction.API.Common.Enumeration;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
   /// <summary>
   /// Translate validator for services:
   /// UpdateProjectSecurity.
   /// </summary>
   public class UpdateProjectSecurityTranslateValidator : BaseTranslateValidator
   {
      #region Validators

      /// <summary>
      /// Validates update request.
      /// </summary>
      public void Validate(CrmService.Parameters parameters)
      {
         if (parameters.ProjectSecurity == null)
         {
            // Tested before the id is read, because the id check reaches through this object.
            CoreException.MissingArgumentException.Throw("ProjectSecurity");
         }

			// Only the id is validated here; the other fields of the security object get no checks
			// in this method.
			ValidateDomainIdArgument(
            parameters.ProjectSecurity.Id, 
				"ProjectSecurity.Id", 
				Interface.Foundation.Common.DomainId.IdType.CategoryId, 
				CoreValidator.RequiredIndicator.Required);
      }

      #endregion
   }
}
