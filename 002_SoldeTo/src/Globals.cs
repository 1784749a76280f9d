namespace SoldeTo
{
    internal partial class Globals
    {
        internal static ThisAddIn ThisAddIn => SoldeTo.ThisAddIn.Instance;

        /// <summary>
        /// The runtime's factory for host items over Word's documents.
        /// </summary>
        internal static Microsoft.Office.Tools.Word.ApplicationFactory Factory { get; } = new Microsoft.Office.Tools.Word.ApplicationFactory();
    }
}
