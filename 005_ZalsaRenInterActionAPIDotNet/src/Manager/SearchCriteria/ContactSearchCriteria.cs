using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.DotNet.Domain.Activities;
using ZalsaRen.InterAction.API.DotNet.Domain.Appointments;
using ZalsaRen.InterAction.API.DotNet.Domain.ContactLists;
using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;
using ZalsaRen.InterAction.API.DotNet.Exceptions;
using ZalsaRen.InterAction.API.Transport.Requests;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria
{
	/// <summary>
	/// Checks that folder and contact type agree, then copies the criteria into the transport data.
	/// </summary>
	public class ContactSearchCriteria : SearchCriteria<ContactSearchCriteriaData>
	{
		/// <summary>
		/// Specifies search criteria for the contact's Id.
		/// </summary>
		public DomainId Id { get; set; }

		/// <summary>
		/// Specifies search criteria for the contact's first name.
		/// </summary>
		public string FirstName { get; set; }

		/// <summary>
		/// Specifies search criteria for the contact's middle name.
		/// </summary>
		public string MiddleName { get; set; }

		/// <summary>
		/// Specifies search criteria for the contact's last name.
		/// </summary>
		public string LastName { get; set; }

		/// <summary>
		/// Specifies search criteria for the contact's company name.
		/// </summary>
		public string CompanyName { get; set; }

		/// <summary>
		/// Specifies search criteria for the contact's user firm scope.
		/// </summary>
		public UserFirmScopeIndicator? UserFirmScope { get; set; }

		/// <summary>
		/// Specifies search criteria for the contact's entity type.
		/// </summary>
		public ContactEntityTypeIndicator? ContactEntityType { get; set; }

		/// <summary>
		/// Specifies search criteria for the contact's folder.
		/// </summary>
		public Folder Folder { get; set; }

		/// <summary>
		/// Specifies search criteria for the contact's type id. 
		/// If specified, the Folder specified must either correspond to the entity type (e.g. a Client folder for a Client contact), 
		///	or the folder must correspond to a core contact folder and ContactTypeId to a specific type of contact (e.g. a Core contact folder and "Attorneys" contact type).
		/// This is supported as a contact search criteria since a search on both Id and CompanyName can return results of both individuals and company contacts, some of which may not be of the correct contact type.
		/// This is not supported as a folder search criteria since the folders which are specific to a contact type are included within the list of core contact folders in general, which could return more than one contact type.
		/// </summary>
		public DomainId ContactTypeId { get; set; }

		/// <summary>
		/// Specifies search criteria for the company to which the individual contact belongs.
		/// </summary>
		public Company Company { get; set; }

		/// <summary>
		/// Indicates whether or not the search criteria should be performed with a "starts with" or "is equal" search.
		/// By default, the search "starts with" / is not an exact match.
		/// </summary>
		public bool? StartsWithSearch { get; set; }

		/// <summary>
		/// Indicates whether to search all contact folders, or just the folder(s) provided.
		/// By default, only include the folders specified.
		/// NOTE: Public contact folders are inherently visible to all users, so including all public folders may not always be desired behavior for the set user.
		/// </summary>
		public bool? SearchAllFolders { get; set; }

		/// <summary>
		/// Specifies search criteria for the contact's job title.
		/// </summary>
		public string JobTitle { get; set; }

		/// <summary>
		/// Specified search criteria for contacts regarded by or involved in a specific Activity.
		/// When including criteria for a specific activity (not including ids, which override other search criteria),
		/// other criteria provided MUST correspond to information that the provided activity has.
		/// For example, if the Activity's regarding is of type activity, specifying the action item would result in correct results.
		/// However, if the Activity's regarding is an appointment, specifying an action item would return zero results.
		/// If an appointment is instead wanted, change your criteria to specify the appointment associated with the provided activity.
		/// </summary>
		public Activity Activity { get; set; }

		/// <summary>
		/// Specifies search criteria for contacts regarded by or involved in a specific Appointment.
		/// When including criteria for a specific appointment (not including ids, which override other search criteria),
		/// other criteria provided MUST correspond to information that the provided appointment has.
		/// For example, if the Appointment has no regarding, and you wish the contacts regarded by the appointment, then do not specify other appointment information (e.g. action item),
		/// because there will be no action item specified on the appointment.
		/// </summary>
		public Appointment Appointment { get; set; }

		/// <summary>
		/// Specifies whether or not the specified contact is associated to the session's current user. 
		/// This is useful for determining if the active user is associated with the found contacts.
		/// </summary>
		public bool? IsAssociatedToActiveUser { get; set; }

		/// <summary>
		/// Specifies the email address a contact must have to be successfully returned via contact search.
		/// </summary>
		public string Email { get; set; }

		/// <summary>
		/// Specifies the IDs of contacts that should be searched for.
		/// This can be used for exact matches on ID or to narrow down your search.
		/// </summary>
		public IList<DomainId> Ids { get; set; }

		/// <summary>
		/// Specifies whether or not the specified contact folder should be included within the search. 
		/// This is useful for determining if the search should be of active contacts or pending duplicate folders.
		/// </summary>
		public bool? IncludeContactsInDuplicatesFolder { get; set; }

		/// <summary>
		/// Specifies the type of contact search, which allows denoting what type of search to perform.
		/// If ContactSearchType is not specified, the default behavior is to search for a contact.
		/// </summary>
		public ContactSearchType? ContactSearchType { get; set; }

		#region Helpers

		/// <summary>
		/// Frequently-used search criteria. Any attributes not identified within the properties described below are reset and need to be explicitly specified.
		/// </summary>
		public static class EasyCriteria
		{
			/// <summary>
			/// Search for all contacts that are my contacts (e.g. regarded by the user, etc.).
			/// </summary>
			public static ContactSearchCriteria MyContacts
			{
				// A new instance on each get, so changes made by one caller never leak into
				// another.
				get
				{
					return new ContactSearchCriteria()
					{
						UserFirmScope = UserFirmScopeIndicator.MyContacts
					};
				}
			}
		}
		#endregion

		protected override void PopulateTransportQueryFields(ContactSearchCriteriaData transportQueryFields)
		{
			// With a ContactTypeId and a Folder that carries contact type information, that
			// information must hold the same type id. Any mismatch throws before any transport
			// field is set. A folder of no contact type (such as a general core contact folder),
			// or no Folder at all, is narrowed by ContactTypeId unchecked.
			if (this.ContactTypeId != null)
			{
				if (this.Folder != null && this.Folder.ContactTypeInformation != null)
				{
					if (this.Folder.ContactTypeInformation.ContactTypeId == null)
					{
						throw new DotNetAPIException(ErrorCode.DotNetCannotSpecifyMultipleFoldersOnFindContacts, ErrorCode.GetMeaning(ErrorCode.DotNetCannotSpecifyMultipleFoldersOnFindContacts));
					}
					else if (!Folder.ContactTypeInformation.ContactTypeId.Equals(this.ContactTypeId))
					{
						throw new DotNetAPIException(ErrorCode.DotNetCannotSpecifyMultipleFoldersOnFindContacts, ErrorCode.GetMeaning(ErrorCode.DotNetCannotSpecifyMultipleFoldersOnFindContacts));
					}
				}
			}

			transportQueryFields.Id = GetValueAsString(this.Id);
			transportQueryFields.FirstName = this.FirstName;
			transportQueryFields.MiddleName = this.MiddleName;
			transportQueryFields.LastName = this.LastName;
			transportQueryFields.CompanyName = this.CompanyName;
			transportQueryFields.UserFirmScope = GetValueAsString(this.UserFirmScope);
			transportQueryFields.ContactEntityType = GetValueAsString(this.ContactEntityType);
			transportQueryFields.CompanyId = GetValueAsString(this.Company);
			if (this.Folder != null)
			{
				// The folder is passed as a domain object, not as its Id, unlike the Company and
				// Activity lines that use the same helper.
				transportQueryFields.FolderId = GetValueAsString(this.Folder);
			}
			transportQueryFields.StartsWithSearch = this.StartsWithSearch;
			transportQueryFields.SearchAllFolders = this.SearchAllFolders;
			transportQueryFields.JobTitle = this.JobTitle;
			transportQueryFields.ActivityId = GetValueAsString(this.Activity);
			transportQueryFields.AppointmentId = GetValueAsString(this.Appointment);
			transportQueryFields.IsAssociatedToActiveUser = this.IsAssociatedToActiveUser;
			if (this.ContactTypeId != null)
			{
				transportQueryFields.ContactTypeId = GetValueAsString(this.ContactTypeId);
			}
			transportQueryFields.Email = this.Email;
			// A non-null but empty Ids list is sent as an empty list, unlike the additional field
			// search, which drops it.
			if (this.Ids != null)
			{
				transportQueryFields.Ids = new List<string>();
				foreach (var id in this.Ids)
				{
					transportQueryFields.Ids.Add(id.ToString());
				}
			}

			// Null becomes an explicit false, so duplicate folders are left out unless the caller
			// asks for them.
			if(IncludeContactsInDuplicatesFolder != null)
			{
				transportQueryFields.IncludeContactsInDuplicatesFolder = IncludeContactsInDuplicatesFolder;
			}
			else
			{
				transportQueryFields.IncludeContactsInDuplicatesFolder = new bool?(false);
			}
			
			transportQueryFields.ContactSearchType = GetValueAsString(this.ContactSearchType);
		}

		/// <summary>
		/// Builds a string representation of the contact search criteria.
		///		Includes all specified criterias except instance objects (to avoid large numbers of GetById requests).
		/// </summary>
		public override string ToString()
		{
			// Linked domain objects are logged by Id only. IncludeContactsInDuplicatesFolder is
			// not included, so two criteria that differ only there give the same string.
			StringBuilder searchCriteria = new StringBuilder();

			Common.Logging.StringBuilderTools.Append(searchCriteria, this.Id, "Id");
			Common.Logging.StringBuilderTools.AppendList(searchCriteria, this.Ids, "Ids", "Id");
			Common.Logging.StringBuilderTools.Append(searchCriteria, this.Email, "Email");
			Common.Logging.StringBuilderTools.Append(searchCriteria, this.FirstName, "FirstName");
			Common.Logging.StringBuilderTools.Append(searchCriteria, this.MiddleName, "MiddleName");
			Common.Logging.StringBuilderTools.Append(searchCriteria, this.LastName, "LastName");
			Common.Logging.StringBuilderTools.Append(searchCriteria, this.CompanyName, "CompanyName");
			Common.Logging.StringBuilderTools.Append(searchCriteria, this.UserFirmScope, "UserFirmScope");
			Common.Logging.StringBuilderTools.Append(searchCriteria, this.ContactEntityType, "ContactEntityType");
			DomainObject.AppendIdToStringBuilder(searchCriteria, this.Folder, "Folder");
			Common.Logging.StringBuilderTools.Append(searchCriteria, this.ContactTypeId, "ContactTypeId");
			DomainObject.AppendIdToStringBuilder(searchCriteria, this.Company, "Company");
			Common.Logging.StringBuilderTools.Append(searchCriteria, this.StartsWithSearch, "StartsWithSearch");
			Common.Logging.StringBuilderTools.Append(searchCriteria, this.SearchAllFolders, "SearchAllFolders");
			Common.Logging.StringBuilderTools.Append(searchCriteria, this.JobTitle, "JobTitle");
			DomainObject.AppendIdToStringBuilder(searchCriteria, this.Activity, "Activity");
			DomainObject.AppendIdToStringBuilder(searchCriteria, this.Appointment, "Appointment");
			Common.Logging.StringBuilderTools.Append(searchCriteria, this.IsAssociatedToActiveUser, "IsAssociatedToActiveUser");
			Common.Logging.StringBuilderTools.Append(searchCriteria, this.ContactSearchType, "ContactSearchType");

			return searchCriteria.ToString();
		}
	}
}
