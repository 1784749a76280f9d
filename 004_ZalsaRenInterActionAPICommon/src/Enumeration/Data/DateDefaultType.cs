// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration.Data
{
    [System.Serializable]
    public enum DateDefaultType
    {
        NoDefault = 0,
        SpecificDate = 1,
        RelativeDays = 2,
    }
}
