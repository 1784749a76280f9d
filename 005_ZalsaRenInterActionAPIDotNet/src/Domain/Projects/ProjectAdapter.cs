/*
 * Wraps a RawProject and a ProjectFieldDataAdapter built on it, and exposes the project's fields
 * as strings looked up by DomainId. Every getter and setter here goes through that field adapter:
 * dates are converted with the invariant culture, and status and stage codes are read through the
 * private ProjectStatus enum. Member lookups also need a Connection. Project creates an adapter
 * from its module id in its constructor, and Project.Load later swaps in an adapter built from
 * loaded data.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common;
using Common = ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.DotNet.Domain.ContactLists;
using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;
using ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions;
using ZalsaRen.InterAction.API.DotNet.Enumeration;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;

namespace ZalsaRen.InterAction.API.DotNet.Domain.Projects
{
    /// <summary>
    /// Adapts a Service layer project type to a .NET type.
    /// </summary>
    internal class ProjectAdapter
    {
        #region Constructors

        /// <summary>
        /// The RawProject and the field adapter share the same instance, so Project and Fields
        /// describe one project. The connection may be null, and then member lookups return
        /// nothing.
        /// </summary>
        public ProjectAdapter(RawProject project, Connection connection)
        {
            m_project = project;
            m_projectFieldDataAdapter = new ProjectFieldDataAdapter(m_project, project.ModuleId);
            Connection = connection;
        }
        /// <summary>
        /// Used for a new, unloaded project: the RawProject has only its ModuleId set, and there is
        /// no connection until Connection is assigned.
        /// </summary>
        public ProjectAdapter(DomainId moduleId)
            : this(new RawProject() {ModuleId = moduleId}, null)
        {
        }
        #endregion

        #region Properties
        internal Connection Connection { get; set; }
        private readonly RawProject m_project;

        private readonly ProjectFieldDataAdapter m_projectFieldDataAdapter;

        public RawProject Project
        {
            get { return m_project; }
        }

        public Dictionary<DomainId, ProjectField> Fields
        {
            get { return m_projectFieldDataAdapter.Fields; }
        }

        #endregion
        
        #region Public Methods

        /// <summary>
        /// The date the project was created.
        /// </summary>
        public DateTime? OpenDate
        {
            get
            {
                string openDateString = m_projectFieldDataAdapter.GetFieldValue(InterActionConstants.ProjectFieldId.OpenDate);

                // A null or empty stored value means no open date.
                if (string.IsNullOrEmpty(openDateString))
                {
                    return null;
                }
                else
                {
                    // Unlike CloseDate, this uses DateTime.Parse, so text that is not empty but
                    // cannot be parsed throws a FormatException instead of returning null.
                    return DateTime.Parse(openDateString, CultureInfo.InvariantCulture);
                }
            }
            // The field object is found by id first, and the nullable date is handed to the field
            // adapter as is.
            set { m_projectFieldDataAdapter.SetFieldValue(m_projectFieldDataAdapter.GetField(InterActionConstants.ProjectFieldId.OpenDate), value); }
        }

        /// <summary>
        /// The date the project is closed.
        /// </summary>
        public DateTime? CloseDate
        {
            get
            {
                DateTime closeDate;
                // TryParse with the invariant culture: an empty, missing or unparsable value gives
                // false, and the getter returns null rather than throwing.
                if (DateTime.TryParse(m_projectFieldDataAdapter.GetFieldValue(InterActionConstants.ProjectFieldId.CloseDate), CultureInfo.InvariantCulture, DateTimeStyles.None, out closeDate))
                {
                    return closeDate;
                }

                return null;
            }
            set
            {
                m_projectFieldDataAdapter.SetFieldValue(m_projectFieldDataAdapter.GetField(InterActionConstants.ProjectFieldId.CloseDate), value);
            }
        }

        /// <summary>
        /// The estimated date the project project is closed.
        /// </summary>
        public DateTime? EstimatedCloseDateTime
        {
            get
            {
                DateTime closeDate;
                // Same pattern as CloseDate, applied to the estimated close date field.
                if (DateTime.TryParse(m_projectFieldDataAdapter.GetFieldValue(InterActionConstants.ProjectFieldId.EstimatedCloseDate), CultureInfo.InvariantCulture, DateTimeStyles.None, out closeDate))
                {
                    return closeDate;
                }

                return null;
            }
            set
            {
                m_projectFieldDataAdapter.SetFieldValue(m_projectFieldDataAdapter.GetField(InterActionConstants.ProjectFieldId.EstimatedCloseDate), value);
            }
        }

        /// <summary>
        /// The project member by role.
        /// </summary>
        /// <param name="roleId">Role Id</param>
        /// <returns>List of ProjectMembers.</returns>
        public IList<ProjectMember> GetProjectMembersByRole(DomainId roleId)
        {
            // Starts as an empty list, so a call with no Connection returns an empty list rather
            // than null.
            IList<ProjectMember> projectMembers = new List<ProjectMember>();

            if (this.Connection != null)
            {
                ProjectMemberSearchCriteria projectMemberSearchCriteria = new ProjectMemberSearchCriteria();
                projectMemberSearchCriteria.ProjectId = m_project.Id;
                projectMemberSearchCriteria.RoleId = roleId;
                // Filters by this project's id and the given role, includes each member's contact,
                // and turns paging off so all matches come back in one call.
                projectMembers = this.Connection.Projects.FindProjectMembers(projectMemberSearchCriteria, ProjectMemberReturnOptions.EasyOptions.IncludeContact, new PageContext(PagingMode.NoPaging));
            }
            return projectMembers;
        }

        /// <summary>
        /// Retrieves the project client contact.
        /// </summary>
        public Contact GetProjectClientContact()
        {
            // Returns the contact of the first member with the client role, or null when there is
            // no such member.
            IList<ProjectMember> projectMembers = GetProjectMembersByRole(InterActionConstants.ProjectRoleId.Client);
            if (projectMembers.Count > 0)
            {
                return projectMembers[0].Contact;
            }

            return null;
        }

        /// <summary>
        /// Called by client application to display project status as string.
        /// </summary>
        public string GetStatusFieldDisplayValue()
        {
            // Parses the stored value as a ProjectStatus, ignoring case, by name or number: "2"
            // gives "Closed" and "onhold" gives "OnHold". A null or unknown name makes Enum.Parse
            // throw.
            string value = ((ProjectStatus) Enum.Parse(typeof (ProjectStatus), m_projectFieldDataAdapter.GetFieldValue(InterActionConstants.ProjectFieldId.Status), true)).ToString();
            return value;
        }

        /// <summary>
        /// Get Value for a given field id.
        /// </summary>
        /// <param name="fieldId">Field Id</param>
        /// <returns>Field value</returns>
        public string GetFieldValue(DomainId fieldId)
        {
            return m_projectFieldDataAdapter.GetFieldValue(fieldId);
        }

        /// <summary>
        /// Set field value.
        /// </summary>
        /// <param name="fieldId">Field Id</param>
        /// <param name="value">Field value</param>
        public void SetFieldValue(DomainId fieldId, string value)
        {
            // Looks up the field object by id, then sets its value through the field adapter.
            m_projectFieldDataAdapter.SetFieldValue(m_projectFieldDataAdapter.GetField(fieldId), value);
        }

        /// <summary>
        /// Get project field.
        /// </summary>
        /// <param name="fieldId">Field Id</param>
        /// <returns>Project field</returns>
        public ProjectField GetField(DomainId fieldId)
        {
            return m_projectFieldDataAdapter.GetField(fieldId);
        }

        /// <summary>
        /// Sets project field.
        /// </summary>
        /// <param name="fieldId">Field Id</param>
        /// <param name="value">Project field value</param>
        /// <returns>Project field</returns>
        public void SetField(DomainId fieldId, ProjectField value)
        {
            // Fields is the field adapter's own dictionary, so this replaces an existing entry or
            // adds a new one there.
            if (Fields.ContainsKey(fieldId))
            {
                Fields[fieldId] = value;
            }
            else
            {
                Fields.Add(fieldId, value);
            }
        }

        /// <summary>
        /// Project stage Id - used for opportunities only.
        /// </summary>
        public DomainId Stage
        {
            get
            {
                string stage = String.Empty;
                // With no Stage field, stage stays empty and the getter returns null. If the field
                // cannot be viewed, the restricted code "0" is used.
                if (m_projectFieldDataAdapter.Fields.ContainsKey(InterActionConstants.ProjectFieldId.Stage))
                {
                    if (!m_projectFieldDataAdapter.Fields[InterActionConstants.ProjectFieldId.Stage].CanView)
                    {
                        stage = ((int) ProjectStatus.RestrictedStatus).ToString();
                    }
                    else
                    {
                        stage = m_projectFieldDataAdapter.GetFieldValue(InterActionConstants.ProjectFieldId.Stage);
                        // A viewable stage that is empty or equal to the restricted code "0" is
                        // replaced by "10" before it is parsed.
                        if (stage == ((int) ProjectStatus.RestrictedStatus).ToString() || String.IsNullOrEmpty(stage))
                        {
                            stage = 10.ToString();
                        }
                    }
                }
                if (String.IsNullOrEmpty(stage) == false)
                {
                    return DomainId.Parse(stage);
                }
                return null;
            }
            // Writes the id's string form into the Stage field.
            set { m_projectFieldDataAdapter.SetFieldValue(m_projectFieldDataAdapter.GetField(InterActionConstants.ProjectFieldId.Stage), value.ToString()); }
        }

        /// <summary>
        /// The current status of the project - could be 'Open', 'Closed' or 'On Hold'.
        /// </summary>
        public string Status
        {
            get
            {
                string status = String.Empty;
                // Traces: no Status field returns String.Empty. An unviewable field gives "0",
                // which reads as "RestrictedStatus". A viewable field holding "" or "0" becomes
                // "1", which reads as "Open". A stored "3" reads as "OnHold".
                if (m_projectFieldDataAdapter.Fields.ContainsKey(InterActionConstants.ProjectFieldId.Status))
                {
                    if (!m_projectFieldDataAdapter.Fields[InterActionConstants.ProjectFieldId.Status].CanView)
                    {
                        status = ((int) ProjectStatus.RestrictedStatus).ToString();
                    }
                    else
                    {
                        status = m_projectFieldDataAdapter.GetFieldValue(InterActionConstants.ProjectFieldId.Status);
                        if (status == ((int) ProjectStatus.RestrictedStatus).ToString() || String.IsNullOrEmpty(status))
                        {
                            status = ((int) ProjectStatus.Open).ToString();
                        }
                    }
                }
                if (String.IsNullOrEmpty(status) == false)
                {
                    // Parsing ignores case, so both numeric codes and enum names turn into the
                    // enum name string.
                    String value = ((ProjectStatus) Enum.Parse(typeof (ProjectStatus), status, true)).ToString();
                    return value;
                }
                return String.Empty;
            }
            // The string is stored without conversion, and readers of Status later parse it back
            // through ProjectStatus.
            set { m_projectFieldDataAdapter.SetFieldValue(m_projectFieldDataAdapter.GetField(InterActionConstants.ProjectFieldId.Status), value); }
        }

        #endregion

        #region Private Members
        /// <summary>
        /// Project status.
        /// </summary>
        private enum ProjectStatus
        {
            /// <summary>
            /// Enum values 0 to 3 are the numeric codes stored in the status field. Code 0 is the
            /// one reported when the field cannot be viewed.
            /// </summary>
            RestrictedStatus = 0,
            Open,
            Closed,
            OnHold
        }

        #endregion
    }
}
