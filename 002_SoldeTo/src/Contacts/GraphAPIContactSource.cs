/*
 * Searches Microsoft Graph contact folders over RestSharp and turns the JSON replies into
 * AuthorWithPathsDTO search results, and later into full contact details. GetContacts picks which
 * mailbox to search: the signed-in user's, an author's mailbox found by email, or every user in
 * the directory. It then walks that mailbox's contact-folder tree with GetAllFolders and runs one
 * filtered contacts query per folder path. Each list parser follows @odata.nextLink by recursion
 * until no link remains. The access token fetched at the start of GetContacts is kept in a field
 * and sent with every later request, including UpdateContact, which reads the folder path
 * (StoreId) and mailbox (SecondEntryId) stored on a result to fetch that contact's details.
 */
using SoldeTo.Common;
using SoldeTo.Common.DTOs;
using SoldeTo.Common.General;
using SoldeTo.Common.Models;
using SoldeTo.GraphAPI;
using Microsoft.Office.Core;
using Newtonsoft.Json.Linq;
using RestSharp;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Windows.Threading;

namespace SoldeTo.Contacts
{
	/// <summary>
	/// Holds the access token in an instance field, so a search and the detail fetch for one of its
	/// results should go through the same instance.
	/// </summary>
	public class GraphAPIContactSource: IContactSource
    {
        private static string MicrosoftGraphApiUrl => GraphAPIAuthenticator.GraphAPI_BASE_URL;

        /// <summary>
        /// Set only by GetContacts and sent as the Bearer header by every helper and by
        /// UpdateContact, so UpdateContact depends on an earlier GetContacts call on the same
        /// instance.
        /// </summary>
        private string accessToken;

        /// <summary>
        /// Static, so it is shared by all instances. It is keyed by access token, and each value
        /// holds, per user email, that user's folder paths in the shape
        /// GetSharedContactsFoldersAsync returns; a token that already has an entry skips the
        /// per-user folder walk.
        /// </summary>
        private static Dictionary<string, KeyValuePair<string, List<List<string>>>[]> SharedFoldersCache { get; set; }

        /// <summary>
        /// $select list for search results: only the fields GetContactsFromContent reads into the
        /// summary members.
        /// </summary>
        private List<string> columns = new List<string> { "companyName", "jobTitle", "id", "displayName" };
        /// <summary>
        /// $select list for GetContactDetails; title is read into Prefix, and the three phone
        /// fields and three address fields feed the fallbacks chosen there.
        /// </summary>
        private List<string> detailColumns = new List<string>
                {
                    "surname",
                    "givenName",
                    "department",
                    "title",
                    "companyName",
                    "businessPhones",
                    "homePhones",
                    "mobilePhone",
                    "emailAddresses",
                    "businessAddress",
                    "homeAddress",
                    "otherAddress"
                };

        public GraphAPIContactSource() { }
        /// <summary>
        /// Stores the dispatcher in a static property of GraphAPIAuthenticator, so it affects every
        /// authenticator and not just this instance; the parameterless constructor leaves that
        /// property as it was.
        /// </summary>
        public GraphAPIContactSource(Dispatcher currentDispatcher)
        {
            GraphAPIAuthenticator.MainThreadDispatcher = currentDispatcher;
        }

        /// <summary>
        /// Every item must be an OutlookContact, because foreach casts each one. A contact is
        /// skipped when the view already holds one with the same company and full name, even if it
        /// came from another folder or mailbox; for example, two 'Jane Doe' entries at 'Acme' yield
        /// one entry. EntryId, StoreId and SecondEntryId are copied so UpdateContact can later
        /// rebuild the detail URL.
        /// </summary>
        public void AddSelected(IList selectedItems, ObservableCollection<SelectedContact> selectedContactsView, bool useAlternateAddress = false)
        {
            foreach (OutlookContact contact in selectedItems)
            {
                if (selectedContactsView.Where(x => x.CompanyName == contact.CompanyName && x.FullName == contact.FullName).FirstOrDefault() == null)
                {
                    selectedContactsView.Add(new SelectedContact()
                    {
                        EntryId = contact.EntryId,
                        StoreId = contact.StoreId,
                        SecondEntryId = contact.SecondEntryId,
                        CompanyName = contact.CompanyName,
                        FullName = contact.FullName,
                        JobTitle = contact.JobTitle,
                        Source = ContactSearchTab.GraphAPI,
                        UseAlternateAddress = useAlternateAddress
                    });
                }
            }
        }

