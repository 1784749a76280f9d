// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration
{
    [System.Flags]
    public enum WatchListIncludeListFlags
    {
        AllWorkingLists = 1,
        FrequentlyUsedWorkingLists = 2,
        AllContactTypes = 4,
    }
}
