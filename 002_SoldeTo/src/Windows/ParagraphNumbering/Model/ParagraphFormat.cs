/*
 * Holds the paragraph settings of one style as observable properties. Each stored property assigns
 * through ObservableModel.Set, so a binding hears of a change only when the new value differs from
 * the old one. Nullable values can stand for "not set", while the left and special indents, the
 * outline level, the special indent type and the hidden flag always carry a value. The three
 * Is...Indent flags are views on SpecialIndentType, one per kind, and are left out of the JSON.
 * Copy moves every stored value through the setters, and Clone builds a fresh format and fills it
 * with Copy, so the clone never shares a font object with its source.
 */
using Microsoft.Office.Interop.Word;
using Newtonsoft.Json;

namespace SoldeTo.Windows.ParagraphNumbering
{
    /// <summary>
    /// Paragraph settings of a numbering level's linked style. Indents are in inches, spacing in
    /// points. LeftIndent is measured from the hanging edge: with a hanging indent the text starts
    /// at LeftIndent + SpecialIndentValue, which is also the level's tab position.
    /// A null value means "not set here": it then comes from the base style.
    /// </summary>
    public class ParagraphFormat : ObservableModel
    {
        /// <summary>
        /// Starts as a fresh instance so FontPreferences is never null, which Copy depends on when
        /// it copies into this object. The value constructor and the setter both replace a null
        /// with a new instance.
        /// </summary>
        private ParagraphFontPreferences fontPreferences = new ParagraphFontPreferences();
        private float? spacingBefore, spacingAfter, lineSpacingValue, rightIndent;
        private WdLineSpacing? lineSpacingType;
        /// <summary>
        /// Not nullable, unlike the other spacing values: a format always has a left indent and a
        /// special indent amount, 0 unless set. With LeftIndent 0.5 and a hanging
        /// SpecialIndentValue of 0.5, the text and the tab sit at 1.0.
        /// </summary>
        private float leftIndent, specialIndentValue;
        /// <summary>
        /// Holds the enum's zero member until set; the three Is...Indent properties read and write
        /// it.
        /// </summary>
        private SpecialParagraphIndentation specialIndentType;
        /// <summary>
        /// Defaults to body text, so the style is not an outline heading unless a level is set.
        /// </summary>
        private WdOutlineLevel outlineLevel = WdOutlineLevel.wdOutlineLevelBodyText;
        /// <summary>
        /// Four separate flags: nothing here clears the others when one is set, so keeping a single
        /// alignment true is left to whoever sets them.
        /// </summary>
        private bool? isLeftAligned, isCenterAligned, isRightAligned, isJustifiedAligned;
        private bool? noSpaceBetweenParagraphsOfSameStyle, windowControl, keepWithNext, keepLinesTogether, pageBreakBefore;
        private string styleToFollow, predefinedStyleName;
        /// <summary>
        /// Plain bool, false unless set, with no "not set" state like its nullable neighbours.
        /// </summary>
        private bool hideUntilUsed;
        private WdStyleType? styleType;
        private bool? bordersAreEnabled, borderHasShadow;
        /// <summary>
        /// Border distances are whole numbers, unlike the float indents and spacing.
        /// </summary>
        private int? borderDistanceFromLeft, borderDistanceFromTop, borderDistanceFromRight, borderDistanceFromBottom;
        private WdLineStyle? leftBorderLineStyle, topBorderLineStyle, rightBorderLineStyle, bottomBorderLineStyle;
        private WdLineWidth? leftBorderLineWidth, topBorderLineWidth, rightBorderLineWidth, bottomBorderLineWidth;
        private WdColor? leftBorderColor, topBorderColor, rightBorderColor, bottomBorderColor;

        /// <summary>
        /// Leaves every value at its field default: nullable ones null, indents 0, outline level
        /// body text, and fresh font settings.
        /// </summary>
        public ParagraphFormat()
        {
        }

