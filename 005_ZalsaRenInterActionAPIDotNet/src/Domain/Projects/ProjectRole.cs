using ZalsaRen.InterAction.API.Common.Enumeration.Data;

namespace ZalsaRen.InterAction.API.DotNet.Domain.Projects
{
    /// <summary>
    /// Represents a project role.
    /// </summary>
    public class ProjectRole : DomainObject
    {
        /// <summary>
        /// Gets and sets the name of the project role.
        /// </summary>
        public string Name { get; set; }
        
        /// <summary>
        /// Gets and sets the order in which this project role would be displayed.
        /// </summary>
        public int DisplayOrder { get; set; }
        
        /// <summary>
        /// Gets and sets if there is only one instance of a contact with this role is allowed to the project.
        /// </summary>
        public bool IsUniqueForProject { get; set; }
       
        /// <summary>
        /// Gets and sets if this is the key role for the project.
        /// </summary>
        public bool IsKey { get; set; }
        
        /// <summary>
        /// Gets and sets the plural name of the project role.
        /// </summary>
        public string PluralName { get; set; }
        
        /// <summary>
        /// Gets and sets that all the contacts linked with this role can be removed from the project. 
        /// </summary>
        public bool CanRemoveAllContacts { get; set; }

        /// <summary>
        /// Gets and sets if the project role is active or not.
        /// </summary>
        public bool IsActive { get; set; }

        /// <summary>
        /// Gets and sets if the project role is used during searching.
        /// </summary>
        public bool IsSearchable { get; set; }

        /// <summary>
        /// Gets and sets what types of contacts this project role can include.
        /// </summary>
        public PersonCompanyAllowedIndicator PersonCompanyAllowed { get; set; }

        /// <summary>
        /// Gets a displayable representation of the ProjecRole object.
        /// </summary>
        /// <returns>The name representation of the role.</returns>
        public override string ToString()
        {
            return Name;
        }
    }
}
