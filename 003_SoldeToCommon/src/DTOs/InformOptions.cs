namespace SoldeTo.Common.DTOs
{
    /// <summary>
    /// Court-form options of a document.
    /// </summary>
    public class InformOptions
    {
        public BackPageOption BackPageOption { get; set; }

        // How the other lawyers' blocks are written.
        public bool? CompanyNameBoldface { get; set; }
        public bool? CompanyNameAllCaps { get; set; }
        public bool? LawyerNameBoldface { get; set; }
        public bool? IncludeBlankLineCompanyAddressLawyer { get; set; }
        public bool? IncludeBlankLineLawyerPhoneNumber { get; set; }
        public bool? IncludeBlankLinesSameFirmLawyer { get; set; }
        public bool? PhoneAndFaxNumberOnOneLine { get; set; }
        public bool? IncludeEmailAddress { get; set; }
        public bool? UseCompanyPhoneAndFax { get; set; }
        public bool? UseOnlyCompanyFax { get; set; }
    }
}
