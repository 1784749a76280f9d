// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration
{
    public enum UserContactVisibleField
    {
        GoesBy = 0,
        Department = 3,
        AssistantName = 4,
        BusinessAddress = 5,
        HomeAddress = 6,
        BusinessPhoneNumber = 7,
        Business2PhoneNumber = 8,
        BusinessFaxNumber = 9,
        MobilePhone = 10,
        PagerNumber = 11,
        AssistantPhone = 12,
        HomePhone = 13,
        HomeFax = 14,
        BusinessElectronicAddress = 15,
        HomeElectronicAddress = 16,
        BusinessWebSite = 17,
        Goesby = GoesBy,
        BusinessPhone2Number = Business2PhoneNumber,
        BusinessFax = BusinessFaxNumber,
        MobileNumber = MobilePhone,
        BusinessEmail = BusinessElectronicAddress,
        HomeEmail = HomeElectronicAddress,
        Secretary = 18,
    }
}
