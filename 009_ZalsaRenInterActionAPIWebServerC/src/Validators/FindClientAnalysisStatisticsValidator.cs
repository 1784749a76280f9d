/*
 * Fills in gaps in a client statistics search request. A null criteria object is created, and each
 * month or year that is zero or negative gets a default: the end comes from today, and the start
 * from twelve months back.
 */
using System;

using CrmService = ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.AnalysisService.FindClientAnalysisStatisticsImpl;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
   public class FindClientAnalysisStatisticsValidator : BaseTranslateValidator
   {
      #region Validation

      public void Validate(CrmService.Parameters parameters)
      {
      }

      public void FillMissingParameters(CrmService.Parameters parameters)
      {
         if (parameters.SearchCriteria == null)
         {
            parameters.SearchCriteria = new Transport.Requests.ClientStatisticsSearchCriteriaData();
         }
         if (parameters.SearchCriteria.EndMonth <= 0)
         {
            parameters.SearchCriteria.EndMonth = DateTime.Today.Month;
         }
         if (parameters.SearchCriteria.EndYear <= 0)
         {
            parameters.SearchCriteria.EndYear = DateTime.Today.Year;
         }
         // The start default is taken from today, not from a supplied end. Each field is filled on
         // its own; in March, a missing start month becomes March of the prior year.
         var defaultStartOfPeriod = DateTime.Today.AddMonths(-12);
         if (parameters.SearchCriteria.StartMonth <= 0)
         {
            parameters.SearchCriteria.StartMonth = defaultStartOfPeriod.Month;
         }
         if (parameters.SearchCriteria.StartYear <= 0)
         {
            parameters.SearchCriteria.StartYear = defaultStartOfPeriod.Year;
         }
      }

      #endregion
   }
}
