using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    /// <summary>
    /// Sponsor builder that can attach the firm contact.
    /// </summary>
    internal interface ISponsorBuilder : IBuilder<SponsorData, Sponsor>
    {
        Sponsor BuildDomainObject(SponsorData sponsorData, Contact firmContact);
    }
}