        /// <summary>
        /// Fetches a fresh token on every call, and a blank token gives an empty list. ct is only
        /// checked between steps, so a request already sent runs to its end before cancellation is
        /// seen. sourceType picks the mailbox: Default searches the author's mailbox,
        /// SharedContacts searches every user's, and any other value, including null, searches the
        /// signed-in user's ('me').
        /// </summary>
        public List<AuthorWithPathsDTO> GetContacts(string filter, CancellationToken ct, ContactSourceType? sourceType = null, int? authorId = null, bool companySearch = false)
        {
            accessToken = new GraphAPIAuthenticator().GetAccessToken();
            ct.ThrowIfCancellationRequested();

            if (!String.IsNullOrWhiteSpace(accessToken))
            {
                if (sourceType == ContactSourceType.Default)
                {
                    // An explicit authorId wins; otherwise the current author is looked up. A
                    // non-positive id, a missing author or a blank email all fall through to the
                    // empty list at the end.
                    int id = authorId ?? AdminPanelWebApi.GetCurrentAuthorId();

                    if (id > 0)
                    {
                        ct.ThrowIfCancellationRequested();
                        AuthorWithPathsDTO author = AdminPanelWebApi.GetAuthor(id, MsoLanguageID.msoLanguageIDNone);
                        if (author != null)
                        {
                            ct.ThrowIfCancellationRequested();
                            string currentEmail = BaseUtils.GetContactFirstInformation(author.ContactInformations, "Email");
                            if (!String.IsNullOrWhiteSpace(currentEmail))
                            {
                                ct.ThrowIfCancellationRequested();
                                // Folder paths of the author's mailbox; when the top-level listing
                                // succeeds, the first path is the empty one that stands for the
                                // mailbox's default contacts collection.
                                var authorFolders = GetAllFolders(currentEmail);
                                List<AuthorWithPathsDTO> folderAuthors = new List<AuthorWithPathsDTO>();
                                foreach (var authorFolder in authorFolders)
                                {
                                    ct.ThrowIfCancellationRequested();
                                    folderAuthors.AddRange(GetContactsFromFolder(authorFolder, filter, companySearch, currentEmail));
                                }
                                // SecondEntryId records the mailbox owner, and UpdateContact
                                // passes it back as baseUser so details come from users/{email}
                                // rather than me.
                                foreach (var folderAuthor in folderAuthors)
                                {
                                    folderAuthor.SecondEntryId = currentEmail;
                                }
                                return folderAuthors;
                            }
                        }
                    }
                }
                else if (sourceType == ContactSourceType.SharedContacts)
                {
                    List<AuthorWithPathsDTO> authorsFromSharedLists = new List<AuthorWithPathsDTO>();
                    // Pages through the whole users list before the next cancellation check, so a
                    // large directory costs several requests up front.
                    List<string> allUserEmails = GetAllUserEmails();
                    ct.ThrowIfCancellationRequested();
                    if (SharedFoldersCache == null)
                    {
                        SharedFoldersCache = new Dictionary<string, KeyValuePair<string, List<List<string>>>[]>();
                    }
                    KeyValuePair<string, List<List<string>>>[] sharedFolders;

                    // On a miss, every user's folder tree is walked in parallel, and this thread
                    // blocks until all the walks complete.
                    if (!SharedFoldersCache.TryGetValue(accessToken, out sharedFolders))
                    {
                        Task<KeyValuePair<string, List<List<string>>>[]> task = GetSharedContactsFoldersAsync(allUserEmails);
                        ct.ThrowIfCancellationRequested();
                        try
                        {
                            task.Wait();
                        }
                        catch (Exception)
                        {
                        }
                        sharedFolders = task.Result;
                    }

                    // Each entry pairs a user's email with that user's folder paths, and results
                    // are tagged with the email as in the Default branch. An email whose top-level
                    // folder listing failed has an empty path list and adds nothing.
                    foreach (var userFolders in sharedFolders)
                    {
                        ct.ThrowIfCancellationRequested();
                        List<AuthorWithPathsDTO> folderAuthors = new List<AuthorWithPathsDTO>();
                        string baseEmail = userFolders.Key;
                        foreach (var folderList in userFolders.Value)
                        {
                            ct.ThrowIfCancellationRequested();
                            folderAuthors.AddRange(GetContactsFromFolder(folderList, filter, companySearch, baseEmail));
                        }
                        foreach (var folderAuthor in folderAuthors)
                        {
                            folderAuthor.SecondEntryId = baseEmail;
                        }
                        authorsFromSharedLists.AddRange(folderAuthors);
                    }

                    return authorsFromSharedLists;
                }
                else
                {
                    // Searches the signed-in user's mailbox. SecondEntryId is not assigned here,
                    // and GetContactDetails falls back to 'me' when baseUser arrives null.
                    List<List<string>> authorFolders = GetAllFolders();
                    ct.ThrowIfCancellationRequested();
                    List<AuthorWithPathsDTO> folderAuthors = new List<AuthorWithPathsDTO>();
                    foreach (var authorFolder in authorFolders)
                    {
                        ct.ThrowIfCancellationRequested();
                        folderAuthors.AddRange(GetContactsFromFolder(authorFolder, filter, companySearch));
                    }

                    return folderAuthors;
                }
            }

            // Reached when the token is blank, or when the Default branch finds no valid id,
            // author or email.
            return new List<AuthorWithPathsDTO>();
        }

