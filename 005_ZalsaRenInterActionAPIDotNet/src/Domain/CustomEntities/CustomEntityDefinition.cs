/*
 * Describes a custom entity type: its identifier, singular and plural display names, a
 * FieldIdentifierForIdField string, and created and last-modified info.
 */
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;

namespace ZalsaRen.InterAction.API.DotNet.Domain.CustomEntities
{
    public class CustomEntityDefinition : DomainObject, IModificationInfo
    {
        public string EntityIdentifier { get; set; }

        public string DisplayName { get; set; }

        public string DisplayNamePlural { get; set; }

        public string FieldIdentifierForIdField { get; set; }

        public ModificationInfo Created { get { return GetCreatedInfo(); } internal set { SetCreatedInfo(value); } }

        public ModificationInfo LastModified { get { return GetLastModifiedInfo(); } internal set { SetLastModifiedInfo(value); } }
    }
}
