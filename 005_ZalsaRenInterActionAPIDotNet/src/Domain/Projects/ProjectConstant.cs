using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;
using System;

namespace ZalsaRen.InterAction.API.DotNet.Domain.Projects
{
    /// <summary>
    /// ProjectConstants are used to create custom labels to override standard
    /// InterAction labels. They can be used by Administrators to customize project
    /// label text and then have those labels applied to all applications.
    /// </summary>
    public class ProjectConstant : DomainObject, IModificationInfo
    {
        /// <summary>
        /// Id of a project type to which the constant belongs.
        /// </summary>
        public DomainId ProjectTypeId { get; set; }

        /// <summary>
        /// AdministratorLabel and ConstantLabel carry no documented meaning here. ConstantValue
        /// holds the label text that is applied.
        /// </summary>
        public String AdministratorLabel { get; set; }

        public String ConstantLabel { get; set; }

        /// <summary>
        /// The constant's label value.
        /// </summary>
        public String ConstantValue { get; set; }

        /// <summary>
        /// Returns information about who created the project and also when it was
        /// created. The property Created.DateTime will contain a value that is
        /// created by the server in the timezone of the webserver.
        /// Time is reported in UTC.
        /// </summary>
        public ModificationInfo Created
        {
            get
            {
                return this.GetCreatedInfo();
            }
            internal set
            {
                this.SetCreatedInfo(value);
            }
        }

        /// <summary>
        /// Returns information about who last modified the project and also when it was
        /// last modified. The property LastModified.DateTime will contain a value that is
        /// created by the server in the timezone of the webserver. Time is reported in UTC.
        /// </summary>
        public ModificationInfo LastModified
        {
            get
            {
                return this.GetLastModifiedInfo();
            }
            internal set
            {
                this.SetLastModifiedInfo(value);
            }
        }
    }
}
