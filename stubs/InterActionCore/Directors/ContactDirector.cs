// Stands in for the core's ContactDirector (ZalsaRen.InterAction.API.Core.Directors): contacts held in
// memory by id, so that what one call adds the next one finds; each user's collection holds user-contact
// copies of firm contacts.
using System;
using System.Collections.Generic;
using System.Linq;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Data;

namespace ZalsaRen.InterAction.API.Core.Directors
{
    public partial class CoreDirectors
    {
        public ContactDirector ContactDirector => new ContactDirector(m_Request);
    }

    public partial class ContactDirector
    {
        internal static readonly ModelStore<ContactModel> Contacts = PersonnelContacts();

        /// <summary>The folders each contact is in, keyed by contact id.</summary>
        private static readonly Dictionary<DomainId, HashSet<DomainId>> FolderLinks = new Dictionary<DomainId, HashSet<DomainId>>();

        /// <summary>The user contact made from a firm contact, keyed by user id and firm contact id.</summary>
        private static readonly Dictionary<Tuple<DomainId, DomainId>, DomainId> MyCollection =
            new Dictionary<Tuple<DomainId, DomainId>, DomainId>();

        /// <summary>User contacts whose firm contact was changed after them.</summary>
        private static readonly HashSet<DomainId> PendingUpdates = new HashSet<DomainId>();

        private readonly CoreRequest m_Request;

        public ContactDirector(CoreRequest request)
        {
            m_Request = request;
        }

        /// <summary>The contact with its names, scope and firm or user part only; null when there is none.</summary>
        public ContactModel FindContactLiteById(DomainId contactId)
        {
            ContactModel contact = Contacts.Get(contactId);
            return contact == null ? null : new ContactModel
            {
                Id = contact.Id,
                FirstName = contact.FirstName,
                LastName = contact.LastName,
                CompanyName = contact.CompanyName,
                DisplayName = contact.DisplayName,
                ContactEntityType = contact.ContactEntityType,
                UserFirmScope = contact.UserFirmScope,
                FirmContactExtended = contact.FirmContactExtended,
                UserContactExtended = contact.UserContactExtended
            };
        }

        public class AddContactResult
        {
            public DomainId FirmContactId { get; set; }
            public DomainId UserContactId { get; set; }
        }

        /// <summary>
        /// Adds the contact in the scope it names: a firm contact, a user contact, or both (the user contact
        /// then a copy in the user's collection); a firm contact hooked up to the logged-in user gets that copy too.
        /// </summary>
        public AddContactResult AddContact(ContactModel model, ContactHookUp hookUp)
        {
            var result = new AddContactResult();
            model.CreateId = model.LastEditId = m_Request.Session.UserIDAsDomainId;
            model.CreateDateTime = model.LastEditDateTime = DateTime.Now.ToString("s");
            if (string.IsNullOrEmpty(model.DisplayName))
            {
                model.DisplayName = DisplayNameOf(model);
            }
            if (model.UserFirmScope == UserFirmScopeIndicator.User)
            {
                model.Id = result.UserContactId = Contacts.Add(model, n => new DomainId(DomainId.DomainIdClassType.UserContact, n, 1));
                model.UserContactExtended = UserExtended(model.UserContactExtended, null);
                StampItems(model);
                return result;
            }
            model.Id = result.FirmContactId = Contacts.Add(model, n => new DomainId(DomainId.DomainIdClassType.FirmContact, n, 1));
            StampItems(model);
            if (model.UserFirmScope == UserFirmScopeIndicator.FirmAndUser || hookUp == ContactHookUp.OneToLoggedInUser)
            {
                result.UserContactId = AddContactToMyCollection(result.FirmContactId);
            }
            return result;
        }

        private static int m_LastItemId;

