/*
 * Exercises the doc ID footer stamp and the draft date header stamp by running the code their
 * windows' OK and Remove buttons run. It also covers the doc ID that the DMS save path adds from a
 * JSON profile. The RibbonTest base supplies the Word document, the add-in and the web API server.
 * The constructor gives the document text and forces iManage. Dispose withdraws the canned server
 * answers and forgets the company settings, so later tests in the WebApi collection see the
 * defaults. Tests that set company settings also clear the offline cache, because an earlier
 * cached GetCompanySettings answer would otherwise be served instead.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using Newtonsoft.Json;
using SoldeTo;
using SoldeTo.Common;
using SoldeTo.Common.OfflineMode;
using SoldeTo.DocManagement;
using SoldeTo.Util;
using SoldeTo.Windows;
using Xunit;

namespace AddIn.Tests
{
    /// <summary>
    /// Doc ID and draft date stamp, from behind the licence gate: their windows are WPF, which cannot
    /// open here, so the test does what the window's OK does; and the doc ID as the
    /// document-management system asks for it.
    /// </summary>
    [Collection("WebApi")]
    public class DocIdTests : RibbonTest
    {
        public DocIdTests(WebApiServer server) : base(server)
        {
            document.Content.Text = "Lease";
            ThisAddIn.UsedDMS = DocumentManagementSystem.iManage;
        }

        public override void Dispose()
        {
            foreach (string method in new[] { "DownloadTopDraftDateStampAsXml", "GetCompanySettings" })
                server.Answers.TryRemove(method, out _);
            WebApiServer.ForgetCompanySettings();
            base.Dispose();
        }

        /// <summary>
        /// The first section's primary footer, where each doc ID test looks for the stamp.
        /// </summary>
        private Range Footer => document.Sections[1].Footers[WdHeaderFooterIndex.wdHeaderFooterPrimary].Range;

        [Fact]
        public void Doc_id_goes_into_the_footer_with_the_file_name_and_the_author()
        {
            // With no user signed in (no auth key) the author is the document's last author.
            document.BuiltInDocumentProperties[WdBuiltInProperty.wdPropertyLastAuthor].Value = "Anna Smith";

            // As the window's OK does with every page and the author checked.
            var stamp = new DocIdStamp();
            stamp.RbEveryPage.IsChecked = true;
            stamp.CbIncludeAuthorId.IsChecked = true;
            stamp.OnOkButtonClick();

            ContentControl control = Footer.ContentControls.Cast<ContentControl>().Single();
            // The control's text is the document's full name, then " - ", then the last author set
            // above.
            Assert.Equal((DocIdStamp.DOCUMENT_ID_CONTROL_TAG, document.FullName + " - Anna Smith"), (control.Tag, control.Range.Text));
            Assert.Equal("DocsID", ((Style)control.Range.Paragraphs[1].get_Style()).NameLocal);
            Assert.Equal("4", DocumentPropertyUtil.ReadProperty(DocIdStamp.DOCUMENT_ID_SETTING_PROP, document));
            Assert.True(DocIdStamp.HasDocIDFound(document));
        }

        [Fact]
        public void Dms_save_stamps_the_doc_id_from_its_profile_and_updates_it_on_the_next_version()
        {
            var settings = new { Sections = new[] { new { SectionName = "DocumentManagement", KeyValues = new Dictionary<string, string> { ["AutoAddDocIdOnSave"] = "1", ["DocumentVersionPrefix"] = "v" } } } };
            server.Answers["GetCompanySettings"] = q => (200, JsonConvert.SerializeObject(new { StatusCode = 200, Data = settings }));
            WebApiServer.ForgetCompanySettings();
            OfflineModeManager.ClearCache("");
            // With the description off, the ID is number, prefix and version: 1001 + v + 1 gives
            // 1001v1.
            DocManagementUtilities.SaveSettings(new DocManagementSettings { DocumentDescription = false });

            // 0 is the success code, unlike the -1 and -2 returned for bad input in DmsTests.
            int first = addIn.DocManagementUtilities.AddDocumentID("{\"DocumentNumber\":\"1001\",\"DocumentVersion\":\"1\"}", true);
            // Read before the second save. The footer range's text ends in its paragraph mark,
            // which is why the expected value carries \r.
            string firstId = Footer.Text;
            // The next version rewrites the text of the existing control rather than adding a
            // second one, and Single below checks this.
            addIn.DocManagementUtilities.AddDocumentID("{\"DocumentNumber\":\"1001\",\"DocumentVersion\":\"2\"}", true);

            Assert.Equal((0, "1001v1\r"), (first, firstId));
            Assert.Equal("1001v2", Footer.ContentControls.Cast<ContentControl>().Single().Range.Text);
        }

        [Fact]
        public void A_doc_id_removed_in_the_window_is_not_put_back_by_the_next_dms_save()
        {
            var settings = new { Sections = new[] { new { SectionName = "DocumentManagement", KeyValues = new Dictionary<string, string> { ["AutoAddDocIdOnSave"] = "1" } } } };
            server.Answers["GetCompanySettings"] = q => (200, JsonConvert.SerializeObject(new { StatusCode = 200, Data = settings }));
            WebApiServer.ForgetCompanySettings();
            OfflineModeManager.ClearCache("");
            addIn.DocManagementUtilities.AddDocumentID("{\"DocumentNumber\":\"1002\",\"DocumentVersion\":\"1\"}", true);
            // Captured before the removal to show that the save really stamped the document.
            bool stamped = DocIdStamp.HasDocIDFound(document);

            // As the window's OK does with Remove (whole document) chosen.
            var stamp = new DocIdStamp();
            stamp.RbRemove.IsChecked = true;
            stamp.OnOkButtonClick();
            // Same document number at version 2. Because the removal set the skip flag, no control
            // comes back and NeedsDocIdUpdate reports false.
            addIn.DocManagementUtilities.AddDocumentID("{\"DocumentNumber\":\"1002\",\"DocumentVersion\":\"2\"}", true);

            Assert.True(stamped);
            Assert.Equal(0, Footer.ContentControls.Count);
            Assert.True(DocIdStamp.SkipDocIdAutoUpdateForThisDoc(document));
            Assert.False(addIn.DocManagementUtilities.NeedsDocIdUpdate(false, "1002", "2"));
        }

        [Fact]
        public void Draft_date_stamp_goes_into_the_header_in_the_firms_layout_and_the_remove_button_takes_it_out()
        {
            // A content control template whose alias {0} is filled by string.Format, with "#" as
            // its content. The firm's layout uses one for the number and one for the date.
            const string property = "<w:sdt><w:sdtPr><w:alias w:val='{0}'/><w:tag w:val='LX-DRAFTDATESTAMP-PROPERTY'/></w:sdtPr><w:sdtContent><w:r><w:t>#</w:t></w:r></w:sdtContent></w:sdt>";
            string layout = "<w:document xmlns:w='http://schemas.openxmlformats.org/wordprocessingml/2006/main'><w:body><w:p><w:r><w:t>DRAFT </w:t></w:r>" + string.Format(property, "Number")
                + "</w:p><w:p>" + string.Format(property, "Date") + "</w:p></w:body></w:document>";
            // The layout goes out as a JSON string, since the answer body is serialised.
            server.Answers["DownloadTopDraftDateStampAsXml"] = q => (200, JsonConvert.SerializeObject(layout));
            Range header = document.Sections[1].Headers[WdHeaderFooterIndex.wdHeaderFooterPrimary].Range;

            // As the window's OK does with top margin, draft 3, the current date without the time.
            var settings = new DraftDateStamp.DraftDateSettings { Position = DraftDateStampLocation.TopMargin, Date = DraftDateStampDateType.CurrentDate, Number = 3 };
            new DraftDateStamp().OnOkButtonClick(settings, "3", false, "Draft date stamp");
            // Tag, text and title are read into a tuple before the remove button runs, because the
            // removal deletes this control.
            ContentControl stamp = header.ContentControls.Cast<ContentControl>().First();
            (string, string, bool) inserted = (stamp.Tag, stamp.Range.Text, stamp.Title.EndsWith("|8|3"));
            new DraftDateStamp().OnRemoveButtonClick();

            // The Number control becomes 3 after "DRAFT ", the paragraph break stays, and the Date
            // control becomes today formatted as MMMM d, yyyy in en-US.
            Assert.Equal(("LX-DRAFTDATESTAMP", "DRAFT 3\r" + DateTime.Now.ToString("MMMM d, yyyy", new CultureInfo("en-US")), true), inserted);
            Assert.Equal(0, header.ContentControls.Count);
        }

        [Fact]
        public void Draft_date_stamp_goes_into_the_header_in_the_built_in_layout_when_the_firm_has_none()
        {
            // With a serialised empty layout as the answer, the stamp falls back to the built-in
            // layout, which gives the same DRAFT n and date lines.
            server.Answers["DownloadTopDraftDateStampAsXml"] = q => (200, "\"\"");
            Range header = document.Sections[1].Headers[WdHeaderFooterIndex.wdHeaderFooterPrimary].Range;

            // As the window's OK does with top margin, draft 4, the current date without the time.
            var settings = new DraftDateStamp.DraftDateSettings { Position = DraftDateStampLocation.TopMargin, Date = DraftDateStampDateType.CurrentDate, Number = 4 };
            new DraftDateStamp().OnOkButtonClick(settings, "4", false, "Draft date stamp");

            ContentControl stamp = header.ContentControls.Cast<ContentControl>().Single();
            Assert.Equal(("LX-DRAFTDATESTAMP", "DRAFT 4\r" + DateTime.Now.ToString("MMMM d, yyyy", new CultureInfo("en-US"))), (stamp.Tag, stamp.Range.Text));
        }
    }
}
