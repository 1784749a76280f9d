// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration
{
    public enum DefaultContactAvailabilityForContactCollection
    {
        /// <summary>
        /// Add the users contact to the user's firm list. Telephony matching will occur in addition to name matching.
        /// </summary>
        AddToFirmList = 0,
        /// <summary>
        /// Keep the users contact in UCL without adding the user's contact to the user's firm list. Only name matching
        /// will occur since telephony matching (all fields) would require the contact to be on the firm list.
        /// </summary>
        KeepInUCLOnly = 1,
        /// <summary>
        /// SmartConnect is enabled and the add to firm list check box will display to the user.
        /// </summary>
        /// <remarks>
        /// If this value is selected and Smart Connect becomes disabled, the system will not check for
        /// SmartConnect being disabled. The result will be to behave no differently than <see cref="AddToFirmList"/>.
        /// </remarks>
        AskUserWithSmartConnectEnabled = 2,
        /// <summary>
        /// SmartConnect is disabled and the add to firm list check box will display to the user.
        /// </summary>
        /// <remarks>
        /// If this value is selected and Smart Connect becomes enabled, the system will not check for
        /// SmartConnect being enabled. The result will be to behave no differently than <see cref="KeepInUCLOnly"/>.
        /// </remarks>
        AskUserWithSmartConnectDisabled = 3,
    }
}