        /// <summary>The contacts held at start: each user's firm personnel contact of the [Users] rows, with the user's names.</summary>
        private static ModelStore<ContactModel> PersonnelContacts()
        {
            var store = new ModelStore<ContactModel>(10000);
            CoreDataStore.Load();
            foreach (UserAccount user in CoreDataStore.Users.Values.Where(u => u.FirmContactId.ClassType == DomainId.DomainIdClassType.FirmContact))
            {
                var contact = new ContactModel { Id = user.FirmContactId, FirstName = user.FirstName, LastName = user.LastName, ContactEntityType = ContactEntityTypeIndicator.Person,
                    UserFirmScope = UserFirmScopeIndicator.Firm, FirmContactExtended = new FirmContactExtendedModel() };
                contact.DisplayName = DisplayNameOf(contact);
                store.Put(contact.Id, contact);
            }
            return store;
        }

        /// <summary>A person's first, middle and last names; a company's name.</summary>
        private static string DisplayNameOf(ContactModel contact)
        {
            return contact.ContactEntityType == ContactEntityTypeIndicator.Person
                ? string.Join(" ", new[] { contact.FirstName, contact.MiddleName, contact.LastName }.Where(n => !string.IsNullOrEmpty(n)))
                : contact.CompanyName;
        }

        /// <summary>A user contact's own part: the firm contact it copies (when given) and the user's collection.</summary>
        private UserContactExtendedModel UserExtended(UserContactExtendedModel given, DomainId associatedId)
        {
            UserContactExtendedModel extended = given ?? new UserContactExtendedModel();
            extended.AssociatedId = associatedId ?? extended.AssociatedId;
            extended.ContactCollectionId = m_Request.Session.User?.ContactCollectionId;
            return extended;
        }

        /// <summary>Gives the contact's addresses, phones and e-addresses their (dual) ids, owner, creation stamp and the
        /// names of their types, as the core stores them with the contact.</summary>
        private void StampItems(ContactModel contact)
        {
            string now = DateTime.Now.ToString("s");
            var items = (contact.Addresses ?? new List<AddressModel>()).Cast<object>()
                .Concat(contact.Phones ?? new List<PhoneModel>()).Concat(contact.ElectronicAddresses ?? new List<ElectronicAddressModel>());
            foreach (object item in items)
            {
                Action<string, object, bool> set = (name, value, onlyIfUnset) =>
                {
                    var property = item.GetType().GetProperty(name);
                    if (!onlyIfUnset || property.GetValue(item, null) == null)
                    {
                        property.SetValue(item, property.PropertyType == typeof(string) ? value.ToString() : value, null);
                    }
                };
                set("Id", new DomainId(System.Threading.Interlocked.Increment(ref m_LastItemId), 1), true);
                set("ContactId", contact.Id, false);
                set("OwningContactId", contact.Id, false);
                set("CreateId", m_Request.Session.UserIDAsDomainId, true);
                set("CreateDateTime", now, true);
                set("LastEditId", m_Request.Session.UserIDAsDomainId, false);
                set("LastEditDateTime", now, false);
            }
            foreach (PhoneModel phone in contact.Phones ?? new List<PhoneModel>())
            {
                phone.Type = TypeName("PhoneTypes", phone.TypeId) ?? phone.Type;
                phone.LocationType = TypeName("LocationTypes", phone.LocationTypeId) ?? phone.LocationType;
            }
            foreach (ElectronicAddressModel address in contact.ElectronicAddresses ?? new List<ElectronicAddressModel>())
            {
                address.Type = TypeName("ElectronicAddressTypes", address.TypeId) ?? address.Type;
                address.LocationType = TypeName("LocationTypes", address.LocationTypeId) ?? address.LocationType;
            }
            foreach (AddressModel address in contact.Addresses ?? new List<AddressModel>())
            {
                // an address given without a country is in the site's default country
                address.CountryId = address.CountryId ?? DomainId.Parse(CoreDataStore.AppDefaults[ZalsaRen.InterAction.API.Common.InterActionConstants.ApplicationDefaultId.DefaultSiteCountry]);
                address.CountryName = TypeName("Countries", address.CountryId);
                address.LocationType = TypeName("LocationTypes", address.LocationTypeId) ?? address.LocationType;
            }
        }

        /// <summary>The name the id has in a section of InterActionCore.data (a type, a country); null for none.</summary>
        private static string TypeName(string section, DomainId typeId)
        {
            return typeId == null ? null : CoreDataStore.GetSetting(section, typeId.ToString())?.Split(',')[0].Trim();
        }

