/*
 * Checks a milestone update request and works out whether it changes anything. If the milestone's
 * own action is do-nothing, its issues and then its objectives are scanned, and the first child
 * with a real action turns the request into an update. The resulting action must be update;
 * do-nothing, add and delete each get their own error code. A null name is then replaced on the
 * request itself, and the ids and dates are validated.
 */
using System;

using CoreException = ZalsaRen.InterAction.API.Core.Exceptions;
using CoreValidator = ZalsaRen.InterAction.API.Core.Validators;
using CrmService = ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService.UpdateMilestoneImpl;
using Foundation = Interface.Foundation.Common;
using TransportCommonEnumeration = ZalsaRen.InterAction.API.Common.Enumeration;
using TransportObject = ZalsaRen.InterAction.API.Transport.Objects;
using UpdateActionIndicatorType = ZalsaRen.InterAction.API.Common.Enumeration.UpdateActionIndicator;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
   /// <summary>
   /// Translate validator for services:
   /// Update.
   /// </summary>
   public class UpdateMilestoneTranslateValidator : BaseTranslateValidator
   {
      #region Validators

      /// <summary>
      /// Validates update request.
      /// </summary>
      public void Validate(CrmService.Parameters parameters)
      {
         // Checked first because every later step reads the milestone.
         if (parameters.Milestone == null)
         {
            throw new CoreException.MissingArgumentException { ArgumentName = "Task" };
         }

         UpdateActionIndicatorType updateActionFromRequest;
         bool isSearchUpdate;
         ValidateEnumeratedTypeArgument(
               parameters.Milestone.UpdateAction,
               "Milestone.UpdateAction",
               CoreValidator.RequiredIndicator.Required,
               out updateActionFromRequest,
               out isSearchUpdate);

         // When the milestone itself carries an action, the children are not scanned, so their
         // update actions are not validated by this method.
         if (updateActionFromRequest == UpdateActionIndicatorType.DoNothing)
         {
            // At task base level updateaction is nothing, so need to check if it is updated via dependants
            // At this stage we can not decide whether it is add/update/delete
            // That depends on what is the value in the database
            updateActionFromRequest = CheckForUpdatedViaDependant(parameters.Milestone);
         }
         // For example, a do-nothing milestone with one issue marked add comes back as update and
         // passes. With no changed children it stays do-nothing and fails on the next check.
         if (updateActionFromRequest != UpdateActionIndicatorType.Update)
         {
            if (updateActionFromRequest == UpdateActionIndicatorType.DoNothing)
            {
               throw new CoreException.SimpleErrorCodeException(Common.ErrorCode.UpdateWithAllDoNothing);
            }
            // Add and delete on the milestone itself are refused with their own codes. Any value
            // other than these three goes on to the field checks.
            if (updateActionFromRequest == UpdateActionIndicatorType.Add)
            {
               throw new CoreException.SimpleErrorCodeException(Common.ErrorCode.UpdateWithAddActionForBaseObject);
            }
            if (updateActionFromRequest == UpdateActionIndicatorType.Delete)
            {
               throw new CoreException.SimpleErrorCodeException(Common.ErrorCode.UpdateWithDeleteActionForBaseObject);
            }
         }

          // Filling in an empty name changes the caller's request object, so later code sees an
          // empty string, never null.
          if (parameters.Milestone.Name == null)
          {
             parameters.Milestone.Name = String.Empty;
          }

         // The id, type, sub-type, priority and status ids are each required category ids, checked
         // only after the action has been settled.
         ValidateDomainIdArgument(
            parameters.Milestone.Id,
            "Milestone.Id",
            Interface.Foundation.Common.DomainId.IdType.CategoryId,
            CoreValidator.RequiredIndicator.Required);
         ValidateDomainIdArgument(
            parameters.Milestone.TypeId,
            "Milestone.TypeId",
            Interface.Foundation.Common.DomainId.IdType.CategoryId,
            CoreValidator.RequiredIndicator.Required);
         ValidateDomainIdArgument(
            parameters.Milestone.SubTypeId,
            "Milestone.SubTypeId",
            Interface.Foundation.Common.DomainId.IdType.CategoryId,
            CoreValidator.RequiredIndicator.Required);
         ValidateDomainIdArgument(
            parameters.Milestone.PriorityId,
            "Milestone.PriorityId",
            Interface.Foundation.Common.DomainId.IdType.CategoryId,
            CoreValidator.RequiredIndicator.Required);
         ValidateDomainIdArgument(
            parameters.Milestone.StatusId,
            "Milestone.StatusId",
            Interface.Foundation.Common.DomainId.IdType.CategoryId,
            CoreValidator.RequiredIndicator.Required);

         ValidateGlobalDateArgument(parameters.Milestone.StartDate, "Milestone.StartDate");
         ValidateGlobalDateArgument(parameters.Milestone.DueDate, "Milestone.DueDate");
         ValidateGlobalDateArgument(parameters.Milestone.CompletionDate, "Milestone.CompletionDate");
      }

      /// <summary>
      /// Function cheks if there are any dependants returns update action indicator for it
      /// </summary>
      private UpdateActionIndicatorType CheckForUpdatedViaDependant(TransportObject.Milestones.MilestoneData milestone)
      {
         // Returns update as soon as one issue or objective has an action other than do-nothing,
         // and do-nothing otherwise. Issues are scanned before objectives, so objectives after a
         // changed issue are never checked.
         TransportCommonEnumeration.UpdateActionIndicator updateActionFromRequest;
         bool isSearchUpdate;
         foreach (TransportObject.Milestones.MilestoneIssueData issue in milestone.Issues)
         {
            ValidateEnumeratedTypeArgument(
                  issue.UpdateAction,
                  "MilestoneIssue.UpdateAction",
                  CoreValidator.RequiredIndicator.Required,
                  out updateActionFromRequest,
                  out isSearchUpdate);

            if (updateActionFromRequest != UpdateActionIndicatorType.DoNothing)
            {
               // An id is demanded only for an update of an existing child; an add or delete child
               // returns update without one.
               if (updateActionFromRequest == UpdateActionIndicatorType.Update &&
                   string.IsNullOrEmpty(issue.IssueId))
               {
                  throw new CoreException.MissingArgumentException { ArgumentName = "MilestoneIssue.Id" };
               }

               // Any child action, add and delete included, is reported as update for the
               // milestone.
               return UpdateActionIndicatorType.Update;
            }
         }
         foreach (TransportObject.Milestones.MilestoneObjectiveData objective in milestone.Objectives)
         {
            ValidateEnumeratedTypeArgument(
                  objective.UpdateAction,
                  "MilestoneObjective.UpdateAction",
                  CoreValidator.RequiredIndicator.Required,
                  out updateActionFromRequest,
                  out isSearchUpdate);

            if (updateActionFromRequest != UpdateActionIndicatorType.DoNothing)
            {
               if (updateActionFromRequest == UpdateActionIndicatorType.Update &&
                   string.IsNullOrEmpty(objective.Id))
               {
                  throw new CoreException.MissingArgumentException { ArgumentName = "MilestoneObjective.Id" };
               }

               return UpdateActionIndicatorType.Update;
            }
         }
         // Reached only when every child is do-nothing or both lists are empty; the caller then
         // raises the do-nothing error.
         return UpdateActionIndicatorType.DoNothing;
      }

      #endregion
   }
}
