// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration
{
    public enum LogicalOperatorIndicator
    {
        AND = 0,
        OR = 1,
        NOT = 2,
    }
}
