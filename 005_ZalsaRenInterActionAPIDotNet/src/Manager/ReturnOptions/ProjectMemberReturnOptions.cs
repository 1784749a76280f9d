using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Transport.Requests;


namespace ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions
{
    /// <summary>
    /// <see cref="ReturnOptions"/> class containing implementation for retrieving 
    /// <see cref="Domain.Projects.ProjectMember"/> data.
    /// </summary>
    public class ProjectMemberReturnOptions : ReturnOptions<ProjectMemberSortFields,ProjectMemberReturnOptionsData>
    {
        #region public properties

        /// <summary>
        /// A flag indicating whether or not to retrieve the related Contact information.
        /// </summary>
        /// <remarks>
        /// <para>Default value for this property is false and the API will send back a ContactIdDomainObject.</para>
        /// <para>When this property is true, the IncludeQueryResults property will default to true as well.</para>
        /// </remarks>
        public bool IncludeContact { get; set; }

         /// <summary>
        /// A flag indicating whether or not to retrieve the project information.
        /// </summary>
        /// <remarks>
        /// <para>Default value for this property is false.</para>
        /// <para>When this property is true, the IncludeQueryResults property will default to true as well.</para>
        /// </remarks>
        public bool IncludeProject { get; set; }

        /// <summary>
        /// Copied into the request only when not null; otherwise the server applies its own contact
        /// defaults.
        /// </summary>
        public ContactReturnOptions ContactReturnOptions { get; set; }

        /// <summary>
        /// Converted through BuildProjectReturnOptions before building, so the matching project
        /// options type is the one sent.
        /// </summary>
        public ProjectReturnOptions ProjectReturnOptions { get; set; }
        #endregion


        #region Easy options
        /// <summary>
        /// Easy Options to quickly build and exhaustive but specific returnoptions.
        /// </summary>
        public static class EasyOptions
        {
            /// <summary>
            /// A method to retrieve a ProjectMember and include it's Contact.
            /// </summary>
            public static ProjectMemberReturnOptions IncludeContact
            {
                // A new instance is returned on every get, so callers can change it without
                // affecting anyone else.
                get { return new ProjectMemberReturnOptions() { IncludeContact = true }; }
            }
            
        }
        #endregion

        #region public Constructor/Destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectMemberReturnOptions"/> class.
        /// </summary>
        public ProjectMemberReturnOptions()
        {
            // Explicit false, so without this option only the contact id comes back.
            IncludeContact = false;
        }

        #endregion

        /// <summary>
        /// Nested contact and project options are added only when set; a null leaves that part of
        /// the request empty.
        /// </summary>
        internal override ProjectMemberReturnOptionsData BuildTransportReturnFields()
        {
            ProjectMemberReturnOptionsData transportReturnOptions = new ProjectMemberReturnOptionsData();

            transportReturnOptions.IncludeQueryResults = true;
            transportReturnOptions.IncludeTotalCount = true;
            transportReturnOptions.SortContext = BuildSortingInfo();
            transportReturnOptions.IncludeContact = IncludeContact;
            transportReturnOptions.IncludeProject = IncludeProject;
            if(this.ContactReturnOptions != null)
            {
                transportReturnOptions.ContactReturnOptions = this.ContactReturnOptions.BuildTransportReturnFields();
            }
            if(this.ProjectReturnOptions != null)
            {
                // The project options are first turned into their concrete form and only then into
                // transport data.
                transportReturnOptions.ProjectReturnOptions = this.ProjectReturnOptions.BuildProjectReturnOptions().BuildTransportReturnFields();
            }

            return transportReturnOptions;
        }
    }
}