        /// <summary>
        /// Starts the walk on the default task scheduler right away; the email travels with the
        /// result so the caller can tell which user each folder list belongs to.
        /// </summary>
        private Task<KeyValuePair<string, List<List<string>>>> GetFoldersAsync(string email)
        {
            var emailCopy = email;
            var task = new Task<KeyValuePair<string, List<List<string>>>>(() => new KeyValuePair<string, List<List<string>>>(emailCopy, GetAllFolders(emailCopy)));
            task.Start();
            return task;
        }

        /// <summary>
        /// Starts one task per email before waiting on any. Task.WhenAll returns results in the
        /// same order as emails, whatever order they finish in, and all the tasks read this
        /// instance's accessToken.
        /// </summary>
        private Task<KeyValuePair<string, List<List<string>>>[]> GetSharedContactsFoldersAsync(List<string> emails)
        {
            var tasks = new List<Task<KeyValuePair<string, List<List<string>>>>>();

            foreach (var email in emails)
            {
                tasks.Add(GetFoldersAsync(email));
            }

            return Task.WhenAll(tasks);
        }

        /// <summary>
        /// Lists directory users with the current token and keeps only userPrincipalName; further
        /// pages are fetched through GetUserEmailsFromContent.
        /// </summary>
        private List<string> GetAllUserEmails()
        {
            var client = RestClientFactory.Create(MicrosoftGraphApiUrl);
            var request = new RestRequest("users", Method.Get);
            request.AddHeader("Authorization", string.Format("{0} {1}", "Bearer", accessToken));
            var response = client.Execute(request);
            return GetUserEmailsFromContent(response.Content);
        }

        private List<string> GetUserEmailsFromContent(string content)
        {
            List<string> emails = new List<string>();

            if (content != null)
            {
                var m = JObject.Parse(content);

                if (m["value"] is JArray)
                {
                    foreach (var user in m["value"] as JArray)
                    {
                        try
                        {
                            var email = user["userPrincipalName"];
                            emails.Add(email.ToString());
                        }
                        catch (Exception)
                        { }
                    }
                }

                if (m != null && m.TryGetValue("@odata.nextLink", out var nextLink) && !string.IsNullOrWhiteSpace(nextLink.ToString()))
                {
                    emails.AddRange(GetNextPageOfUserEmails(nextLink.ToString()));
                }
            }

            return emails;
        }

