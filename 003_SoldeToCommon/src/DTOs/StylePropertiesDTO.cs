/*
 * Carries a style's base name plus paragraph and font settings, split into two nested objects.
 */
namespace SoldeTo.Common.DTOs
{
    /// <summary>
    /// DTO for paragraph and font properties.
    /// </summary>
    public class StylePropertiesDTO
    {
        /// <summary>
        /// Creates both nested objects so a new instance never has them null; the public setters
        /// can still replace them with null.
        /// </summary>
        public StylePropertiesDTO()
        {
            ParagraphFormat = new ParagraphFormatDTO();
            FontProperties = new FontPropertiesDTO();
        }

        public string BaseStyle { get; set; }

        public ParagraphFormatDTO ParagraphFormat { get; set; }

        public FontPropertiesDTO FontProperties { get; set; }
    }

    public class ParagraphFormatDTO
    {
        /// <summary>
        /// Every format value is nullable, so each can be left null independently of the others.
        /// </summary>
        public int? Alignment { get; set; }

        public int? LineSpacingRule { get; set; }

        public float? LineSpacing { get; set; }

        public float? SpaceBefore { get; set; }

        public float? SpaceAfter { get; set; }
    }

    public class FontPropertiesDTO
    {
        public string Name { get; set; }

        public float? Size { get; set; }

        public bool? Bold { get; set; }

        public bool? Italic { get; set; }

        public int? Underline { get; set; }

        public bool? AllCaps { get; set; }

        public bool? SmallCaps { get; set; }

        public bool? Outline { get; set; }

        public int? Color { get; set; }
    }
}
