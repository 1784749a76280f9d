/*
 * A dialog that applies one set of indent settings to every numbering level of a paragraph
 * numbering scheme. The constructor finds the scheme's first level and, only if one exists, builds
 * the bound AllLevelsOption and loads the indentation choices from the shared manager. OK writes
 * the first level's values from the dialog, then derives each later level from the level before
 * it, so the indents step out by a fixed amount per level. Cancel closes the dialog without
 * touching the scheme.
 */
using SoldeTo.Windows.ParagraphNumbering.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using SoldeTo.Util;

namespace SoldeTo.Windows.ParagraphNumbering
{
    public partial class ParagraphNumberingSetForAllLevelsWindow : VelvirenWindow
    {
        private readonly Action onOkClick;
        /// <summary>
        /// The scheme passed in is edited in place, with no copy, so the caller sees every change
        /// that OK writes.
        /// </summary>
        private ParagraphNumberingScheme selectedParagraphNumberingScheme;
        /// <summary>
        /// Stays null when the scheme has no first level; the sync below then returns without doing
        /// anything.
        /// </summary>
        private ParagraphNumberingLevel firstParagraphNumberingLevel;
        public AllLevelsOption AllLevelsOption { get; set; }
        public List<SpecialParagraphIndentationOption> SpecialParagraphIndentationOptions { get; set; }

        public ParagraphNumberingSetForAllLevelsWindow(ParagraphNumberingScheme paragraphNumberingScheme, Action onOkClick)
        {
            InitializeComponent();
            this.onOkClick = onOkClick;
            this.selectedParagraphNumberingScheme = paragraphNumberingScheme;
            // AllLevelsOption is filled only when this finds a level, so bindings to it stay empty
            // for a scheme without levels.
            this.firstParagraphNumberingLevel = ListTemplateUtil.GetFirstLevelOfParagraphScheme(selectedParagraphNumberingScheme);
            if (firstParagraphNumberingLevel != null)
            {
                this.AllLevelsOption = new AllLevelsOption(firstParagraphNumberingLevel);
                this.SpecialParagraphIndentationOptions = SpecialParagraphIndentationOptionManager.Instance.SpecialParagraphIndentationOptions;
            }
            // The window binds to itself, so the XAML reads AllLevelsOption and
            // SpecialParagraphIndentationOptions straight from these properties.
            this.DataContext = this;
        }

        private void OnBtnOkClick(object sender, System.Windows.RoutedEventArgs e)
        {
            // The scheme is written before the callback runs, so the caller always reads the
            // updated levels.
            this.SyncSelectedParagraphNumberingSchemeWithUi();
            this.Close();
            this.onOkClick.Invoke();
        }

