/*
 * Checks a request to save forecast search criteria. The criteria and their server search options
 * must both be present, and a module id, when given, must parse and match the forecast module id
 * from the business rules.
 */
using Foundation = Interface.Foundation.Common;

using CrmService = ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.ProjectService.SaveMyProjectForecastSearchCriteriaImpl;
using CoreException = ZalsaRen.InterAction.API.Core.Exceptions;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
   /// <summary>
   /// Translate validator for services:
   /// SaveMyProjectForecastSearchCriteria.
   /// </summary>
   public class SaveMyProjectForecastSearchCriteriaTranslateValidator : BaseTranslateValidator
   {
      #region Validators

      /// <summary>
      /// Validates SaveMyProjectForecastSearchCriteria request.
      /// </summary>
      public void Validate(CrmService.Parameters parameters)
      {
         // These null checks come first because every later check reads through these two objects.
         if (parameters.ProjectForecastSearchCriteria == null)
         {
            CoreException.MissingArgumentException.Throw("ProjectForecastSearchCriteria");
         }

         if (parameters.ProjectForecastSearchCriteria.ServerProjectSearchOptions == null)
         {
            CoreException.MissingArgumentException.Throw("ServerProjectSearchOptions");
         }

         // A null or empty module id is accepted as it is; only a supplied value is parsed and
         // compared.
         if (!string.IsNullOrEmpty(parameters.ProjectForecastSearchCriteria.ServerProjectSearchOptions.ModuleId))
         {
            Foundation.DomainId domainId;
            if (!Foundation.DomainId.TryParse(parameters.ProjectForecastSearchCriteria.ServerProjectSearchOptions.ModuleId, out domainId))
            {
               CoreException.InvalidArgumentException.Throw("ProjectForecastSearchCriteria.ModuleId");
            }

            // A parse failure and a mismatch report the same argument name, so the error alone
            // does not tell them apart.
            if (domainId != Core.Directors.BusinessRules.ProjectForecastBusinessRules.ModuleIdForForecast)
            {
               CoreException.InvalidArgumentException.Throw("ProjectForecastSearchCriteria.ModuleId");
            }
         }
      }

      #endregion
   }
}
