namespace SoldeTo
{
    /// <summary>
    /// The add-in object as the shared code reaches it: the running instance and its Word
    /// application.
    /// </summary>
    public partial class ThisAddIn
    {
        public static ThisAddIn Instance { get; set; }

        public Microsoft.Office.Interop.Word.Application Application { get; set; }

        /// <summary>
        /// Set once start-up is done; until then the ribbon callbacks answer empty.
        /// </summary>
        public bool startupCompleted;

        /// <summary>
        /// Word's build number ("14..." is Word 2010).
        /// </summary>
        public string Build => Application.Build;
    }
}
