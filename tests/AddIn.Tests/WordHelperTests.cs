/*
 * Checks the Word helpers that are handed a document directly. It covers lifting and restoring
 * protection with a password from a replaceable handler, remembering a password that worked, and
 * pausing and restoring track changes under revision protection. It also covers filling a content
 * control and hiding its line when the value is empty, and reading a label grid's size from its
 * recipient controls.
 */
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Word;
using SoldeTo.Common.General;
using SoldeTo.Util;
using Xunit;

namespace AddIn.Tests
{
    public class WordHelperTests
    {
        /// <summary>
        /// Unlike the window tests, no add-in instance is set, since each helper here receives the
        /// document.
        /// </summary>
        private static Document NewDocument(string text)
        {
            var document = new Application().Documents.Add();
            document.Content.Text = text;
            return document;
        }

        [Fact]
        public void Protection_is_lifted_for_an_edit_and_restored_with_its_password()
        {
            var document = NewDocument("Dear Sir");
            document.Protect(WdProtectionType.wdAllowOnlyFormFields, true, "secret-1");
            // The static handler takes the place of the password prompt; each test assigns its
            // own.
            ProtectionManagerCommon.GetPasswordHandler = () => "secret-1";

            var manager = new ProtectionManagerCommon(document);
            manager.UnprotectIfNeeded();
            // Form-field protection would refuse this edit, so it succeeds only while the manager
            // has the document unprotected.
            document.Content.InsertAfter("\rYours truly");
            manager.ReProtectIfNeeded();

            Assert.Equal(WdProtectionType.wdAllowOnlyFormFields, document.ProtectionType);
            Assert.Equal("Dear Sir\rYours truly\r", document.Content.Text);
            // A wrong password failing shows the document was protected again with a password, not
            // left open.
            Assert.Throws<COMException>(() => document.Unprotect("other"));
        }

        [Fact]
        public void Wrong_password_leaves_the_document_locked_and_a_good_one_is_remembered()
        {
            var locked = NewDocument("A");
            locked.Protect(WdProtectionType.wdAllowOnlyReading, true, "secret-2");
            ProtectionManagerCommon.GetPasswordHandler = () => "wrong";
            // The wrong password leaves the protection in place, so the edit below throws.
            new ProtectionManagerCommon(locked).UnprotectIfNeeded();
            Assert.Throws<COMException>(() => locked.Content.Text = "B");

            int prompts = 0;
            // Counting calls shows whether a later document is unlocked without asking again.
            ProtectionManagerCommon.GetPasswordHandler = () => { prompts++; return "secret-2"; };
            new ProtectionManagerCommon(locked).UnprotectIfNeeded();
            var next = NewDocument("C");
            next.Protect(WdProtectionType.wdAllowOnlyReading, true, "secret-2");
            // A fresh manager on another document with the same password unlocks it with no second
            // prompt, so the good password is kept beyond the manager that found it.
            new ProtectionManagerCommon(next).UnprotectIfNeeded();

            Assert.Equal(1, prompts);
            Assert.Equal(WdProtectionType.wdNoProtection, next.ProtectionType);
        }

        [Fact]
        public void Track_changes_are_turned_off_and_back_on_through_the_protection()
        {
            var document = NewDocument("Clause");
            document.TrackRevisions = true;
            document.Protect(WdProtectionType.wdAllowOnlyRevisions);

            var disabler = new TrackChangesDisablerCommon(document);
            disabler.DisableTrackChanges();
            Assert.False(document.TrackRevisions);
            Assert.Equal(WdProtectionType.wdAllowOnlyRevisions, document.ProtectionType);

            // Raising the count once means two restores are needed: the first leaves tracking off,
            // the second turns it back on.
            disabler.IncreaseRestoreCount();
            disabler.RestoreTrackChanges();
            Assert.False(document.TrackRevisions);
            disabler.RestoreTrackChanges();
            Assert.True(document.TrackRevisions);
            Assert.Equal(WdProtectionType.wdAllowOnlyRevisions, document.ProtectionType);
        }

        [Fact]
        public void Pane_fills_a_control_and_hides_its_line_when_empty()
        {
            var document = NewDocument("File: X\rBody");
            // Range 6 to 7 is the "X" after "File: ".
            var cc = document.ContentControls.Add(WdContentControlType.wdContentControlRichText, document.Range(6, 7));
            cc.Title = "File Number";

            // The trailing space is dropped, giving "File: 123", and the line stays visible
            // (Hidden 0).
            PaneUtils.FillAndHide(cc, "123 ");
            Assert.Equal("File: 123\rBody\r", document.Content.Text);
            Assert.Equal(0, document.Paragraphs[1].Range.Font.Hidden);

            // An empty value leaves a single space in the control and hides the first paragraph up
            // to, but not including, its mark (-1 is Word's true), while the next paragraph stays
            // visible.
            PaneUtils.FillAndHide(cc, "");
            Assert.Equal(" ", cc.Range.Text);
            Assert.Equal(-1, document.Range(0, document.Paragraphs[1].Range.End - 1).Font.Hidden);
            Assert.Equal(0, document.Paragraphs[2].Range.Font.Hidden);
        }

        [Fact]
        public void Label_grid_is_measured_from_the_recipient_controls()
        {
            var document = NewDocument("");
            var table = document.Tables.Add(document.Range(0, 0), 2, 3);
            for (int row = 1; row <= 2; row++)
                for (int column = 1; column <= 3; column++)
                {
                    var cell = table.Cell(row, column).Range;
                    // A collapsed range at the cell's start puts one control inside each of the
                    // six cells.
                    var cc = document.ContentControls.Add(WdContentControlType.wdContentControlRichText, document.Range(cell.Start, cell.Start));
                    cc.Title = "Recipient";
                    cc.Tag = "LX-TEMPLATE";
                }

            // The expected pair (2, 3) matches the table's 2 rows and 3 columns.
            Assert.Equal(new System.Collections.Generic.KeyValuePair<int, int>(2, 3), DocumentUtils.GetLabelTemplatePositions(document));
        }
    }
}