        /// <summary>
        /// Strips the base URL from the absolute next link, which relies on the link starting with
        /// exactly MicrosoftGraphApiUrl. A non-OK page ends the paging with an empty list, and the
        /// emails already collected are kept.
        /// </summary>
        private List<string> GetNextPageOfUserEmails(string nextLink)
        {
            var client = RestClientFactory.Create(MicrosoftGraphApiUrl);
            var request = new RestRequest(nextLink.Substring(MicrosoftGraphApiUrl.Length));
            request.AddHeader("Authorization", string.Format("{0} {1}", "Bearer", accessToken));
            var response = client.Execute(request);
            if (response != null && response.StatusCode == HttpStatusCode.OK)
            {
                return GetUserEmailsFromContent(response.Content);
            }
            return new List<string>();
        }

        /// <summary>
        /// Returns every contact folder as a path of ids from a top-level folder downward, found
        /// depth-first with one request per folder. Example: top-level folders A and B, with C
        /// under A, give [], [A], [B], [A, C]. If the top-level listing fails, the result is
        /// cleared and no contacts are searched. If a nested listing fails, only the folders below
        /// that one are lost; the folder itself stays listed by its parent.
        /// </summary>
        private List<List<string>> GetAllFolders(string baseUser = "me", List<string> parentFolders = null)
        {
            if (parentFolders == null)
            {
                parentFolders = new List<string>();
            }

            var result = new List<List<string>>();
            
            // Only the top-level call adds the empty path, so the default collection appears once
            // however deep the recursion goes.
            if(parentFolders.Count == 0)
            {
                result.Add(new List<string>());
            }

            var folders = GetContactFolders(baseUser, parentFolders);

            if (folders != null)
            {
                result.AddRange(folders);
                foreach (var folder in folders)
                {
                    result.AddRange(GetAllFolders(baseUser, folder));
                }
            }
            else
            {
                result.Clear();
            }

            return result;
        }

        /// <summary>
        /// 'me' maps to the signed-in user's resource. Any other value is treated as a user id or
        /// principal name and inserted into the path as given, without encoding.
        /// </summary>
        private string GetBaseUserURL(string baseUser)
        {
            if (baseUser == "me")
            {
                return baseUser;
            }
            else
            {
                return "users/" + baseUser;
            }
        }

        /// <summary>
        /// Lists the direct children of the last folder in parentFolders, or the top-level folders
        /// when it is empty. A failed or non-OK reply returns null, which GetAllFolders reads as
        /// failure, whereas an OK reply with no folders gives an empty list.
        /// </summary>
        private List<List<string>> GetContactFolders(string baseUser = "me", List<string> parentFolders = null)
        {
            if (parentFolders == null)
            {
                parentFolders = new List<string>();
            }

            var client = RestClientFactory.Create(MicrosoftGraphApiUrl);

            // For baseUser 'me' and parents [A, C], this requests
            // me/contactfolders/A/childFolders/C/childFolders.
            var request = new RestRequest(GetBaseUserURL(baseUser) + "/contactfolders" + GetChildFoldersURL(parentFolders));
            request.AddHeader("Authorization", string.Format("{0} {1}", "Bearer", accessToken));

            var response = client.Execute(request);
            if (response != null && response.StatusCode == HttpStatusCode.OK)
            {
                return GetFoldersFromContent(response.Content, parentFolders);
            }
            return null;
        }

        /// <summary>
        /// Each new path copies parentFolders and appends the child's id, so sibling paths never
        /// share a list instance. Entries without an id are skipped, and further pages are followed
        /// through GetNextPageOfFolders with the same parents.
        /// </summary>
        private List<List<string>> GetFoldersFromContent(string content, List<string> parentFolders)
        {
            var result = new List<List<string>>();

            if (content != null)
            {
                var m = JObject.Parse(content);

                if (m["value"] is JArray)
                {
                    foreach (var folder in m["value"] as JArray)
                    {
                        try
                        {
                            var id = folder["id"];
                            List<string> folders = new List<string>();
                            folders.AddRange(parentFolders);
                            folders.Add(id.ToString());
                            result.Add(folders);
                        }
                        catch (Exception)
                        { }
                    }
                }

                if (m != null && m.TryGetValue("@odata.nextLink", out var nextLink) && !string.IsNullOrWhiteSpace(nextLink.ToString()))
                {
                    result.AddRange(GetNextPageOfFolders(nextLink.ToString(), parentFolders));
                }
            }

            return result;
        }

