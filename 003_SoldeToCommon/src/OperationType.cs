namespace SoldeTo.Common
{
    /// <summary>
    /// Values are set by hand and some numbers are skipped (12, 31, 37, 41, 65, 83 to 108), so
    /// existing numbers must not be reused or shifted.
    /// </summary>
    public enum OperationType
    {
        /// <summary>
        /// None is -1, so zero already means Manage_Authors and cannot stand for "no operation".
        /// </summary>
        None = -1,
        Manage_Authors = 0,
        Current_Author = 1,
        Blank_Document = 2,
        Memo = 3,
        Letter = 4,
        Fax = 5,
        Update_Data = 6,
        Envelope = 7,
        Labels = 8,
        Templates = 9,
        Manage_Companies = 10,
        Paragraph_change = 11,
        Indent_Change = 13,
        Toggle_block_indent = 14,
        Line_spacing = 15,
        Keep_together = 16,
        Paragraph_numbering = 17,
        Signing_Lines = 18,
        Watermarks = 19,
        Page_Numbering = 20,
        Insert_Table = 21,
        Letterhead = 22,
        Copy_Document = 23,
        Paste_Document = 24,
        DataFill = 25,
        Word_DA_TC = 26,
        Clauses = 27,
        Template_Creator = 28,
        Login = 29,
        Logout = 30,
        AttachTemplate = 32,
        Draft_Date_Stamp = 33,
        Save_Selection_as_Document = 34,
        Header_Footer_Stamps = 35,
        Insert_Calendar = 36,
        Table_Of_Contents = 38,
        Toggle_On_Off_Right_Aligned_Tab = 39,
        Run_In_Headings = 40,
        Style_Dialog = 42,
        Manage_Users = 43,
        Reveal_Formatting = 44,
        Reset_Spelling = 45,
        Document_Font = 46,
        Sections = 47,
        Insert_Closing_Agenda = 48,
        Addenda_Options = 49,
        Remove_Extra_Trailing_Section_Break = 50,
        Update_Date = 51,
        Insert_Prompt = 52,
        Toggle_Prompt_Color = 53,
        Previous_Prompt = 54,
        Next_Prompt = 55,
        Addenda_Insert = 56,
        Addenda_Move = 57,
        Addenda_Delete = 58,
        Addenda_XRef = 59,
        Addenda_Para_XRef = 60,
        Addenda_Refresh_Fields = 61,
        Addenda_Bookmarks = 62,
        Data_Source = 63,
        Inform = 64,
        Contacts = 66,
        Insert_Entities = 67,
        Sequential_Numbering = 68,
        Insert_Symbol = 69,
        Precache = 70,
        Make_Selection_Paragraph = 71,
        Quotation_Marks = 72,
        Character_Style = 73,
        Initial_Block = 74,
        Paste_Unformatted_Text = 75,
        Clause_Builder = 76,
        Document_Id = 77,
        Create_Document_from_Selection = 78,
        Finalize_Document = 79,

        Help_Guide = 80,
        Help_Downloads = 81,
        Help_Videos = 82,

        /// <summary>
        /// Values jump from 82 to 109 here; the gap is unused.
        /// </summary>
        Download_Template = 109,

        //MultiPrint Start
        MultiPrint_Open = 110,
        MultiPrint_Cancel = 111,
        MultiPrint_PrinterSetup_Open = 112,
        MultiPrint_PrinterSetup_GeneralTab_Update = 113,
        MultiPrint_PrinterSetup_SpecialPrinterTab_Open = 114,
        MultiPrint_PrinterSetup_SpecialPrinterTab_Cancel = 115,
        MultiPrint_PrinterSetup_SpecialPrinterTab_Update = 116,
        MultiPrint_PrinterSetup_SpecialPapersTab_Open = 117,
        MultiPrint_PrinterSetup_SpecialPapersTab_Update = 118,
        MultiPrint_PrinterSetup_DocumentInfoTab_Open = 119,
        MultiPrint_AdvancePrinterDialogue_Open = 120,
        //MultiPrint End

        Download_Form = 121,

        //MultiPrint - Print Start
        MultiPrint_PrintFinal = 150,
        /// <summary>
        /// These members have no explicit value and follow on from 150, so PlainPaper is 151 up to
        /// ForceSpecial at 158; inserting a member here renumbers everything after it.
        /// </summary>
        MultiPrint_PrintPlainPaper,
        MultiPrint_PrintLetterhead,
        MultiPrint_PrintFileCopy,
        MultiPrint_PrintTrayOverride,
        MultiPrint_PrintEnvelope,
        MultiPrint_PrintAddressLabel,
        MultiPrint_PrintPDF,
        MultiPrint_PrintForceSpecial,
        //MultiPrint - Print End
    }
}
