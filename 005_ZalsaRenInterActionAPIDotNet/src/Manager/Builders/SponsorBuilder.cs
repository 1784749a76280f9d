using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;
using ZalsaRen.InterAction.API.DotNet.Domain.ContactLists;
using ZalsaRen.InterAction.API.Transport.Objects;
using System;
using System.Linq;
using ZalsaRen.InterAction.API.DotNet.Manager.Builders;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    /// <summary>
    /// Defines methods of the SponsorBuilder class.
    /// </summary>
    #region class SponsorBuilder

    /// <summary>
    /// Builds Sponsor transport objects from the Sponsor domain objects, and vice versa.
    /// </summary>
    internal class SponsorBuilder : Builder, ISponsorBuilder
    {
        #region public Sponsor BuildDomainObject(SponsorData sponsorData)

        /// <summary>
        /// Converts the SponsorData transport object to its corresponding Sponsor domain object.
        /// </summary>
        /// <param name="sponsorData">The transport object to convert.</param>
        /// <returns>The transport object as an Sponsor domain object.</returns>
        public Sponsor BuildDomainObject(SponsorData sponsorData)
        {
            // Passing null means Contact is left unset and only ContactId is filled in.
            return BuildDomainObject(sponsorData, null);
        }

        /// <summary>
        /// Converts the SponsorData transport object to its corresponding Sponsor domain object. Populates the contact property if
        /// there is a contact that exists already and it matches the Contact Id on the sponsor.
        /// </summary>
        /// <param name="sponsorData">The transport object to convert.</param>
        /// <param name="firmContact">An existing contact that might be the same as the contact for the passed-in Sponsor.</param>
        /// <returns>An API Sponsor populated from the passed-in Transport Sponsor data.</returns>
        public Sponsor BuildDomainObject(SponsorData sponsorData, Contact firmContact)
        {
            Sponsor sponsor = new Sponsor();

            // The id is set before MarkLoading, and only when it is non-empty, so a sponsor
            // without an id has a null Id.
            if (!String.IsNullOrEmpty(sponsorData.Id))
            {
                sponsor.Id = DomainId.Parse(sponsorData.Id);
            }

            sponsor.MarkLoading();

            sponsor.User = this.BuildGhost<User>(sponsorData.UserId);

            if (!String.IsNullOrEmpty(sponsorData.ContactId))
            {
                sponsor.ContactId = DomainId.Parse(sponsorData.ContactId);
            }

            // The supplied contact is attached only when its Id equals ContactId, so a contact
            // that does not match is never linked by mistake.
            if ((sponsor.ContactId != null) && (firmContact != null) && (firmContact.Id == sponsor.ContactId))
            {
                sponsor.Contact = firmContact;
            }

            // User and Folder are attached as ghosts built from their ids.
            sponsor.Folder = this.BuildGhost<Folder>(sponsorData.FolderId);
            sponsor.IsPrimary = sponsorData.IsPrimary;

            sponsor.Created = BuildModificationInfo(sponsorData.CreateId, sponsorData.CreateDateTime);
            sponsor.LastModified = BuildModificationInfo(sponsorData.LastEditId, sponsorData.LastEditDateTime);

            // The sponsor shares this builder's connection so it can make later server calls
            // through it.
            sponsor.Connection = this.Connection;

            sponsor.MarkLoaded();

            return sponsor;
        }

        #endregion

        #region public SponsorData BuildTransportObject(Sponsor sponsor)

        /// <summary>
        /// Not supported for sponsors.
        /// </summary>
        /// <param name="sponsor">The domain object to transform.</param>
        /// <returns>Never returns.</returns>
        public SponsorData BuildTransportObject(Sponsor sponsor)
        {
            // Sponsors only travel from the server to the client.
            throw new NotImplementedException();
        }

        #endregion
    }

    #endregion
}
