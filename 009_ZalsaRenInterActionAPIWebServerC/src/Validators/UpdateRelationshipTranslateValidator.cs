/*
 * Validates a relationship update. It refuses a missing relationship, then passes it with an
 * action context to the inherited two-argument Validate.
 */
using TransportObject = ZalsaRen.InterAction.API.Transport.Objects;
using CoreModel = ZalsaRen.InterAction.API.Core.Models;
using CrmService = ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService.UpdateRelationshipImpl;
using CoreException = ZalsaRen.InterAction.API.Core.Exceptions;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
   /// <summary>
   /// Translate validator for services:
   /// Update.
   /// </summary>
   public class UpdateRelationshipTranslateValidator : RelationshipTranslateValidator
   {
		#region Validation

		/// <summary>
		/// Validates update request.
		/// </summary>
		public void Validate(CrmService.Parameters parameters)
		{
			if (parameters.Relationship == null)
			{
				CoreException.MissingArgumentException.Throw("Relationship");
			}
			// The context pairs the add action with the update-relationship detailed action, and
			// the inherited validation receives both values.
			var actionContext = new CoreModel.ActionContext()
			{
				Action = CoreModel.ActionType.Add,
				DetailedAction = CoreModel.DetailedActionType.UpdateRelationship,
			};
			
			Validate(parameters.Relationship, actionContext);
		}

		#endregion
	}
}
