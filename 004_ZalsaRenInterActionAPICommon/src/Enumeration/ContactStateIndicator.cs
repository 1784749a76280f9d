// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration
{
    public enum ContactStateIndicator
    {
        UnknownUserContact = 0,
        PrivateUserContact = 1,
        UserContact = 2,
        UserContactWithPendingFirmConnection = 3,
        FirmAndUserContact = 4,
        UserContactPossibleDuplicateFirmContact = 5,
        FirmAndUserContactWithPendingChangesFromFirmContact = 8,
        FirmContact = 9,
        FirmContactSourcedInWorkingList = 10,
        FirmContactSourcedInMarketingList = 11,
        ContactSourcedInMatter = 100,
        ContactSourcedInEngagement = 200,
        ContactSourcedInOpportunity = 300,
        ContactSourcedInAccountPlan = 400,
        Complete = 500,
    }
}
