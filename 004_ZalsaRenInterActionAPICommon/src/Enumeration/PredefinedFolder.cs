// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration
{
    public enum PredefinedFolder
    {
        PublicPeople = 0,
        PublicCompanies = 1,
    }
}
