using System.Linq;
using System.Threading;
using SoldeTo.Contacts;
using Xunit;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace AddIn.Tests
{
    /// <summary>The contact picker's search on its mail-client tab (the picker is WPF, which cannot show here).</summary>
    public class ContactPickerTests
    {
        [Fact]
        public void The_pickers_search_finds_the_mail_client_contacts_of_the_profiles_folders()
        {
            Outlook.NameSpace profile = new Outlook.Application().Session;
            foreach (var (store, name) in new[] { (profile.DefaultStore, "Nora Quint"), (profile.OpenStore("Second account"), "Olaf Quintero"), (profile.OpenStore("team@firm.test", true), "Pia Quinton"), (profile.DefaultStore, "Rolf Quist") })
            {
                var contact = (Outlook.ContactItem)store.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderContacts).Items.Add();
                contact.FullName = name;
            }

            // As the picker's Search calls the source of its mail-client tab: the typed text and the author, no source type.
            var found = new OutlookContactSource().GetContacts("Quint", CancellationToken.None, authorId: 12);

            Assert.Equal(new[] { "Nora Quint", "Olaf Quintero", "Pia Quinton" }, found.Select(c => c.FullName));
        }
    }
}
