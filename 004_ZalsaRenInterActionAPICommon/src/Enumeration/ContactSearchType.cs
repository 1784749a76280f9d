// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration
{
    public enum ContactSearchType
    {
        ForNotMLVCompatibleClient = 0,
        AllMatchedVersions = 1,
        AllLanguageVersions = 2,
        Appointments = 3,
        AssociatedWithActivity = 4,
        Exact = 5,
        FirmContactsAndUserContacts = 6,
        Id = 7,
        Individual = 8,
        StandardType = 9,
        UserOrganization = 10,
    }
}