        /// <summary>
        /// Copies the dialog values into the first level, then cascades them to the later levels.
        /// Each result goes through Utils.LimitMaxListLevelValues with the same 22f argument.
        /// </summary>
        private void SyncSelectedParagraphNumberingSchemeWithUi()
        {
            if (this.firstParagraphNumberingLevel == null || this.AllLevelsOption == null)
            {
                return;
            }
            this.firstParagraphNumberingLevel.NumberIndent = Utils.LimitMaxListLevelValues(this.AllLevelsOption.FirstLevelNumberIndent, 22f);
            // The tab stop lies past the number by the text indent, so a number indent of 0.5 and
            // a text indent of 0.25 put the tab at 0.75.
            this.firstParagraphNumberingLevel.TabPosition = Utils.LimitMaxListLevelValues(this.AllLevelsOption.FirstLevelNumberIndent + this.AllLevelsOption.FirstLevelTextIndent, 22f);
            this.firstParagraphNumberingLevel.ParagraphFormat.LeftIndent = Utils.LimitMaxListLevelValues(this.AllLevelsOption.FirstLevelNumberIndent, 22f);
            this.firstParagraphNumberingLevel.ParagraphFormat.SpecialIndentType = this.AllLevelsOption.FirstLineSpecialParagraphIndentationType.Value;
            // Mirroring is turned off so the continuation indent set in the branches below is
            // used.
            this.firstParagraphNumberingLevel.ContinuationParagraphFormat.MirrorNumberingParagraphFormat = false;
            if (firstParagraphNumberingLevel.ParagraphFormat.SpecialIndentType == SpecialParagraphIndentation.HANGING)
            {
                this.firstParagraphNumberingLevel.ParagraphFormat.SpecialIndentValue = Utils.LimitMaxListLevelValues(this.AllLevelsOption.FirstLineSpecialIndentationValue, 22f);
                // Hanging: wrapped lines line up with the tab stop, which is 0.75 in the example
                // above.
                this.firstParagraphNumberingLevel.ContinuationParagraphFormat.LeftIndent = Utils.LimitMaxListLevelValues(this.firstParagraphNumberingLevel.TabPosition, 22f);
            }
            else if (firstParagraphNumberingLevel.ParagraphFormat.SpecialIndentType == SpecialParagraphIndentation.FIRST_LINE)
            {
                this.firstParagraphNumberingLevel.ParagraphFormat.SpecialIndentValue = Utils.LimitMaxListLevelValues(this.AllLevelsOption.FirstLineSpecialIndentationValue, 22f);
                // First line: only the first line is shifted, so continuation lines keep the
                // paragraph's left indent.
                this.firstParagraphNumberingLevel.ContinuationParagraphFormat.LeftIndent = Utils.LimitMaxListLevelValues(this.firstParagraphNumberingLevel.ParagraphFormat.LeftIndent, 22f);
            }
            else if (firstParagraphNumberingLevel.ParagraphFormat.SpecialIndentType == SpecialParagraphIndentation.NONE)
            {
                // With no special indent, the stored value is reset to 0 and continuation lines
                // use the left indent.
                this.firstParagraphNumberingLevel.ParagraphFormat.SpecialIndentValue = 0f;
                this.firstParagraphNumberingLevel.ContinuationParagraphFormat.LeftIndent = Utils.LimitMaxListLevelValues(this.firstParagraphNumberingLevel.ParagraphFormat.LeftIndent, 22f);
            }

            if (this.selectedParagraphNumberingScheme?.ParagraphNumberingLevels != null && this.selectedParagraphNumberingScheme.ParagraphNumberingLevels.Count > 0)
            {
                // The levels are walked in list order, so the level read as the previous one has
                // already been updated in this same pass.
                foreach (ParagraphNumberingLevel paragraphNumberingLevel in this.selectedParagraphNumberingScheme.ParagraphNumberingLevels.Skip(this.firstParagraphNumberingLevel.Index))
                {
                    ParagraphNumberingLevel previousParagraphNumberingLevel = null;
                    if (paragraphNumberingLevel == this.selectedParagraphNumberingScheme.ParagraphNumberingLevels.First())
                    {
                        previousParagraphNumberingLevel = firstParagraphNumberingLevel;
                    }
                    else
                    {
                        // Index - 2 reads the list entry just before the current level, which fits
                        // indexes that start at 1.
                        previousParagraphNumberingLevel = this.selectedParagraphNumberingScheme.ParagraphNumberingLevels[paragraphNumberingLevel.Index - 2];
                    }
                    if (previousParagraphNumberingLevel != null)
                    {
                        // Each level starts one AdditionalLevelIndent beyond the previous level's
                        // left indent. With a first level at 0.5 and a step of 0.5, the later
                        // levels start at 1.0, 1.5 and so on, until the limit stops them.
                        paragraphNumberingLevel.NumberIndent = Utils.LimitMaxListLevelValues(previousParagraphNumberingLevel.ParagraphFormat.LeftIndent + this.AllLevelsOption.AdditionalLevelIndent, 22f);
                        // The tab stop adds the additional-lines value on top of the new number
                        // indent.
                        paragraphNumberingLevel.TabPosition = Utils.LimitMaxListLevelValues(previousParagraphNumberingLevel.ParagraphFormat.LeftIndent + this.AllLevelsOption.AdditionalLevelIndent + this.AllLevelsOption.AdditionalLinesParagraphIndentationValue, 22f);
                        paragraphNumberingLevel.ParagraphFormat.LeftIndent = Utils.LimitMaxListLevelValues(previousParagraphNumberingLevel.ParagraphFormat.LeftIndent + this.AllLevelsOption.AdditionalLevelIndent, 22f);
                        paragraphNumberingLevel.ParagraphFormat.SpecialIndentType = this.AllLevelsOption.AdditionalLinesParagraphIndentationType.Value;
                        paragraphNumberingLevel.ContinuationParagraphFormat.MirrorNumberingParagraphFormat = false;
                        if (paragraphNumberingLevel.ParagraphFormat.SpecialIndentType == SpecialParagraphIndentation.HANGING)
                        {
                            paragraphNumberingLevel.ParagraphFormat.SpecialIndentValue = Utils.LimitMaxListLevelValues(this.AllLevelsOption.AdditionalLinesParagraphIndentationValue, 22f);
                            // Hanging: wrapped lines line up with this level's tab stop.
                            paragraphNumberingLevel.ContinuationParagraphFormat.LeftIndent = Utils.LimitMaxListLevelValues(paragraphNumberingLevel.TabPosition, 22f);
                        }
                        else if (paragraphNumberingLevel.ParagraphFormat.SpecialIndentType == SpecialParagraphIndentation.FIRST_LINE)
                        {
                            // This value is cast to float and stored without going through the
                            // limit call.
                            paragraphNumberingLevel.ParagraphFormat.SpecialIndentValue = (float)this.AllLevelsOption.AdditionalLinesParagraphIndentationValue;
                            paragraphNumberingLevel.ContinuationParagraphFormat.LeftIndent = Utils.LimitMaxListLevelValues(paragraphNumberingLevel.ParagraphFormat.LeftIndent, 22f);
                        }
                        else if (paragraphNumberingLevel.ParagraphFormat.SpecialIndentType == SpecialParagraphIndentation.NONE)
                        {
                            paragraphNumberingLevel.ParagraphFormat.SpecialIndentValue = 0f;
                            paragraphNumberingLevel.ContinuationParagraphFormat.LeftIndent = Utils.LimitMaxListLevelValues(paragraphNumberingLevel.ParagraphFormat.LeftIndent, 22f);
                        }
                    }
                }
            }
        }

        private void OnBtnCancelClick(object sender, System.Windows.RoutedEventArgs e)
        {
            // No sync runs here, so the scheme and the onOkClick callback are both left untouched.
            this.Close();
        }
    }
}
