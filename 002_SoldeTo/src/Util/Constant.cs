namespace SoldeTo.Common
{
    /// <summary>
    /// Tags and line breaks the add-in writes into documents.
    /// </summary>
    public static class Constant
    {
        public const string LxLetterhead = "LX-LETTERHEAD";
        /// <summary>
        /// Word's line break (vertical tab) within a paragraph.
        /// </summary>
        public const string VT = "\v";
        public const string VTVT = "\v\v";
        public const string CRLF = "\r\n";
    }
}
