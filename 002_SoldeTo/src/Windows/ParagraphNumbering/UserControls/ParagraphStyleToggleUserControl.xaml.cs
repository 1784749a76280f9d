/*
 * Three buttons set how the selected numbering level's paragraphs are indented, using positions
 * read from the Word list template of the selected scheme. Each click first marks the selected
 * scheme as changed, then calls SetParagrapFormatOnListLevel with a hanging, none or first-line
 * mode. That method finds the template by the scheme's name and takes the list level at the
 * selected level's index. It then writes left indent, special indent type and special indent value
 * into the level's ParagraphFormat, converting Word's points to inches. Nothing is written unless
 * the DataContext is a ParagraphNumberingMainWindow.
 */
using SoldeTo.Windows.ParagraphNumbering.Interfaces;
using Microsoft.Office.Interop.Word;
using System.Windows;
using System.Windows.Controls;

namespace SoldeTo.Windows.ParagraphNumbering.UserControls
{
    public partial class ParagraphStyleToggleUserControl : UserControl
    {
        public ParagraphStyleToggleUserControl()
        {
            InitializeComponent();
        }

        private void HangButton_Click(object sender, RoutedEventArgs e)
        {
            // The scheme is flagged as changed before the lookup, so it stays flagged even if no
            // template or level is found below.
            this.MultiLevelButton_Changed(null, null);
            SetParagrapFormatOnListLevel(SpecialParagraphIndentation.HANGING);
        }

        private void WrapToNumberButton_Click(object sender, RoutedEventArgs e)
        {
            this.MultiLevelButton_Changed(null, null);
            SetParagrapFormatOnListLevel(SpecialParagraphIndentation.NONE);
        }

        private void WrapToMarginButton_Click(object sender, RoutedEventArgs e)
        {
            this.MultiLevelButton_Changed(null, null);
            SetParagrapFormatOnListLevel(SpecialParagraphIndentation.FIRST_LINE);
        }

        private void SetParagrapFormatOnListLevel(SpecialParagraphIndentation specialParagraphIndentationType)
        {
            MainAdvancedOptionsInterface mainAdvancedOptionsInterface = null;
            // Only the main window type is accepted here; any other DataContext leaves the
            // interface null and the method does nothing.
            if (this.DataContext is ParagraphNumberingMainWindow)
            {
                mainAdvancedOptionsInterface = this.DataContext as ParagraphNumberingMainWindow;
            }

            if (mainAdvancedOptionsInterface != null)
            {
                // With no selected scheme or no scheme name, an empty name is passed; a null
                // template ends the method without changes.
                var listTemplate = ListTemplateUtil.GetListTemplateByName(
                    mainAdvancedOptionsInterface?.SelectedParagraphNumberingScheme?.Name == null ? "" : mainAdvancedOptionsInterface?.SelectedParagraphNumberingScheme?.Name
                    );
                if (listTemplate != null)
                {
                    if ((mainAdvancedOptionsInterface?.SelectedParagraphNumberingLevel) != null)
                    {
                        // The selected level's Index is used as-is to pick the matching level in
                        // the template.
                        var listLevel = listTemplate.ListLevels[mainAdvancedOptionsInterface.SelectedParagraphNumberingLevel.Index];
                        if (listLevel != null)
                        {
                            if (specialParagraphIndentationType == SpecialParagraphIndentation.HANGING)
                            {
                                // Hanging: the first line starts at the number and wrapped lines
                                // hang at the tab, e.g. NumberPosition 36 pt and TabPosition 72 pt
                                // give a left indent of 0.5 in and a hanging value of 0.5 in.
                                mainAdvancedOptionsInterface.SelectedParagraphNumberingLevel.ParagraphFormat.LeftIndent = Globals.ThisAddIn.Application.PointsToInches(listLevel.NumberPosition);
                                mainAdvancedOptionsInterface.SelectedParagraphNumberingLevel.ParagraphFormat.SpecialIndentType = SpecialParagraphIndentation.HANGING;
                                mainAdvancedOptionsInterface.SelectedParagraphNumberingLevel.ParagraphFormat.SpecialIndentValue = Globals.ThisAddIn.Application.PointsToInches(listLevel.TabPosition - listLevel.NumberPosition);
                            }
                            else if (specialParagraphIndentationType == SpecialParagraphIndentation.NONE)
                            {
                                // Wrap to number: every line starts at the number position and
                                // there is no special indent, so wrapped lines line up under the
                                // number.
                                mainAdvancedOptionsInterface.SelectedParagraphNumberingLevel.ParagraphFormat.LeftIndent = Globals.ThisAddIn.Application.PointsToInches(listLevel.NumberPosition);
                                mainAdvancedOptionsInterface.SelectedParagraphNumberingLevel.ParagraphFormat.SpecialIndentType = SpecialParagraphIndentation.NONE;
                                mainAdvancedOptionsInterface.SelectedParagraphNumberingLevel.ParagraphFormat.SpecialIndentValue = 0;
                            }
                            else if (specialParagraphIndentationType == SpecialParagraphIndentation.FIRST_LINE)
                            {
                                // Wrap to margin: the left indent is zero and only the first line
                                // is pushed in to the number, e.g. 36 pt gives a 0.5 in first-line
                                // indent.
                                mainAdvancedOptionsInterface.SelectedParagraphNumberingLevel.ParagraphFormat.LeftIndent = 0;
                                mainAdvancedOptionsInterface.SelectedParagraphNumberingLevel.ParagraphFormat.SpecialIndentType = SpecialParagraphIndentation.FIRST_LINE;
                                mainAdvancedOptionsInterface.SelectedParagraphNumberingLevel.ParagraphFormat.SpecialIndentValue = Globals.ThisAddIn.Application.PointsToInches(listLevel.NumberPosition);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Also called directly with null arguments, which it never reads; it does nothing when no
        /// scheme is selected.
        /// </summary>
        private void MultiLevelButton_Changed(object sender, RoutedEventArgs e)
        {
            if ((this.DataContext as ParagraphNumberingMainWindow)?.SelectedParagraphNumberingScheme != null)
            {
                (this.DataContext as ParagraphNumberingMainWindow).SelectedParagraphNumberingScheme.Changed = true;
            }
        }
    }
}