        /// <summary>
        /// The stored items with each changed item's update action applied: Add stores it, Update replaces the item
        /// of its id (fields it leaves unset keep their stored values), Delete removes that item; items with no
        /// action leave the stored ones as they are. An id naming no stored item is refused.
        /// </summary>
        private static List<T> ApplyItemChanges<T>(List<T> stored, List<T> changes, Func<T, DomainId> id, Func<T, UpdateActionIndicator> action, string argumentName)
        {
            var result = new List<T>(stored ?? new List<T>());
            foreach (T change in changes ?? new List<T>())
            {
                if (action(change) == UpdateActionIndicator.Add)
                {
                    result.Add(change);
                }
                else if (action(change) != UpdateActionIndicator.DoNothing)
                {
                    int index = result.FindIndex(item => id(item) == id(change));
                    if (index < 0)
                    {
                        InputIdNotFoundInDatabaseException.Throw(argumentName, id(change));
                    }
                    foreach (var property in typeof(T).GetProperties().Where(p => p.CanWrite && !p.PropertyType.IsValueType && p.GetValue(change, null) == null))
                    {
                        property.SetValue(change, property.GetValue(result[index], null), null);
                    }
                    if (action(change) == UpdateActionIndicator.Delete)
                    {
                        result.RemoveAt(index);
                    }
                    else
                    {
                        result[index] = change;
                    }
                }
            }
            return result;
        }

        /// <summary>The contact as stored; an unknown id is refused.</summary>
        public ContactModel FindContactById(DomainId contactId, ContactReturnOptionsModel returnOptions)
        {
            ContactModel contact = Contacts.Get(contactId);
            if (contact == null)
            {
                InputIdNotFoundInDatabaseException.Throw("ContactId", contactId);
            }
            return contact;
        }

        /// <summary>Fields the update leaves unset keep their stored values; new names give a new display name.</summary>
        public DataChangeManagementResultModel UpdateContact(ContactModel model)
        {
            ContactModel stored = Contacts.Get(model.Id);
            if (stored == null)
            {
                InputIdNotFoundInDatabaseException.Throw("Contact.Id", model.Id);
            }
            stored.FirstName = model.FirstName ?? stored.FirstName;
            stored.MiddleName = model.MiddleName ?? stored.MiddleName;
            stored.LastName = model.LastName ?? stored.LastName;
            stored.CompanyName = model.CompanyName ?? stored.CompanyName;
            stored.DisplayName = model.DisplayName != null && model.DisplayName != stored.DisplayName ? model.DisplayName
                : new[] { model.FirstName, model.MiddleName, model.LastName, model.CompanyName }.Any(n => n != null) ? DisplayNameOf(stored) : stored.DisplayName;
            stored.JobTitle = model.JobTitle ?? stored.JobTitle;
            stored.Department = model.Department ?? stored.Department;
            stored.Salutation = model.Salutation ?? stored.Salutation;
            stored.Suffix = model.Suffix ?? stored.Suffix;
            stored.Addresses = ApplyItemChanges(stored.Addresses, model.Addresses, a => a.Id, a => a.UpdateAction, "Address.Id");
            stored.Phones = ApplyItemChanges(stored.Phones, model.Phones, p => p.Id, p => p.UpdateAction, "Phone.Id");
            stored.ElectronicAddresses = ApplyItemChanges(stored.ElectronicAddresses, model.ElectronicAddresses, e => e.Id, e => e.UpdateAction, "ElectronicAddress.Id");
            StampItems(stored);
            stored.LastEditId = m_Request.Session.UserIDAsDomainId;
            stored.LastEditDateTime = DateTime.Now.ToString("s");
            lock (MyCollection)
            {
                PendingUpdates.Remove(stored.Id);
                PendingUpdates.UnionWith(MyCollection.Where(e => e.Key.Item2 == stored.Id).Select(e => e.Value));
            }
            return new DataChangeManagementResultModel { ResultCode = DataChangeManagementResultIndicator.NoDataChangeManagementResult };
        }

