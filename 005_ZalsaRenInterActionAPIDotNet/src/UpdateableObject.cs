using System;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Logging;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.DotNet.Domain.Activities;
using ZalsaRen.InterAction.API.DotNet.Domain.ContactLists;
using ZalsaRen.InterAction.API.DotNet.Domain.Appointments;
using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;
using ZalsaRen.InterAction.API.DotNet.Configuration;
using ZalsaRen.InterAction.API.DotNet.Domain.Projects;
using ZalsaRen.InterAction.API.DotNet.Domain.AdditionalFields;
using ZalsaRen.InterAction.API.DotNet.Domain.Fields;


namespace ZalsaRen.InterAction.API.DotNet
{
    /// <summary>
    /// An API object that support modification and update
    /// </summary>
    public abstract class UpdateableObject : PropertyNotifyObject
    {
        // <summary>
        // Initializes a new instance of the <see cref="UpdateableObject"/> class.
        // </summary>
        protected UpdateableObject()
        {
            // A new object starts with nothing pending, so nothing is sent to the service until a
            // property setter primes an action.
            PendingAction = UpdateActionIndicator.DoNothing;
        }

        /// <summary>
        /// Queries whether the object has been modified and requires updating
        /// </summary>
        /// <returns>true, if updating is required</returns>
        public virtual bool IsUpdateNeeded()
        {
            // Only UpdateExisting counts here; an object whose pending action is Insert reports
            // false from this base check, and subclasses such as Flag widen it.
            return this.PendingAction.Equals(UpdateActionIndicator.UpdateExisting);
        }

        /// <summary>
        /// An object's PendingAction will is primed by the Property Set accessors. The PendingAction gets
        /// reset after a successful update operation has been done to the underlying service.
        /// Also, a PendingAction is reset immediately after an object is loaded.
        /// </summary>
        internal virtual void ResetPendingAction()
        {
            // Called from MarkLoaded, so values filled in during a load do not leave the object
            // looking modified.
            this.PendingAction = UpdateActionIndicator.DoNothing;
        }

        /// <summary>
        /// Gets the pending action.
        /// </summary>
        /// <value>The pending action.</value>
        public UpdateActionIndicator PendingAction { get; internal set; }
    }
}
