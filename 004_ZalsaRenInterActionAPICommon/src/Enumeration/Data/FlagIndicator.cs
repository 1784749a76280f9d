// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration.Data
{
    [System.Serializable]
    public enum FlagIndicator
    {
        NotFlagged = 0,
        Red = 1,
        Orange = 2,
        Yellow = 3,
        Green = 4,
        Aqua = 5,
        Blue = 6,
        DarkBlue = 7,
        Purple = 8,
        Black = 9,
        Grey = 10,
        None = NotFlagged,
        Off = NotFlagged,
        Default = Red,
        On = Red,
        SNred = DarkBlue,
    }
}
