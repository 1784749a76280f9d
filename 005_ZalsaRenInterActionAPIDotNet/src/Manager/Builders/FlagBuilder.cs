using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;
using ZalsaRen.InterAction.API.DotNet.Domain.ContactLists;
using InterfaceFoundationDomain = Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    /// <summary>
    /// Handles the creation of Flag objects.
    /// </summary>
    internal class FlagBuilder : Builder, IFlagBuilder
    {
        #region Methods

        /// <summary>
        /// Creates a Flag domain object from the supplied transport object.
        /// </summary>
        /// <param name="flagData"></param>
        /// <returns></returns>
        public Flag BuildDomainObject(FlagData flagData)
        {
            // Without a contact the result matches the two-argument overload; the contact is not
            // read there either.
            return BuildDomainObject(flagData, null);
        }

        /// <summary>
        /// Creates a Flag domain object from the supplied transport object.
        /// </summary>
        /// <param name="firmContact">The Contact object to which the Flag applies.</param>
        /// <param name="flagData"></param>
        /// <returns></returns>
        public Flag BuildDomainObject(FlagData flagData, Contact firmContact)
        {
            Flag flag = new Flag();

            if (!string.IsNullOrEmpty(flagData.FlagIndicator))
            {
                // When an indicator is present, IsFlagged is left at its default and not taken
                // from the data.
                flag.FlagIndicator = ExtensibleEnum<FlagIndicator>.Parse(flagData.FlagIndicator);
            }
            else
            {
                // The plain flagged state is used only when no indicator text is supplied.
                flag.IsFlagged = flagData.IsFlagged;
            }
            // The folder is always a ghost, even for an empty folder id.
            flag.Folder = BuildGhost<Folder>(flagData.FolderId);

            return flag;
        }

        /// <summary>
        /// Creates a Flag transport object from the supplied domain object.
        /// </summary>
        /// <param name="flag"></param>
        /// <returns></returns>
        public FlagData BuildTransportObject(Flag flag)
        {
            // Passing null leaves ContactId unset on the transport object.
            return BuildTransportObject(flag, null);
        }

        /// <summary>
        /// Creates a Flag transport object from the supplied domain object.
        /// </summary>
        /// <param name="contactId">The unique id of the Contact to which the Flag applies.</param>

        /// <param name="flag"></param>
        /// <returns></returns>
        public FlagData BuildTransportObject(Flag flag, InterfaceFoundationDomain.DomainId contactId)
        {
            FlagData flagData = new FlagData();

            flagData.IsFlagged = flag.IsFlagged;
            flagData.FlagIndicator = flag.FlagIndicator.ToString();
            // Folder is dereferenced without a null check, so a flag must always carry a folder
            // object.
            if (flag.Folder.Id != null)
            {
                flagData.FolderId = flag.Folder.Id.ToString();
            }
            if (contactId != null)
            {
                flagData.ContactId = contactId.ToString();
            }
            // The pending action tells the server whether to add, update or remove the flag.
            flagData.UpdateAction = flag.PendingAction.ToString();

            return flagData;
        }

        #endregion
    }
}