        /// <summary>
        /// Sets the fields directly, so no PropertyChanged is raised while the format is built.
        /// Style naming, style type, the hidden flag and every border value are not among the
        /// parameters and keep their defaults (null or false).
        /// </summary>
        public ParagraphFormat(float? spacingBefore, float? spacingAfter, WdLineSpacing? lineSpacingType, float? lineSpacingValue,
            float leftIndent, float? rightIndent, SpecialParagraphIndentation specialIndentType, float specialIndentValue,
            bool? isLeftAligned, bool? isCenterAligned, bool? isRightAligned, bool? isJustifiedAligned, bool? noSpaceBetweenParagraphsOfSameStyle,
            WdOutlineLevel outlineLevel, bool? windowControl, bool? keepWithNext, bool? keepLinesTogether, bool? pageBreakBefore,
            ParagraphFontPreferences fontPreferences = null)
        {
            this.spacingBefore = spacingBefore;
            this.spacingAfter = spacingAfter;
            this.lineSpacingType = lineSpacingType;
            this.lineSpacingValue = lineSpacingValue;
            this.leftIndent = leftIndent;
            this.rightIndent = rightIndent;
            this.specialIndentType = specialIndentType;
            this.specialIndentValue = specialIndentValue;
            this.isLeftAligned = isLeftAligned;
            this.isCenterAligned = isCenterAligned;
            this.isRightAligned = isRightAligned;
            this.isJustifiedAligned = isJustifiedAligned;
            this.noSpaceBetweenParagraphsOfSameStyle = noSpaceBetweenParagraphsOfSameStyle;
            this.outlineLevel = outlineLevel;
            this.windowControl = windowControl;
            this.keepWithNext = keepWithNext;
            this.keepLinesTogether = keepLinesTogether;
            this.pageBreakBefore = pageBreakBefore;
            this.fontPreferences = fontPreferences ?? new ParagraphFontPreferences();
        }

        public ParagraphFontPreferences FontPreferences
        {
            get => fontPreferences;
            set
            {
                // A null value is swapped for a new instance before Set compares it, so the
                // property never returns null and a null assignment still raises PropertyChanged
                // for the new object.
                Set(ref fontPreferences, value ?? new ParagraphFontPreferences());
            }
        }

        public float? SpacingBefore
        {
            get => spacingBefore;
            set
            {
                // Like every stored property here, Set skips both the assignment and the event
                // when the value is equal to the old one, so setting null where the value is
                // already null raises nothing.
                Set(ref spacingBefore, value);
            }
        }

        public float? SpacingAfter
        {
            get => spacingAfter;
            set
            {
                Set(ref spacingAfter, value);
            }
        }

        public WdLineSpacing? LineSpacingType
        {
            get => lineSpacingType;
            set
            {
                Set(ref lineSpacingType, value);
            }
        }

        public float? LineSpacingValue
        {
            get => lineSpacingValue;
            set
            {
                Set(ref lineSpacingValue, value);
            }
        }

        public float LeftIndent
        {
            get => leftIndent;
            set
            {
                Set(ref leftIndent, value);
            }
        }

        public float? RightIndent
        {
            get => rightIndent;
            set
            {
                Set(ref rightIndent, value);
            }
        }

        public SpecialParagraphIndentation SpecialIndentType
        {
            get => specialIndentType;
            set
            {
                // Changes are announced under the name SpecialIndentType only; this class raises
                // no event for IsHangIndent, IsWrapToMarginIndent or IsWrapToNumberIndent when the
                // type changes.
                Set(ref specialIndentType, value);
            }
        }

        public float SpecialIndentValue
        {
            get => specialIndentValue;
            set
            {
                Set(ref specialIndentValue, value);
            }
        }

        /// <summary>The three kinds of special indent by the names the style reader uses.</summary>
        [JsonIgnore]
        public bool? IsHangIndent
        {
            // Always true or false, never null, since it compares the stored type. [JsonIgnore]
            // keeps SpecialIndentType as the only serialized form of this setting.
            get => SpecialIndentType == SpecialParagraphIndentation.HANGING;
            set
            {
                // Only true acts: false or null leaves the type alone, so clearing one flag
                // changes nothing until another flag is set to true.
                if (value == true)
                    SpecialIndentType = SpecialParagraphIndentation.HANGING;
            }
        }

        [JsonIgnore]
        public bool? IsWrapToMarginIndent
        {
            // Maps to FIRST_LINE, so exactly one of the three views is true for any of the three
            // named types.
            get => SpecialIndentType == SpecialParagraphIndentation.FIRST_LINE;
            set
            {
                if (value == true)
                    SpecialIndentType = SpecialParagraphIndentation.FIRST_LINE;
            }
        }

