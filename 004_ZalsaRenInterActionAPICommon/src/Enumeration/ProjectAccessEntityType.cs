// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration
{
    [System.Serializable]
    public enum ProjectAccessEntityType
    {
        Project = 1,
        Type = 2,
        All = 3,
        Role = 4,
    }
}
