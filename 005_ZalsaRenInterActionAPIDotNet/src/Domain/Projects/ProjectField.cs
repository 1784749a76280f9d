/*
 * A project field tied to a ProjectFieldDefinition; new instances start viewable but not addable,
 * and the base Field reaches that definition through InternalFieldDefinition.
 */
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.DotNet.Domain.Fields;

namespace ZalsaRen.InterAction.API.DotNet.Domain.Projects
{
    public class ProjectField : Field
    {
        public ProjectField()
        {
            CanView = true;
        }

        public ProjectFieldDefinition Definition { get; set; }

        internal bool CanAdd { get; set; }

        internal bool CanView { get; set; }

        internal override IFieldDefinition InternalFieldDefinition
        {
            get { return Definition; }
        }
    }
}
