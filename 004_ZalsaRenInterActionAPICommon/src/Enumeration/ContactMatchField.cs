// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration
{
    public enum ContactMatchField
    {
        FirmFirstName = 1,
        FirmMiddleName = 2,
        FirmLastName = 3,
        FirmCommonName = 4,
        FirmDisplayName = 5,
        FirmCompanyName = 7,
        FirmCompanyCommonName = 8,
        FirmElectronicAddress = 9,
        FirmPhone = 10,
        UserFirstName = 11,
        UserMiddleName = 12,
        UserLastName = 13,
        UserCommonName = 14,
        UserCompanyName = 16,
        UserBusinessElectronicAddress = 17,
        UserHomeElectronicAddress = 18,
        UserBusinessPhone = 19,
        UserBusiness2Phone = 20,
        UserMobilePhone = 21,
        UserPagePhone = 22,
        UserHomePhone = 23,
        UserOtherElectronicAddress = 24,
        UserOtherPhone = 25,
    }
}
