using System.Collections.Generic;

namespace SoldeTo.Windows.ParagraphNumbering
{
    /// <summary>
    /// What the numbering window edits when a level is chosen: one level, or all levels of a
    /// scheme together.
    /// </summary>
    public interface IMultilevelOptionsSource
    {
    }

    /// <summary>All levels of a scheme, edited together.</summary>
    public class ParagraphNumberingAllLevels : IMultilevelOptionsSource
    {
        public ParagraphNumberingAllLevels(List<ParagraphNumberingLevel> paragraphNumberingLevels)
        {
            ParagraphNumberingLevels = paragraphNumberingLevels;
        }

        public List<ParagraphNumberingLevel> ParagraphNumberingLevels { get; }
    }

    /// <summary>
    /// The indents the "set for all levels" window lays out: the first level's number position,
    /// text indent and special indent, and the step each further level adds. In inches.
    /// </summary>
    public class AllLevelsOption
    {
        public AllLevelsOption(ParagraphNumberingLevel firstParagraphNumberingLevel)
        {
            FirstLevelNumberIndent = firstParagraphNumberingLevel.NumberIndent;
            FirstLevelTextIndent = firstParagraphNumberingLevel.TabPosition - firstParagraphNumberingLevel.NumberIndent;
            FirstLineSpecialParagraphIndentationType = firstParagraphNumberingLevel.ParagraphFormat.SpecialIndentType;
            FirstLineSpecialIndentationValue = firstParagraphNumberingLevel.ParagraphFormat.SpecialIndentValue;
            AdditionalLevelIndent = FirstLevelTextIndent;
            AdditionalLinesParagraphIndentationType = firstParagraphNumberingLevel.ParagraphFormat.SpecialIndentType;
            AdditionalLinesParagraphIndentationValue = firstParagraphNumberingLevel.ParagraphFormat.SpecialIndentValue;
        }

        public float FirstLevelNumberIndent { get; set; }
        public float FirstLevelTextIndent { get; set; }
        public SpecialParagraphIndentation? FirstLineSpecialParagraphIndentationType { get; set; }
        public float FirstLineSpecialIndentationValue { get; set; }
        public float AdditionalLevelIndent { get; set; }
        public SpecialParagraphIndentation? AdditionalLinesParagraphIndentationType { get; set; }
        public float AdditionalLinesParagraphIndentationValue { get; set; }
    }
}
