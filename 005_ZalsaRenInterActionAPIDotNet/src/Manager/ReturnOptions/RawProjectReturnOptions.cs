using System.Collections.Generic;
using System.Linq;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Transport.Requests;


namespace ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions
{
    /// <summary>
    /// <see cref="ReturnOptions"/> class containing implementation for retrieving a project data.
    /// The factory will use this class to get a specific version of a child ProjectReturnOptions.
    /// </summary>
    internal class RawProjectReturnOptions : ReturnOptions<ProjectSortFields, ProjectReturnOptionsData>
    {
        /// <summary>
        /// Field ids are stored as strings because that is the form sent in the request.
        /// </summary>
        List<string> m_SpecifiedFields;

        #region public properties

        /// <summary>
        /// A flag indicating whether or not to retrieve the complete filtered list of project types for each project in the query results.
        /// </summary>
        public bool ProjectTypes { get; set; }

        /// <summary>
        /// Collection of field IDs whose data content is to be returned.
        /// </summary>
        public IEnumerable<DomainId> SpecifiedFieldIds
        {
            get
            {
                // Each stored string is parsed again on every read, so the getter yields fresh
                // DomainId values and no cached list.
                return m_SpecifiedFields.Select(definitionId => DomainId.Parse(definitionId));
            }
            set
            {
                // Copies the ids into a new list; later changes to the source sequence are not
                // seen here.
                m_SpecifiedFields = new List<string>(value.Select(definitionId => definitionId.ToString()));
            }
        }

        /// <summary>
        /// Specifies whether to return all fields.
        /// If false only required-for-display fields and escalation field will be populated. Defaults to false.
        /// </summary>
        public bool IncludeAllFields { get; set; }
        #endregion

        /// <summary>
        /// Results and the total count are always requested; the field ids go out exactly as
        /// stored, or null if never set.
        /// </summary>
        internal override ProjectReturnOptionsData BuildTransportReturnFields()
        {
            ProjectReturnOptionsData transportReturnOptions = new ProjectReturnOptionsData();

            transportReturnOptions.IncludeQueryResults = true;
            transportReturnOptions.IncludeTotalCount = true;
            transportReturnOptions.SortContext = this.BuildSortingInfo();
            transportReturnOptions.IncludeProjectTypes = ProjectTypes;
            transportReturnOptions.SpecifiedFieldIds = this.m_SpecifiedFields;
            transportReturnOptions.IncludeAllFields = this.IncludeAllFields;
            return transportReturnOptions;
        }
    }
}
