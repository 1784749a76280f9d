// Stands in for the core's folder model (ZalsaRen.InterAction.API.Core.Models): the folder fields the
// folder director and 009's folder services read and set.
using Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.Core.Models
{
    public class FolderModel
    {
        public DomainId FolderId { get; set; }
        public string Name { get; set; }
        public DomainId FolderClassId { get; set; }
        /// <summary>True for a folder that holds the firm's personnel.</summary>
        public bool IsFirmPersonnelFolder { get; set; }
    }
}
