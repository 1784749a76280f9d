// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration
{
    public enum TitleSuffixDisplayOrder
    {
        CombinedAlphabetical = 0,
        RegionalFirstAlphabetical = 1,
        RegionalFirstCustomOrder = 2,
    }
}
