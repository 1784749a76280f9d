using System;
using System.Collections.Generic;
using System.Linq;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.Common.Enumeration;

namespace ZalsaRen.InterAction.API.DotNet.Domain.ContactLists
{
    /// <summary>
    /// Data change management settings for link requests.
    /// </summary>
    public class DataChangeManagementConfiguration
    {
        /// <summary>
        /// Gets or sets the add link request action.
        /// </summary>
        /// <value>The add link request action.</value>
        public DataChangeManagementRequestActionIndicator AddLinkRequestAction
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the remove link request action.
        /// </summary>
        /// <value>The remove link request action.</value>
        public DataChangeManagementRequestActionIndicator RemoveLinkRequestAction
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is link request permitted.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is link request permitted; otherwise, <c>false</c>.
        /// </value>
        public bool IsLinkRequestPermitted
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [contact data ticket owner manages user request].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [contact data ticket owner manages user request]; otherwise, <c>false</c>.
        /// </value>
        public bool ContactDataTicketOwnerManagesUserRequest
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the rule collection id.
        /// </summary>
        /// <value>The rule collection id.</value>
        public DomainId RuleCollectionId
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the priority.
        /// </summary>
        /// <value>The priority.</value>
        public int Priority
        {
            get;
            set;
        }


        /// <summary>
        /// Gets or sets the update action.
        /// </summary>
        /// <value>The update action.</value>
        public UpdateActionIndicator UpdateAction
        {
            get;
            set;
        }
    }

    /// <summary>
    /// An updateable object that describes attributes about a contact type.
    /// Currently, the only updatable attributes are PluralName, DisplayOrder, and
    /// IsAvailableOnNew.
    /// </summary>
    public class ContactTypeInformation : UpdateableObject
    {
        private string m_singularName;
        private string m_pluralName;
        private bool m_isAvailableOnNew;
        private int m_displayOrder;
       
        /// <summary>
        /// Gets or sets the contact type id for this contact type.
        /// </summary>
        /// <value>The contact type id.</value>
        public DomainId ContactTypeId
        {
            // The id is an auto-property and so is not tracked as a change, unlike the names and
            // flags below.
            get;
            set;
        }

        /// <summary>
        /// Returns true if this contact type automatically syncrhonizes its appointments
        /// placing them on all user services.
        /// </summary>
        /// <value>true or false</value>
        /// <seealso cref="UserInstance"/>
        public bool AutomaticallySyncAppointments
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets or sets the pluralName.
        /// </summary>
        /// <value>The pluralName.</value>
        public string PluralName
        {
            get
            {
                return this.m_pluralName;
            }
            set
            {
                this.SetValue("PluralName", ref this.m_pluralName, value);
            }
        }

        /// <summary>
        /// Returns true if this contact type is available to be selected from
        /// the add contact dialog.
        /// </summary>
        /// <value>true or false.</value>
        public bool IsAvailableOnNew
        {
            get
            {
                return this.m_isAvailableOnNew;
            }
            set
            {
                this.SetValue("IsAvailableOnNew", ref this.m_isAvailableOnNew, value);
            }
        }

        /// <summary>
        /// Gets or sets the display order that contacts will be displayed in the Add Contact wizard.
        /// </summary>
        /// <value>The display order.</value>
        public int DisplayOrder
        {
            get
            {
                return this.m_displayOrder;
            }
            set
            {
                this.SetValue("DisplayOrder", ref this.m_displayOrder, value);
            }
        }

        /// <summary>
        /// Gets the SingularName.
        /// </summary>
        /// <value>The SingularName.</value>
        public string SingularName
        {
            get
            {
                return this.m_singularName;
            }
            set
            {
                this.SetValue("SingularName", ref this.m_singularName, value);
            }
        }

        /// <summary>
        /// Returns information about the contact type.
        /// </summary>
        /// <returns>
        /// 	<see cref="String"/> that represents the current <see cref="Object"/>.
        /// </returns>
        public override string ToString()
        {
            // Returns null when SingularName has not been set.
            return this.SingularName;
        }
    }

    

    /// <summary>
    /// Setting flag descriptions
    /// </summary>
    public class FlagDescription : DomainObject
    {
        private string m_description;
        /// <summary>
        /// Gets the flag name that this description applies to
        /// </summary>
        /// <value>The flag name enum value</value>
        public FlagIndicator FlagIndicator
        {
            get;
            internal set;
        }
        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description of the flag.</value>
        public string Description
        {
            get
            {
                return this.m_description;
            }
            set
            {
                SetValue("Description", ref this.m_description, value);
            }
        }
        /// <summary>
        /// Default description text for the flags.
        /// </summary>
        /// <param name="flag">The flag color enum value</param>
        /// <returns>Default text descriptor for the application text flag description enum</returns>
        public static string DefaultDescription(FlagIndicator flag)
        {
            // SNred is the only flag with its own default text; every other flag uses its enum
            // member name.
            if (flag == FlagIndicator.SNred)
            {
                return "Dark Blue";
            }
            else
            {
                return flag.ToString();
            }
        }
        /// <summary>
        /// Default flag descriptions for all valid flags
        /// </summary>
        /// <returns>List of flags descriptions.</returns>
        public static IList<FlagDescription> DefaultFlags()
        {
            List<FlagDescription> returnList = new List<FlagDescription>();
            Array flagList = Enum.GetValues(typeof(FlagIndicator));
            foreach (FlagIndicator f in flagList)
            {
                // None means no flag at all, so it gets no description.
                if (f != FlagIndicator.None)
                {
                    // Each default is marked Loaded so that reading it never attempts a lazy load
                    // from the service.
                    returnList.Add(new FlagDescription() { FlagIndicator = f, Description = DefaultDescription(f), LoadStatus = Enumeration.ObjectStatus.Loaded});
                }
            }

            // The list is read-only; callers cannot add or remove entries, though each
            // FlagDescription is still mutable.
            return returnList.AsReadOnly();
        }
    }
}
