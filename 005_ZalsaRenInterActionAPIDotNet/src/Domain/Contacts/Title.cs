/*
 * Holds one selectable name title with its display text, language, display order, update action
 * and modification info.
 */
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;

namespace ZalsaRen.InterAction.API.DotNet.Domain.Contacts
{
    public class Title : DomainObject, IModificationInfo
    {
        /// <summary>
        /// Returns DisplayValue, so the title shows as its text wherever it is turned into a
        /// string, and gives null while DisplayValue is unset.
        /// </summary>
        public override string ToString() { return DisplayValue; }

        public ModificationInfo Created { get { return GetCreatedInfo(); } internal set { SetCreatedInfo(value); } }

        public ModificationInfo LastModified { get { return GetLastModifiedInfo(); } internal set { SetLastModifiedInfo(value); } }

        public string DisplayValue { get; set; }

        public DomainId LanguageId { get; set; }

        public int DisplayOrder { get; set; }

        public UpdateActionIndicator UpdateAction { get; set; }
    }
}
