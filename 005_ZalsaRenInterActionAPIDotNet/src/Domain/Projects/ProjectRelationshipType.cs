using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;

namespace ZalsaRen.InterAction.API.DotNet.Domain.Projects
{
    /// <summary>
    /// Represents types of relationships between Projects.
    /// </summary> 
    public class ProjectRelationshipType : DomainObject
    {
        /// <summary>
        /// Backing field. Reads go through HandleGhost first, so a ghost instance loads before
        /// returning a value.
        /// </summary>
        private string m_name;

        /// <summary>
        /// The name of this ProjectRelationshipType.
        /// </summary>
        /// <remarks>
        /// The possible strings for this property are based on the
        /// enumerated type RelationshipTypeIndicator.
        /// </remarks>
        /// <seealso cref="ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria.RelationshipTypeSearchCriteria.Name"/>
        public string Name
        {
            get { HandleGhost(); return m_name; }
            set { SetValue<string>("Name", ref m_name, value); }
        }

        /// <summary>
        /// Indicates a relationship type of "Parent" - this aspect of the relationship
        /// is the "parent".
        /// </summary>
        public static readonly ProjectRelationshipType
            Parent = new ProjectRelationshipType
            { Id = new DomainId(1), Name = ProjectRelationshipTypeIndicator.Parent.ToString() };

        /// <summary>
        /// Indicates a relationship type of "Child" - this aspect of the relationship
        /// is the "child".
        /// </summary>
        public static readonly ProjectRelationshipType
            Child = new ProjectRelationshipType
            { Id = new DomainId(2), Name = ProjectRelationshipTypeIndicator.Child.ToString() };

        /// <summary>
        /// Indicates a relationship type of "Originator" - this aspect of the relationship
        /// is the "source".
        /// </summary>
        public static readonly ProjectRelationshipType
            Originator = new ProjectRelationshipType
            { Id = new DomainId(3), Name = ProjectRelationshipTypeIndicator.Originator.ToString() };

        /// <summary>
        /// Indicates a relationship type of "Result" - this aspect of the relationship
        /// is the "result".
        /// </summary>
        public static readonly ProjectRelationshipType
            Result = new ProjectRelationshipType
            { Id = new DomainId(4), Name = ProjectRelationshipTypeIndicator.Result.ToString() };
    }
}
