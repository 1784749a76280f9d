/*
 * Adds flag conversions that carry the flagged contact: a Contact when building the domain Flag,
 * and its DomainId when building FlagData.
 */
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    /// <summary>
    /// Flag builder bound to the flagged contact.
    /// </summary>
    internal interface IFlagBuilder : IBuilder<FlagData, Flag>
    {
        Flag BuildDomainObject(FlagData flagData, Contact firmContact);
        FlagData BuildTransportObject(Flag flag, DomainId contactId);
    }
}
