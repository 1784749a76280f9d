using System.Collections.Generic;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;
using ZalsaRen.InterAction.API.DotNet.Domain.ContactLists;
using ZalsaRen.InterAction.API.DotNet.Domain.Relationships;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;
using ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions;
using ZalsaRen.InterAction.API.DotNet.Enumeration;

namespace ZalsaRen.InterAction.API.DotNet.Domain.Notes
{
    /// <summary>
    /// Loads a contact's notes on demand by running a fresh FindContacts query for that one
    /// contact.
    /// </summary>
    internal class NotesPopulator:LazyList<Note>.AbstractPopulator 
    {
        public NotesPopulator(Contact parent) : base(parent) { }
        public override System.Collections.Generic.IList<Note> Items
        {
            get 
            {
                Contact contact = (Contact)this.Parent;
                // Skips the query for a new contact, and when the original query already returned
                // all notes. In both cases an empty list comes back.
                if(Parent.Id != null && Parent.Connection != null
                    && contact.Context.ReturnOptions.IncludeNotes != NoteTypeIndicator.AllNotes.ToString()) 
                {
                    ContactSearchCriteria  sc = new ContactSearchCriteria();
                    sc.Id = Parent.Id;
                    sc.ContactSearchType = ContactSearchType.Individual;
            
                    // Make sure we are requesting the notes
                    ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions.ContactReturnOptions ro = new ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions.ContactReturnOptions();
                    ro.IncludeNotes = NoteTypeIndicator.AllNotes;

                    // If the context of the sync contact said this was a folder-specific query,
                    // then FindContacts was called with an id or search all folders. This means we only
                    // want to respect the notes for that folder
                    if (contact.Context.SearchAllFolders == true || contact.Context.FolderId != null)
                    {
                        // Also, we are going to say - only return folder notes for those contacts
                        ro.IncludeFolderSpecificNotes = true;
                    }
                    // NoPaging, so the single contact comes back in one page. contacts[0] assumes
                    // the search returns the parent contact.
                    IList<Contact> contacts = Parent.Connection.Contacts.FindContacts(sc, ro, new ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions.PageContext(PagingMode.NoPaging)); 

                    // The index will be the same, even if we are looking at data in a different folder
                    return contacts[0].Notes;
                    
                }
                return new List<Note>();
            }
        }
    }
}
