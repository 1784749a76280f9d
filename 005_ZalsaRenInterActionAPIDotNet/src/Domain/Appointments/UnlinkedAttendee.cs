using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Logging;
using ZalsaRen.InterAction.API.DotNet.Domain.AdditionalFields;
using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;

namespace ZalsaRen.InterAction.API.DotNet.Domain.Appointments
{
    /// <summary>
    /// Restricted object for setting attendee presence on an appointment without
    /// linking the attendee.
    /// </summary>
    public class UnlinkedAttendee : DomainObject
    {
        /// <summary>
        /// Gets or sets the DisplayName of the unlinked attendee.
        /// </summary>
        /// <value>The DisplayName</value>
        public string DisplayName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the ElectronicAddress of the unlinked attendee.
        /// </summary>
        /// <value>The ElectronicAddress</value>
        public string ElectronicAddress
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the ExternalId of the unlinked attendee.
        /// </summary>
        /// <value>The ExternalId</value>
        public string ExternalId 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Gets or sets the ReasonIndicator of the unlinked attendee.
        /// </summary>
        /// <value>The ReasonIndicator</value>
        public UnlinkedAttendeeReasonIndicator ReasonIndicator
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the Created information of the unlinked attendee.
        /// </summary>
        /// <value>The Created</value>
        public ModificationInfo Created 
        { 
            // Reading may first load a ghost attendee from the service.
            get 
            { 
                return GetCreatedInfo(); 
            }
            internal set
            {
                SetCreatedInfo(value);
            } 
        }

        /// <summary>
        /// Gets the last modified of the unlinked attendee.
        /// </summary>
        /// <value>The last modified.</value>
        public ModificationInfo LastModified 
        { 
            get 
            { 
                return GetLastModifiedInfo(); 
            } 
            internal set
            {
                SetLastModifiedInfo(value);
            }
        }        
    }

}
