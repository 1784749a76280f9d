// Stands in for the mail client's contact folders (Microsoft.Office.Interop.Outlook: NameSpace, Stores,
// MAPIFolder, Items, Recipient, ContactItem). One mail profile per process, as the mail client runs
// once per user: the user's own mailbox store and further stores (other accounts, shared mailboxes,
// opened by their owner's address) each hold a Contacts folder. Contact items are created with
// CreateItem(olContactItem) and kept in the default Contacts folder once saved, or added to a folder's
// Items.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlDefaultFolders { olFolderContacts = 10 }

    public class NameSpace
    {
        private readonly List<Store> stores = new List<Store> { new Store("Mailbox") };
        public Stores Stores => new Stores(stores);
        public Store DefaultStore => stores[0];

        public MAPIFolder GetDefaultFolder(OlDefaultFolders FolderType) => DefaultStore.GetDefaultFolder(FolderType);

        public Recipient CreateRecipient(string RecipientName) => new Recipient(RecipientName);

        /// <summary>The Contacts folder of another person's mailbox, opened (and kept) under their address.</summary>
        public MAPIFolder GetSharedDefaultFolder(Recipient Recipient, OlDefaultFolders FolderType) => OpenStore(Recipient.Address, true).GetDefaultFolder(FolderType);

        /// <summary>Adds a store (another account or a shared mailbox) to the profile, or gives the one of that name.</summary>
        public Store OpenStore(string displayName, bool shared = false)
        {
            var store = stores.FirstOrDefault(s => string.Equals(s.DisplayName, displayName, StringComparison.OrdinalIgnoreCase));
            if (store == null) stores.Add(store = new Store(displayName) { IsShared = shared });
            return store;
        }

        public object GetItemFromID(string EntryIDItem, object EntryIDStore = null)
        {
            var inStores = EntryIDStore is string storeId ? stores.Where(s => s.StoreID == storeId) : stores;
            return inStores.SelectMany(s => s.Contacts.Items.Cast<ContactItem>()).FirstOrDefault(c => c.EntryID == EntryIDItem)
                ?? throw new System.Runtime.InteropServices.COMException("The item could not be found.");
        }
    }

    public class Stores : IEnumerable
    {
        private readonly List<Store> items;
        internal Stores(List<Store> items) { this.items = items; }
        public int Count => items.Count;
        public Store this[int Index] => items[Index - 1];
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public class Store
    {
        internal Store(string displayName) { DisplayName = displayName; StoreID = Guid.NewGuid().ToString("N"); Contacts = new MAPIFolder(this, "Contacts"); }
        public string DisplayName { get; }
        public string StoreID { get; }
        /// <summary>True for a mailbox opened from another person.</summary>
        public bool IsShared { get; internal set; }
        internal MAPIFolder Contacts { get; }
        public MAPIFolder GetDefaultFolder(OlDefaultFolders FolderType) => Contacts;
    }

    public class MAPIFolder
    {
        internal MAPIFolder(Store store, string name) { Store = store; Name = name; Items = new Items(this); }
        public string Name { get; }
        public Store Store { get; }
        public string StoreID => Store.StoreID;
        public Items Items { get; }
    }

    public class Items : IEnumerable
    {
        private readonly MAPIFolder folder;
        private readonly List<ContactItem> items = new List<ContactItem>();
        internal Items(MAPIFolder folder) { this.folder = folder; }
        public int Count => items.Count;
        public object this[int Index] => items[Index - 1];

        public object Add(object Type = null)
        {
            var item = new ContactItem(null) { Folder = folder };
            items.Add(item);
            return item;
        }

        internal void Keep(ContactItem item) { if (!items.Contains(item)) items.Add(item); }
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public class Recipient
    {
        internal Recipient(string address) { Address = address; Name = address; }
        public string Name { get; }
        public string Address { get; }
        public bool Resolve() => !string.IsNullOrWhiteSpace(Address);
    }

    public class ContactItem
    {
        private readonly Application application;
        internal ContactItem(Application application) { this.application = application; }
        internal MAPIFolder Folder;

        public string EntryID { get; } = Guid.NewGuid().ToString("N");
        public MAPIFolder Parent => Folder;
        public string Title { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Suffix { get; set; }
        public string FullName { get => fullName ?? string.Join(" ", new[] { FirstName, LastName }.Where(n => !string.IsNullOrEmpty(n))); set => fullName = value; }
        private string fullName;
        public string CompanyName { get; set; }
        public string JobTitle { get; set; }
        public string Department { get; set; }
        public string Email1Address { get; set; }
        public string BusinessTelephoneNumber { get; set; }
        public string BusinessFaxNumber { get; set; }
        public string BusinessAddressStreet { get; set; }
        public string BusinessAddressCity { get; set; }
        public string BusinessAddressState { get; set; }
        public string BusinessAddressPostalCode { get; set; }
        public string BusinessAddressCountry { get; set; }
        public string HomeAddressStreet { get; set; }
        public string HomeAddressCity { get; set; }
        public string HomeAddressState { get; set; }
        public string HomeAddressPostalCode { get; set; }
        public string HomeAddressCountry { get; set; }

        /// <summary>A new item goes to the default Contacts folder.</summary>
        public void Save()
        {
            if (Folder == null) Folder = application.Session.GetDefaultFolder(OlDefaultFolders.olFolderContacts);
            Folder.Items.Keep(this);
        }
    }
}
