// Stands in for the Word enumerations (Microsoft.Office.Interop.Word.Wd*) that the code names, with Word's values.
namespace Microsoft.Office.Interop.Word
{
    /// <summary>
    /// Only some of Word's members are defined in these enumerations, so a Word value without a
    /// member here, such as wdSectionBreakEvenPage (4), wdSectionBreakOddPage (5) or wdColumnBreak
    /// (8), has no name in this stub.
    /// </summary>
    public enum WdCollapseDirection { wdCollapseEnd = 0, wdCollapseStart = 1 }
    public enum WdUnits { wdCharacter = 1, wdWord = 2, wdSentence = 3, wdParagraph = 4, wdLine = 5, wdStory = 6, wdSection = 8, wdCell = 12, wdCharacterFormatting = 13 }
    public enum WdConstants { wdUndefined = 9999999, wdToggle = 9999998, wdForward = 1073741823, wdBackward = -1073741823 }
    public enum WdProtectionType { wdNoProtection = -1, wdAllowOnlyRevisions = 0, wdAllowOnlyComments = 1, wdAllowOnlyFormFields = 2, wdAllowOnlyReading = 3 }
    public enum WdBreakType { wdSectionBreakNextPage = 2, wdSectionBreakContinuous = 3, wdLineBreak = 6, wdPageBreak = 7 }
    public enum WdSectionStart { wdSectionContinuous = 0, wdSectionNewPage = 2 }
    public enum WdBuiltinStyle { wdStyleNormal = -1, wdStyleHeading1 = -2, wdStyleHeading2 = -3, wdStyleHeading3 = -4,
        wdStyleTOC1 = -20, wdStyleTOC2 = -21, wdStyleTOC3 = -22, wdStyleTOC4 = -23, wdStyleTOC5 = -24, wdStyleTOC6 = -25, wdStyleTOC7 = -26, wdStyleTOC8 = -27, wdStyleTOC9 = -28,
        wdStyleDefaultParagraphFont = -66, wdStyleNormalTable = -106 }
    public enum WdStyleType { wdStyleTypeParagraph = 1, wdStyleTypeCharacter = 2, wdStyleTypeTable = 3, wdStyleTypeList = 4, wdStyleTypeParagraphOnly = 5, wdStyleTypeLinked = 6 }
    /// <summary>
    /// Word also has wdContentControlBuildingBlockGallery at 5, the gap left here, and
    /// wdContentControlRepeatingSection at 9.
    /// </summary>
    public enum WdContentControlType { wdContentControlRichText = 0, wdContentControlText = 1, wdContentControlPicture = 2, wdContentControlComboBox = 3, wdContentControlDropdownList = 4, wdContentControlDate = 6, wdContentControlGroup = 7, wdContentControlCheckBox = 8 }
    public enum WdInformation { wdActiveEndAdjustedPageNumber = 1, wdActiveEndSectionNumber = 2, wdWithInTable = 12, wdStartOfRangeRowNumber = 13, wdEndOfRangeRowNumber = 14, wdStartOfRangeColumnNumber = 16, wdEndOfRangeColumnNumber = 17 }
    public enum WdLineSpacing { wdLineSpaceSingle = 0, wdLineSpace1pt5 = 1, wdLineSpaceDouble = 2, wdLineSpaceAtLeast = 3, wdLineSpaceExactly = 4, wdLineSpaceMultiple = 5 }
    public enum WdParagraphAlignment { wdAlignParagraphLeft = 0, wdAlignParagraphCenter = 1, wdAlignParagraphRight = 2, wdAlignParagraphJustify = 3 }
    public enum WdPreferredWidthType { wdPreferredWidthAuto = 1, wdPreferredWidthPercent = 2, wdPreferredWidthPoints = 3 }
    public enum WdTableFieldSeparator { wdSeparateByParagraphs = 0, wdSeparateByTabs = 1, wdSeparateByCommas = 2 }
    public enum WdStoryType { wdMainTextStory = 1, wdFootnotesStory = 2, wdEndnotesStory = 3, wdCommentsStory = 4, wdTextFrameStory = 5, wdEvenPagesHeaderStory = 6, wdPrimaryHeaderStory = 7, wdEvenPagesFooterStory = 8, wdPrimaryFooterStory = 9, wdFirstPageHeaderStory = 10, wdFirstPageFooterStory = 11 }
    public enum WdHeaderFooterIndex { wdHeaderFooterPrimary = 1, wdHeaderFooterFirstPage = 2, wdHeaderFooterEvenPages = 3 }
    public enum WdListType { wdListNoNumbering = 0, wdListListNumOnly = 1, wdListBullet = 2, wdListSimpleNumbering = 3, wdListOutlineNumbering = 4, wdListMixedNumbering = 5, wdListPictureBullet = 6 }
    public enum WdLanguageID { wdLanguageNone = 0, wdEnglishUS = 1033, wdFrench = 1036, wdFrenchCanadian = 3084, wdEnglishCanadian = 4105, wdSwissFrench = 4108 }
}
