// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration
{
    public enum ContactMatchCategory
    {
        Uncategorized = 0,
        FirstName = 1,
        Nickname = 2,
        GoesBy = 3,
        LastName = 4,
        CompanyName = 5,
        CompanyAkaName = 6,
        EmailAddress = 7,
        Phone = 8,
    }
}
