/*
 * Carries a project row as loaded, with its name, module id, client, manager, types, favourite
 * flag and field list. ProjectFieldDataAdapter reads Fields to build its lookup keyed by
 * definition id.
 */
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.DotNet.Domain.Fields;
using ZalsaRen.InterAction.API.DotNet.Domain.Projects;

namespace ZalsaRen.InterAction.API.DotNet.Domain.Projects
{
    internal class RawProject : DomainObject, IModificationInfo
    {
        public RawProject()
        {
            // Fields starts as an empty list, so the adapter can loop over it without a null
            // check; two fields sharing a definition id would make the adapter's Dictionary.Add
            // throw.
            Fields = new DomainObjectList<ProjectField>();
        }

        public string Name { get; set; }

        public DomainId ModuleId { get; set; }

        public ProjectMember Client { get; set; }        
        public ProjectMember ManagedBy { get; set; }
        public FieldValue PrimaryType { get; set; }
        public ProjectField Types { get; set; }
        public bool IsFavorite { get; set; }        
        public DomainObjectList<ProjectField> Fields { get; set; }

        public override string ToString()
        {
            return Name;
        }

        public ModificationInfo Created
        {
            get { return GetCreatedInfo(); }
            internal set { SetCreatedInfo(value); }
        }

        public ModificationInfo LastModified
        {
            get { return GetLastModifiedInfo(); }
            internal set { SetLastModifiedInfo(value); }
        }
    }
}