        public void DeleteContact(DomainId contactId)
        {
            if (!Contacts.Remove(contactId))
            {
                InputIdNotFoundInDatabaseException.Throw("ContactId", contactId);
            }
            lock (MyCollection)
            {
                foreach (var key in MyCollection.Where(e => e.Key.Item2 == contactId || e.Value == contactId).Select(e => e.Key).ToList())
                {
                    Contacts.Remove(MyCollection[key]);
                    MyCollection.Remove(key);
                }
            }
        }

        /// <summary>The user contact copied from the firm contact; the one made before when there is one.</summary>
        public DomainId AddContactToMyCollection(DomainId firmContactId)
        {
            ContactModel firm = Contacts.Get(firmContactId);
            if (firm == null)
            {
                InputIdNotFoundInDatabaseException.Throw("firmContactId", firmContactId);
            }
            var key = Tuple.Create(m_Request.Session.UserIDAsDomainId, firmContactId);
            lock (MyCollection)
            {
                DomainId userContactId;
                if (!MyCollection.TryGetValue(key, out userContactId))
                {
                    ContactModel copy = firm.Copy();
                    copy.ParentId = firmContactId;
                    copy.UserContactExtended = UserExtended(null, firmContactId);
                    copy.UserFirmScope = UserFirmScopeIndicator.User;
                    copy.CreateId = copy.LastEditId = m_Request.Session.UserIDAsDomainId;
                    userContactId = Contacts.Add(copy, n => new DomainId(DomainId.DomainIdClassType.UserContact, n, 1));
                    copy.Id = userContactId;
                    MyCollection[key] = userContactId;
                }
                return userContactId;
            }
        }

        /// <summary>Takes the user contact (or the user's copy of a firm contact) out of the user's collection.</summary>
        public void RemoveContactFromMyCollection(DomainId contactId)
        {
            lock (MyCollection)
            {
                var key = MyCollection.Keys.FirstOrDefault(k => k.Item1 == m_Request.Session.UserIDAsDomainId
                    && (k.Item2 == contactId || MyCollection[k] == contactId));
                if (key == null)
                {
                    InputIdNotFoundInDatabaseException.Throw("contactId", contactId);
                }
                Contacts.Remove(MyCollection[key]);
                MyCollection.Remove(key);
            }
        }

        public class FindContactsResult
        {
            public List<ContactModel> Contacts { get; set; }
            public int? TotalCount { get; set; }
            public bool HasNextPage { get; set; }
            public List<AdditionalFieldDefinitionModel> AdditionalFieldDefinitions { get; set; }
        }

        /// <summary>Contacts matching every criterion given; names match whole or, with StartsWithSearch, by their start.
        /// A folder that does not exist is refused.</summary>
        public FindContactsResult FindContacts(ContactSearchCriteriaModel criteria, ContactReturnOptionsModel returnOptions, PagingOptionsModel pagingOptions, SimpleSortModel sortContext = null)
        {
            if (!string.IsNullOrEmpty(criteria.FolderId))
            {
                CheckFolderExists(DomainId.Parse(criteria.FolderId));
            }
            bool startsWith = criteria.StartsWithSearch == true;
            Func<string, string, bool> matches = (value, wanted) => string.IsNullOrEmpty(wanted)
                || (value != null && (startsWith ? value.StartsWith(wanted, StringComparison.OrdinalIgnoreCase) : value.Equals(wanted, StringComparison.OrdinalIgnoreCase)));
            var found = Contacts.All().Where(c => (criteria.Id == null || c.Id == criteria.Id)
                && (criteria.FirmContactIds == null || criteria.FirmContactIds.Contains(c.Id))
                && (criteria.Ids == null || criteria.Ids.Count == 0 || criteria.Ids.Contains(c.Id.ToString()))
                && matches(c.FirstName, criteria.FirstName)
                && matches(c.LastName, criteria.LastName)
                && matches(c.CompanyName, criteria.CompanyName)
                && matches(c.JobTitle, criteria.JobTitle)
                && (string.IsNullOrEmpty(criteria.FolderId) || IsInFolder(c, criteria.FolderId))
                && (criteria.UserFirmScope == null || InScope(c, criteria.UserFirmScope.Value, null))
                && (criteria.ContactEntityType == null || c.ContactEntityType == criteria.ContactEntityType)
                && (string.IsNullOrEmpty(criteria.Email) || (c.ElectronicAddresses ?? new List<ElectronicAddressModel>()).Any(e => matches(e.AddressText, criteria.Email))));
            return Page(found, pagingOptions, sortContext);
        }