        [JsonIgnore]
        public bool? IsWrapToNumberIndent
        {
            // Maps to NONE: a format whose type is NONE reports IsWrapToNumberIndent true and the
            // other two false.
            get => SpecialIndentType == SpecialParagraphIndentation.NONE;
            set
            {
                if (value == true)
                    SpecialIndentType = SpecialParagraphIndentation.NONE;
            }
        }

        public WdOutlineLevel OutlineLevel
        {
            get => outlineLevel;
            set
            {
                Set(ref outlineLevel, value);
            }
        }

        public bool? IsLeftAligned
        {
            get => isLeftAligned;
            set
            {
                Set(ref isLeftAligned, value);
            }
        }

        public bool? IsCenterAligned
        {
            get => isCenterAligned;
            set
            {
                Set(ref isCenterAligned, value);
            }
        }

        public bool? IsRightAligned
        {
            get => isRightAligned;
            set
            {
                Set(ref isRightAligned, value);
            }
        }

        public bool? IsJustifiedAligned
        {
            get => isJustifiedAligned;
            set
            {
                Set(ref isJustifiedAligned, value);
            }
        }

        public bool? NoSpaceBetweenParagraphsOfSameStyle
        {
            get => noSpaceBetweenParagraphsOfSameStyle;
            set
            {
                Set(ref noSpaceBetweenParagraphsOfSameStyle, value);
            }
        }

        public bool? WindowControl
        {
            get => windowControl;
            set
            {
                Set(ref windowControl, value);
            }
        }

        public bool? KeepWithNext
        {
            get => keepWithNext;
            set
            {
                Set(ref keepWithNext, value);
            }
        }

        public bool? KeepLinesTogether
        {
            get => keepLinesTogether;
            set
            {
                Set(ref keepLinesTogether, value);
            }
        }

        public bool? PageBreakBefore
        {
            get => pageBreakBefore;
            set
            {
                Set(ref pageBreakBefore, value);
            }
        }

        public string StyleToFollow
        {
            get => styleToFollow;
            set
            {
                Set(ref styleToFollow, value);
            }
        }

        public string PredefinedStyleName
        {
            get => predefinedStyleName;
            set
            {
                Set(ref predefinedStyleName, value);
            }
        }

        public bool HideUntilUsed
        {
            get => hideUntilUsed;
            set
            {
                Set(ref hideUntilUsed, value);
            }
        }

        public WdStyleType? StyleType
        {
            get => styleType;
            set
            {
                Set(ref styleType, value);
            }
        }

        public bool? BordersAreEnabled
        {
            get => bordersAreEnabled;
            set
            {
                Set(ref bordersAreEnabled, value);
            }
        }

        public bool? BorderHasShadow
        {
            get => borderHasShadow;
            set
            {
                Set(ref borderHasShadow, value);
            }
        }

        public int? BorderDistanceFromLeft
        {
            get => borderDistanceFromLeft;
            set
            {
                Set(ref borderDistanceFromLeft, value);
            }
        }

        public int? BorderDistanceFromTop
        {
            get => borderDistanceFromTop;
            set
            {
                Set(ref borderDistanceFromTop, value);
            }
        }

        public int? BorderDistanceFromRight
        {
            get => borderDistanceFromRight;
            set
            {
                Set(ref borderDistanceFromRight, value);
            }
        }

        public int? BorderDistanceFromBottom
        {
            get => borderDistanceFromBottom;
            set
            {
                Set(ref borderDistanceFromBottom, value);
            }
        }

        public WdLineStyle? LeftBorderLineStyle
        {
            get => leftBorderLineStyle;
            set
            {
                Set(ref leftBorderLineStyle, value);
            }
        }

        public WdLineStyle? TopBorderLineStyle
        {
            get => topBorderLineStyle;
            set
            {
                Set(ref topBorderLineStyle, value);
            }
        }

        public WdLineStyle? RightBorderLineStyle
        {
            get => rightBorderLineStyle;
            set
            {
                Set(ref rightBorderLineStyle, value);
            }
        }

        public WdLineStyle? BottomBorderLineStyle
        {
            get => bottomBorderLineStyle;
            set
            {
                Set(ref bottomBorderLineStyle, value);
            }
        }

        public WdLineWidth? LeftBorderLineWidth
        {
            get => leftBorderLineWidth;
            set
            {
                Set(ref leftBorderLineWidth, value);
            }
        }

        public WdLineWidth? TopBorderLineWidth
        {
            get => topBorderLineWidth;
            set
            {
                Set(ref topBorderLineWidth, value);
            }
        }

