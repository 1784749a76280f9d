// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration
{
    public enum UserActivityEntityTypeIndicator
    {
        Folder = 1,
        WhoKnowsWho = 2,
        SpecificListing = 3,
        MyFolder = 4,
    }
}