        /// <summary>Contacts whose display, first, last or company name holds the expression's text.</summary>
        public FindContactsResult FindContactsAdvanced(ContactAdvancedSearchModel search, ContactAdvancedSearchOptionsModel options, ContactReturnOptionsModel returnOptions, PagingOptionsModel pagingOptions, SimpleSortModel sortContext)
        {
            string text = search.Expression;
            var found = Contacts.All().Where(c => new[] { c.DisplayName, c.FirstName, c.LastName, c.CompanyName }
                .Any(n => (n ?? string.Empty).IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0));
            return Page(found, pagingOptions, sortContext);
        }

        private FindContactsResult Page(IEnumerable<ContactModel> contacts, PagingOptionsModel pagingOptions, SimpleSortModel sortContext)
        {
            List<ContactModel> found = sortContext != null ? sortContext.Sort(contacts) : contacts.OrderBy(c => c.LastName).ThenBy(c => c.FirstName).ToList();
            bool hasNextPage = false;
            if (pagingOptions != null)
            {
                pagingOptions.FillInDefaultValues(m_Request);
            }
            List<ContactModel> page = pagingOptions != null ? pagingOptions.PageItems(found, out hasNextPage) : found;
            return new FindContactsResult { Contacts = page, TotalCount = found.Count, HasNextPage = hasNextPage };
        }

        /// <summary>Links the firm contact into the folder, which must exist; the sponsor choice is not kept.</summary>
        public DataChangeManagementResultModel AddContactToFolder(DomainId firmContactId, DomainId folderId, bool? setUserAsSponsor)
        {
            CheckFolderExists(folderId);
            if (Contacts.Get(firmContactId) == null)
            {
                InputIdNotFoundInDatabaseException.Throw("firmContactId", firmContactId);
            }
            lock (FolderLinks)
            {
                HashSet<DomainId> folders;
                if (!FolderLinks.TryGetValue(firmContactId, out folders))
                {
                    FolderLinks[firmContactId] = folders = new HashSet<DomainId>();
                }
                folders.Add(folderId);
            }
            return new DataChangeManagementResultModel { ResultCode = DataChangeManagementResultIndicator.NoDataChangeManagementResult };
        }

        /// <summary>Puts each contact into the folder, taking it out of its other folders unless a link there is to stay.</summary>
        public void MoveContactsToFolder(List<DomainId> contactIds, DomainId folderId, bool addLinkToOriginalFolder)
        {
            foreach (DomainId contactId in contactIds ?? new List<DomainId>())
            {
                if (!addLinkToOriginalFolder)
                {
                    lock (FolderLinks)
                    {
                        FolderLinks.Remove(contactId);
                    }
                }
                AddContactToFolder(contactId, folderId, null);
            }
        }

        public class RemoveLinkedContactFromFolderResult
        {
            public DataChangeManagementResultModel DCMResult { get; set; }
        }

        /// <summary>Unlinks each firm contact from the folder; a contact not in it is reported as not found.</summary>
        public List<RemoveLinkedContactFromFolderResult> RemoveLinkedContactFromFolder(List<DomainId> firmContactIds, DomainId folderId)
        {
            var results = new List<RemoveLinkedContactFromFolderResult>();
            foreach (DomainId contactId in firmContactIds)
            {
                lock (FolderLinks)
                {
                    HashSet<DomainId> folders;
                    if (!FolderLinks.TryGetValue(contactId, out folders) || !folders.Remove(folderId))
                    {
                        InputIdNotFoundInDatabaseException.Throw("firmContactIds", contactId);
                    }
                }
                results.Add(new RemoveLinkedContactFromFolderResult
                {
                    DCMResult = new DataChangeManagementResultModel { ContactId = contactId, ResultCode = DataChangeManagementResultIndicator.NoDataChangeManagementResult }
                });
            }
            return results;
        }

        public class PromoteUserContactsToFirmResult
        {
            public List<DomainId> FirmContactIds { get; set; }
            public List<DataChangeManagementResultModel> DCMResults { get; set; }
        }

