/*
 * Lets the user pick, for each contact with more than one author address, whether to keep its
 * first or second address, and applies that choice to the caller's dictionary. The constructor
 * keeps the passed dictionary and builds one grid row per such contact. The OK handler then
 * removes the unchosen address from each contact's list in place, so the caller sees the result in
 * its own lists after the dialog closes. When dictionaryOutlook is set, rows are looked up by
 * their Outlook contact instead and trimmed the same way.
 */
using SoldeTo.Common.DTOs;
using SoldeTo.Common.Language;
using SoldeTo.Common.Models;
using System.Collections.Generic;
using System.Linq;

namespace SoldeTo.Windows
{
    /// <summary>
    /// Interaction logic for AlternateAddressesDialog.xaml
    /// </summary>
    public partial class AlternateAddressesDialog : VelvirenWindow
    {
        List<AlternateAddress> addresses;
        Dictionary<SelectedContact, List<AuthorAddressDTO>> dictionary;
        Dictionary<OutlookContact, List<AuthorAddressDTO>> dictionaryOutlook;

        public AlternateAddressesDialog(Dictionary<SelectedContact, List<AuthorAddressDTO>> alternateAddresses)
        {
            this.InitializeComponent();
            this.dictionary = alternateAddresses;
            this.addresses = ParseAlternateAddresses(alternateAddresses);
            this.AlternateAddressesDataGrid.ItemsSource = this.addresses;
        }

        /// <summary>
        /// Contacts with zero or one address get no row. The counter advances for every entry, so
        /// each contact's radio group is unique but the numbers may skip: address counts 3, 1, 2
        /// give groups Rb0 and Rb2.
        /// </summary>
        List<AlternateAddress> ParseAlternateAddresses(Dictionary<SelectedContact, List<AuthorAddressDTO>> alternateAddresses)
        {
            List<AlternateAddress> list = new List<AlternateAddress>();
            int counter = 0;
            foreach (var kvp in alternateAddresses)
            {
                if (kvp.Value.Count > 1)
                {
                    string name = kvp.Key.FirstName + " " + kvp.Key.LastName;
                    // The joined name always contains the space, so this catches only contacts
                    // whose name parts are both empty or null. Those contacts show the company
                    // name instead.
                    if (string.IsNullOrWhiteSpace(name)) name = kvp.Key.CompanyName;
                    list.Add(new AlternateAddress()
                    {
                        Contact = kvp.Key,
                        RadioButtonGroup = "Rb" + counter.ToString(),
                        UseFirstAddress = true,
                        Name = name,
                        DisplayNames = kvp.Value.Select(x => TranslateAddressType(x.Name)).ToList()
                    });
                }
                counter++;
            }

            return list;
        }

        /// <summary>
        /// Any address type other than the three known ones yields an empty display name.
        /// </summary>
        string TranslateAddressType(string name)
        {
            switch (name)
            {
                case "Business":
                    return LanguageManager.GetTranslation(819, "Business");
                case "Home":
                    return LanguageManager.GetTranslation(732, "Home");
                case "Other":
                    return LanguageManager.GetTranslation(185, "Other");
                default:
                    return string.Empty;
            }
        }

        private void OKBtn_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            foreach (AlternateAddress address in this.addresses)
            {
                if (dictionaryOutlook == null)
                {
                    if (this.dictionary.TryGetValue(address.Contact, out List<AuthorAddressDTO> list))
                    {
                        // Only the first two addresses compete. With Business, Home, Other and the
                        // first kept, the list becomes Business, Other; with the second kept, it
                        // becomes Home, Other.
                        if (address.UseFirstAddress == false)
                        {
                            AuthorAddressDTO first = list.FirstOrDefault();
                            if (first != null)
                            {
                                list.Remove(first);
                            }
                        }
                        else
                        {
                            AuthorAddressDTO second = list.Skip(1).FirstOrDefault();
                            if (second != null)
                            {
                                list.Remove(second);
                            }
                        }
                    }
                }
                else
                {
                    if (dictionaryOutlook.TryGetValue(address.OutlookContact, out List<AuthorAddressDTO> list))
                    {
                        if (address.UseFirstAddress == false)
                        {
                            AuthorAddressDTO first = list.FirstOrDefault();
                            if (first != null)
                            {
                                list.Remove(first);
                            }
                        }
                        else
                        {
                            AuthorAddressDTO second = list.Skip(1).FirstOrDefault();
                            if (second != null)
                            {
                                list.Remove(second);
                            }
                        }
                    }
                }
            }
            Close();
        }
    }
}
