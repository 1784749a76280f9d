// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration
{
    public enum ExpressionOperatorIndicator
    {
        IsEqualTo = 0,
        IsNotEqualTo = 1,
        Like = 2,
        BeginsWith = 3,
        EndsWith = 4,
        Contains = 5,
        GreaterThan = 6,
        GreaterThanOrEqualTo = 7,
        LessThan = 8,
        LessThanOrEqualTo = 9,
        In = 10,
        IsNull = 11,
        IsNotNull = 12,
        IsEmpty = 13,
        IsBlank = 14,
        Between = 15,
        SoundsLike = 16,
    }
}