        /// <summary>
        /// Same paging pattern as the user emails: the base URL is stripped, and a non-OK page
        /// stops paging with an empty list.
        /// </summary>
        private List<List<string>> GetNextPageOfFolders(string nextLink, List<string> parentFolders)
        {
            var client = RestClientFactory.Create(MicrosoftGraphApiUrl);
            var request = new RestRequest(nextLink.Substring(MicrosoftGraphApiUrl.Length));
            request.AddHeader("Authorization", string.Format("{0} {1}", "Bearer", accessToken));
            var response = client.Execute(request);
            if (response != null && response.StatusCode == HttpStatusCode.OK)
            {
                return GetFoldersFromContent(response.Content, parentFolders);
            }
            return new List<List<string>>();
        }

        /// <summary>
        /// Example: [A, C] gives /A/childFolders/C/childFolders, the children collection of C. Null
        /// or empty gives an empty string, so the request targets the top-level contactfolders
        /// collection.
        /// </summary>
        private string GetChildFoldersURL(List<string> parentFolders)
        {
            if (parentFolders == null || parentFolders.Count == 0)
            {
                return string.Empty;
            }
            else
            {
                return "/" + String.Join("/childFolders/", parentFolders) + "/childFolders";
            }
        }

        /// <summary>
        /// Runs one filtered query per folder path; the empty path queries the default contacts
        /// collection directly under the user. The folder part of the URL is also stored as each
        /// result's StoreId, so GetContactDetails can rebuild the same location. A non-OK reply
        /// gives an empty list, so one failing folder does not stop the others.
        /// </summary>
        private List<AuthorWithPathsDTO> GetContactsFromFolder(List<string> folderIds, string filter, bool companySearch, string baseUser = "me")
        {
            var client = RestClientFactory.Create(MicrosoftGraphApiUrl);
            // For baseUser 'me', path [A] and filter 'Ann', this requests
            // me/contactfolders/A/contacts?$filter=<encoded
            // expression>&$select=companyName,jobTitle,id,displayName.
            var request = new RestRequest(GetBaseUserURL(baseUser) + GetFolderIdString(folderIds) + "/contacts?" + CreateFilter(filter, companySearch) + "&" + CreateSelectText(columns));
            request.AddHeader("Authorization", string.Format("{0} {1}", "Bearer", accessToken));
            var response = client.Execute(request);
            if (response?.StatusCode == HttpStatusCode.OK)
            {
                return GetContactsFromContent(response.Content, GetFolderIdString(folderIds));
            }
            return new List<AuthorWithPathsDTO>();
        }

        /// <summary>
        /// Example: [A, C] gives /contactfolders/A/childFolders/C, which addresses folder C itself,
        /// unlike GetChildFoldersURL, which addresses its children. Empty or null gives an empty
        /// string.
        /// </summary>
        private string GetFolderIdString(List<string> folderIds)
        {
            if (folderIds == null || folderIds.Count == 0)
            {
                return string.Empty;
            }
            else
            {
                return "/contactfolders/" + String.Join("/childFolders/", folderIds);
            }
        }

