using CrmService = ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService.SendAnonymousRelationshipsQueryImpl;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
   /// <summary>
   /// Translate validator for services:
   /// SendAnonymousRelationshipsQuery.
   /// </summary>
   public class SendAnonymousRelationshipsQueryTranslateValidator : BaseTranslateValidator
   {
      #region Validators

      /// <summary>
      /// Validates SendAnonymousRelationshipsQuery request.
      /// </summary>
      public void Validate(CrmService.Parameters parameters)
      {
      }

      #endregion
   }
}
