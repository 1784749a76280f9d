/*
 * Reads and removes a draft date stamp left in the Word document that was active when the object
 * was created. Read finds the document variable, decodes it into DraftDateSettings and copies its
 * values into the properties, which keep their defaults until Read runs. RemoveMetaData deletes
 * only the variable, while Delete erases only the bookmarked header text and clears
 * HasLegacyDraftDateStamp, so removing the whole stamp takes both calls.
 */
using System.Collections.Generic;
using System.Linq;
using SoldeTo.Common;
using Word = Microsoft.Office.Interop.Word;

namespace SoldeTo.Windows
{
    /// <summary>
    /// The draft date stamp as earlier versions left it in the active document: its settings in the
    /// document variable LX-DRAFTDATESTAMP (encoded as DraftDateSettings.Encode gives them) and its
    /// text under header bookmarks whose names start with LXDraftDateStamp.
    /// </summary>
    public class LegacyDraftDateStamp
    {
        private const string VARIABLE_NAME = "LX-DRAFTDATESTAMP";
        private const string BOOKMARK_PREFIX = "LXDraftDateStamp";

        /// <summary>
        /// Captured once at construction, so later calls act on this document even if another one
        /// becomes active.
        /// </summary>
        private readonly Word.Document document = Globals.ThisAddIn.Application.ActiveDocument;

        public bool HasLegacyDraftDateStamp { get; private set; }
        public int DraftNumber { get; private set; }
        public DraftDateStampLocation Location { get; private set; }
        public DraftDateStampDateType DateType { get; private set; }
        public bool IncludeTime { get; private set; }

        public void Read()
        {
            Word.Variable variable = Variable();
            HasLegacyDraftDateStamp = variable != null;
            if (variable != null)
            {
                var settings = new DraftDateStamp.DraftDateSettings();
                settings.Decode(variable.Value ?? "");
                DraftNumber = settings.Number;
                Location = settings.Position;
                DateType = settings.Date;
                IncludeTime = settings.IncludeTime;
            }
        }

        public void RemoveMetaData()
        {
            Variable()?.Delete();
        }

        /// <summary>Deletes the stamp's text from every header.</summary>
        public void Delete()
        {
            foreach (Word.Section section in document.Sections)
            {
                foreach (Word.HeaderFooter header in section.Headers)
                {
                    // The matching bookmarks are copied into a list first, so deleting their
                    // ranges does not change the collection being enumerated.
                    List<Word.Bookmark> stamps = header.Range.Bookmarks.Cast<Word.Bookmark>().Where(b => b.Name.StartsWith(BOOKMARK_PREFIX)).ToList();
                    foreach (Word.Bookmark stamp in stamps)
                    {
                        stamp.Range.Delete();
                    }
                }
            }
            HasLegacyDraftDateStamp = false;
        }

        private Word.Variable Variable()
        {
            // Returns null when there is no document or no variable whose name matches exactly,
            // case included.
            return document?.Variables?.Cast<Word.Variable>().FirstOrDefault(v => v.Name == VARIABLE_NAME);
        }
    }
}
