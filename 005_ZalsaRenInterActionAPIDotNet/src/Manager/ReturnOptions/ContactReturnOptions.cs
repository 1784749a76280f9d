/*
 * Describes which parts of a contact a query should return and turns that into the
 * ContactReturnOptionsData sent by the transport layer. BuildTransportReturnFields creates the
 * data object with fixed query and count settings and the sort context, then calls the overridable
 * PopulateServerReturnOptions to copy every option across. Enum and flag values travel as strings,
 * while booleans are copied unchanged. ToString lists the same options for logging. The nested
 * EasyOptions class offers ready-made presets that differ mainly in which address, phone and
 * electronic address flags they set.
 */
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Logging;
using ZalsaRen.InterAction.API.Transport.Requests;
using System.Text;

namespace ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions
{
	public class ContactReturnOptions : ReturnOptions<ContactSortFields, ContactReturnOptionsData>
	{
		/// <summary>
		/// Defaults ask for the primary address, phone and electronic address only. Every other
		/// boolean stays false and UserFirmPreference keeps its enum default, because the
		/// constructor does not set them.
		/// </summary>
		public ContactReturnOptions()
		{
			AddressFlags = AddressFlags.Primary;
			PhoneFlags = PhoneFlags.Primary;
			ElectronicAddressFlags = ElectronicAddressFlags.Primary;
			IncludeAdditionalFieldsWithoutValues = false;
			IncludeUserPersonFirmCompanyInfo = false;
		}

		public UserFirmPreferenceIndicator UserFirmPreference { get; set; }

		/// <summary>
		/// These three are flag enums, so several kinds can be combined with a bitwise OR, as the
		/// EasyOptions presets do.
		/// </summary>
		public AddressFlags AddressFlags { get; set; }
		public PhoneFlags PhoneFlags { get; set; }
		public ElectronicAddressFlags ElectronicAddressFlags { get; set; }

		public bool IncludeContactState { get; set; }

		public bool IncludeFolderSpecificPhonesAndAddresses { get; set; }

		public bool IncludeKnowsRelationship { get; set; }

		public bool IncludeSponsors { get; set; }

		/// <summary>
		/// Null leaves additional field values unrequested by the indicator.
		/// PopulateServerReturnOptions sends the null as an empty string rather than throwing.
		/// </summary>
		public AdditionalFieldTypeIndicator? IncludeAdditionalFields { get; set; }

		public AdditionalFieldTypeIndicator? IncludeAdditionalFieldDefinitions { get; set; }
		public bool IncludeFlags { get; set; }
		/// <summary>
		/// Sent to the server as the enum member's name through ToString, not as a number.
		/// </summary>
		public NoteTypeIndicator IncludeNotes { get; set; }
		public bool IncludeFolderSpecificNotes { get; set; }

		public bool IncludeAdditionalFieldsWithoutValues { get; set; }

		public bool IncludeUserPersonFirmCompanyInfo { get; set; }

		/// <summary>
		/// Subclasses can override this to add their own fields to the same data object. An
		/// override that skips calling the base version leaves all of these contact options unset.
		/// The three flag properties and UserFirmPreference go through the base class's
		/// GetValueAsString, while the other enum values use plain ToString.
		/// </summary>
		protected virtual void PopulateServerReturnOptions(ContactReturnOptionsData serverReturnOptions)
		{
			serverReturnOptions.UserFirmPreference = GetValueAsString(UserFirmPreference);
			serverReturnOptions.AddressFlags = GetValueAsString(AddressFlags);
			serverReturnOptions.PhoneFlags = GetValueAsString(PhoneFlags);
			serverReturnOptions.ElectronicAddressFlags = GetValueAsString(ElectronicAddressFlags);
			serverReturnOptions.IncludeFolderSpecificPhonesAndAddresses = IncludeFolderSpecificPhonesAndAddresses;
			serverReturnOptions.IncludeKnowsRelationship = IncludeKnowsRelationship;
			serverReturnOptions.IncludeSponsors = IncludeSponsors;
			// Nullable ToString yields the member name when a value is set and an empty string
			// when it is null.
			serverReturnOptions.IncludeAdditionalFieldDefinitions = IncludeAdditionalFieldDefinitions.ToString();
			serverReturnOptions.IncludeAdditionalFields = IncludeAdditionalFields.ToString();
			serverReturnOptions.IncludeContactState = IncludeContactState;
			serverReturnOptions.IncludeAdditionalFieldsWithoutValues = IncludeAdditionalFieldsWithoutValues;
			serverReturnOptions.IncludeNotes = IncludeNotes.ToString();
			serverReturnOptions.IncludeFolderSpecificNotes = IncludeFolderSpecificNotes;
			serverReturnOptions.IncludeFlags = IncludeFlags;
			serverReturnOptions.IncludeUserPersonFirmCompanyInfo = IncludeUserPersonFirmCompanyInfo;
		}

