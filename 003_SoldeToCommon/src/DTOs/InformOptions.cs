namespace SoldeTo.Common.DTOs
{
    /// <summary>
    /// Court-form options of a document: how court forms write the other parties' lawyers, and what
    /// to do with the back page.
    /// </summary>
    public class InformOptions
    {
        public BackPageOption BackPageOption { get; set; }
        public bool? CompanyNameAllCaps { get; set; }
        public bool? CompanyNameBoldface { get; set; }
        public bool? LawyerNameBoldface { get; set; }
        public bool? IncludeBlankLineCompanyAddressLawyer { get; set; }
        public bool? IncludeBlankLineLawyerPhoneNumber { get; set; }
        public bool? IncludeBlankLinesSameFirmLawyer { get; set; }
        public bool? IncludeEmailAddress { get; set; }
        public bool? PhoneAndFaxNumberOnOneLine { get; set; }
        public bool? UseCompanyPhoneAndFax { get; set; }
        public bool? UseOnlyCompanyFax { get; set; }
        public bool? UseShortStyleOfCause { get; set; }
    }
}
