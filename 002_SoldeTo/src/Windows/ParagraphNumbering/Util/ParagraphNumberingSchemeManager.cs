/*
 * Builds the default catalogue of Word paragraph numbering schemes in memory, together with the
 * structure that groups them for display. One method constructs each scheme from per-level
 * settings: number format, numbering style, paragraph format, positions, alignment and trailing
 * character. It then gathers some schemes into named categories and places schemes and categories
 * in the built-in type. It also creates empty collections for the active-document, personal,
 * favorite and firm sources and fixes the order of all five types. Last, it indexes each built-in
 * scheme by its list-template name. All results go into fields of this partial class, where other
 * parts of the class read them.
 */
using SoldeTo.Windows.ParagraphNumbering.Model;
using Microsoft.Office.Interop.Word;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml;

using SoldeTo.Windows.ParagraphNumbering.Model.Enums;
using Enums = SoldeTo.Windows.ParagraphNumbering.Model.Enums;
using static SoldeTo.Windows.ParagraphNumbering.MsWordConstants;

namespace SoldeTo.Windows.ParagraphNumbering.Util
{
	public partial class ParagraphNumberingSchemeManager
	{
        /// <summary>
        /// Fills this class's scheme fields from hard-coded definitions, in a fixed order. First
        /// every scheme is built. Next, the three schemes whose level 1 is a labelled heading get a
        /// StyleToFollow, which needs the finished scheme object. Then categories and types are
        /// assembled. Only at the end are built-in schemes gathered and keyed by list-template
        /// name. Each call assigns new collection objects to the type fields, so earlier contents
        /// are no longer reachable through those fields. The name map at the end is added to, not
        /// replaced, so it is expected to lack these names beforehand.
        /// </summary>
        private void InitDefaultParagraphNumberingSchemes()
        {
            // The "Gen" scheme has nine levels numbered 1., (a), (i), (A), (I), (1), a), i), 1).
            // Each uses Word's %n placeholder, which shows level n's current number in that
            // level's style; the fourth paragraph at level 3 reads "(iv)". In this scheme, the
            // first float after each ParagraphFormat equals the format's fifth number plus the
            // number after HANGING. For example, level 3 gives 1.2 + 0.3 = 1.5 and level 4 gives
            // 1.5 + 0.5 = 2. The right-aligned levels 3, 5 and 8 are the ones paired with 0.3; the
            // other levels use 0.5. The float after the alignment repeats the format's fifth
            // number.
            ParagraphNumberingScheme generalParagraphNumberingScheme = new ParagraphNumberingScheme("Gen",
                "General 1. (a) (i)",
                new List<ParagraphNumberingLevel>() {
                    new ParagraphNumberingLevel(1, "%1.", WdListNumberStyle.wdListNumberStyleArabic,
                        new ParagraphFormat(0f, 8f, null, 0f, 0f, 0f, SpecialParagraphIndentation.HANGING, 0.5f, false, false, false, true, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                        0.5f, null, null, WdListLevelAlignment.wdListLevelAlignLeft, 0f, 1, Enums.TrailingCharacter.TAB),
                    new ParagraphNumberingLevel(2, "(%2)", WdListNumberStyle.wdListNumberStyleLowercaseLetter,
                        new ParagraphFormat(0f, 8f, null, 0f, 0.5f, 0f, SpecialParagraphIndentation.HANGING, 0.5f, false, false, false, true, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                        1f, null, null, WdListLevelAlignment.wdListLevelAlignLeft, 0.5f, 1, Enums.TrailingCharacter.TAB),
                    new ParagraphNumberingLevel(3, "(%3)", WdListNumberStyle.wdListNumberStyleLowercaseRoman,
                        new ParagraphFormat(0f, 8f, null, 0f, 1.2f, 0f, SpecialParagraphIndentation.HANGING, 0.3f, false, false, false, true, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                        1.5f, null, null, WdListLevelAlignment.wdListLevelAlignRight, 1.2f, 1, Enums.TrailingCharacter.TAB),
                    new ParagraphNumberingLevel(4, "(%4)", WdListNumberStyle.wdListNumberStyleUppercaseLetter,
                        new ParagraphFormat(0f, 8f, null, 0f, 1.5f, 0f, SpecialParagraphIndentation.HANGING, 0.5f, false, false, false, true, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                        2f, null, null, WdListLevelAlignment.wdListLevelAlignLeft, 1.5f, 1, Enums.TrailingCharacter.TAB),
                    new ParagraphNumberingLevel(5, "(%5)", WdListNumberStyle.wdListNumberStyleUppercaseRoman,
                        new ParagraphFormat(0f, 8f, null, 0f, 2.2f, 0f, SpecialParagraphIndentation.HANGING, 0.3f, false, false, false, true, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                        2.5f, null, null, WdListLevelAlignment.wdListLevelAlignRight, 2.2f, 1, Enums.TrailingCharacter.TAB),
                    new ParagraphNumberingLevel(6, "(%6)", WdListNumberStyle.wdListNumberStyleArabic,
                        new ParagraphFormat(0f, 8f, null, 0f, 2.5f, 0f, SpecialParagraphIndentation.HANGING, 0.5f, false, false, false, true, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                        3f, null, null, WdListLevelAlignment.wdListLevelAlignLeft, 2.5f, 1, Enums.TrailingCharacter.TAB),
                    new ParagraphNumberingLevel(7, "%7)", WdListNumberStyle.wdListNumberStyleLowercaseLetter,
                        new ParagraphFormat(0f, 8f, null, 0f, 3f, 0f, SpecialParagraphIndentation.HANGING, 0.5f, false, false, false, true, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                        3.5f, null, null, WdListLevelAlignment.wdListLevelAlignLeft, 3f, 1, Enums.TrailingCharacter.TAB),
                    new ParagraphNumberingLevel(8, "%8)", WdListNumberStyle.wdListNumberStyleLowercaseRoman,
                        new ParagraphFormat(0f, 8f, null, 0f, 3.7f, 0f, SpecialParagraphIndentation.HANGING, 0.3f, false, false, false, true, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                        4f, null, null, WdListLevelAlignment.wdListLevelAlignRight, 3.7f, 1, Enums.TrailingCharacter.TAB),
                    new ParagraphNumberingLevel(9, "%9)", WdListNumberStyle.wdListNumberStyleArabic,
                        new ParagraphFormat(0f, 8f, null, 0f, 4f, 0f, SpecialParagraphIndentation.HANGING, 0.5f, false, false, false, true, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                        4.5f, null, null, WdListLevelAlignment.wdListLevelAlignLeft, 4f, 1, Enums.TrailingCharacter.TAB),
                });

            // Stores the General scheme built just above in firstFirmParagraphNumberingScheme
            // before any other scheme exists. The same variable is also placed first in the
            // built-in list assembled near the end of the method, so the field and that list entry
            // start from the one scheme definition rather than two separate builds.
            firstFirmParagraphNumberingScheme = generalParagraphNumberingScheme;

            // One FontPreferences built with the "Symbol" font name and the colour string
            // "#000000". It is passed to all nine levels of both Bullets2 and Bullets1, so those
            // 18 bullet levels are all given this one value. The numbered schemes pass null in
            // this position instead, and the other bullet schemes use the two default-constructed
            // preferences declared further down.
            FontPreferences bulletFontPreferences = new FontPreferences("Symbol", 10f, false, false, false, WdUnderline.wdUnderlineNone, "#000000", WdLanguageID.wdEnglishCanadian, false, "", 9.999999E+06f, false, false);

            // Despite the variable name, this is the "Bullets2" scheme. Its nine levels are circle
            // bullets on a 0.5 grid. Level n gets (n − 1) × 0.5 as the format's fifth number and
            // as the float after the alignment, and n × 0.5 as the first float after the format;
            // level 9, for example, gets 4 and 4.5. BulletCharacter is set by an object
            // initializer, which runs after each level's constructor has finished. The number
            // format strings match those of the numbered schemes even though every level uses the
            // bullet style.
            ParagraphNumberingScheme bulletsParagraphNumberingScheme = new ParagraphNumberingScheme("Bullets2",
                    "Bullets 0pt after",
                    new List<ParagraphNumberingLevel>() {
                        new ParagraphNumberingLevel(1, "%1.", WdListNumberStyle.wdListNumberStyleBullet,
                            new ParagraphFormat(0f, 0f, null, 0f, 0f, 0f, SpecialParagraphIndentation.HANGING, 0.5f, false, false, false, true, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                            0.5f, null, bulletFontPreferences, WdListLevelAlignment.wdListLevelAlignLeft, 0f, 1, Enums.TrailingCharacter.TAB) { BulletCharacter = CIRCLE_BULLET_CHAR },
                        new ParagraphNumberingLevel(2, "(%2)", WdListNumberStyle.wdListNumberStyleBullet,
                            new ParagraphFormat(0f, 0f, null, 0f, 0.5f, 0f, SpecialParagraphIndentation.HANGING, 0.5f, false, false, false, true, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                            1f, null, bulletFontPreferences, WdListLevelAlignment.wdListLevelAlignLeft, 0.5f, 1, Enums.TrailingCharacter.TAB) { BulletCharacter = CIRCLE_BULLET_CHAR },
                        new ParagraphNumberingLevel(3, "(%3)", WdListNumberStyle.wdListNumberStyleBullet,
                            new ParagraphFormat(0f, 0f, null, 0f, 1f, 0f, SpecialParagraphIndentation.HANGING, 0.5f, false, false, false, true, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                            1.5f, null, bulletFontPreferences, WdListLevelAlignment.wdListLevelAlignLeft, 1f, 1, Enums.TrailingCharacter.TAB) { BulletCharacter = CIRCLE_BULLET_CHAR },
                        new ParagraphNumberingLevel(4, "(%4)", WdListNumberStyle.wdListNumberStyleBullet,
                            new ParagraphFormat(0f, 0f, null, 0f, 1.5f, 0f, SpecialParagraphIndentation.HANGING, 0.5f, false, false, false, true, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                            2f, null, bulletFontPreferences, WdListLevelAlignment.wdListLevelAlignLeft, 1.5f, 1, Enums.TrailingCharacter.TAB) { BulletCharacter = CIRCLE_BULLET_CHAR },
                        new ParagraphNumberingLevel(5, "(%5)", WdListNumberStyle.wdListNumberStyleBullet,
                            new ParagraphFormat(0f, 0f, null, 0f, 2f, 0f, SpecialParagraphIndentation.HANGING, 0.5f, false, false, false, true, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                            2.5f, null, bulletFontPreferences, WdListLevelAlignment.wdListLevelAlignLeft, 2f, 1, Enums.TrailingCharacter.TAB) { BulletCharacter = CIRCLE_BULLET_CHAR },
                        new ParagraphNumberingLevel(6, "(%6)", WdListNumberStyle.wdListNumberStyleBullet,
                            new ParagraphFormat(0f, 0f, null, 0f, 2.5f, 0f, SpecialParagraphIndentation.HANGING, 0.5f, false, false, false, true, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                            3f, null, bulletFontPreferences, WdListLevelAlignment.wdListLevelAlignLeft, 2.5f, 1, Enums.TrailingCharacter.TAB) { BulletCharacter = CIRCLE_BULLET_CHAR },
                        new ParagraphNumberingLevel(7, "%7)", WdListNumberStyle.wdListNumberStyleBullet,
                            new ParagraphFormat(0f, 0f, null, 0f, 3f, 0f, SpecialParagraphIndentation.HANGING, 0.5f, false, false, false, true, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                            3.5f, null, bulletFontPreferences, WdListLevelAlignment.wdListLevelAlignLeft, 3f, 1, Enums.TrailingCharacter.TAB) { BulletCharacter = CIRCLE_BULLET_CHAR },
                        new ParagraphNumberingLevel(8, "%8)", WdListNumberStyle.wdListNumberStyleBullet,
                            new ParagraphFormat(0f, 0f, null, 0f, 3.5f, 0f, SpecialParagraphIndentation.HANGING, 0.5f, false, false, false, true, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                            4f, null, bulletFontPreferences, WdListLevelAlignment.wdListLevelAlignLeft, 3.5f, 1, Enums.TrailingCharacter.TAB) { BulletCharacter = CIRCLE_BULLET_CHAR },
                        new ParagraphNumberingLevel(9, "%9)", WdListNumberStyle.wdListNumberStyleBullet,
                            new ParagraphFormat(0f, 0f, null, 0f, 4f, 0f, SpecialParagraphIndentation.HANGING, 0.5f, false, false, false, true, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                            4.5f, null, bulletFontPreferences, WdListLevelAlignment.wdListLevelAlignLeft, 4f, 1, Enums.TrailingCharacter.TAB) { BulletCharacter = CIRCLE_BULLET_CHAR }
                    },
                    "Same as the Bullets1 scheme, but paragraph spacing after set to 0 pt. Used if you are typing a bulleted list and don’t want blank lines between your bulleted paragraphs.");

            // The "Bullets1" scheme is level for level the same as Bullets2, except that every
            // ParagraphFormat's second number is 12f instead of 0f. The two description strings
            // name spacing after as the only difference between them. A change made to one
            // definition and not the other would therefore make those descriptions untrue, so
            // positions, bullets and fonts here have to be kept in step with the block above.
            ParagraphNumberingScheme bulletsParagraphNumberingScheme1 = new ParagraphNumberingScheme("Bullets1",
                    "Bullets 12pt after",
                    new List<ParagraphNumberingLevel>() {
                        new ParagraphNumberingLevel(1, "%1.", WdListNumberStyle.wdListNumberStyleBullet,
                            new ParagraphFormat(0f, 12f, null, 0f, 0f, 0f, SpecialParagraphIndentation.HANGING, 0.5f, false, false, false, true, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                            0.5f, null, bulletFontPreferences, WdListLevelAlignment.wdListLevelAlignLeft, 0f, 1, Enums.TrailingCharacter.TAB) { BulletCharacter = CIRCLE_BULLET_CHAR },
                        new ParagraphNumberingLevel(2, "(%2)", WdListNumberStyle.wdListNumberStyleBullet,
                            new ParagraphFormat(0f, 12f, null, 0f, 0.5f, 0f, SpecialParagraphIndentation.HANGING, 0.5f, false, false, false, true, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                            1f, null, bulletFontPreferences, WdListLevelAlignment.wdListLevelAlignLeft, 0.5f, 1, Enums.TrailingCharacter.TAB) { BulletCharacter = CIRCLE_BULLET_CHAR },
                        new ParagraphNumberingLevel(3, "(%3)", WdListNumberStyle.wdListNumberStyleBullet,
                            new ParagraphFormat(0f, 12f, null, 0f, 1f, 0f, SpecialParagraphIndentation.HANGING, 0.5f, false, false, false, true, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                            1.5f, null, bulletFontPreferences, WdListLevelAlignment.wdListLevelAlignLeft, 1f, 1, Enums.TrailingCharacter.TAB) { BulletCharacter = CIRCLE_BULLET_CHAR },
                        new ParagraphNumberingLevel(4, "(%4)", WdListNumberStyle.wdListNumberStyleBullet,
                            new ParagraphFormat(0f, 12f, null, 0f, 1.5f, 0f, SpecialParagraphIndentation.HANGING, 0.5f, false, false, false, true, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                            2f, null, bulletFontPreferences, WdListLevelAlignment.wdListLevelAlignLeft, 1.5f, 1, Enums.TrailingCharacter.TAB) { BulletCharacter = CIRCLE_BULLET_CHAR },
                        new ParagraphNumberingLevel(5, "(%5)", WdListNumberStyle.wdListNumberStyleBullet,
                            new ParagraphFormat(0f, 12f, null, 0f, 2f, 0f, SpecialParagraphIndentation.HANGING, 0.5f, false, false, false, true, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                            2.5f, null, bulletFontPreferences, WdListLevelAlignment.wdListLevelAlignLeft, 2f, 1, Enums.TrailingCharacter.TAB) { BulletCharacter = CIRCLE_BULLET_CHAR },
                        new ParagraphNumberingLevel(6, "(%6)", WdListNumberStyle.wdListNumberStyleBullet,
                            new ParagraphFormat(0f, 12f, null, 0f, 2.5f, 0f, SpecialParagraphIndentation.HANGING, 0.5f, false, false, false, true, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                            3f, null, bulletFontPreferences, WdListLevelAlignment.wdListLevelAlignLeft, 2.5f, 1, Enums.TrailingCharacter.TAB) { BulletCharacter = CIRCLE_BULLET_CHAR },
                        new ParagraphNumberingLevel(7, "%7)", WdListNumberStyle.wdListNumberStyleBullet,
                            new ParagraphFormat(0f, 12f, null, 0f, 3f, 0f, SpecialParagraphIndentation.HANGING, 0.5f, false, false, false, true, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                            3.5f, null, bulletFontPreferences, WdListLevelAlignment.wdListLevelAlignLeft, 3f, 1, Enums.TrailingCharacter.TAB) { BulletCharacter = CIRCLE_BULLET_CHAR },
                        new ParagraphNumberingLevel(8, "%8)", WdListNumberStyle.wdListNumberStyleBullet,
                            new ParagraphFormat(0f, 12f, null, 0f, 3.5f, 0f, SpecialParagraphIndentation.HANGING, 0.5f, false, false, false, true, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                            4f, null, bulletFontPreferences, WdListLevelAlignment.wdListLevelAlignLeft, 3.5f, 1, Enums.TrailingCharacter.TAB) { BulletCharacter = CIRCLE_BULLET_CHAR },
                        new ParagraphNumberingLevel(9, "%9)", WdListNumberStyle.wdListNumberStyleBullet,
                            new ParagraphFormat(0f, 12f, null, 0f, 4f, 0f, SpecialParagraphIndentation.HANGING, 0.5f, false, false, false, true, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                            4.5f, null, bulletFontPreferences, WdListLevelAlignment.wdListLevelAlignLeft, 4f, 1, Enums.TrailingCharacter.TAB) { BulletCharacter = CIRCLE_BULLET_CHAR }
                    },
                    "This has paragraph spacing after set to 12 pt for general documents.");

            // Two separate FontPreferences built with the parameterless constructor.
            // normalFontPreferences goes to the circle levels of BulletsS and TTBulletsS, to the
            // single bullet level of Mixed and to every level of TTBullets. bulletFontPreferences1
            // goes only to the square, arrow and rhombus levels of BulletsS and TTBulletsS.
            FontPreferences normalFontPreferences = new FontPreferences();
            // Both variables come from the same constructor call. Which of the two a level
            // receives is the only thing that separates, in font terms, the circle levels from the
            // square, arrow and rhombus levels of the two fancy bullet schemes.
            FontPreferences bulletFontPreferences1 = new FontPreferences();

            // The "BulletsS" scheme cycles four bullet characters over its levels. Levels 1 to 4
            // get circle, square, arrow and rhombus, levels 5 to 8 repeat that order, and level 9
            // is a circle again, so the character follows (level − 1) mod 4. Level 6, for example,
            // gives 5 mod 4 = 1, the square. Positions use the same 0.5 grid as Bullets1, with 12f
            // as the second number. The five booleans after the HANGING number read true, false,
            // false, false, false instead of Bullets1's false, false, false, true, false. No
            // description string is passed.
            ParagraphNumberingScheme bulletsParagraphNumberingScheme2 = new ParagraphNumberingScheme("BulletsS",
                    "Bullets Various",
                    new List<ParagraphNumberingLevel>() {
                    new ParagraphNumberingLevel(1, "%1.", WdListNumberStyle.wdListNumberStyleBullet,
                        new ParagraphFormat(0f, 12f, null, 0f, 0f, 0f, SpecialParagraphIndentation.HANGING, 0.5f, true, false, false, false, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                        0.5f, null, normalFontPreferences, WdListLevelAlignment.wdListLevelAlignLeft, 0f, 1, TrailingCharacter.TAB) { BulletCharacter = CIRCLE_BULLET_CHAR },
                    new ParagraphNumberingLevel(2, "(%2)", WdListNumberStyle.wdListNumberStyleBullet,
                        new ParagraphFormat(0f, 12f, null, 0f, 0.5f, 0f, SpecialParagraphIndentation.HANGING, 0.5f, true, false, false, false, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                        1f, null, bulletFontPreferences1, WdListLevelAlignment.wdListLevelAlignLeft, 0.5f, 1, TrailingCharacter.TAB) { BulletCharacter = SQUARE_BULLET_CHAR },
                    new ParagraphNumberingLevel(3, "(%3)", WdListNumberStyle.wdListNumberStyleBullet,
                        new ParagraphFormat(0f, 12f, null, 0f, 1f, 0f, SpecialParagraphIndentation.HANGING, 0.5f, true, false, false, false, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                        1.5f, null, bulletFontPreferences1, WdListLevelAlignment.wdListLevelAlignLeft, 1f, 1, TrailingCharacter.TAB) { BulletCharacter = ARROW_BULLET_CHAR },
                    new ParagraphNumberingLevel(4, "(%4)", WdListNumberStyle.wdListNumberStyleBullet,
                        new ParagraphFormat(0f, 12f, null, 0f, 1.5f, 0f, SpecialParagraphIndentation.HANGING, 0.5f, true, false, false, false, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                        2f, null, bulletFontPreferences1, WdListLevelAlignment.wdListLevelAlignLeft, 1.5f, 1, TrailingCharacter.TAB) { BulletCharacter = RHOMBUS_BULLET_CHAR },
                    new ParagraphNumberingLevel(5, "(%5)", WdListNumberStyle.wdListNumberStyleBullet,
                        new ParagraphFormat(0f, 12f, null, 0f, 2f, 0f, SpecialParagraphIndentation.HANGING, 0.5f, true, false, false, false, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                        2.5f, null, normalFontPreferences, WdListLevelAlignment.wdListLevelAlignLeft, 2f, 1, TrailingCharacter.TAB) { BulletCharacter = CIRCLE_BULLET_CHAR },
                    new ParagraphNumberingLevel(6, "(%6)", WdListNumberStyle.wdListNumberStyleBullet,
                        new ParagraphFormat(0f, 12f, null, 0f, 2.5f, 0f, SpecialParagraphIndentation.HANGING, 0.5f, true, false, false, false, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                        3f, null, bulletFontPreferences1, WdListLevelAlignment.wdListLevelAlignLeft, 2.5f, 1, TrailingCharacter.TAB) { BulletCharacter = SQUARE_BULLET_CHAR },
                    new ParagraphNumberingLevel(7, "%7)", WdListNumberStyle.wdListNumberStyleBullet,
                        new ParagraphFormat(0f, 12f, null, 0f, 3f, 0f, SpecialParagraphIndentation.HANGING, 0.5f, true, false, false, false, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                        3.5f, null, bulletFontPreferences1, WdListLevelAlignment.wdListLevelAlignLeft, 3f, 1, TrailingCharacter.TAB) { BulletCharacter = ARROW_BULLET_CHAR },
                    new ParagraphNumberingLevel(8, "%8)", WdListNumberStyle.wdListNumberStyleBullet,
                        new ParagraphFormat(0f, 12f, null, 0f, 3.5f, 0f, SpecialParagraphIndentation.HANGING, 0.5f, true, false, false, false, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                        4f, null, bulletFontPreferences1, WdListLevelAlignment.wdListLevelAlignLeft, 3.5f, 1, TrailingCharacter.TAB) { BulletCharacter = RHOMBUS_BULLET_CHAR },
                    new ParagraphNumberingLevel(9, "%9)", WdListNumberStyle.wdListNumberStyleBullet,
                        new ParagraphFormat(0f, 12f, null, 0f, 4f, 0f, SpecialParagraphIndentation.HANGING, 0.5f, true, false, false, false, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                        4.5f, null, normalFontPreferences, WdListLevelAlignment.wdListLevelAlignLeft, 4f, 1, TrailingCharacter.TAB) { BulletCharacter = CIRCLE_BULLET_CHAR },
                });

            // The "ShortAgr" scheme numbers 1., 1.1, (a), (i), (A), (I), i), a., i. In level 2's
            // "%1.%2", the current level-1 number is pulled in, so the second sub-paragraph under
            // paragraph 3 reads "3.2". Levels 1 and 2 get outline levels 1 and 2, while levels 3
            // to 9 stay body text. The sum rule holds here: the first float after each format
            // equals the format's fifth number plus the HANGING number, with 0.3 on right-aligned
            // levels 4, 6, 7 and 9. For example, level 4 gives 1.7 + 0.3 = 2. This one variable is
            // listed in three categories below.
            ParagraphNumberingScheme paragraphNumberingScheme = new ParagraphNumberingScheme("ShortAgr",
                "Short Agreement 1. 1.1 (a) (i)",
                new List<ParagraphNumberingLevel>() {
                    new ParagraphNumberingLevel(1, "%1.", WdListNumberStyle.wdListNumberStyleArabic,
                        new ParagraphFormat(0f, 8f, null, 0f, 0f, 0f, SpecialParagraphIndentation.HANGING, 0.5f, false, false, false, true, false, WdOutlineLevel.wdOutlineLevel1, true, false, false, false),
                        0.5f, null, null, WdListLevelAlignment.wdListLevelAlignLeft, 0f, 1, Enums.TrailingCharacter.TAB),
                    new ParagraphNumberingLevel(2, "%1.%2", WdListNumberStyle.wdListNumberStyleArabic,
                        new ParagraphFormat(0f, 8f, null, 0f, 0.5f, 0f, SpecialParagraphIndentation.HANGING, 0.5f, false, false, false, true, false, WdOutlineLevel.wdOutlineLevel2, true, false, false, false),
                        1f, null, null, WdListLevelAlignment.wdListLevelAlignLeft, 0.5f, 1, Enums.TrailingCharacter.TAB),
                    new ParagraphNumberingLevel(3, "(%3)", WdListNumberStyle.wdListNumberStyleLowercaseLetter,
                        new ParagraphFormat(0f, 8f, null, 0f, 1f, 0f, SpecialParagraphIndentation.HANGING, 0.5f, false, false, false, true, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                        1.5f, null, null, WdListLevelAlignment.wdListLevelAlignLeft, 1f, 1, Enums.TrailingCharacter.TAB),
                    new ParagraphNumberingLevel(4, "(%4)", WdListNumberStyle.wdListNumberStyleLowercaseRoman,
                        new ParagraphFormat(0f, 8f, null, 0f, 1.7f, 0f, SpecialParagraphIndentation.HANGING, 0.3f, false, false, false, true, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                        2f, null, null, WdListLevelAlignment.wdListLevelAlignRight, 1.7f, 1, Enums.TrailingCharacter.TAB),
                    new ParagraphNumberingLevel(5, "(%5)", WdListNumberStyle.wdListNumberStyleUppercaseLetter,
                        new ParagraphFormat(0f, 8f, null, 0f, 2f, 0f, SpecialParagraphIndentation.HANGING, 0.5f, false, false, false, true, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                        2.5f, null, null, WdListLevelAlignment.wdListLevelAlignLeft, 2f, 1, Enums.TrailingCharacter.TAB),
                    new ParagraphNumberingLevel(6, "(%6)", WdListNumberStyle.wdListNumberStyleUppercaseRoman,
                        new ParagraphFormat(0f, 8f, null, 0f, 2.7f, 0f, SpecialParagraphIndentation.HANGING, 0.3f, false, false, false, true, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                        3f, null, null, WdListLevelAlignment.wdListLevelAlignRight, 2.7f, 1, Enums.TrailingCharacter.TAB),
                    new ParagraphNumberingLevel(7, "%7)", WdListNumberStyle.wdListNumberStyleLowercaseRoman,
                        new ParagraphFormat(0f, 8f, null, 0f, 3.2f, 0f, SpecialParagraphIndentation.HANGING, 0.3f, false, false, false, true, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                        3.5f, null, null, WdListLevelAlignment.wdListLevelAlignRight, 3.2f, 1, Enums.TrailingCharacter.TAB),
                    new ParagraphNumberingLevel(8, "%8.", WdListNumberStyle.wdListNumberStyleLowercaseLetter,
                        new ParagraphFormat(0f, 8f, null, 0f, 3.5f, 0f, SpecialParagraphIndentation.HANGING, 0.5f, false, false, false, true, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                        4f, null, null, WdListLevelAlignment.wdListLevelAlignLeft, 3.5f, 1, Enums.TrailingCharacter.TAB),
                    new ParagraphNumberingLevel(9, "%9.", WdListNumberStyle.wdListNumberStyleLowercaseRoman,
                        new ParagraphFormat(0f, 8f, null, 0f, 4.2f, 0f, SpecialParagraphIndentation.HANGING, 0.3f, false, false, false, true, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                        4.5f, null, null, WdListLevelAlignment.wdListLevelAlignRight, 4.2f, 1, Enums.TrailingCharacter.TAB),
                });

            // The "Art" scheme makes level 1 a labelled line: "ARTICLE %1" prints, for example,
            // "ARTICLE 2". That level has TrailingCharacter.NONE, 0 after HANGING, 6f as the first
            // format number, an extra ParagraphFontPreferences argument and a fresh
            // FontPreferences. It is the one level here that breaks the sum rule: 0 + 0 does not
            // give the 0.5 passed after the format. Level 2 ("%1.%2", showing "2.1" under Article
            // 2) also starts at 0. Levels 3 to 6 reuse General's level 2 to 5 positions: 0.5, 1.2,
            // 1.5 and 2.2.
            ParagraphNumberingScheme paragraphNumberingScheme1 = new ParagraphNumberingScheme("Art",
                "Article 1 1.1 (a) (i)",
                new List<ParagraphNumberingLevel>() {
                    new ParagraphNumberingLevel(1, "ARTICLE %1", WdListNumberStyle.wdListNumberStyleArabic,
                        new ParagraphFormat(6f, 8f, null, 0f, 0f, 0f, SpecialParagraphIndentation.HANGING, 0f, false, true, false, false, false, WdOutlineLevel.wdOutlineLevel1, true, true, true, false, new ParagraphFontPreferences()), 0.5f, null, new FontPreferences(), WdListLevelAlignment.wdListLevelAlignLeft, 0f, 1, TrailingCharacter.NONE),
                    new ParagraphNumberingLevel(2, "%1.%2", WdListNumberStyle.wdListNumberStyleArabic,
                        new ParagraphFormat(0f, 8f, null, 0f, 0f, 0f, SpecialParagraphIndentation.HANGING, 0.5f, false, false, false, true, false, WdOutlineLevel.wdOutlineLevel2, true, false, false, false),
                        0.5f, null, null, WdListLevelAlignment.wdListLevelAlignLeft, 0f, 1, Enums.TrailingCharacter.TAB),
                    new ParagraphNumberingLevel(3, "(%3)", WdListNumberStyle.wdListNumberStyleLowercaseLetter,
                        new ParagraphFormat(0f, 8f, null, 0f, 0.5f, 0f, SpecialParagraphIndentation.HANGING, 0.5f, false, false, false, true, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                        1f, null, null, WdListLevelAlignment.wdListLevelAlignLeft, 0.5f, 1, Enums.TrailingCharacter.TAB),
                    new ParagraphNumberingLevel(4, "(%4)", WdListNumberStyle.wdListNumberStyleLowercaseRoman,
                        new ParagraphFormat(0f, 8f, null, 0f, 1.2f, 0f, SpecialParagraphIndentation.HANGING, 0.3f, false, false, false, true, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                        1.5f, null, null, WdListLevelAlignment.wdListLevelAlignRight, 1.2f, 1, Enums.TrailingCharacter.TAB),
                    new ParagraphNumberingLevel(5, "(%5)", WdListNumberStyle.wdListNumberStyleUppercaseLetter,
                        new ParagraphFormat(0f, 8f, null, 0f, 1.5f, 0f, SpecialParagraphIndentation.HANGING, 0.5f, false, false, false, true, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                        2f, null, null, WdListLevelAlignment.wdListLevelAlignLeft, 1.5f, 1, Enums.TrailingCharacter.TAB),
                    new ParagraphNumberingLevel(6, "(%6)", WdListNumberStyle.wdListNumberStyleUppercaseRoman,
                        new ParagraphFormat(0f, 8f, null, 0f, 2.2f, 0f, SpecialParagraphIndentation.HANGING, 0.3f, false, false, false, true, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                        2.5f, null, null, WdListLevelAlignment.wdListLevelAlignRight, 2.2f, 1, Enums.TrailingCharacter.TAB),
                    new ParagraphNumberingLevel(7, "%7)", WdListNumberStyle.wdListNumberStyleLowercaseRoman,
                        new ParagraphFormat(0f, 8f, null, 0f, 2.7f, 0f, SpecialParagraphIndentation.HANGING, 0.3f, false, false, false, true, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                        3f, null, null, WdListLevelAlignment.wdListLevelAlignRight, 2.7f, 1, Enums.TrailingCharacter.TAB),
                    new ParagraphNumberingLevel(8, "%8.", WdListNumberStyle.wdListNumberStyleLowercaseLetter,
                        new ParagraphFormat(0f, 8f, null, 0f, 3f, 0f, SpecialParagraphIndentation.HANGING, 0.5f, false, false, false, true, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                        3.5f, null, null, WdListLevelAlignment.wdListLevelAlignLeft, 3f, 1, Enums.TrailingCharacter.TAB),
                    new ParagraphNumberingLevel(9, "%9.", WdListNumberStyle.wdListNumberStyleLowercaseRoman,
                        new ParagraphFormat(0f, 8f, null, 0f, 3.7f, 0f, SpecialParagraphIndentation.HANGING, 0.3f, false, false, false, true, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                        4f, null, null, WdListLevelAlignment.wdListLevelAlignRight, 3.7f, 1, Enums.TrailingCharacter.TAB),
                });
            // Done after construction because the lookup takes the finished scheme object. Level
            // 1's StyleToFollow becomes the paragraph style name that ListTemplateUtil gives for
            // level 2 of this same scheme. FirstOrDefault takes whichever level the collection
            // yields first; with the list as written above, that is the "ARTICLE %1" level. An
            // empty level list would yield no level to set, but nine levels are supplied. The same
            // step is repeated for ArtL and Rep, the other schemes whose level 1 is a labelled
            // heading.
            paragraphNumberingScheme1.ParagraphNumberingLevels.FirstOrDefault().ParagraphFormat.StyleToFollow = ListTemplateUtil.GetParagraphStyleName(paragraphNumberingScheme1, 2);


            // The "ArtL" scheme shares Art's ARTICLE heading and 1.1 level but lays out the rest
            // differently. Levels 2 to 9 step by exactly 0.5, with level n at (n − 2) × 0.5, so
            // level 6 sits at 2. The number after HANGING is 0.5 on every level from 2 on,
            // including the right-aligned levels 4, 6, 7 and 9. Levels 3 and 4 get outline levels
            // 3 and 4, and level 7 is "(%7)" in Arabic, so it shows "(1)". The five booleans after
            // the HANGING number read true, false, false, false, false on all levels.
            ParagraphNumberingScheme paragraphNumberingScheme2 = new ParagraphNumberingScheme("ArtL",
                "Article Left Article 1 1.1 (a) (i)",
                new List<ParagraphNumberingLevel>() {
                    new ParagraphNumberingLevel(1, "ARTICLE %1", WdListNumberStyle.wdListNumberStyleArabic,
                        new ParagraphFormat(6f, 8f, null, 0f, 0f, 0f, SpecialParagraphIndentation.HANGING, 0f, true, false, false, false, false, WdOutlineLevel.wdOutlineLevel1, true, true, true, false, new ParagraphFontPreferences()), 0.5f, null, new FontPreferences(), WdListLevelAlignment.wdListLevelAlignLeft, 0f, 1, TrailingCharacter.NONE),
                    new ParagraphNumberingLevel(2, "%1.%2", WdListNumberStyle.wdListNumberStyleArabic,
                        new ParagraphFormat(0f, 8f, null, 0f, 0f, 0f, SpecialParagraphIndentation.HANGING, 0.5f, true, false, false, false, false, WdOutlineLevel.wdOutlineLevel2, true, false, false, false),
                        0.5f, null, null, WdListLevelAlignment.wdListLevelAlignLeft, 0f, 1, Enums.TrailingCharacter.TAB),
                    new ParagraphNumberingLevel(3, "(%3)", WdListNumberStyle.wdListNumberStyleLowercaseLetter,
                        new ParagraphFormat(0f, 8f, null, 0f, 0.5f, 0f, SpecialParagraphIndentation.HANGING, 0.5f, true, false, false, false, false, WdOutlineLevel.wdOutlineLevel3, true, false, false, false),
                        1f, null, null, WdListLevelAlignment.wdListLevelAlignLeft, 0.5f, 1, Enums.TrailingCharacter.TAB),
                    new ParagraphNumberingLevel(4, "(%4)", WdListNumberStyle.wdListNumberStyleLowercaseRoman,
                        new ParagraphFormat(0f, 8f, null, 0f, 1f, 0f, SpecialParagraphIndentation.HANGING, 0.5f, true, false, false, false, false, WdOutlineLevel.wdOutlineLevel4, true, false, false, false),
                        1.5f, null, null, WdListLevelAlignment.wdListLevelAlignRight, 1f, 1, Enums.TrailingCharacter.TAB),
                    new ParagraphNumberingLevel(5, "(%5)", WdListNumberStyle.wdListNumberStyleUppercaseLetter,
                        new ParagraphFormat(0f, 8f, null, 0f, 1.5f, 0f, SpecialParagraphIndentation.HANGING, 0.5f, true, false, false, false, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                        2f, null, null, WdListLevelAlignment.wdListLevelAlignLeft, 1.5f, 1, Enums.TrailingCharacter.TAB),
                    new ParagraphNumberingLevel(6, "(%6)", WdListNumberStyle.wdListNumberStyleUppercaseRoman,
                        new ParagraphFormat(0f, 8f, null, 0f, 2f, 0f, SpecialParagraphIndentation.HANGING, 0.5f, true, false, false, false, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                        2.5f, null, null, WdListLevelAlignment.wdListLevelAlignRight, 2f, 1, Enums.TrailingCharacter.TAB),
                    new ParagraphNumberingLevel(7, "(%7)", WdListNumberStyle.wdListNumberStyleArabic,
                        new ParagraphFormat(0f, 8f, null, 0f, 2.5f, 0f, SpecialParagraphIndentation.HANGING, 0.5f, true, false, false, false, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                        3f, null, null, WdListLevelAlignment.wdListLevelAlignRight, 2.5f, 1, Enums.TrailingCharacter.TAB),
                    new ParagraphNumberingLevel(8, "%8)", WdListNumberStyle.wdListNumberStyleLowercaseLetter,
                        new ParagraphFormat(0f, 8f, null, 0f, 3f, 0f, SpecialParagraphIndentation.HANGING, 0.5f, true, false, false, false, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                        3.5f, null, null, WdListLevelAlignment.wdListLevelAlignLeft, 3f, 1, Enums.TrailingCharacter.TAB),
                    new ParagraphNumberingLevel(9, "%9)", WdListNumberStyle.wdListNumberStyleLowercaseRoman,
                        new ParagraphFormat(0f, 8f, null, 0f, 3.5f, 0f, SpecialParagraphIndentation.HANGING, 0.5f, true, false, false, false, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                        4f, null, null, WdListLevelAlignment.wdListLevelAlignRight, 3.5f, 1, Enums.TrailingCharacter.TAB),
                });
            // The same step as for Art, here for ArtL: level 1 gets the style name
            // ListTemplateUtil returns for level 2 of ArtL. The scheme is an argument of the
            // lookup, so each of the three assignments passes its own scheme variable, both when
            // reading the first level and when asking for the name.
            paragraphNumberingScheme2.ParagraphNumberingLevels.FirstOrDefault().ParagraphFormat.StyleToFollow = ListTemplateUtil.GetParagraphStyleName(paragraphNumberingScheme2, 2);

            // The "Mixed" scheme puts a circle bullet with normalFontPreferences at level 2,
            // between Arabic level 1 and lettered level 3. A nested list can therefore read 1.,
            // bullet, (a), (i), (I), (1), a), i), 1), and no level uses uppercase letters. The sum
            // rule holds on most levels; level 3, for example, gives 1 + 0.3 = 1.3. It does not
            // hold on level 5, where 2 + 0.3 = 2.3 but 2.5 is passed, so positions here cannot be
            // rederived from the other two numbers.
            ParagraphNumberingScheme mixedParagraphNumberingScheme = new ParagraphNumberingScheme("Mixed",
                "Mixed numbering bullets",
                new List<ParagraphNumberingLevel>() {
                    new ParagraphNumberingLevel(1, "%1.", WdListNumberStyle.wdListNumberStyleArabic,
                        new ParagraphFormat(0f, 8f, null, 0f, 0f, 0f, SpecialParagraphIndentation.HANGING, 0.5f, false, false, false, true, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                        0.5f, null, null, WdListLevelAlignment.wdListLevelAlignLeft, 0f, 1, Enums.TrailingCharacter.TAB),
                    new ParagraphNumberingLevel(2, "(%2)", WdListNumberStyle.wdListNumberStyleBullet,
                        new ParagraphFormat(0f, 8f, null, 0f, 0.5f, 0f, SpecialParagraphIndentation.HANGING, 0.5f, false, false, false, true, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                        1f, null, normalFontPreferences, WdListLevelAlignment.wdListLevelAlignLeft, 0.5f, 1, Enums.TrailingCharacter.TAB) { BulletCharacter = CIRCLE_BULLET_CHAR },
                    new ParagraphNumberingLevel(3, "(%3)", WdListNumberStyle.wdListNumberStyleLowercaseLetter,
                        new ParagraphFormat(0f, 8f, null, 0f, 1f, 0f, SpecialParagraphIndentation.HANGING, 0.3f, false, false, false, true, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                        1.3f, null, null, WdListLevelAlignment.wdListLevelAlignLeft, 1f, 1, Enums.TrailingCharacter.TAB),
                    new ParagraphNumberingLevel(4, "(%4)", WdListNumberStyle.wdListNumberStyleLowercaseRoman,
                        new ParagraphFormat(0f, 8f, null, 0f, 1.5f, 0f, SpecialParagraphIndentation.HANGING, 0.5f, false, false, false, true, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                        2f, null, null, WdListLevelAlignment.wdListLevelAlignRight, 1.5f, 1, Enums.TrailingCharacter.TAB),
                    new ParagraphNumberingLevel(5, "(%5)", WdListNumberStyle.wdListNumberStyleUppercaseRoman,
                        new ParagraphFormat(0f, 8f, null, 0f, 2f, 0f, SpecialParagraphIndentation.HANGING, 0.3f, false, false, false, true, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                        2.5f, null, null, WdListLevelAlignment.wdListLevelAlignRight, 2f, 1, Enums.TrailingCharacter.TAB),
                    new ParagraphNumberingLevel(6, "(%6)", WdListNumberStyle.wdListNumberStyleArabic,
                        new ParagraphFormat(0f, 8f, null, 0f, 2.5f, 0f, SpecialParagraphIndentation.HANGING, 0.5f, false, false, false, true, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                        3f, null, null, WdListLevelAlignment.wdListLevelAlignLeft, 2.5f, 1, Enums.TrailingCharacter.TAB),
                    new ParagraphNumberingLevel(7, "%7)", WdListNumberStyle.wdListNumberStyleLowercaseLetter,
                        new ParagraphFormat(0f, 8f, null, 0f, 3f, 0f, SpecialParagraphIndentation.HANGING, 0.5f, false, false, false, true, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                        3.5f, null, null, WdListLevelAlignment.wdListLevelAlignLeft, 3f, 1, Enums.TrailingCharacter.TAB),
                    new ParagraphNumberingLevel(8, "%8)", WdListNumberStyle.wdListNumberStyleLowercaseRoman,
                        new ParagraphFormat(0f, 8f, null, 0f, 3.7f, 0f, SpecialParagraphIndentation.HANGING, 0.3f, false, false, false, true, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                        4f, null, null, WdListLevelAlignment.wdListLevelAlignRight, 3.7f, 1, Enums.TrailingCharacter.TAB),
                    new ParagraphNumberingLevel(9, "%9)", WdListNumberStyle.wdListNumberStyleArabic,
                        new ParagraphFormat(0f, 8f, null, 0f, 4f, 0f, SpecialParagraphIndentation.HANGING, 0.5f, false, false, false, true, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                        4.5f, null, null, WdListLevelAlignment.wdListLevelAlignLeft, 4f, 1, Enums.TrailingCharacter.TAB),
                });

            // The "Rep" scheme has Art's heading shape: "Section %1." prints, for example,
            // "Section 4.", with no trailing character, and level 2 ("%1.%2") shows "4.1" at
            // outline level 2. Levels 3 to 9 sit at exactly Art's positions (0.5, 1.2, 1.5, 2.2,
            // 2.7, 3, 3.7), and the number styles match Art through level 5. From level 6 the
            // styles change: "(1)" right-aligned at 2.2, then "a)", then "i)" left-aligned at 3.
            // Level 9 uses uppercase letters in "(%9)", so its third item reads "(C)".
            ParagraphNumberingScheme repParagraphNumberingScheme = new ParagraphNumberingScheme("Rep",
                "Report Numbering",
                new List<ParagraphNumberingLevel>() {
                    new ParagraphNumberingLevel(1, "Section %1.", WdListNumberStyle.wdListNumberStyleArabic,
                        new ParagraphFormat(6f, 8f, null, 0f, 0f, 0f, SpecialParagraphIndentation.HANGING, 0f, false, true, false, false, false, WdOutlineLevel.wdOutlineLevel1, true, true, true, false, new ParagraphFontPreferences()),
                        0.5f, null, new FontPreferences(), WdListLevelAlignment.wdListLevelAlignLeft, 0f, 1, TrailingCharacter.NONE),
                    new ParagraphNumberingLevel(2, "%1.%2", WdListNumberStyle.wdListNumberStyleArabic,
                        new ParagraphFormat(0f, 8f, null, 0f, 0f, 0f, SpecialParagraphIndentation.HANGING, 0.5f, false, false, false, true, false, WdOutlineLevel.wdOutlineLevel2, true, false, false, false),
                        0.5f, null, null, WdListLevelAlignment.wdListLevelAlignLeft, 0f, 1, Enums.TrailingCharacter.TAB),
                    new ParagraphNumberingLevel(3, "(%3)", WdListNumberStyle.wdListNumberStyleLowercaseLetter,
                        new ParagraphFormat(0f, 8f, null, 0f, 0.5f, 0f, SpecialParagraphIndentation.HANGING, 0.5f, false, false, false, true, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                        1f, null, null, WdListLevelAlignment.wdListLevelAlignLeft, 0.5f, 1, Enums.TrailingCharacter.TAB),
                    new ParagraphNumberingLevel(4, "(%4)", WdListNumberStyle.wdListNumberStyleLowercaseRoman,
                        new ParagraphFormat(0f, 8f, null, 0f, 1.2f, 0f, SpecialParagraphIndentation.HANGING, 0.3f, false, false, false, true, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                        1.5f, null, null, WdListLevelAlignment.wdListLevelAlignRight, 1.2f, 1, Enums.TrailingCharacter.TAB),
                    new ParagraphNumberingLevel(5, "(%5)", WdListNumberStyle.wdListNumberStyleUppercaseLetter,
                        new ParagraphFormat(0f, 8f, null, 0f, 1.5f, 0f, SpecialParagraphIndentation.HANGING, 0.5f, false, false, false, true, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                        2f, null, null, WdListLevelAlignment.wdListLevelAlignLeft, 1.5f, 1, Enums.TrailingCharacter.TAB),
                    new ParagraphNumberingLevel(6, "(%6)", WdListNumberStyle.wdListNumberStyleArabic,
                        new ParagraphFormat(0f, 8f, null, 0f, 2.2f, 0f, SpecialParagraphIndentation.HANGING, 0.3f, false, false, false, true, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                        2.5f, null, null, WdListLevelAlignment.wdListLevelAlignRight, 2.2f, 1, Enums.TrailingCharacter.TAB),
                    new ParagraphNumberingLevel(7, "%7)", WdListNumberStyle.wdListNumberStyleLowercaseLetter,
                        new ParagraphFormat(0f, 8f, null, 0f, 2.7f, 0f, SpecialParagraphIndentation.HANGING, 0.3f, false, false, false, true, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                        3f, null, null, WdListLevelAlignment.wdListLevelAlignRight, 2.7f, 1, Enums.TrailingCharacter.TAB),
                    new ParagraphNumberingLevel(8, "%8)", WdListNumberStyle.wdListNumberStyleLowercaseRoman,
                        new ParagraphFormat(0f, 8f, null, 0f, 3f, 0f, SpecialParagraphIndentation.HANGING, 0.5f, false, false, false, true, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                        3.5f, null, null, WdListLevelAlignment.wdListLevelAlignLeft, 3f, 1, Enums.TrailingCharacter.TAB),
                    new ParagraphNumberingLevel(9, "(%9)", WdListNumberStyle.wdListNumberStyleUppercaseLetter,
                        new ParagraphFormat(0f, 8f, null, 0f, 3.7f, 0f, SpecialParagraphIndentation.HANGING, 0.3f, false, false, false, true, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                        4f, null, null, WdListLevelAlignment.wdListLevelAlignRight, 3.7f, 1, Enums.TrailingCharacter.TAB),
                });
            // The same follow-on step for Rep. Level 1, the "Section" line, gets the paragraph
            // style name ListTemplateUtil gives for Rep's level 2. It has to come after the
            // constructor call, since the lookup needs the scheme object that the call returns.
            repParagraphNumberingScheme.ParagraphNumberingLevels.FirstOrDefault().ParagraphFormat.StyleToFollow = ListTemplateUtil.GetParagraphStyleName(repParagraphNumberingScheme, 2);

            // The only single-level scheme: uppercase letters followed by a period, so successive
            // recitals read A., B., C. It passes an empty description and false as the fifth
            // constructor argument, while the four table schemes pass true there. What that flag
            // controls is decided inside ParagraphNumberingScheme, not here.
            ParagraphNumberingScheme recitalsParagraphNumberingScheme = new ParagraphNumberingScheme("Recitals",
                "Recitals",
                new List<ParagraphNumberingLevel>() {
                    new ParagraphNumberingLevel(1, "%1.", WdListNumberStyle.wdListNumberStyleUppercaseLetter,
                        new ParagraphFormat(0f, 8f, null, 0f, 0f, 0f, SpecialParagraphIndentation.HANGING, 0.5f, true, false, false, false, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                        0.5f, null, null, WdListLevelAlignment.wdListLevelAlignLeft, 0f, 1, Enums.TrailingCharacter.TAB),
                }, "", false);


            // Corporate groups Art, ArtL and ShortAgr, in that order. The ShortAgr variable is
            // also placed in Estates and Litigation, so it can be reached three times through the
            // built-in type. That repetition is why the HashSet built near the end of the method
            // matters: it keeps one entry per scheme its equality comparison treats as equal.
            ParagraphNumberingSchemeCategory corporateParagraphNumberingSchemeCategory = new ParagraphNumberingSchemeCategory("Corporate", new ObservableCollection<ParagraphNumberingScheme> { paragraphNumberingScheme1, paragraphNumberingScheme2, paragraphNumberingScheme });
            // Estates holds only ShortAgr, the same variable that Corporate and Litigation list.
            ParagraphNumberingSchemeCategory estatesParagraphNumberingSchemeCategory = new ParagraphNumberingSchemeCategory("Estates", new ObservableCollection<ParagraphNumberingScheme> { paragraphNumberingScheme });
            // Litigation also holds only ShortAgr. Estates and Litigation therefore differ only in
            // their category names.
            ParagraphNumberingSchemeCategory litigationParagraphNumberingSchemeCategory = new ParagraphNumberingSchemeCategory("Litigation", new ObservableCollection<ParagraphNumberingScheme> { paragraphNumberingScheme });


        // This paragraph style name is passed as the last constructor argument to each of the four
        // table schemes that follow (TTGen, TTGen3, TTBullets and TTBulletsS) and to no other
        // scheme. Changing this one string changes that argument for all four.
        string PARA_STYLE_OVERRIDE = "TableText";
            // TTGen repeats the General scheme's number formats, styles and right-aligned levels
            // (3, 5 and 8), but on a 0.25 grid. Level n sits at (n − 1) × 0.25, with 0.25 after
            // HANGING and n × 0.25 as the first float after the format; level 5, for example, gets
            // 1 and 1.25. Unlike General, the right-aligned levels use 0.25 like the rest. The
            // spacing number stays 8f, and the booleans match BulletsS's true, false, false,
            // false, false pattern.
            ParagraphNumberingScheme generalParagraphNumberingScheme8 = new ParagraphNumberingScheme("TTGen",
                    "General Numbering for Tables",
                    new List<ParagraphNumberingLevel>() {
                        new ParagraphNumberingLevel(1, "%1.", WdListNumberStyle.wdListNumberStyleArabic,
                            new ParagraphFormat(0f, 8f, null, 0f, 0f, 0f, SpecialParagraphIndentation.HANGING, 0.25f, true, false, false, false, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                            0.25f, null, null, WdListLevelAlignment.wdListLevelAlignLeft, 0f, 1, Enums.TrailingCharacter.TAB),
                        new ParagraphNumberingLevel(2, "(%2)", WdListNumberStyle.wdListNumberStyleLowercaseLetter,
                            new ParagraphFormat(0f, 8f, null, 0f, 0.25f, 0f, SpecialParagraphIndentation.HANGING, 0.25f, true, false, false, false, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                            0.5f, null, null, WdListLevelAlignment.wdListLevelAlignLeft, 0.25f, 1, Enums.TrailingCharacter.TAB),
                        new ParagraphNumberingLevel(3, "(%3)", WdListNumberStyle.wdListNumberStyleLowercaseRoman,
                            new ParagraphFormat(0f, 8f, null, 0f, 0.5f, 0f, SpecialParagraphIndentation.HANGING, 0.25f, true, false, false, false, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                            0.75f, null, null, WdListLevelAlignment.wdListLevelAlignRight, 0.5f, 1, Enums.TrailingCharacter.TAB),
                        new ParagraphNumberingLevel(4, "(%4)", WdListNumberStyle.wdListNumberStyleUppercaseLetter,
                            new ParagraphFormat(0f, 8f, null, 0f, 0.75f, 0f, SpecialParagraphIndentation.HANGING, 0.25f, true, false, false, false, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                            1f, null, null, WdListLevelAlignment.wdListLevelAlignLeft, 0.75f, 1, Enums.TrailingCharacter.TAB),
                        new ParagraphNumberingLevel(5, "(%5)", WdListNumberStyle.wdListNumberStyleUppercaseRoman,
                            new ParagraphFormat(0f, 8f, null, 0f, 1f, 0f, SpecialParagraphIndentation.HANGING, 0.25f, true, false, false, false, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                            1.25f, null, null, WdListLevelAlignment.wdListLevelAlignRight, 1f, 1, Enums.TrailingCharacter.TAB),
                        new ParagraphNumberingLevel(6, "(%6)", WdListNumberStyle.wdListNumberStyleArabic,
                            new ParagraphFormat(0f, 8f, null, 0f, 1.25f, 0f, SpecialParagraphIndentation.HANGING, 0.25f, true, false, false, false, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                            1.5f, null, null, WdListLevelAlignment.wdListLevelAlignLeft, 1.25f, 1, Enums.TrailingCharacter.TAB),
                        new ParagraphNumberingLevel(7, "%7)", WdListNumberStyle.wdListNumberStyleLowercaseLetter,
                            new ParagraphFormat(0f, 8f, null, 0f, 1.5f, 0f, SpecialParagraphIndentation.HANGING, 0.25f, true, false, false, false, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                            1.75f, null, null, WdListLevelAlignment.wdListLevelAlignLeft, 1.5f, 1, Enums.TrailingCharacter.TAB),
                        new ParagraphNumberingLevel(8, "%8)", WdListNumberStyle.wdListNumberStyleLowercaseRoman,
                            new ParagraphFormat(0f, 8f, null, 0f, 1.75f, 0f, SpecialParagraphIndentation.HANGING, 0.25f, true, false, false, false, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                            2f, null, null, WdListLevelAlignment.wdListLevelAlignRight, 1.75f, 1, Enums.TrailingCharacter.TAB),
                        new ParagraphNumberingLevel(9, "%9)", WdListNumberStyle.wdListNumberStyleArabic,
                            new ParagraphFormat(0f, 8f, null, 0f, 2f, 0f, SpecialParagraphIndentation.HANGING, 0.25f, true, false, false, false, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                            2.25f, null, null, WdListLevelAlignment.wdListLevelAlignLeft, 2f, 1, Enums.TrailingCharacter.TAB),
                    },
                    "", true, PARA_STYLE_OVERRIDE);

            // TTGen3 uses TTGen's number formats and styles but puts every level at 0. Each level
            // has 0.25 after HANGING and 0.25 as the first float after the format, so no level is
            // placed further in than another. Nesting shows only through the number style, so an
            // "(a)" under "1." starts at the same place. Of the four table schemes, its
            // description is the only one that is not empty.
            ParagraphNumberingScheme generalParagraphNumberingScheme9 = new ParagraphNumberingScheme("TTGen3",
                    "General Numbering for Tables (No Indent)",
                    new List<ParagraphNumberingLevel>() {
                        new ParagraphNumberingLevel(1, "%1.", WdListNumberStyle.wdListNumberStyleArabic,
                            new ParagraphFormat(0f, 8f, null, 0f, 0f, 0f, SpecialParagraphIndentation.HANGING, 0.25f, true, false, false, false, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                            0.25f, null, null, WdListLevelAlignment.wdListLevelAlignLeft, 0f, 1, Enums.TrailingCharacter.TAB),
                        new ParagraphNumberingLevel(2, "(%2)", WdListNumberStyle.wdListNumberStyleLowercaseLetter,
                            new ParagraphFormat(0f, 8f, null, 0f, 0f, 0f, SpecialParagraphIndentation.HANGING, 0.25f, true, false, false, false, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                            0.25f, null, null, WdListLevelAlignment.wdListLevelAlignLeft, 0f, 1, Enums.TrailingCharacter.TAB),
                        new ParagraphNumberingLevel(3, "(%3)", WdListNumberStyle.wdListNumberStyleLowercaseRoman,
                            new ParagraphFormat(0f, 8f, null, 0f, 0f, 0f, SpecialParagraphIndentation.HANGING, 0.25f, true, false, false, false, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                            0.25f, null, null, WdListLevelAlignment.wdListLevelAlignRight, 0f, 1, Enums.TrailingCharacter.TAB),
                        new ParagraphNumberingLevel(4, "(%4)", WdListNumberStyle.wdListNumberStyleUppercaseLetter,
                            new ParagraphFormat(0f, 8f, null, 0f, 0f, 0f, SpecialParagraphIndentation.HANGING, 0.25f, true, false, false, false, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                            0.25f, null, null, WdListLevelAlignment.wdListLevelAlignLeft, 0f, 1, Enums.TrailingCharacter.TAB),
                        new ParagraphNumberingLevel(5, "(%5)", WdListNumberStyle.wdListNumberStyleUppercaseRoman,
                            new ParagraphFormat(0f, 8f, null, 0f, 0f, 0f, SpecialParagraphIndentation.HANGING, 0.25f, true, false, false, false, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                            0.25f, null, null, WdListLevelAlignment.wdListLevelAlignRight, 0f, 1, Enums.TrailingCharacter.TAB),
                        new ParagraphNumberingLevel(6, "(%6)", WdListNumberStyle.wdListNumberStyleArabic,
                            new ParagraphFormat(0f, 8f, null, 0f, 0f, 0f, SpecialParagraphIndentation.HANGING, 0.25f, true, false, false, false, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                            0.25f, null, null, WdListLevelAlignment.wdListLevelAlignLeft, 0f, 1, Enums.TrailingCharacter.TAB),
                        new ParagraphNumberingLevel(7, "%7)", WdListNumberStyle.wdListNumberStyleLowercaseLetter,
                            new ParagraphFormat(0f, 8f, null, 0f, 0f, 0f, SpecialParagraphIndentation.HANGING, 0.25f, true, false, false, false, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                            0.25f, null, null, WdListLevelAlignment.wdListLevelAlignLeft, 0f, 1, Enums.TrailingCharacter.TAB),
                        new ParagraphNumberingLevel(8, "%8)", WdListNumberStyle.wdListNumberStyleLowercaseRoman,
                            new ParagraphFormat(0f, 8f, null, 0f, 0f, 0f, SpecialParagraphIndentation.HANGING, 0.25f, true, false, false, false, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                            0.25f, null, null, WdListLevelAlignment.wdListLevelAlignRight, 0f, 1, Enums.TrailingCharacter.TAB),
                        new ParagraphNumberingLevel(9, "%9)", WdListNumberStyle.wdListNumberStyleArabic,
                            new ParagraphFormat(0f, 8f, null, 0f, 0f, 0f, SpecialParagraphIndentation.HANGING, 0.25f, true, false, false, false, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                            0.25f, null, null, WdListLevelAlignment.wdListLevelAlignLeft, 0f, 1, Enums.TrailingCharacter.TAB),
                    },
                    "General Numbering to use in a table (tight spacing)", true, PARA_STYLE_OVERRIDE);

            // TTBullets is the table version of the plain circle-bullet schemes. Every level has a
            // circle and normalFontPreferences rather than the Symbol preferences of Bullets1 and
            // Bullets2. It uses the same 0.25 grid as TTGen, so level 9, for example, sits at 2
            // with 2.25 after the format.
            ParagraphNumberingScheme bulletScheme1 = new ParagraphNumberingScheme("TTBullets",
                    "Simple Bullets for Tables",
                    new List<ParagraphNumberingLevel>() {
                        new ParagraphNumberingLevel(1, "%1.", WdListNumberStyle.wdListNumberStyleBullet,
                            new ParagraphFormat(0f, 8f, null, 0f, 0f, 0f, SpecialParagraphIndentation.HANGING, 0.25f, true, false, false, false, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                            0.25f, null, normalFontPreferences, WdListLevelAlignment.wdListLevelAlignLeft, 0f, 1, Enums.TrailingCharacter.TAB) { BulletCharacter = CIRCLE_BULLET_CHAR },
                        new ParagraphNumberingLevel(2, "(%2)", WdListNumberStyle.wdListNumberStyleBullet,
                            new ParagraphFormat(0f, 8f, null, 0f, 0.25f, 0f, SpecialParagraphIndentation.HANGING, 0.25f, true, false, false, false, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                            0.5f, null, normalFontPreferences, WdListLevelAlignment.wdListLevelAlignLeft, 0.25f, 1, Enums.TrailingCharacter.TAB) { BulletCharacter = CIRCLE_BULLET_CHAR },
                        new ParagraphNumberingLevel(3, "(%3)", WdListNumberStyle.wdListNumberStyleBullet,
                            new ParagraphFormat(0f, 8f, null, 0f, 0.5f, 0f, SpecialParagraphIndentation.HANGING, 0.25f, true, false, false, false, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                            0.75f, null, normalFontPreferences, WdListLevelAlignment.wdListLevelAlignLeft, 0.5f, 1, Enums.TrailingCharacter.TAB) { BulletCharacter = CIRCLE_BULLET_CHAR },
                        new ParagraphNumberingLevel(4, "(%4)", WdListNumberStyle.wdListNumberStyleBullet,
                            new ParagraphFormat(0f, 8f, null, 0f, 0.75f, 0f, SpecialParagraphIndentation.HANGING, 0.25f, true, false, false, false, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                            1f, null, normalFontPreferences, WdListLevelAlignment.wdListLevelAlignLeft, 0.75f, 1, Enums.TrailingCharacter.TAB) { BulletCharacter = CIRCLE_BULLET_CHAR },
                        new ParagraphNumberingLevel(5, "(%5)", WdListNumberStyle.wdListNumberStyleBullet,
                            new ParagraphFormat(0f, 8f, null, 0f, 1f, 0f, SpecialParagraphIndentation.HANGING, 0.25f, true, false, false, false, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                            1.25f, null, normalFontPreferences, WdListLevelAlignment.wdListLevelAlignLeft, 1f, 1, Enums.TrailingCharacter.TAB) { BulletCharacter = CIRCLE_BULLET_CHAR },
                        new ParagraphNumberingLevel(6, "(%6)", WdListNumberStyle.wdListNumberStyleBullet,
                            new ParagraphFormat(0f, 8f, null, 0f, 1.25f, 0f, SpecialParagraphIndentation.HANGING, 0.25f, true, false, false, false, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                            1.5f, null, normalFontPreferences, WdListLevelAlignment.wdListLevelAlignLeft, 1.25f, 1, Enums.TrailingCharacter.TAB) { BulletCharacter = CIRCLE_BULLET_CHAR },
                        new ParagraphNumberingLevel(7, "%7)", WdListNumberStyle.wdListNumberStyleBullet,
                            new ParagraphFormat(0f, 8f, null, 0f, 1.5f, 0f, SpecialParagraphIndentation.HANGING, 0.25f, true, false, false, false, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                            1.75f, null, normalFontPreferences, WdListLevelAlignment.wdListLevelAlignLeft, 1.5f, 1, Enums.TrailingCharacter.TAB) { BulletCharacter = CIRCLE_BULLET_CHAR },
                        new ParagraphNumberingLevel(8, "%8)", WdListNumberStyle.wdListNumberStyleBullet,
                            new ParagraphFormat(0f, 8f, null, 0f, 1.75f, 0f, SpecialParagraphIndentation.HANGING, 0.25f, true, false, false, false, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                            2f, null, normalFontPreferences, WdListLevelAlignment.wdListLevelAlignLeft, 1.75f, 1, Enums.TrailingCharacter.TAB) { BulletCharacter = CIRCLE_BULLET_CHAR },
                        new ParagraphNumberingLevel(9, "%9)", WdListNumberStyle.wdListNumberStyleBullet,
                            new ParagraphFormat(0f, 8f, null, 0f, 2f, 0f, SpecialParagraphIndentation.HANGING, 0.25f, true, false, false, false, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                            2.25f, null, normalFontPreferences, WdListLevelAlignment.wdListLevelAlignLeft, 2f, 1, Enums.TrailingCharacter.TAB) { BulletCharacter = CIRCLE_BULLET_CHAR },
                    },
                    "", true, PARA_STYLE_OVERRIDE);

            // TTBulletsS follows BulletsS's bullet cycle: circle, square, arrow and rhombus by
            // (level − 1) mod 4, with a circle again at level 9. It also keeps BulletsS's pairing
            // of normalFontPreferences with the circles and bulletFontPreferences1 with the other
            // shapes. The differences are TTGen's 0.25 grid and 8f in place of BulletsS's 12f as
            // the format's second number.
            ParagraphNumberingScheme bulletScheme2 = new ParagraphNumberingScheme("TTBulletsS",
                    "Fancy Bullets for Tables",
                    new List<ParagraphNumberingLevel>() {
                        new ParagraphNumberingLevel(1, "%1.", WdListNumberStyle.wdListNumberStyleBullet,
                            new ParagraphFormat(0f, 8f, null, 0f, 0f, 0f, SpecialParagraphIndentation.HANGING, 0.25f, true, false, false, false, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                            0.25f, null, normalFontPreferences, WdListLevelAlignment.wdListLevelAlignLeft, 0f, 1, Enums.TrailingCharacter.TAB) { BulletCharacter = CIRCLE_BULLET_CHAR },
                        new ParagraphNumberingLevel(2, "(%2)", WdListNumberStyle.wdListNumberStyleBullet,
                            new ParagraphFormat(0f, 8f, null, 0f, 0.25f, 0f, SpecialParagraphIndentation.HANGING, 0.25f, true, false, false, false, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                            0.5f, null, bulletFontPreferences1, WdListLevelAlignment.wdListLevelAlignLeft, 0.25f, 1, Enums.TrailingCharacter.TAB) { BulletCharacter = SQUARE_BULLET_CHAR },
                        new ParagraphNumberingLevel(3, "(%3)", WdListNumberStyle.wdListNumberStyleBullet,
                            new ParagraphFormat(0f, 8f, null, 0f, 0.5f, 0f, SpecialParagraphIndentation.HANGING, 0.25f, true, false, false, false, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                            0.75f, null, bulletFontPreferences1, WdListLevelAlignment.wdListLevelAlignLeft, 0.5f, 1, Enums.TrailingCharacter.TAB) { BulletCharacter = ARROW_BULLET_CHAR },
                        new ParagraphNumberingLevel(4, "(%4)", WdListNumberStyle.wdListNumberStyleBullet,
                            new ParagraphFormat(0f, 8f, null, 0f, 0.75f, 0f, SpecialParagraphIndentation.HANGING, 0.25f, true, false, false, false, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                            1f, null, bulletFontPreferences1, WdListLevelAlignment.wdListLevelAlignLeft, 0.75f, 1, Enums.TrailingCharacter.TAB) { BulletCharacter = RHOMBUS_BULLET_CHAR },
                        new ParagraphNumberingLevel(5, "(%5)", WdListNumberStyle.wdListNumberStyleBullet,
                            new ParagraphFormat(0f, 8f, null, 0f, 1f, 0f, SpecialParagraphIndentation.HANGING, 0.25f, true, false, false, false, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                            1.25f, null, normalFontPreferences, WdListLevelAlignment.wdListLevelAlignLeft, 1f, 1, Enums.TrailingCharacter.TAB) { BulletCharacter = CIRCLE_BULLET_CHAR },
                        new ParagraphNumberingLevel(6, "(%6)", WdListNumberStyle.wdListNumberStyleBullet,
                            new ParagraphFormat(0f, 8f, null, 0f, 1.25f, 0f, SpecialParagraphIndentation.HANGING, 0.25f, true, false, false, false, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                            1.5f, null, bulletFontPreferences1, WdListLevelAlignment.wdListLevelAlignLeft, 1.25f, 1, Enums.TrailingCharacter.TAB) { BulletCharacter = SQUARE_BULLET_CHAR },
                        new ParagraphNumberingLevel(7, "%7)", WdListNumberStyle.wdListNumberStyleBullet,
                            new ParagraphFormat(0f, 8f, null, 0f, 1.5f, 0f, SpecialParagraphIndentation.HANGING, 0.25f, true, false, false, false, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                            1.75f, null, bulletFontPreferences1, WdListLevelAlignment.wdListLevelAlignLeft, 1.5f, 1, Enums.TrailingCharacter.TAB) { BulletCharacter = ARROW_BULLET_CHAR },
                        new ParagraphNumberingLevel(8, "%8)", WdListNumberStyle.wdListNumberStyleBullet,
                            new ParagraphFormat(0f, 8f, null, 0f, 1.75f, 0f, SpecialParagraphIndentation.HANGING, 0.25f, true, false, false, false, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                            2f, null, bulletFontPreferences1, WdListLevelAlignment.wdListLevelAlignLeft, 1.75f, 1, Enums.TrailingCharacter.TAB) { BulletCharacter = RHOMBUS_BULLET_CHAR },
                        new ParagraphNumberingLevel(9, "%9)", WdListNumberStyle.wdListNumberStyleBullet,
                            new ParagraphFormat(0f, 8f, null, 0f, 2f, 0f, SpecialParagraphIndentation.HANGING, 0.25f, true, false, false, false, false, WdOutlineLevel.wdOutlineLevelBodyText, true, false, false, false),
                            2.25f, null, normalFontPreferences, WdListLevelAlignment.wdListLevelAlignLeft, 2f, 1, Enums.TrailingCharacter.TAB) { BulletCharacter = CIRCLE_BULLET_CHAR },
                    },
                    "", true, PARA_STYLE_OVERRIDE);

            // The Tables category lists its four schemes in a different order from how they were
            // built: TTBulletsS, TTGen, TTGen3, TTBullets. The table schemes appear only in this
            // category and are not added to the built-in list directly.
            ParagraphNumberingSchemeCategory topLevelTableCategory = new ParagraphNumberingSchemeCategory("Tables", new ObservableCollection<ParagraphNumberingScheme> { bulletScheme2, generalParagraphNumberingScheme8, generalParagraphNumberingScheme9, bulletScheme1 });

            // Created empty and kept in a field of its own. The same collection object is passed
            // to the type built on the next line, which becomes the first entry of the final type
            // list.
            ActiveDocumentParagraphNumberingSchemes = new ObservableCollection<object>();
            // The display title comes from LanguageManager.GetTranslation, called with a numeric
            // id and English text. The Favorite, Firm, Default and Personal types below are titled
            // the same way.
            ActiveDocumentParagraphNumberingSchemeType = new ParagraphNumberingSchemeType(SoldeTo.Common.Language.LanguageManager.GetTranslation(599, "Active Document"), ActiveDocumentParagraphNumberingSchemes);

            // The favorite schemes start as an empty collection held in its own field and handed
            // to the type on the next line, like the active-document collection.
            FavoritesParagraphNumberingSchemes = new ObservableCollection<object>();
            // Titled through GetTranslation as above. This type ends up third in the final
            // ordering, after Active Document and Personal.
            FavoritesParagraphNumberingSchemeType = new ParagraphNumberingSchemeType(SoldeTo.Common.Language.LanguageManager.GetTranslation(297, "Favorite"), FavoritesParagraphNumberingSchemes);

            // The firm schemes also start as an empty collection with a field of its own, unlike
            // the Personal collection created below.
            FirmDocumentParagraphNumberingSchemes = new ObservableCollection<object>();
            // The Firm type, fourth in the final ordering, just before the built-in Default type.
            FirmDocumentParagraphNumberingSchemeType = new ParagraphNumberingSchemeType(SoldeTo.Common.Language.LanguageManager.GetTranslation(168, "Firm"), FirmDocumentParagraphNumberingSchemes);

            // The built-in type receives a plain List<object> rather than an ObservableCollection,
            // mixing schemes and categories. It holds General, Bullets2, Bullets1, BulletsS, the
            // Corporate, Estates and Litigation categories, Mixed, Recitals, Rep and the Tables
            // category. Because the entries are typed as object, code that walks this list has to
            // tell a ParagraphNumberingScheme from a ParagraphNumberingSchemeCategory. ShortAgr,
            // Art, ArtL and the four table schemes can be reached only through their categories.
            BuiltInParagraphNumberingSchemeType = new ParagraphNumberingSchemeType(SoldeTo.Common.Language.LanguageManager.GetTranslation(518, "Default"),
                new List<object>() {
                    generalParagraphNumberingScheme,
                    bulletsParagraphNumberingScheme,
                    bulletsParagraphNumberingScheme1,
                    bulletsParagraphNumberingScheme2,
                    corporateParagraphNumberingSchemeCategory,
                    estatesParagraphNumberingSchemeCategory,
                    litigationParagraphNumberingSchemeCategory,
                    mixedParagraphNumberingScheme,
                    recitalsParagraphNumberingScheme,
                    repParagraphNumberingScheme,
                    topLevelTableCategory
                })
            {
                // Marks this as the default type. It is the only one of the five types given
                // IsDefault in this method.
                IsDefault = true,
            };
            // The Personal type gets its own new empty ObservableCollection, created inline. No
            // variable here keeps a separate reference to that collection, unlike the Active
            // Document, Favorite and Firm collections. The type itself is stored in
            // SyncedParagraphNumberingSchemeType.
            SyncedParagraphNumberingSchemeType = new ParagraphNumberingSchemeType(SoldeTo.Common.Language.LanguageManager.GetTranslation(295, "Personal"), new ObservableCollection<object>());

            // Fixes the order of the five types: Active Document, Personal, Favorite, Firm, then
            // Default. Anything that enumerates ParagraphNumberingSchemeTypes sees them in this
            // sequence.
            ParagraphNumberingSchemeTypes = new ObservableCollection<ParagraphNumberingSchemeType>()
            {
                ActiveDocumentParagraphNumberingSchemeType,
                SyncedParagraphNumberingSchemeType,
                FavoritesParagraphNumberingSchemeType,
                FirmDocumentParagraphNumberingSchemeType,
                BuiltInParagraphNumberingSchemeType
            };


            // Runs only after the built-in type and every scheme are in place.
            // GetAllBuiltInParagraphNumberingSchemes supplies the schemes, and the HashSet keeps
            // one entry for each distinct scheme under its equality comparison. A scheme met more
            // than once, such as ShortAgr in three categories, can therefore be stored once.
            BuiltInParagraphNumberingSchemes = new HashSet<ParagraphNumberingScheme>(GetAllBuiltInParagraphNumberingSchemes());

            // Each entry of the set is visited once. The visiting order is whatever the HashSet
            // enumerates, which is not tied to insertion order.
            foreach (ParagraphNumberingScheme builtInParagraphNumberingScheme in BuiltInParagraphNumberingSchemes)
            {
                // Each key comes from ListTemplateUtil.GetListTemplateName for the scheme. Two
                // different schemes giving the same name would both target one key in the Add
                // below.
                string listTemplateName = ListTemplateUtil.GetListTemplateName(builtInParagraphNumberingScheme);
                // Adds rather than assigns, and the map is not cleared in this method, so it has
                // to start without any of these names. Each entry records the built-in scheme
                // under its list-template name.
                ListTemplateNamesToBuiltInParagraphNumberingSchemes.Add(listTemplateName, builtInParagraphNumberingScheme);
            }

        }
	}
}
