/*
 * Starts a CRM web server at the add-in's contact address and seeds one person through an
 * authenticated connection. It then searches for, picks and completes that person through the
 * add-in's CRM contact source under a Windows identity. Once the server is closed, the same search
 * must return null.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Security.Principal;
using System.Threading;
using SoldeTo.Common;
using SoldeTo.Common.Models;
using SoldeTo.Contacts;
using Xunit;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Data;
using ZalsaRen.InterAction.API.DotNet;
using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;

namespace AddIn.Tests
{
    public class CrmContactsTests
    {
        [Fact]
        public void Crm_contacts_found_by_name_are_picked_with_their_details()
        {
            // the firm's CRM server (examples/WebServerHost's start) at the add-in's ContactUrl, taking Windows users by signed header
            CoreDataStore.Load();
            // The authentication method is written into the loaded defaults before the server
            // starts, so the server starts with it.
            CoreDataStore.AppDefaults[InterActionConstants.ApplicationDefaultId.APIAuthMethod] = "INTERACTIONHMACORWINDOWSHMAC";
            // Start returns the hosts it opened, and the finally block closes them whether or not
            // an assertion fails.
            var hosts = WebServerHost.Program.Start(ConfigSettings.ContactUrl, _ => { });
            try
            {
                var seed = new Connection("AddIn.Tests", ConfigSettings.ContactUrl);
                // The seed connection signs in with its own account, which is separate from the
                // Windows identity the add-in searches under.
                seed.Authenticate("mjones", "Spring2024");
                seed.Contacts.AddContact(new Person { FirstName = "Ines", LastName = "Quarterman", JobTitle = "Counsel" }, UserFirmScopeIndicator.Firm);
                // the add-in's Windows user: jsmith of the server's domain
                Thread.CurrentPrincipal = new GenericPrincipal(new GenericIdentity(@"LOCALDOMAIN\jsmith"), new string[0]);
                var source = new InterActionContactSource();
                var picked = new ObservableCollection<SelectedContact>();

                var found = source.GetContacts("Quarterman", CancellationToken.None);
                // Only id, names and job title are handed over; UpdateContact then fills in the
                // first and last name.
                source.AddSelected(found.Select(c => new InterActionContact { Id = c.EntryId, FullName = c.FullName, CompanyName = c.CompanyName, JobTitle = c.JobTitle }).ToList(), picked);
                source.UpdateContact(picked.Single());

                Assert.Equal("Ines", picked[0].FirstName);
                Assert.Equal("Quarterman", picked[0].LastName);
                Assert.Equal("Counsel", picked[0].JobTitle);

                // the server down: the search reports failure (null), not an empty result
                hosts.ForEach(h => h.Close());
                // Null rather than an empty list tells a failed search apart from one that found
                // nothing.
                Assert.Null(source.GetContacts("Quarterman", CancellationToken.None));
            }
            finally
            {
                // Closing again here covers a failure that happens before the first close.
                hosts.ForEach(h => h.Close());
            }
        }
    }
}
