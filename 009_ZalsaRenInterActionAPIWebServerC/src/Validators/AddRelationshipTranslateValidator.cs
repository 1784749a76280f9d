/*
 * Checks an add-relationship request. It rejects a missing relationship, then runs the shared
 * relationship checks inherited from RelationshipTranslateValidator with an Add /
 * AddNewRelationship action context.
 */
namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
    using ZalsaRen.InterAction.API.Core.Exceptions;
    using ZalsaRen.InterAction.API.Core.Models;
    using ZalsaRen.InterAction.API.Transport.Objects;
    using static ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService.AddRelationshipImpl;
    using ZalsaRen.InterAction.API.Common;

    /// <summary>
    /// Validation rules for AddRelationship.
    /// </summary>
    public class AddRelationshipTranslateValidator : RelationshipTranslateValidator
    {
        /// <summary>
        /// Validates the specified parameters.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        public void Validate(Parameters parameters)
        {
            // A null relationship is reported as missing "Relationship" before the inherited
            // checks run.
            if (parameters.Relationship == null)
            {
                MissingArgumentException.Throw("Relationship");
            }

            // The inherited Validate accepts this context, but its checks do not branch on it.
            var context = new ActionContext
            {
                Action = ActionType.Add,
                DetailedAction = DetailedActionType.AddNewRelationship
            };

            // This call resolves to the inherited (RelationshipData, ActionContext) overload, not
            // to this method.
            this.Validate(parameters.Relationship, context);
        }
    }
}
