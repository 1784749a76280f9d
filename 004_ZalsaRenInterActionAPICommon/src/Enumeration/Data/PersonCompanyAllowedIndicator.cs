// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration.Data
{
    [System.Serializable]
    public enum PersonCompanyAllowedIndicator
    {
        /// <summary>
        /// Indicates that the value can only be entered for Contacts with EntityTypeIndicator.Company
        /// </summary>
        CompanyOnly = 1,
        /// <summary>
        /// Indicates that the value can only be entered for Contacts with EntityTypeIndicator.Person
        /// </summary>
        PersonOnly = 2,
        /// <summary>
        /// Indicates that the value can be entered for Contacts with either EntityTypeIndicator.Person
        /// or EntityTypeIndicator.Company
        /// </summary>
        Both = 3,
        BothAllowed = Both,
        Undefined = 0,
    }
}