        /// <summary>
        /// Builds one result per contact even when fields are missing, because each field is read
        /// in its own try and a missing property leaves only that member unset. Every result,
        /// including those on later pages, gets folderIdString as its StoreId.
        /// </summary>
        private List<AuthorWithPathsDTO> GetContactsFromContent(string content, string folderIdString)
        {
            var result = new List<AuthorWithPathsDTO>();

            if (content != null)
            {
                var m = JObject.Parse(content);

                if (m["value"] is JArray)
                {
                    foreach (var contactObject in m["value"] as JArray)
                    {
                        // StoreId is set before any field is parsed, so even a contact whose
                        // fields all fail keeps its folder location.
                        var contact = new AuthorWithPathsDTO();
                        contact.StoreId = folderIdString;

                        try
                        {
                            var id = contactObject["id"];
                            contact.EntryId = id.ToString();
                        }
                        catch (Exception)
                        { }

                        try
                        {
                            var jobTitle = contactObject["jobTitle"];
                            contact.JobTitle = jobTitle.ToString();
                        }
                        catch (Exception)
                        { }

                        try
                        {
                            var displayName = contactObject["displayName"];
                            contact.FullName = displayName.ToString();
                        }
                        catch (Exception)
                        { }

                        try
                        {
                            var companyName = contactObject["companyName"];
                            contact.CompanyName = companyName.ToString();
                        }
                        catch (Exception)
                        { }

                        result.Add(contact);
                    }
                }

                if (m != null && m.TryGetValue("@odata.nextLink", out var nextLink) && !string.IsNullOrWhiteSpace(nextLink.ToString()))
                {
                    result.AddRange(GetNextPageOfContacts(nextLink.ToString(), folderIdString));
                }
            }

            return result;
        }

        /// <summary>
        /// Follows a contacts next link with the same folder string, so results from later pages
        /// still point at their folder.
        /// </summary>
        private IEnumerable<AuthorWithPathsDTO> GetNextPageOfContacts(string nextLink, string folderIdString)
        {
            var client = RestClientFactory.Create(MicrosoftGraphApiUrl);
            var request = new RestRequest(nextLink.Substring(MicrosoftGraphApiUrl.Length));
            request.AddHeader("Authorization", string.Format("{0} {1}", "Bearer", accessToken));
            var response = client.Execute(request);
            if (response != null && response.StatusCode == HttpStatusCode.OK)
            {
                return GetContactsFromContent(response.Content, folderIdString);
            }
            return new List<AuthorWithPathsDTO>();
        }

        /// <summary>
        /// Example: the search columns give $select=companyName,jobTitle,id,displayName.
        /// </summary>
        private string CreateSelectText(List<string> columns)
        {
            return "$select=" + String.Join(",", columns.ToArray());
        }

        /// <summary>
        /// Doubles single quotes, as OData string literals require, so O'Brien becomes O''Brien
        /// inside the quoted value.
        /// </summary>
        private string EscapeFilterValue(string value)
        {
            return value.Replace("'", "''");
        }

        /// <summary>
        /// A company search adds one contains(companyName, ...) per space-separated word.
        /// Otherwise, a comma means 'last, first': 'Smith, John' becomes contains(surname, 'Smith')
        /// and contains(givenName, 'John'), and only the first comma splits. Without a comma, each
        /// word gets one displayName-or-jobTitle criterion. Criteria are joined with ' and ' and
        /// the whole expression is percent-encoded; an empty or all-space filter yields '$filter='
        /// with nothing after it.
        /// </summary>
        private string CreateFilter(string filter, bool companySearch)
        {
            String[] searchedWords = filter.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);

            List<string> returnCriterias = new List<string>();
            if (companySearch)
            {
                foreach (string searchedWord in searchedWords)
                {
                    returnCriterias.Add("contains(companyName, '" + EscapeFilterValue(searchedWord) + "')");
                }
            }
            else
            {
                if (filter.Contains(","))
                {
                    var index = filter.IndexOf(",");
                    string lastName = filter.Substring(0, index).Trim();
                    string firstName = filter.Substring(index + 1).Trim();

                    returnCriterias.Add("contains(surname, '" + EscapeFilterValue(lastName) + "') and contains(givenName, '" + EscapeFilterValue(firstName) + "')");
                }
                else
                {
                    foreach (string searchedWord in searchedWords)
                    {
                        returnCriterias.Add("contains(displayName, '" + EscapeFilterValue(searchedWord) + "') or contains(jobTitle, '" + EscapeFilterValue(searchedWord) + "')");
                    }
                }
            }

            return "$filter=" + Uri.EscapeDataString(String.Join(" and ", returnCriterias.ToArray()));
        }