        public WdLineWidth? RightBorderLineWidth
        {
            get => rightBorderLineWidth;
            set
            {
                Set(ref rightBorderLineWidth, value);
            }
        }

        public WdLineWidth? BottomBorderLineWidth
        {
            get => bottomBorderLineWidth;
            set
            {
                Set(ref bottomBorderLineWidth, value);
            }
        }

        public WdColor? LeftBorderColor
        {
            get => leftBorderColor;
            set
            {
                Set(ref leftBorderColor, value);
            }
        }

        public WdColor? TopBorderColor
        {
            get => topBorderColor;
            set
            {
                Set(ref topBorderColor, value);
            }
        }

        public WdColor? RightBorderColor
        {
            get => rightBorderColor;
            set
            {
                Set(ref rightBorderColor, value);
            }
        }

        public WdColor? BottomBorderColor
        {
            get => bottomBorderColor;
            set
            {
                Set(ref bottomBorderColor, value);
            }
        }

        /// <summary>
        /// Takes every value of the other format; the font settings are copied into this format's own
        /// font object.
        /// </summary>
        public virtual void Copy(ParagraphFormat other)
        {
            // Copied into the existing font object rather than taking other's reference, so
            // anything already holding this.FontPreferences keeps the same instance. other must
            // not be null, since reading other.FontPreferences would then throw.
            FontPreferences.Copy(other.FontPreferences);
            // Each assignment goes through a setter, so PropertyChanged fires once for every value
            // that differs from other's and not at all for equal ones.
            SpacingBefore = other.SpacingBefore;
            SpacingAfter = other.SpacingAfter;
            LineSpacingType = other.LineSpacingType;
            LineSpacingValue = other.LineSpacingValue;
            LeftIndent = other.LeftIndent;
            RightIndent = other.RightIndent;
            // Copying the stored type also carries over the three Is...Indent views, which are not
            // copied themselves.
            SpecialIndentType = other.SpecialIndentType;
            SpecialIndentValue = other.SpecialIndentValue;
            OutlineLevel = other.OutlineLevel;
            IsLeftAligned = other.IsLeftAligned;
            IsCenterAligned = other.IsCenterAligned;
            IsRightAligned = other.IsRightAligned;
            IsJustifiedAligned = other.IsJustifiedAligned;
            NoSpaceBetweenParagraphsOfSameStyle = other.NoSpaceBetweenParagraphsOfSameStyle;
            WindowControl = other.WindowControl;
            KeepWithNext = other.KeepWithNext;
            KeepLinesTogether = other.KeepLinesTogether;
            PageBreakBefore = other.PageBreakBefore;
            StyleToFollow = other.StyleToFollow;
            PredefinedStyleName = other.PredefinedStyleName;
            // HideUntilUsed and StyleType are copied here even though the value constructor does
            // not take them.
            HideUntilUsed = other.HideUntilUsed;
            StyleType = other.StyleType;
            BordersAreEnabled = other.BordersAreEnabled;
            BorderHasShadow = other.BorderHasShadow;
            BorderDistanceFromLeft = other.BorderDistanceFromLeft;
            BorderDistanceFromTop = other.BorderDistanceFromTop;
            BorderDistanceFromRight = other.BorderDistanceFromRight;
            BorderDistanceFromBottom = other.BorderDistanceFromBottom;
            LeftBorderLineStyle = other.LeftBorderLineStyle;
            TopBorderLineStyle = other.TopBorderLineStyle;
            RightBorderLineStyle = other.RightBorderLineStyle;
            BottomBorderLineStyle = other.BottomBorderLineStyle;
            LeftBorderLineWidth = other.LeftBorderLineWidth;
            TopBorderLineWidth = other.TopBorderLineWidth;
            RightBorderLineWidth = other.RightBorderLineWidth;
            BottomBorderLineWidth = other.BottomBorderLineWidth;
            LeftBorderColor = other.LeftBorderColor;
            TopBorderColor = other.TopBorderColor;
            RightBorderColor = other.RightBorderColor;
            BottomBorderColor = other.BottomBorderColor;
        }

        public ParagraphFormat Clone()
        {
            // The clone's field initializer gives it its own font object, which Copy then fills,
            // so the two formats never share a ParagraphFontPreferences instance.
            var clone = new ParagraphFormat();
            clone.Copy(this);
            return clone;
        }
    }
}
