/*
 * Builds two addenda in a fresh Word document, each in its own section, with a hyperlink pointing
 * to the second. It deletes the first addendum the way the delete window would, then checks that
 * the survivor and the link are both renumbered.
 */
using System.Linq;
using Microsoft.Office.Interop.Word;
using SoldeTo;
using SoldeTo.Util;
using Xunit;

namespace AddIn.Tests
{
    [Collection("WebApi")]
    public class AddendaTests
    {
        /// <summary>An addendum as the insert window leaves it: its own section, the titled controls, the bookmark.</summary>
        private static void AddAddendum(Document doc, string type, string number, string title)
        {
            // The break goes before the final paragraph mark, so each addendum opens a new-page
            // section after all earlier content.
            doc.Range(doc.Content.End - 1, doc.Content.End - 1).InsertBreak(WdBreakType.wdSectionBreakNextPage);
            Range at = doc.Range(doc.Content.End - 1, doc.Content.End - 1);
            at.Text = $"{type} {number} {title}";
            // Start of the number inside the inserted text: for "Appendix 2 Maps" it is at.Start +
            // 8 + 1, so the control spans the single character "2".
            int n = at.Start + type.Length + 1;
            at.ContentControls.Add(WdContentControlType.wdContentControlRichText, doc.Range(n, n + number.Length)).Title = type;
            at.ContentControls.Add(WdContentControlType.wdContentControlRichText).Title = "Addenda title";
            // Setting Text made at grow over the inserted text, so the bookmark spans the whole
            // title line.
            doc.Bookmarks.Add("Addenda" + title, at);
        }

        [Fact]
        public void Deleting_an_addendum_renumbers_the_rest_and_their_cross_references()
        {
            var doc = new Application().Documents.Add();
            // Gives the static add-in instance the document's Word application before the Utils
            // calls below run.
            ThisAddIn.Instance = new ThisAddIn { Application = doc.Application };
            doc.Content.Text = "See ";
            AddAddendum(doc, "Appendix", "1", "Deeds");
            AddAddendum(doc, "Appendix", "2", "Maps");
            // The link sits right after "See " and still shows the old number, 2, of the Maps
            // addendum.
            doc.Hyperlinks.Add(doc.Range(4, 4), "#AddendaMaps", TextToDisplay: "Appendix 2");

            // As AddendaDelete's OK does: the section with the break before it, then renumbering.
            Range section = doc.Sections[2].Range;
            // Section 2 holds the Deeds addendum. Leaving out its own closing break and taking in
            // the break before it removes the section without leaving an empty one.
            section.MoveEnd(WdUnits.wdCharacter, -1);
            section.MoveStart(WdUnits.wdCharacter, -1);
            section.Delete();
            Utils.UpdateAddendaIndexes();
            Utils.UpdateAddendaCrossReferences();

            // Both the link text and the Maps title drop from 2 to 1.
            Assert.Equal("Appendix 1", doc.Hyperlinks.Cast<Hyperlink>().Single().TextToDisplay);
            Assert.Equal("Appendix 1 Maps", doc.ContentControls.Cast<ContentControl>().Single(c => c.Title == "Addenda title").Range.Text);
        }
    }
}
