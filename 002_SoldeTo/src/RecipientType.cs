namespace SoldeTo
{
    /// <summary>
    /// Which recipients a contact is picked for, or which document the contact options are for.
    /// </summary>
    public enum RecipientType
    {
        To,
        Cc,
        ToCc,
        External,
        InternalAndExternal,
        Administrative,
        Clients,
        Letter,
        FaxCover,
        AddressLetter,
        TO = To,
        Tos = To,
        CC = Cc,
        CarbonCopy = Cc,
        ExternalRecipients = External
    }
}
