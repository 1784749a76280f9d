// Stands in for Office's COMAddIns (Microsoft.Office.Core): the look-up by value that callers make
// without a reference argument.
namespace Microsoft.Office.Core
{
    public partial class COMAddIns
    {
        public COMAddIn Item(object Index) => Item(ref Index);
    }
}