		/// <summary>
		/// Query results and total count are always requested, whatever the caller has set. The
		/// sort context comes from the base class.
		/// </summary>
		internal override ContactReturnOptionsData BuildTransportReturnFields()
		{
			var ret = new ContactReturnOptionsData
			          {
						  IncludeQueryResults = true, 
						  IncludeTotalCount = true,
						  SortContext = BuildSortingInfo()
			          };

			// Runs after the object initializer so that an override sees the sort and count
			// settings already in place.
			PopulateServerReturnOptions(ret);

			return ret;
		}

		/// <summary>
		/// Appends each option with its name through the Append extension used for logging. Every
		/// property copied in PopulateServerReturnOptions is listed here as well, so a new option
		/// should be added in both places to keep log output complete.
		/// </summary>
		public override string ToString()
		{
			var sets = new StringBuilder();
			sets.Append(UserFirmPreference, "UserFirmPreference");
			sets.Append(AddressFlags, "AddressFlags");
			sets.Append(PhoneFlags, "PhoneFlags");
			sets.Append(ElectronicAddressFlags, "ElectronicAddressFlags");
			sets.Append(IncludeContactState, "IncludeContactState");
			sets.Append(IncludeFolderSpecificPhonesAndAddresses, "IncludeFolderSpecificPhonesAndAddresses");
			sets.Append(IncludeKnowsRelationship, "IncludeKnowsRelationship");
			sets.Append(IncludeSponsors, "IncludeSponsors");
			sets.Append(IncludeAdditionalFields, "IncludeAdditionalFields");
			sets.Append(IncludeAdditionalFieldDefinitions, "IncludeAdditionalFieldDefinitions");
			sets.Append(IncludeFlags, "IncludeFlags");
			sets.Append(IncludeNotes, "IncludeNotes");
			sets.Append(IncludeFolderSpecificNotes, "IncludeFolderSpecificNotes");
			sets.Append(IncludeAdditionalFieldsWithoutValues, "IncludeAdditionalFieldsWithoutValues");
			sets.Append(IncludeUserPersonFirmCompanyInfo, "IncludeUserPersonFirmCompanyInfo");
			return sets.ToString();
		}

