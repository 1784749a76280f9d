using System.Linq;
using Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.DotNet.Domain
{
    /// <summary>
    /// Contains additional information about a contact when a contact is returned
    /// from a call to GetContactByExternalSystemInformation, or if all contacts are
    /// returned from a call to GetContact with other constraints also placed in the 
    /// request.
    /// </summary>
    public class ExternalSystemInformation
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ExternalSystemInformation"/> class.
        /// </summary>
        public ExternalSystemInformation()
        { 
            Id = null;
            SourceId = null;
            // Editing is allowed by default until the service says otherwise.
            AllowEdit = true;
        }
        
        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id.</value>
        public DomainId Id
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets or sets the source identifier.
        /// </summary>
        /// <value>The source id.</value>
        public DomainId SourceId
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [allow edit].
        /// </summary>
        /// <value><c>true</c> if [allow edit]; otherwise, <c>false</c>.</value>
        public bool AllowEdit
        {
            get;
            internal set;
        }
    }

    /// <summary>
    /// Contains additional information about a relationship when a relationship is returned
    /// from a call to GetRelationshipByExternalSystemInformation, or if all relationships are
    /// returned from a call to GetRelationship with other constraints also placed in the 
    /// request.
    /// </summary>
    public class ExternalSystemRelationshipInformation
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ExternalSystemRelationshipInformation"/> class.
        /// </summary>
        public ExternalSystemRelationshipInformation()
        {
            // Every property starts null, except AllowEdit, which starts true.
            Id1 = null;
            Id1 = null;
            SourceId = null;
            AllowEdit = true;
        }

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id.</value>
        public DomainId Id1
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id.</value>
        public DomainId Id2
        {
            get;
            internal set;
        }
        
        /// <summary>
        /// Gets or sets the source identifier.
        /// </summary>
        /// <value>The source id.</value>
        public DomainId SourceId
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [allow edit].
        /// </summary>
        /// <value><c>true</c> if [allow edit]; otherwise, <c>false</c>.</value>
        public bool AllowEdit
        {
            get;
            internal set;
        }
    }

    
}
