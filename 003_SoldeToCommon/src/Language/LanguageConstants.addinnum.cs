namespace SoldeTo.Common.Language
{
    public partial class LanguageConstants
    {
        // The underlining choices of the numbering font picker; new text ids after the diary-date texts.
        public const int UnderliningSingle = 0x0000046C;
        public const int UnderliningWord = 0x0000046D;
        public const int UnderliningDouble = 0x0000046E;
        public const int UnderliningDotted = 0x0000046F;
        public const int UnderliningDash = 0x00000470;
        public const int UnderliningDashDot = 0x00000471;
        public const int UnderliningDashDotDot = 0x00000472;
        public const int UnderliningWave = 0x00000473;
        public const int UnderliningThick = 0x00000474;
    }
}
