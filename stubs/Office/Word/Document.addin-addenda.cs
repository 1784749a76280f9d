// Stands in for Word's sections (Microsoft.Office.Interop.Word) as pasting or deleting text with section
// breaks changes them: each section keeps its object while text elsewhere comes and goes.
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Interop.Word
{
    public partial class Document
    {
        /// <summary>
        /// Replaces [s, e) of the story. In the main story a section whose break goes is merged into the one
        /// after it, and each break put in starts a new section where it lands.
        /// </summary>
        internal static void ReplaceKeepingSections(Story story, int s, int e, string text, IList<Props> fmt = null)
        {
            Document document = story.Doc;
            if (document == null || story != document.Main)
            {
                story.Replace(s, e, text, fmt);
                return;
            }
            document.ReplaceInMain(s, e, text, fmt);
        }

        private void ReplaceInMain(int s, int e, string text, IList<Props> fmt)
        {
            SectionList();
            s = System.Math.Max(0, System.Math.Min(s, Main.Length)); e = System.Math.Max(s, System.Math.Min(e, Main.Length));
            int before = Main.Chars.ToString(0, s).Count(c => c == Story.SectionBreak);
            int removed = Main.Chars.ToString(s, e - s).Count(c => c == Story.SectionBreak);
            Main.Replace(s, e, text, fmt);
            SectionObjects.RemoveRange(before, removed);
            for (int i = (text ?? "").Count(c => c == Story.SectionBreak); i > 0; i--)
            {
                var section = new Section(this);
                SectionObjects[System.Math.Min(before, SectionObjects.Count - 1)].PageSetup.CopyTo(section.PageSetup);
                SectionObjects.Insert(before, section);
            }
        }
    }
}
