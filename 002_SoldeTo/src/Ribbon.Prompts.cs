using System.Collections.Generic;
using Microsoft.Office.Interop.Word;

namespace SoldeTo
{
    public partial class Ribbon
    {
        /// <summary>
        /// Appends the prompt symbols to the range, each in its symbol font; the range grows to
        /// hold them.
        /// </summary>
        internal static void AddPromptSymbols(Range range, List<PromptSymbol> promptSymbols)
        {
            foreach (PromptSymbol symbol in promptSymbols)
            {
                Range at = range.Duplicate;
                at.Collapse(WdCollapseDirection.wdCollapseEnd);
                at.InsertAfter(((char)symbol.Code).ToString());
                at.Font.Name = symbol.Font;
                range.End = at.End;
            }
        }
    }
}
