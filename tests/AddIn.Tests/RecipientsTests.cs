using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Microsoft.Office.Interop.Word;
using SoldeTo;
using SoldeTo.Common;
using SoldeTo.Common.Models;
using SoldeTo.Contacts;
using SoldeTo.Managers;
using Xunit;

namespace AddIn.Tests
{
    /// <summary>
    /// The recipient buttons from behind the licence gate. The contact picker and the entity dialog are WPF, which
    /// cannot open here: the test runs what their OK runs.
    /// </summary>
    [Collection("WebApi")]
    public class RecipientsTests : RibbonTest
    {
        public RecipientsTests(WebApiServer server) : base(server)
        {
        }

        [Fact]
        public void Local_contacts_and_then_matter_parties_fill_the_recipient_block_at_the_cursor()
        {
            document.Content.Text = "Dear Sirs";
            document.Range(0, 0).Select();
            server.Answers["GetAuthor"] = q => (200, "{\"Id\":12,\"FirstName\":\"Anna\",\"LastName\":\"Smith\",\"Addresses\":[{\"Address1\":\"1 Main St\",\"City\":\"Toronto\",\"Province\":\"ON\"}]}");

            // As the picker does: a row of the local tab added, then completed from the web API on OK.
            var picked = new ObservableCollection<SelectedContact>();
            var local = new LocalContactSource();
            local.AddSelected(new List<LocalContact> { new LocalContact { Id = 12, FullName = "Anna Smith", JobTitle = "Counsel" } }, picked);
            local.UpdateContact(picked[0]);
            var manager = new InsertEntityManager();
            manager.InsertRecipients(picked.ToList(), JobTitleVisibility.SameRow, true);

            ContentControl block = document.ContentControls.Cast<ContentControl>().Single();
            Assert.Equal("LX-ENTITIES", block.Tag);
            Assert.Equal("Anna Smith, Counsel\v1 Main St\vToronto ON", block.Range.Text);
            Assert.EndsWith("Dear Sirs\r", document.Content.Text);

            // The entity dialog's OK with the cursor in the block: its parties replace the contacts there.
            block.Range.Select();
            manager.InsertRecipients(new List<SelectedContact> { new SelectedContact { FirstName = "Ben", LastName = "Jones", JobTitle = "Director", CompanyName = "Acme Ltd" } }, JobTitleVisibility.NextRow, false);

            Assert.Single(document.ContentControls.Cast<ContentControl>());
            Assert.Equal("Ben Jones\vDirector\rDear Sirs\r", document.Content.Text);

            // A party marked for the attention line: its company stays in the block, its name goes on the attention line after it.
            manager.InsertRecipients(new List<SelectedContact> { new SelectedContact { FirstName = "Ben", LastName = "Jones", CompanyName = "Acme Ltd", IsSelected = true } }, JobTitleVisibility.NextRow, true);
            Assert.Equal("Acme Ltd\rAttention:\tBen Jones\rDear Sirs\r", document.Content.Text);
            Assert.Equal("AttnLine", ((Style)document.Paragraphs[2].get_Style()).NameLocal);
        }

        [Fact]
        public void A_local_contact_whose_author_no_longer_exists_is_kept_as_picked()
        {
            server.Answers["GetAuthor"] = q => (200, "{\"StatusCode\":404,\"Message\":\"author not found\",\"Data\":null}");

            var picked = new ObservableCollection<SelectedContact>();
            var local = new LocalContactSource();
            local.AddSelected(new List<LocalContact> { new LocalContact { Id = 13, FullName = "Carl Brown", FirstName = "Carl", LastName = "Brown" } }, picked);

            Assert.Empty(local.UpdateContact(picked[0]));
            Assert.Equal(13, picked[0].Id);
            Assert.Equal("Carl Brown", picked[0].FullName);
        }
    }
}
