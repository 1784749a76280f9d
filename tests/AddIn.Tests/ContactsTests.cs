/*
 * Saves two contacts through the Outlook object model and searches them by a lower-case surname.
 * It adds both to a picked list and fills in their details, then checks the email, business and
 * home addresses, and a search by company.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using SoldeTo.Common;
using SoldeTo.Common.Models;
using SoldeTo.Contacts;
using Xunit;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace AddIn.Tests
{
    public class ContactsTests
    {
        /// <summary>
        /// The contact is created with CreateItem and saved, which puts it in the profile's default
        /// contacts folder; null arguments leave fields unset.
        /// </summary>
        private static void SaveContact(string first, string last, string company, string email, string street = null, string homeCity = null)
        {
            var contact = (Outlook.ContactItem)new Outlook.Application().CreateItem(Outlook.OlItemType.olContactItem);
            contact.FirstName = first;
            contact.LastName = last;
            contact.CompanyName = company;
            contact.Email1Address = email;
            contact.BusinessAddressStreet = street;
            contact.HomeAddressCity = homeCity;
            contact.Save();
        }

        [Fact]
        public void Mail_client_contacts_found_by_name_are_picked_with_their_details()
        {
            SaveContact("Greta", "Vandersloot", "Acme Ltd", "greta@acme.test", "1 Main Street");
            SaveContact("Hugo", "Vandersloot", "Birch LLP", null, homeCity: "Lyon");
            var source = new OutlookContactSource();
            var picked = new ObservableCollection<SelectedContact>();

            // The lower-case text still finds both "Vandersloot" contacts.
            var found = source.GetContacts("vandersloot", CancellationToken.None, ContactSourceType.Personal);
            // Only ids and names are passed on, so every other detail must come from UpdateContact
            // below.
            source.AddSelected(found.Select(c => new OutlookContact { EntryId = c.EntryId, StoreId = c.StoreId, FullName = c.FullName, CompanyName = c.CompanyName }).ToList(), picked);
            // For the second contact, which has only a home city, the test expects one returned
            // address with no city.
            var alternates = source.UpdateContact(picked[1]);
            source.UpdateContact(picked[0]);

            Assert.Equal(new[] { "Greta Vandersloot", "Hugo Vandersloot" }, picked.Select(c => c.FullName));
            Assert.Equal("greta@acme.test", BaseUtils.GetContactFirstInformation(picked[0].ContactInformations, "Email"));
            // The business street arrives as Address1 of the only address.
            Assert.Equal("1 Main Street", picked[0].Addresses.Single().Address1);
            Assert.Equal("Lyon", picked[1].Addresses.Single().City);
            Assert.Null(alternates.Single().City);
            // With companySearch on, the text is matched against the company name.
            Assert.Single(source.GetContacts("birch", CancellationToken.None, ContactSourceType.Personal, companySearch: true));
        }
    }
}
