namespace SoldeTo.Common
{
    /// <summary>
    /// Translation keys of the follow-up (diary date) texts, numbered after LanguageConstants' highest.
    /// </summary>
    public class StringsSwitch
    {
        public const int Common_DiaryDate_FollowLetter = 0x00000469;
        public const int Common_DiaryDate_OFileNumber = 0x0000046A;
        public const int Common_DiaryDate_AddressedTo = 0x0000046B;
    }
}