        /// <summary>Makes a firm contact from each user contact; the user contact stays in the user's collection as its copy.</summary>
        public PromoteUserContactsToFirmResult PromoteUserContactsToFirm(List<DomainId> userContactIds, ContactHookUp hookUp)
        {
            var result = new PromoteUserContactsToFirmResult { FirmContactIds = new List<DomainId>(), DCMResults = new List<DataChangeManagementResultModel>() };
            foreach (DomainId userContactId in userContactIds)
            {
                ContactModel user = Contacts.Get(userContactId);
                if (user == null)
                {
                    InputIdNotFoundInDatabaseException.Throw("userContactIds", userContactId);
                }
                ContactModel firm = user.Copy();
                firm.UserFirmScope = UserFirmScopeIndicator.Firm;
                firm.Id = Contacts.Add(firm, n => new DomainId(DomainId.DomainIdClassType.FirmContact, n, 1));
                user.ParentId = firm.Id;
                user.UserContactExtended = UserExtended(user.UserContactExtended, firm.Id);
                lock (MyCollection)
                {
                    MyCollection[Tuple.Create(m_Request.Session.UserIDAsDomainId, firm.Id)] = userContactId;
                }
                result.FirmContactIds.Add(firm.Id);
                result.DCMResults.Add(new DataChangeManagementResultModel { ContactId = firm.Id, ResultCode = DataChangeManagementResultIndicator.NoDataChangeManagementResult });
            }
            return result;
        }

        public class BreakShareUsersToFirmResult
        {
            public List<DomainId> UserContactIds { get; set; }
            public List<DataChangeManagementResultModel> DCMResults { get; set; }
        }

        /// <summary>Cuts each user contact loose from the firm contact it was copied from; it stays a contact of its own.</summary>
        public BreakShareUsersToFirmResult BreakShareUsersToFirm(List<DomainId> userContactIds, ContactHookUp hookUp)
        {
            var result = new BreakShareUsersToFirmResult { UserContactIds = new List<DomainId>(), DCMResults = new List<DataChangeManagementResultModel>() };
            foreach (DomainId userContactId in userContactIds)
            {
                ContactModel user = Contacts.Get(userContactId);
                if (user == null)
                {
                    InputIdNotFoundInDatabaseException.Throw("userContactIds", userContactId);
                }
                lock (MyCollection)
                {
                    foreach (var key in MyCollection.Where(e => e.Value == userContactId).Select(e => e.Key).ToList())
                    {
                        MyCollection.Remove(key);
                    }
                }
                user.ParentId = null;
                user.UserContactExtended = UserExtended(user.UserContactExtended, null);
                user.UserContactExtended.AssociatedId = null;
                result.UserContactIds.Add(userContactId);
                result.DCMResults.Add(new DataChangeManagementResultModel { ContactId = userContactId, ResultCode = DataChangeManagementResultIndicator.NoDataChangeManagementResult });
            }
            return result;
        }

        /// <summary>How many user contacts in the user's collection have a firm contact changed after them.</summary>
        internal static int CountPendingUpdates(DomainId userId)
        {
            lock (MyCollection)
            {
                return MyCollection.Count(e => e.Key.Item1 == userId && PendingUpdates.Contains(e.Value));
            }
        }

        private static void CheckFolderExists(DomainId folderId)
        {
            if (FolderDirector.Folders.Get(folderId) == null)
            {
                throw new SimpleErrorCodeException(ZalsaRen.InterAction.API.Common.ErrorCode.InvalidFolderId);
            }
        }

        internal static bool IsInFolder(DomainId contactId, DomainId folderId)
        {
            lock (FolderLinks)
            {
                HashSet<DomainId> folders;
                return FolderLinks.TryGetValue(contactId, out folders) && folders.Contains(folderId);
            }
        }

        internal static bool IsInFolder(ContactModel contact, string folderId)
        {
            lock (FolderLinks)
            {
                HashSet<DomainId> folders;
                return FolderLinks.TryGetValue(contact.Id, out folders) && folders.Any(f => f.ToString() == folderId);
            }
        }
    }
}