		/// <summary>
		/// Each getter builds a fresh instance on every access, so a caller can change the returned
		/// options without affecting later callers. Properties a preset does not mention keep the
		/// constructor defaults.
		/// </summary>
		public static class EasyOptions
		{
			/// <summary>
			/// Widest preset: every named address, phone and electronic address kind, plus
			/// folder-specific phones and addresses. The address flags also include a raw value 32
			/// alongside the named members.
			/// </summary>
			public static ContactReturnOptions AllPhonesAndAddresses
			{
				get
				{
					return new ContactReturnOptions
					{
						AddressFlags = global::ZalsaRen.InterAction.API.Common.Enumeration.AddressFlags.Primary | 
									   global::ZalsaRen.InterAction.API.Common.Enumeration.AddressFlags.HomeAddress | 
									   global::ZalsaRen.InterAction.API.Common.Enumeration.AddressFlags.BusinessAddress1 | 
									   global::ZalsaRen.InterAction.API.Common.Enumeration.AddressFlags.BusinessAddress2 | 
									   global::ZalsaRen.InterAction.API.Common.Enumeration.AddressFlags.BusinessAddress3 | 
									   global::ZalsaRen.InterAction.API.Common.Enumeration.AddressFlags.OtherAddress |
									   (global::ZalsaRen.InterAction.API.Common.Enumeration.AddressFlags)32, 
						PhoneFlags = global::ZalsaRen.InterAction.API.Common.Enumeration.PhoneFlags.Primary | 
									 global::ZalsaRen.InterAction.API.Common.Enumeration.PhoneFlags.MobilePhone | 
									 global::ZalsaRen.InterAction.API.Common.Enumeration.PhoneFlags.Cellular | 
									 global::ZalsaRen.InterAction.API.Common.Enumeration.PhoneFlags.Fax | 
									 global::ZalsaRen.InterAction.API.Common.Enumeration.PhoneFlags.HomePhone | 
									 global::ZalsaRen.InterAction.API.Common.Enumeration.PhoneFlags.OtherPhone | 
									 global::ZalsaRen.InterAction.API.Common.Enumeration.PhoneFlags.Pager,
						ElectronicAddressFlags = global::ZalsaRen.InterAction.API.Common.Enumeration.ElectronicAddressFlags.Primary |
												 global::ZalsaRen.InterAction.API.Common.Enumeration.ElectronicAddressFlags.HomeEmail |
												 global::ZalsaRen.InterAction.API.Common.Enumeration.ElectronicAddressFlags.PersonalEmail |
												 global::ZalsaRen.InterAction.API.Common.Enumeration.ElectronicAddressFlags.OtherEmail1 |
												 global::ZalsaRen.InterAction.API.Common.Enumeration.ElectronicAddressFlags.OtherEmail2 |
												 global::ZalsaRen.InterAction.API.Common.Enumeration.ElectronicAddressFlags.OtherEmail3 |
												 global::ZalsaRen.InterAction.API.Common.Enumeration.ElectronicAddressFlags.WebSite, 
						IncludeFolderSpecificPhonesAndAddresses = true
					};
				}
			}

			/// <summary>
			/// Primary entries plus the most common secondary kinds. Folder-specific entries stay
			/// off.
			/// </summary>
			public static ContactReturnOptions CorePhonesAndAddresses
			{
				get
				{
					return new ContactReturnOptions
					{
						AddressFlags = global::ZalsaRen.InterAction.API.Common.Enumeration.AddressFlags.Primary |
									   global::ZalsaRen.InterAction.API.Common.Enumeration.AddressFlags.HomeAddress |
									   global::ZalsaRen.InterAction.API.Common.Enumeration.AddressFlags.BusinessAddress1 |
									   global::ZalsaRen.InterAction.API.Common.Enumeration.AddressFlags.BusinessAddress2,
						PhoneFlags = global::ZalsaRen.InterAction.API.Common.Enumeration.PhoneFlags.Primary |
									 global::ZalsaRen.InterAction.API.Common.Enumeration.PhoneFlags.MobilePhone |
									 global::ZalsaRen.InterAction.API.Common.Enumeration.PhoneFlags.Fax |
									 global::ZalsaRen.InterAction.API.Common.Enumeration.PhoneFlags.OtherPhone,
						ElectronicAddressFlags = global::ZalsaRen.InterAction.API.Common.Enumeration.ElectronicAddressFlags.Primary |
												 global::ZalsaRen.InterAction.API.Common.Enumeration.ElectronicAddressFlags.HomeEmail |
												 global::ZalsaRen.InterAction.API.Common.Enumeration.ElectronicAddressFlags.OtherEmail1 |
												 global::ZalsaRen.InterAction.API.Common.Enumeration.ElectronicAddressFlags.OtherEmail2
					};
				}
			}

			/// <summary>
			/// Same flags as the constructor defaults, so this matches a plain new instance.
			/// </summary>
			public static ContactReturnOptions PrimaryPhonesAndAddresses
			{
				get
				{
					return new ContactReturnOptions
					{
						AddressFlags = global::ZalsaRen.InterAction.API.Common.Enumeration.AddressFlags.Primary,
						PhoneFlags = global::ZalsaRen.InterAction.API.Common.Enumeration.PhoneFlags.Primary,
						ElectronicAddressFlags = global::ZalsaRen.InterAction.API.Common.Enumeration.ElectronicAddressFlags.Primary
					};
				}
			}

