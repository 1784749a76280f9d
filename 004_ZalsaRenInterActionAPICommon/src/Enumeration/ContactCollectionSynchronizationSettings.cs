// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration
{
    public enum ContactCollectionSynchronizationSettings
    {
        NoAction = 0,
        EnableSynchronization = 1,
        DisableSynchronization = 2,
        None = NoAction,
        DoNothing = NoAction,
        DoNotSynchronizeInformation = DisableSynchronization,
    }
}
