/*
 * Search criteria for users, filtered by id, names, account name, professional and
 * contact-association flags, a contact, a group and a locale. Id, IncludeInactive and
 * IncludeProcessSpecificUsers are the properties marked CacheCriteria.
 * PopulateTransportQueryFields copies the scalar filters straight across, sends ids only for a
 * contact or group that has one, and always sends IncludeProcessSpecificUsers.
 */
using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;
using ZalsaRen.InterAction.API.DotNet.Manager.Cache;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria
{
    public class UserSearchCriteria : CacheSearchCriteria<UserSearchCriteriaData>, IBasicActiveCriteria, IBasicIdCriteria, IBasicCriteria
    {
        [CacheCriteria]
        public Interface.Foundation.Common.DomainId Id { get; set; }
        public string AccountName { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        [CacheCriteria]
        public bool? IncludeInactive { get; set; }
        public bool? IsProfessional { get; set; }
        public bool? IsAssociatedToContact { get; set; }
        public Contact Contact { get; set; }
        public Group Group { get; set; }
        /// <summary>
        /// Internal, so only code inside this assembly can set the locale that gets sent with the
        /// query.
        /// </summary>
        internal string LocaleCode { get; set; }
        public bool? StartsWithSearch { get; set; }
        [CacheCriteria]
        public bool IncludeProcessSpecificUsers { get; set; }

        protected override void PopulateTransportQueryFields(UserSearchCriteriaData transportQueryFields)
        {
            transportQueryFields.Id = this.GetValueAsString(Id);
            transportQueryFields.AccountName = this.AccountName;
            transportQueryFields.FirstName = this.FirstName;
            transportQueryFields.LastName = this.LastName;
            transportQueryFields.IncludeInactive = this.IncludeInactive;
            transportQueryFields.IsProfessional = this.IsProfessional;
            transportQueryFields.IsAssociatedToContact = this.IsAssociatedToContact;
            transportQueryFields.StartsWithSearch = this.StartsWithSearch;
            transportQueryFields.LocaleCode = this.LocaleCode;

            // Both the object and its Id must be present; otherwise ContactId is left as the
            // transport object had it, not set to null.
            if (this.Contact != null && this.Contact.Id != null)
            {
                transportQueryFields.ContactId = this.Contact.Id.ToString();
            }

            // Same guard as for Contact: a group without an Id adds no group filter.
            if (this.Group != null && this.Group.Id != null)
            {
                transportQueryFields.GroupId = this.Group.Id.ToString();                
            }

            // Sent unconditionally, so an untouched criteria object sends false.
            transportQueryFields.IncludeProcessSpecificUsers = this.IncludeProcessSpecificUsers;
        }
    }
}