			/// <summary>
			/// Business entries without the primary flags, so a primary address or phone outside
			/// these kinds is not requested.
			/// </summary>
			public static ContactReturnOptions CoreBusinessPhonesAndAddresses
			{
				get
				{
					return new ContactReturnOptions
					{
						AddressFlags = global::ZalsaRen.InterAction.API.Common.Enumeration.AddressFlags.BusinessAddress1 |
									   global::ZalsaRen.InterAction.API.Common.Enumeration.AddressFlags.BusinessAddress2,
						PhoneFlags = global::ZalsaRen.InterAction.API.Common.Enumeration.PhoneFlags.MobilePhone |
									 global::ZalsaRen.InterAction.API.Common.Enumeration.PhoneFlags.Fax,
						ElectronicAddressFlags = global::ZalsaRen.InterAction.API.Common.Enumeration.ElectronicAddressFlags.OtherEmail1 |
												   global::ZalsaRen.InterAction.API.Common.Enumeration.ElectronicAddressFlags.OtherEmail2
					};
				}
			}

			/// <summary>
			/// Like the core business preset but adding the third business address, cellular phone,
			/// the third other email and folder-specific entries.
			/// </summary>
			public static ContactReturnOptions AllBusinessPhonesAndAddresses
			{
				get
				{
					return new ContactReturnOptions
					{
						AddressFlags = global::ZalsaRen.InterAction.API.Common.Enumeration.AddressFlags.BusinessAddress1 |
									   global::ZalsaRen.InterAction.API.Common.Enumeration.AddressFlags.BusinessAddress2 |
									   global::ZalsaRen.InterAction.API.Common.Enumeration.AddressFlags.BusinessAddress3,
						PhoneFlags = global::ZalsaRen.InterAction.API.Common.Enumeration.PhoneFlags.MobilePhone |
									 global::ZalsaRen.InterAction.API.Common.Enumeration.PhoneFlags.Fax |
									 global::ZalsaRen.InterAction.API.Common.Enumeration.PhoneFlags.Cellular,
						ElectronicAddressFlags = global::ZalsaRen.InterAction.API.Common.Enumeration.ElectronicAddressFlags.OtherEmail1 |
												   global::ZalsaRen.InterAction.API.Common.Enumeration.ElectronicAddressFlags.OtherEmail3 |
												   global::ZalsaRen.InterAction.API.Common.Enumeration.ElectronicAddressFlags.OtherEmail2,
						IncludeFolderSpecificPhonesAndAddresses = true
					};
				}
			}

			/// <summary>
			/// Home and other entries, together with folder-specific phones and addresses.
			/// </summary>
			public static ContactReturnOptions AllHomePhonesAndAddresses
			{
				get
				{
					return new ContactReturnOptions
					{
						AddressFlags = global::ZalsaRen.InterAction.API.Common.Enumeration.AddressFlags.HomeAddress |
									   global::ZalsaRen.InterAction.API.Common.Enumeration.AddressFlags.OtherAddress,
						PhoneFlags = global::ZalsaRen.InterAction.API.Common.Enumeration.PhoneFlags.HomePhone |
									 global::ZalsaRen.InterAction.API.Common.Enumeration.PhoneFlags.OtherPhone,
						ElectronicAddressFlags = global::ZalsaRen.InterAction.API.Common.Enumeration.ElectronicAddressFlags.HomeEmail |
												   global::ZalsaRen.InterAction.API.Common.Enumeration.ElectronicAddressFlags.PersonalEmail,
						IncludeFolderSpecificPhonesAndAddresses = true
					};
				}
			}

			/// <summary>
			/// All three flag sets are None and folder-specific entries are off, so no phone,
			/// address or electronic address is requested.
			/// </summary>
			public static ContactReturnOptions NoPhonesAndAddresses
			{
				get
				{
					return new ContactReturnOptions
					{
						AddressFlags = global::ZalsaRen.InterAction.API.Common.Enumeration.AddressFlags.None,
						PhoneFlags = global::ZalsaRen.InterAction.API.Common.Enumeration.PhoneFlags.None,
						ElectronicAddressFlags = global::ZalsaRen.InterAction.API.Common.Enumeration.ElectronicAddressFlags.None,
						IncludeFolderSpecificPhonesAndAddresses = false
					};
				}
			}
		}
	}
}
