using System.Collections.Generic;
using Microsoft.Office.Interop.Word;
using Newtonsoft.Json;
using SoldeTo;
using SoldeTo.Common.OfflineMode;
using Xunit;

namespace AddIn.Tests
{
    /// <summary>
    /// The run-in headings and the table of contents they lead to (the RunInHeadings and TableOfContent buttons),
    /// from the firm's settings; each begins behind the licence check.
    /// </summary>
    [Collection("WebApi")]
    public class RunInHeadingsTests : System.IDisposable
    {
        private readonly WebApiServer server;
        private readonly Document document = new Application().Documents.Add();

        public RunInHeadingsTests(WebApiServer server)
        {
            this.server = server;
        }

        private void FirmSettings(string section, Dictionary<string, string> values)
        {
            var settings = new { Sections = new[] { new { SectionName = section, KeyValues = values } } };
            server.Answers["GetCompanySettings"] = q => (200, JsonConvert.SerializeObject(new { StatusCode = 200, Data = settings }));
            WebApiServer.ForgetCompanySettings();
            OfflineModeManager.ClearCache("");
        }

        public void Dispose()
        {
            server.Answers.TryRemove("GetCompanySettings", out _);
            WebApiServer.ForgetCompanySettings();
            OfflineModeManager.ClearCache("");
        }

        [Fact]
        public void A_styles_run_in_heading_made_as_the_window_makes_it_goes_into_the_table_of_contents_at_the_styles_level()
        {
            FirmSettings("Styles", new Dictionary<string, string> { ["RunInHeadingEndsWith"] = ": " });
            ThisAddIn.Instance = new ThisAddIn { Application = document.Application };
            document.Content.Text = "Scope: The deal covers the land.\rPrice: It is paid at closing.";
            document.Styles.Add("Clause").ParagraphFormat.OutlineLevel = WdOutlineLevel.wdOutlineLevel2;
            foreach (Paragraph paragraph in document.Paragraphs) paragraph.set_Style((object)"Clause");

            // As the run-in headings window's Apply does for a style it has no definition of yet.
            RunInHeadingDefinition definition = RunInHeadingDefinition.CreateNewObject("Clause");
            foreach (Paragraph paragraph in document.Paragraphs) definition.ApplyRunInHeading(paragraph);
            // As its Table of Contents tab has the TOC window build the table: from the TC fields only.
            var toc = document.TablesOfContents.Add(document.Range(0, 0), UseHeadingStyles: false, UseFields: true);

            Assert.Equal("Scope\t1\rPrice\t1\r", toc.Range.Text);
            Assert.Equal("TOC 2", ((Style)toc.Range.Paragraphs[1].get_Style()).NameLocal);
        }
    }
}
