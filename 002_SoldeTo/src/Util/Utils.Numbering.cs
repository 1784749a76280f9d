using Microsoft.Office.Interop.Word;
using System;

namespace SoldeTo.Util
{
    public static partial class Utils
    {
        /// <summary>
        /// An underline Word reports, as one of the WdUnderline kinds; the undefined marker of a
        /// mixed range, or any other value, gives no underline.
        /// </summary>
        public static WdUnderline GetValidUnderlineValue(WdUnderline underline)
        {
            return Enum.IsDefined(typeof(WdUnderline), underline) ? underline : WdUnderline.wdUnderlineNone;
        }
    }
}
