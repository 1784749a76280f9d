/*
 * A Project subtype marked as IObjectProxy that always reports module id 0, whatever else it
 * holds.
 */
using Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.DotNet.Domain.Projects
{
    internal class ProjectObjectProxy : Project, IObjectProxy
    {
        public override DomainId ModuleId
        {
            get { return new DomainId(0); }
        }
    }
}
