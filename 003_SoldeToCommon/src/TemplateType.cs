/*
 * Template kinds with explicit values; no member holds 9, and values 0 to 12 gain aliases further
 * down.
 */
namespace SoldeTo.Common
{
    public enum TemplateType
    {
        BlankDocument = 0,
        Letter = 1,
        Memo = 2,
        Fax = 3,
        Labels = 4,
        Envelope = 5,
        Custom = 6,
        WordDA = 7,
        Letterhead = 8,
        ClosingAgendaIndexes = 10,
        ClosingAgendaLabels = 11,
        Exhibit = 12,
        Blank = BlankDocument,
        Letters = Letter,
        Label = Labels,
        LETTERHEAD = Letterhead,
        ExhibitTemplate = Exhibit,
        RecordBook = ClosingAgendaIndexes,
        FileLabels = ClosingAgendaLabels,
        /// <summary>
        /// Explicit numbering resumes at 13 after the aliases, so new kinds continue past 12
        /// without reusing a value.
        /// </summary>
        Other = 13,
        Normal = 14,
        Finance = 15,
        AOS = 16,
        MultiPrintLabel = 17,
        AddressLabel = 18,
        FrenchGeneralVersionOne = 19,
        IW_Letterhead = 20
    }
}
