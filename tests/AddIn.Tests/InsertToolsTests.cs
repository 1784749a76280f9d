/*
 * Runs Insert group commands directly against the Word document the RibbonTest base provides.
 * These are the initial block in headers, the prompt symbol, the company-configured symbols menu
 * and the date refresher. Each test sets up text and selection, then calls the command object the
 * ribbon button would call. Afterwards it reads headers, shapes, styles, content controls and
 * document properties back.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using Newtonsoft.Json;
using SoldeTo;
using SoldeTo.Util;
using SoldeTo.Windows;
using Xunit;

namespace AddIn.Tests
{
    /// <summary>The Insert group's and document info's commands, from behind the licence gate.</summary>
    [Collection("WebApi")]
    public class InsertToolsTests : RibbonTest
    {
        public InsertToolsTests(WebApiServer server) : base(server)
        {
        }

        [Fact]
        public void Initial_block_puts_a_boxed_caption_in_the_header_and_takes_it_out_again()
        {
            document.Content.Text = "Agreement";
            HeaderFooter header = document.Sections[1].Headers[WdHeaderFooterIndex.wdHeaderFooterPrimary];

            // As AddInitialBlock does once the numbering toolbar (a WPF window) is restored.
            new InitialBlockToggler().InsertInitialBlock(true);
            // Shape, caption, style and tag are all read before toggling, because the toggle
            // removes the box and its control.
            Shape box = header.Shapes.Cast<Shape>().Single();
            string caption = box.TextFrame.TextRange.Paragraphs[1].Range.Text;
            string style = ((Style)box.TextFrame.TextRange.Paragraphs[1].get_Style()).NameLocal;
            string tag = header.Range.ContentControls[1].Tag;
            new InitialBlockToggler().ToggleInitialBlock();

            Assert.Equal(("Please Initial\r", "Please Initial", "IN-INITIALBLOCK"), (caption, style, tag));
            // The box goes with the control it is anchored in (the stand-in keeps no anchors).
            Assert.Equal(0, header.Range.ContentControls.Count);
            // The document property records the block as switched off once the toggle has run.
            Assert.Equal("false", DocumentPropertyUtil.ReadProperty("IN-INITIALBLOCK-ON"));
        }

        [Fact]
        public void Initial_block_comes_out_of_the_own_header_of_a_continuous_section_too()
        {
            document.Content.Text = "Agreement\rSchedule";
            // Position 10 lies just after "Agreement" and its paragraph mark, so the continuous
            // break starts section 2 at "Schedule".
            document.Range(10, 10).InsertBreak(WdBreakType.wdSectionBreakContinuous);
            HeaderFooter header = document.Sections[2].Headers[WdHeaderFooterIndex.wdHeaderFooterPrimary];
            // Unlinking gives section 2 a header of its own, so the insert and the removal must
            // reach that header rather than the first section's.
            header.LinkToPrevious = false;

            new InitialBlockToggler().InsertInitialBlock(true);
            int inserted = header.Range.ContentControls.Count;
            new InitialBlockToggler().ToggleInitialBlock();

            Assert.Equal((1, 0), (inserted, header.Range.ContentControls.Count));
            Assert.Equal("false", DocumentPropertyUtil.ReadProperty("IN-INITIALBLOCK-ON"));
        }

        [Fact]
        public void Insert_prompt_adds_the_prompt_symbol_in_the_prompt_style_after_the_selection()
        {
            document.Content.Text = "Dear ";
            // The cursor sits after "Dear ", at the end of the text and before the final paragraph
            // mark.
            document.Range(5, 5).Select();

            new Ribbon.RibbonCommands().InsertPromptSymbolsAtSelection();

            // On the first use in a session the symbol replaces the space before it.
            Range symbol = document.Range(document.Content.End - 2, document.Content.End - 1);
            // The symbol is the character just before the document's closing paragraph mark.
            Assert.StartsWith("Dear ", document.Content.Text);
            Assert.Equal(("l", "Wingdings", "Prompt"), (symbol.Text, symbol.Font.Name, ((Style)symbol.get_Style()).NameLocal));
        }

        [Fact]
        public void Symbols_menu_lists_the_firms_symbols_and_its_button_types_one()
        {
            // "#Legal" becomes a separator titled Legal, and "A7=Section" becomes a button tagged
            // A7 that types §, as both the label and the document text show. The asserted ids
            // LXCustomSymbol1 and LXCustomSymbol2 follow the order of the entries.
            var settings = new { Sections = new[] { new { SectionName = "Tools", KeyValues = new Dictionary<string, string> { ["SymbolsMenu"] = "#Legal,A7=Section,-,B6=Paragraph" } } } };
            server.Answers["GetCompanySettings"] = q => (200, JsonConvert.SerializeObject(new { StatusCode = 200, Data = settings }));
            WebApiServer.ForgetCompanySettings();
            document.Content.Text = "See 4.";
            // The selection is at position 4, just before "4", so the typed § lands there.
            document.Range(4, 4).Select();
            // The finally block drops the settings answer even when an assert fails, since this
            // class has no Dispose of its own to do it.
            try
            {
                string menu = addIn.Ribbon.GetDynamicContent(new Control { Id = "MenuSymbols" });
                Ribbon.TypeSymbolOf(new Control { Id = "LXCustomSymbol2", Tag = "A7" });

                Assert.Contains("<menuSeparator id =\"LXCustomSymbol1\" title =\"Legal\"/>", menu);
                Assert.Contains("<button id=\"LXCustomSymbol2\" label=\" § (Section) \" onAction=\"OnSymbolButtonClick\"  tag=\"A7\"/>", menu);
                Assert.Equal("See §4.\r", document.Content.Text);
            }
            finally
            {
                server.Answers.TryRemove("GetCompanySettings", out _);
                WebApiServer.ForgetCompanySettings();
            }
        }

        [Fact]
        public void Update_dates_rewrites_date_fields_and_date_controls_with_today()
        {
            document.Content.Text = "Dated \rDate: 2 January 2020";
            // A DATE field after "Dated " with a day-month-year picture, so the update rewrites it
            // in that format.
            document.Fields.Add(document.Range(6, 6), WdFieldType.wdFieldDate, "\\@ \"d MMMM yyyy\"");
            ContentControl date = document.Paragraphs[2].Range.ContentControls.Add(WdContentControlType.wdContentControlRichText);
            date.Title = "Date";
            // With title Date and tag LX-TEMPLATE, the command refreshes this control: its old
            // text is replaced by today in the default date format.
            date.Tag = "LX-TEMPLATE";

            new Ribbon.RibbonCommands().UpdateDateFieldsAndControls();

            string today = DateTime.Now.ToString("d MMMM yyyy", CultureInfo.CreateSpecificCulture("en-US"));
            Assert.Equal("Dated " + today, document.Paragraphs[1].Range.Text.TrimEnd('\r'));
            Assert.Equal(DateTime.Now.ToString(Utils.GetDefaultDateFormat(), CultureInfo.CreateSpecificCulture("en-US")), date.Range.Text);
        }
    }
}
