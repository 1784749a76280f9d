namespace SoldeTo.Windows.ParagraphNumbering.Util
{
    /// <summary>
    /// The manager's Marshal.ReleaseComObject calls land here: a Word object is released when it is
    /// a COM object (Word's interop); other objects, such as the Word stand-in's, hold nothing to
    /// release.
    /// </summary>
    internal static class Marshal
    {
        public static int ReleaseComObject(object o)
        {
            return System.Runtime.InteropServices.Marshal.IsComObject(o) ? System.Runtime.InteropServices.Marshal.ReleaseComObject(o) : 0;
        }
    }
}
