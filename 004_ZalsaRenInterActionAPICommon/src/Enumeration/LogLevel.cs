// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration
{
    public enum LogLevel
    {
        Error = 1,
        Warning = 2,
        Information = 3,
        Debug = 4,
        Developer = 5,
        Critical = 0,
        Fatal = Critical,
        InformationNormal = Information,
        Essential = 6,
        InformationMinor = 7,
        Performance = 8,
        Trace = 9,
        All = 10,
    }
}
