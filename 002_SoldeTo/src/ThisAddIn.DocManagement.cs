using SoldeTo.DocManagement;

namespace SoldeTo
{
    public partial class ThisAddIn
    {
        /// <summary>The doc-ID entry points the document-management integrations call (through ComVisibleObject).</summary>
        public IDocManagementUtilities DocManagementUtilities { get; } = new DocManagementUtilities();
    }
}
