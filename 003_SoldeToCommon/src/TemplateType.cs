namespace SoldeTo.Common
{
    public enum TemplateType
    {
        /// <summary>
        /// Value 9 is skipped; keep explicit numbers stable.
        /// </summary>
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
    }
}
