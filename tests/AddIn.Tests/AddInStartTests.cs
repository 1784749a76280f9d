/*
 * Starts the add-in on a Word application and checks three things: which connector it hands out,
 * how often Word events make the ribbon redraw, and that Unload stops both the redraws and the
 * started state. A second test walks every labelled control of the ribbon XML.
 */
using System.Linq;
using System.Xml.Linq;
using LordeTro.RemoteConnector;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using SoldeTo;
using Xunit;

namespace AddIn.Tests
{
    [Collection("WebApi")]
    public class AddInStartTests
    {
        /// <summary>
        /// Counts both kinds of invalidation together, so a test sees the total number of redraws
        /// asked of the ribbon.
        /// </summary>
        private class RibbonUI : IRibbonUI
        {
            public int Invalidations;
            public void Invalidate() => Invalidations++;
            public void InvalidateControl(string ControlID) => Invalidations++;
        }

        [Fact]
        public void Start_up_hands_out_the_connectors_and_redraws_the_ribbon_on_word_events_until_shut_down()
        {
            var word = new Application();
            ThisAddIn addIn = ThisAddIn.Load(word);
            var ui = new RibbonUI();
            addIn.Ribbon.Ribbon_Load(ui);

            word.Documents.Add().Content.Select();
            // Captured before Unload, so the later assertion can prove that the document added
            // after Unload caused no redraw.
            int redraws = ui.Invalidations;
            addIn.Unload();
            word.Documents.Add();

            Assert.Same(WordLXRemoteConnector.Instance, addIn.Connector);
            // Pins the number of redraws asked between Ribbon_Load and Unload at three.
            Assert.Equal(3, redraws);
            Assert.Equal(redraws, ui.Invalidations);
            Assert.False(addIn.startupCompleted);
        }

        [Fact]
        public void Every_control_of_the_ribbon_xml_is_labelled_once_the_add_in_has_started()
        {
            var word = new Application();
            word.Documents.Add();
            ThisAddIn addIn = ThisAddIn.Load(word);
            // Keeps only the controls whose getLabel callback is GetLabel, and wraps each id as a
            // RibbonTest.Control, the shape that GetLabel and GetVisible take.
            var controls = XDocument.Parse(addIn.Ribbon.GetCustomUI("Microsoft.Word.Document")).Descendants()
                .Where(e => (string)e.Attribute("getLabel") == "GetLabel").Select(e => new RibbonTest.Control { Id = (string)e.Attribute("id") }).ToList();

            var unlabelled = controls.Where(c => string.IsNullOrWhiteSpace(addIn.Ribbon.GetLabel(c))).Select(c => c.Id).ToList();
            // Cleared before the visibility assertion, which expects the first control to be
            // hidden once startupCompleted is false.
            addIn.startupCompleted = false;

            // Fixes the count of labelled controls, so adding or removing one in the ribbon XML
            // means updating this number.
            Assert.Equal(130, controls.Count);
            Assert.Empty(unlabelled);
            Assert.False(addIn.Ribbon.GetVisible(controls[0]));
        }
    }
}