        /// <summary>
        /// Fetches details for a contact chosen earlier, copies them onto it and returns the
        /// addresses that were not chosen as the mailing address. Id and Suffix are not set by
        /// GetContactDetails, so they receive whatever a new AuthorWithPathsDTO holds. If the fetch
        /// fails, the contact is left unchanged and an empty list is returned.
        /// </summary>
        public List<AuthorAddressDTO> UpdateContact(SelectedContact selectedContact)
        {
            var result = GetContactDetails(selectedContact.EntryId, selectedContact.StoreId, selectedContact.SecondEntryId);

            if (result != null)
            {
                selectedContact.Id = result.Id;
                selectedContact.Prefix = result.Prefix;
                selectedContact.Suffix = result.Suffix;
                selectedContact.FirstName = result.FirstName;
                selectedContact.LastName = result.LastName;
                selectedContact.Addresses = result.Addresses;
                selectedContact.Companies = result.Companies;
                selectedContact.Department = result.Department;
                selectedContact.ContactInformations = result.ContactInformations;
                return result.AlternateAddresses;
            }

            return new List<AuthorAddressDTO>();
        }

        /// <summary>
        /// Requests the contact by id under the folder path stored as StoreId, in the mailbox named
        /// by baseUser, or in 'me' when baseUser is null. The id is path-encoded before it goes
        /// into the URL. A non-OK reply or empty content returns null.
        /// </summary>
        private AuthorWithPathsDTO GetContactDetails(string entryId, string folderIdString, string baseUser = null)
        {
            var client = RestClientFactory.Create(MicrosoftGraphApiUrl);
            var request = new RestRequest(GetBaseUserURL(baseUser ?? "me") + folderIdString + "/contacts/" + HttpUtility.UrlPathEncode(entryId) + "?" + CreateSelectText(detailColumns));
            request.AddHeader("Authorization", string.Format("{0} {1}", "Bearer", accessToken));
            var response = client.Execute(request);

            if (response != null && response.StatusCode == HttpStatusCode.OK)
            {
                if (response.Content != null)
                {
                    var m = JObject.Parse(response.Content);
                    var contact = new AuthorWithPathsDTO();

                    try
                    {
                        var firstName = m["givenName"];
                        contact.FirstName = firstName.ToString();
                    }
                    catch (Exception)
                    { }

                    try
                    {
                        var lastName = m["surname"];
                        contact.LastName = lastName.ToString();
                    }
                    catch (Exception)
                    { }

                    try
                    {
                        var department = m["department"];
                        contact.Department = department.ToString();
                    }
                    catch (Exception)
                    { }

                    try
                    {
                        var prefix = m["title"];
                        contact.Prefix = prefix.ToString();
                    }
                    catch (Exception)
                    { }

                    try
                    {
                        var companyName = m["companyName"];
                        contact.Companies = new List<ACompanyDTO> { new ACompanyDTO { Name = companyName.ToString() } };
                    }
                    catch (Exception)
                    { }

                    // Phone fallback: the first business phone, else the first home phone, else
                    // the mobile phone. An empty array yields null through FirstOrDefault and
                    // moves on to the next source, and a blank final value adds no phone entry.
                    string phone = null;
                    try
                    {
                        var token = m["businessPhones"] as JArray;
                        if (token != null)
                        {
                            phone = token.FirstOrDefault()?.ToString();
                        }
                    }
                    catch (Exception)
                    { }

                    if (phone == null)
                    {
                        try
                        {
                            var token = m["homePhones"] as JArray;
                            if (token != null)
                            {
                                phone = token.FirstOrDefault()?.ToString();
                            }
                        }
                        catch (Exception)
                        { }
                    }

                    if (phone == null)
                    {
                        try
                        {
                            phone = m["mobilePhone"].ToString();
                        }
                        catch (Exception)
                        { }
                    }

                    var contactInformations = new List<AContactInformationDTO>();
                    if (!String.IsNullOrWhiteSpace(phone))
                    {
                        contactInformations.Add(new AContactInformationDTO { Type = "Phone", Details = phone });
                    }

                    // Only the first email's address is kept. An empty array makes the indexer run
                    // on null and throw, which the catch turns into no email entry.
                    string email = null;
                    try
                    {
                        var token = m["emailAddresses"] as JArray;
                        if (token != null)
                        {
                            email = token.FirstOrDefault()["address"].ToString();
                        }
                    }
                    catch (Exception)
                    { }

                    if (email != null)
                    {
                        contactInformations.Add(new AContactInformationDTO { Type = "Email", Details = email });
                    }


                    // Each address is parsed separately. GetAddressDTO returns an empty DTO when
                    // the property is missing, so an absent address still produces an object.
                    AuthorAddressDTO addressWork = null;
                    try
                    {
                        var token = m["businessAddress"];
                        addressWork = GetAddressDTO(token);
                    }
                    catch (Exception)
                    { }
                    AuthorAddressDTO addressHome = null;
                    try
                    {
                        var token = m["homeAddress"];
                        addressHome = GetAddressDTO(token);
                    }
                    catch (Exception)
                    { }
                    AuthorAddressDTO addressOther = null;
                    try
                    {
                        var token = m["otherAddress"];
                        addressOther = GetAddressDTO(token);
                    }
                    catch (Exception)
                    { }

                    // The mailing address is the first of work, home and other whose street or
                    // city is non-blank, with work as the default when none is. Example: an empty
                    // work address and a home city of 'Lyon' select Home, with work and other as
                    // the alternates, in that order.
                    var addressUsed = MailingAddress.Work;

                    if (!String.IsNullOrWhiteSpace(addressWork.Address1) || !String.IsNullOrWhiteSpace(addressWork.City))
                    {
                        addressUsed = MailingAddress.Work;
                    }
                    else if (!String.IsNullOrWhiteSpace(addressHome.Address1) || !String.IsNullOrWhiteSpace(addressHome.City))
                    {
                        addressUsed = MailingAddress.Home;
                    }
                    else if (!String.IsNullOrWhiteSpace(addressOther.Address1) || !String.IsNullOrWhiteSpace(addressOther.City))
                    {
                        addressUsed = MailingAddress.Other;
                    }
                    else
                    {
                        addressUsed = MailingAddress.Work;
                    }

                    // The chosen address becomes the single entry of Addresses, and the other two,
                    // possibly empty, go to AlternateAddresses in work-home-other order.
                    List<AuthorAddressDTO> addresses = null;
                    List<AuthorAddressDTO> alternateAddresses = null;
                    switch (addressUsed)
                    {
                        case MailingAddress.Work:
                            addresses = new List<AuthorAddressDTO> { addressWork };
                            alternateAddresses = new List<AuthorAddressDTO> { addressHome, addressOther };
                            break;
                        case MailingAddress.Home:
                            addresses = new List<AuthorAddressDTO> { addressHome };
                            alternateAddresses = new List<AuthorAddressDTO> { addressWork, addressOther };
                            break;
                        case MailingAddress.Other:
                            addresses = new List<AuthorAddressDTO> { addressOther };
                            alternateAddresses = new List<AuthorAddressDTO> { addressWork, addressHome };
                            break;
                    }
                    contact.Addresses = addresses;
                    contact.AlternateAddresses = alternateAddresses;
                    contact.ContactInformations = contactInformations;

                    return contact;
                }
            }
            return null;
        }

        /// <summary>
        /// Maps Graph's address fields onto the DTO: state to Province, countryOrRegion to Country
        /// and street to Address1. A null token gives an empty DTO. Each missing property leaves
        /// just its own field unset, because ToString on the null lookup throws and is caught.
        /// </summary>
        private AuthorAddressDTO GetAddressDTO(JToken jToken)
        {
            AuthorAddressDTO address = new AuthorAddressDTO();
            if (jToken != null)
            {
                try
                {
                    var city = jToken["city"];
                    address.City = city.ToString();
                }
                catch (Exception)
                { }

                try
                {
                    var country = jToken["countryOrRegion"];
                    address.Country = country.ToString();
                }
                catch (Exception)
                { }

                try
                {
                    var postalCode = jToken["postalCode"];
                    address.PostalCode = postalCode.ToString();
                }
                catch (Exception)
                { }

                try
                {
                    var province = jToken["state"];
                    address.Province = province.ToString();
                }
                catch (Exception)
                { }

                try
                {
                    var street = jToken["street"];
                    address.Address1 = street.ToString();
                }
                catch (Exception)
                { }
            }
            return address;
        }
    }
}
