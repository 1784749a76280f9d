using System;
using System.Collections.Generic;
using System.Linq;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.DotNet.Domain.AdditionalFields;
using ZalsaRen.InterAction.API.DotNet.Domain.ContactLists;
using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;
using ZalsaRen.InterAction.API.DotNet.Domain.Notes;
using ZalsaRen.InterAction.API.DotNet.Domain.PhonesAndAddresses;
using ZalsaRen.InterAction.API.DotNet.Enumeration;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders {
	/// <summary>
	/// The ContactBuilderAbstract class is an abstract class for building 
	/// domain to transport objects and transport to domain objects for all of the concrete contact
	/// objects.  
	/// </summary>
	internal abstract class ContactBuilder : Builder, IContactBuilder {
		/// <summary>
		/// Accessor for the contact data that is being transformed to a domain level object.
		/// </summary>
		protected ContactData CurrentContactData { get; set;}
		/// <summary>
		/// Abstract method requiring derived classes to create the correct type of contact object
		/// (e.g., Person, Company, etc) so the BuildDomainObject is able to call the Calculated
		/// fields, since they are defined on the abstract Contact base .
		/// </summary>
		/// <returns></returns>
		protected abstract Contact CreateContactObject();

		#region Build Domain Objects

		/// <summary>
		/// Overload of the BuildDomainObject operation providing a return of the appropriate type of 
		/// transport contact object.
		/// </summary>
		/// <param name="contactData">The Transport object to be used in populating the domain object.</param>
		/// <returns>A populated Person, Company, Lead, PendingContact, or SystemContact domain object.</returns>
		public Contact BuildDomainObject ( ContactData contactData ) {
			// Derived builders may set CurrentContactData inside CreateContactObject; the overload
			// below reads the user and firm extended data from CurrentContactData, not from its
			// contactData argument, so the two are expected to refer to the same transport object.
			Contact contact = CreateContactObject();
			BuildDomainObject( contact, contactData );
			return contact;
		}

		/// <summary>
		/// Converts the values contained in the transport object to a domain object for the appropriate
		/// domain object Contact type (e.g., Person, Company, Lead, SystemContact, PendingContact).
		/// </summary>
		/// <param name="contact">The domain object to receive the changes from the transport object.</param>
		/// <param name="contactData">The Transport object to be used in populating the domain object.</param>
		public virtual void BuildDomainObject ( Contact contact, ContactData contactData ) {
			// Clear any child object lists.
			contact.ClearChildObjectLists();

			contact.DisplayName = contactData.DisplayName;
			contact.Created = BuildModificationInfo( contactData.CreateId, contactData.CreateDateTime );
			contact.LastModified = BuildModificationInfo( contactData.LastEditId, contactData.LastEditDateTime );

			// Contact state is derived from the connection as well as the transport data, so this
			// step needs a live Connection; a null Connection reaches the state builder unchanged.
			contact.ContactState = ContactStateBuilder.GetContactState( this.Connection, contactData );

			if ( contactData.Locale != null ) {
				LocaleBuilder localeBuilder = CreateLocaleBuilder( );
				contact.Locale = localeBuilder.BuildDomainObject( contactData.Locale );
			}

			// ParentId is only assigned when the transport carries one, so a contact that is
			// rebuilt keeps any earlier ParentId when the new data has none.
			if ( contactData.ParentId != null ) {
				contact.ParentId = DomainId.Parse( contactData.ParentId );
			}

			// HasNotes is left untouched when the transport value is null, so an absent flag never
			// overwrites a value that is already known.
			if ( contactData.HasNotes != null ) {
				contact.HasNotes = contactData.HasNotes;
			}

			// Handle User Scope Data.
			if ( contactData.UserFirmScope == UserFirmScopeIndicator.UserScope.ToString() ) {
				// Scope is matched against the enum name as text. Any other value, including null
				// or an empty string, takes the firm branch below.
				contact.UserFirmScope = UserFirmScopeIndicator.UserScope;

				// Handle User Data...
				if ( CurrentContactData.UserContactExtendedData != null ) {
					// Enum.Parse is called with ignoreCase true, so "active" and "Active" both
					// parse. An unknown name throws ArgumentException, which fails the whole
					// build.
					if ( !String.IsNullOrEmpty( CurrentContactData.UserContactExtendedData.UserContactStatus ) ) {
						contact.UserContactInformation.ContactStatus =
							(UserContactStatus) Enum.Parse( typeof (UserContactStatus),
															CurrentContactData.UserContactExtendedData.UserContactStatus, true );
					}

					if ( !String.IsNullOrEmpty( CurrentContactData.UserContactExtendedData.ContactVisibilityIndicator ) ) {
						contact.UserContactInformation.ContactVisibility =
							(ContactVisibilityValues) Enum.Parse( typeof (ContactVisibilityValues),
																  CurrentContactData.UserContactExtendedData.
																	ContactVisibilityIndicator, true );
					}

					// A null or empty visibility list leaves the existing items in place. Only a
					// non-empty list replaces them.
					if ( ( CurrentContactData.UserContactExtendedData.UserFieldVisibility != null ) &&
						 ( CurrentContactData.UserContactExtendedData.UserFieldVisibility.Count > 0 ) ) {
						contact.UserContactInformation.UserContactHelper.InternalFieldVisibilityItems.Clear( );

						foreach (
							UserContactFieldVisibilityData userContactFieldVisibilityData in
								CurrentContactData.UserContactExtendedData.UserFieldVisibility ) {
							FieldVisibilityItem item = new FieldVisibilityItem( );
							item.ItemName = userContactFieldVisibilityData.ContactField;
							// The identifier is the numeric value of the enum member that matches
							// the field name. A field name with no matching member throws, so the
							// wire and the enum have to stay in step.
							item.ItemIdentifier =
								Convert.ToInt32(
												(UserContactVisibleField)
												Enum.Parse( typeof (UserContactVisibleField), userContactFieldVisibilityData.ContactField, true ) );
							// Only the exact text of Visible counts as visible; any other value,
							// including null, is treated as hidden.
							if ( userContactFieldVisibilityData.VisibilityIndicator == FieldVisibilityIndicator.Visible.ToString( ) ) {
								item.Visible = true;
							} else {
								item.Visible = false;
							}
							contact.UserContactInformation.UserContactHelper.InternalFieldVisibilityItems.Add( item );
						}
					}
					// This and the two system-id copies below are assigned without a null check,
					// so null values from the transport overwrite the domain values.
					contact.UserContactInformation.ReceiveFirmContactUpdates =
						CurrentContactData.UserContactExtendedData.ReceiveFirmContactUpdates;

					if ( CurrentContactData.UserContactExtendedData.UserOtherAddress != null ) {
						contact.UserContactInformation.OtherAddress =
							CreateAddressBuilder( ).BuildDomainObject( CurrentContactData.UserContactExtendedData.UserOtherAddress );
					}

					if ( CurrentContactData.UserContactExtendedData.UserOtherEmail != null ) {
						contact.UserContactInformation.OtherEmail =
							CreateElectronicAddressBuilder( ).BuildDomainObject( CurrentContactData.UserContactExtendedData.
																					 UserOtherEmail );
					}

					if ( CurrentContactData.UserContactExtendedData.UserOtherPhone != null ) {
						contact.UserContactInformation.OtherPhone =
							CreatePhoneBuilder( ).BuildDomainObject( CurrentContactData.UserContactExtendedData.UserOtherPhone );
					}

					if ( CurrentContactData.UserContactExtendedData.AssociatedId != null ) {
						contact.UserContactInformation.AssociatedFirmContactId =
							DomainId.Parse( CurrentContactData.UserContactExtendedData.AssociatedId );
					}

					contact.UserContactInformation.ContactManagementSystemId =
						CurrentContactData.UserContactExtendedData.ContactManagementSystemId;
					contact.UserContactInformation.ContactManagementSystemSourceId =
						CurrentContactData.UserContactExtendedData.ContactManagementSystemSourceId;
					// Category ids that resolve to nothing in the connection's category cache are
					// dropped without notice, so the domain list can be shorter than the transport
					// list.
					if ( CurrentContactData.UserContactExtendedData.CategoryIds != null ) {
						List<ContactCategory> newCats =
							new List<ContactCategory>( CurrentContactData.UserContactExtendedData.CategoryIds.Count );
						foreach ( string idStr in CurrentContactData.UserContactExtendedData.CategoryIds ) {
							ContactCategory cat = Connection.ContactCategories.GetContactCategory( DomainId.Parse( idStr ) );
							if ( cat != null ) {
								newCats.Add( cat );
							}
						}
						contact.UserContactInformation.Categories = newCats;
					}
				}
			} else {
				// firm indicator
				contact.UserFirmScope = UserFirmScopeIndicator.Firm;

				// The folder is created holding only its Id; no other folder data is loaded here.
				if ( CurrentContactData.FirmContactExtendedData != null && CurrentContactData.FirmContactExtendedData.SourceFolderId != null ) {
					contact.FirmContactInformation.SourceFolderInternal = new Folder();
					contact.FirmContactInformation.SourceFolderInternal.Id =
						DomainId.Parse( CurrentContactData.FirmContactExtendedData.SourceFolderId );
				}

				// External System Objects
				if ( CurrentContactData.FirmContactExtendedData != null ) {
					contact.FirmContactInformation.ExternalSystemInformation =
						BuildExternalSystemInformation( CurrentContactData.FirmContactExtendedData.ExternalSystemId,
														CurrentContactData.FirmContactExtendedData.ExternalSystemSourceId,
														CurrentContactData.FirmContactExtendedData.IsExternalSystemManaged );
				}

				if ( contactData.FirmContactExtendedData != null ) {
					if ( CurrentContactData.FirmContactExtendedData.Sponsors != null ) {
						SponsorBuilder builder = CreateSponsorBuilder( );
						// The sponsor and flag lists are cleared only when the transport carries a
						// list; a null list keeps the current entries.
						contact.FirmContactInformation.Sponsors.Clear( );
						foreach (SponsorData sponsorTransport in CurrentContactData.FirmContactExtendedData.Sponsors) {
							// The owning contact is passed so each child can be linked back to it.
							Sponsor sponsor = builder.BuildDomainObject( sponsorTransport, contact );
							contact.FirmContactInformation.Sponsors.Add( sponsor );
						}
					}
					if ( CurrentContactData.FirmContactExtendedData.Flags != null ) {
						FlagBuilder builder = CreateFlagBuilder( );
						contact.FirmContactInformation.Flags.Clear( );
						foreach (FlagData flagTransport in CurrentContactData.FirmContactExtendedData.Flags) {
							Flag flag = builder.BuildDomainObject( flagTransport, contact );
							contact.FirmContactInformation.Flags.Add( flag );
						}
					}

					// MLV Indicator...
					contact.FirmContactInformation.MLVContactType = MLVContactTypeIndicator.Unknown;
					if ( !String.IsNullOrEmpty( CurrentContactData.FirmContactExtendedData.MLVContactType ) ) {
						contact.FirmContactInformation.MLVContactType =
							(MLVContactTypeIndicator) Enum.Parse( typeof (MLVContactTypeIndicator),
																  CurrentContactData.FirmContactExtendedData.
																	MLVContactType, true );
					}
				}
			}

		}

		#endregion

		#region Build Transport Objects

		/// <summary>
		/// Converts the values contained in the "source" domain object to a new transport object that is the 
		/// appropriate type based upon the info stored in the domain object. For instance, if the domain
		/// object indicates its a Lead a Lead contact transport object is returned.
		/// </summary>
		/// <param name="source">The domain object to be used for building the transport object.</param>
		/// <returns>A contact transport object appropriate to the domain object type.</returns>
		public virtual ContactData BuildTransportObject ( Contact source ) {
			ContactData target = new ContactData( );

			// Every scope other than Firm, FirmUserScope included, is sent as UserScope by this
			// overload; FirmUserScope output comes only from the overload that takes the indicator
			// explicitly.
			UserFirmScopeIndicator scope = ( source.UserFirmScope == UserFirmScopeIndicator.Firm ) ? 
				UserFirmScopeIndicator.Firm : UserFirmScopeIndicator.UserScope;
			target = BuildTransportObject( source, scope);
			return target;
		}

		/// <summary>
		/// Converts the values contained in the "source" domain object to a new transport object that is the 
		/// appropriate type based upon the info stored in the domain object. For instance, if the domain
		/// object indicates its a Lead a Lead contact transport object is returned.
		/// Appropriate type is -defined- by the userFirmIndicator, not the type of the contact instance.
		/// This is needed when saving new contacts.
		/// </summary>
		/// <param name="contact">The domain object to be used for building the transport object.</param>
		/// <param name="userFirmIndicator">Used to determine whether FirmContact or UserContact data should be populated.</param>
		/// <returns>A contact transport object appropriate to the domain object type.</returns>
		public virtual ContactData BuildTransportObject ( Contact contact, UserFirmScopeIndicator userFirmIndicator ) {
			// The scope is chosen by the caller, not by the runtime type of the contact, so a new
			// contact can be saved in either scope.
			ContactData target = new ContactData();

			PopulateTransportObject( target, contact );

			target.UserFirmScope = userFirmIndicator.ToString();
			SetExtendedData( contact, target, userFirmIndicator );

			return target;
		}

		/// <summary>
		/// Converts the values contained in the "source" domain object to the "target" transport object that 
		/// is provided. The switch to "proper" naming here is needed since we want to provide a single 
		/// object to both the create and update calls and the default name resolved to CreateData and was not
		/// able to be overloaded.
		/// </summary>
		/// <param name="target">The transport object to receive the domain object contents.</param>
		/// <param name="source">The source domain object to provide the information.</param>
		public void PopulateTransportObject(ContactData target, Contact source) {
			if (source.Id != null) {
				target.Id = source.Id.ToString();
			}
			target.DisplayName = source.DisplayName;
			target.CompanyName = source.CompanyName;
			// PendingAction is sent as its enum name and tells the server whether this is an
			// insert, update or delete.
			target.UpdateAction = source.PendingAction.ToString( );
			if ( source.ParentId != null ) {
				target.ParentId = source.ParentId.ToString( );
			}
			if ( source.Locale != null ) {
				LocaleBuilder builder = CreateLocaleBuilder( );
				target.Locale = builder.BuildTransportObject( source.Locale );
			}
		}

		private void SetExtendedData( Contact contact, ContactData contactData, UserFirmScopeIndicator userFirmIndicator ) {
			if ( userFirmIndicator == UserFirmScopeIndicator.Firm ) {
				// For firm scope only the firm block is created, so UserContactExtendedData stays
				// null on the wire.
				contactData.FirmContactExtendedData = new FirmContactExtendedData();
				BuildFirmContactExtendedData( contact, contactData );
			} else if ( userFirmIndicator == UserFirmScopeIndicator.FirmUserScope ) {
				// FirmUserScope fills both blocks, and the visibility indicator is fixed to
				// FirmUserScope whatever the domain value is.
				contactData.FirmContactExtendedData = new FirmContactExtendedData();
				contactData.UserContactExtendedData = new UserContactExtendedData();

				BuildFirmContactExtendedData( contact, contactData );

				contactData.UserContactExtendedData.ContactVisibilityIndicator =
					ContactVisibilityIndicator.FirmUserScope.ToString();

				BuildVisibilityFlags( contact, contactData );
				BuildOtherUserApes( contact, contactData );
				BuildMiscUserData( contact, contactData );
			} else if ( userFirmIndicator == UserFirmScopeIndicator.UserScope ) {
				contactData.UserContactExtendedData = new UserContactExtendedData();

				// The associated firm contact is sent only when it exists and has already been
				// saved, meaning its Id is set.
				if ((contact.UserContactInformation.InternalAssociatedFirmContact!=null) && (contact.UserContactInformation.InternalAssociatedFirmContact.Id != null)) {
					contactData.UserContactExtendedData.AssociatedId =
						contact.UserContactInformation.InternalAssociatedFirmContact.Id.ToString( );
				}
				contactData.UserContactExtendedData.ContactVisibilityIndicator =
					contact.UserContactInformation.ContactVisibility.ToString( );
				BuildVisibilityFlags( contact, contactData );
				// The user status is written only for pure user scope; the FirmUserScope path
				// leaves it unset.
				contactData.UserContactExtendedData.UserContactStatus =
					contact.UserContactInformation.ContactStatus.ToString( );
				BuildOtherUserApes( contact, contactData );
				BuildMiscUserData( contact, contactData );
			}
		}

		private void BuildFirmContactExtendedData( Contact contact, ContactData contactData ) {
			// Only the MLV type is copied into the firm block here. Sponsors, flags and the source
			// folder are not sent from this method.
			if (contact.FirmContactInformation != null) {
				contactData.FirmContactExtendedData.MLVContactType = contact.FirmContactInformation.MLVContactType.ToString( );
			}
		}

		private void BuildMiscUserData ( Contact contact, ContactData contactData ) {
			contactData.UserContactExtendedData.ReceiveFirmContactUpdates =
				contact.UserContactInformation.ReceiveFirmContactUpdates;
			contactData.UserContactExtendedData.ContactManagementSystemId =
				contact.UserContactInformation.ContactManagementSystemId;
			contactData.UserContactExtendedData.ContactManagementSystemSourceId =
				contact.UserContactInformation.ContactManagementSystemSourceId;
			if ( contact.UserContactInformation.FirmCompanyId != null ) {
				contactData.UserContactExtendedData.FirmCompanyId =
					contact.UserContactInformation.FirmCompanyId.ToString( );
			}
			// Each category has to have a non-null Id, or the projection throws
			// NullReferenceException.
			if ( contact.UserContactInformation.Categories != null ) {
				contactData.UserContactExtendedData.CategoryIds =
					contact.UserContactInformation.Categories.Select( category => category.Id.ToString( ) ).ToList( );
			}
		}

		private void BuildOtherUserApes ( Contact contact, ContactData contactData ) {
			// Other Address
			if ( contact.UserContactInformation.OtherAddress != null ) {
				contactData.UserContactExtendedData.UserOtherAddress =
					CreateAddressBuilder( ).BuildTransportObject( contact.UserContactInformation.OtherAddress, contact );
			}

			// Other Email
			if ( contact.UserContactInformation.OtherEmail != null ) {
				contactData.UserContactExtendedData.UserOtherEmail =
					CreateElectronicAddressBuilder( ).BuildTransportObject( contact.UserContactInformation.OtherEmail,
																			contact );
			}

			// Other Phone
			if ( contact.UserContactInformation.OtherPhone != null ) {
				contactData.UserContactExtendedData.UserOtherPhone =
					CreatePhoneBuilder( ).BuildTransportObject( contact.UserContactInformation.OtherPhone, contact );
			}
		}

		private void BuildVisibilityFlags( Contact contact, ContactData contactData ) {
			// A null visibility collection leaves UserFieldVisibility unset, while an empty
			// collection sends an empty list; the receiving side may treat these two cases
			// differently.
			if ( contact.UserContactInformation.FieldVisibilityItems != null ) {
				List<UserContactFieldVisibilityData> flags = new List<UserContactFieldVisibilityData>();

				foreach ( FieldVisibilityItem item in contact.UserContactInformation.FieldVisibilityItems ) {
					UserContactFieldVisibilityData data = new UserContactFieldVisibilityData();
					data.ContactField = item.ItemName.ToString();
					if ( item.Visible ) {
						data.VisibilityIndicator = FieldVisibilityIndicator.Visible.ToString();
					}
					else {
						data.VisibilityIndicator = FieldVisibilityIndicator.Hidden.ToString();
					}

					// The pending action of each item is carried along, so per-field inserts and
					// deletes reach the server.
					data.UpdateAction = item.PendingAction.ToString();
					flags.Add( data );
				}
				contactData.UserContactExtendedData.UserFieldVisibility = flags;
			}
		}

		#endregion

		#region Build Domain or Transport Objects

		/// <summary>
		/// Used by the Domain and Transport builders to set the Read-Only calculation fields on the "source" object.
		/// </summary>
		/// <param name="contact">The domain object that is holding the information for the calcuated fields.</param>
		protected void SetCalculatedFields ( Contact contact ) {
			// Parse receives the current transport Id as it stands; the contact is marked as
			// loading right after, presumably so that the assignments that follow are not recorded
			// as user edits.
			contact.Id = DomainId.Parse( CurrentContactData.Id );
			contact.MarkLoading( );
			contact.DisplayName = CurrentContactData.DisplayName;
		}

		/// <summary>
		/// Used by the build operations used with all domain Contact objects to set the ContactListItems.
		/// </summary>
		/// <param name="contact">The domain object to receive the ContactListItems</param>
		protected void SetContactListItemsForDomainObject ( Contact contact ) {
			// Addresses
			if ( CurrentContactData.Addresses != null ) {
				AddressList contactAddresses = contact.Addresses;
				foreach ( AddressData addressData in CurrentContactData.Addresses ) {
					// Items are appended to the internal lists, so the caller has to clear them
					// first, or the entries are duplicated. BuildDomainObject does this through
					// ClearChildObjectLists.
					contactAddresses.InternalList.Add(
						CreateAddressBuilder( ).BuildDomainObject( addressData ) );
				}
			}

			// Phones
			if ( CurrentContactData.Phones != null ) {
				PhoneList contactPhones = contact.Phones;
				foreach ( PhoneData phoneDataTransport in CurrentContactData.Phones ) {
					contactPhones.InternalList.Add( 
						CreatePhoneBuilder( ).BuildDomainObject( phoneDataTransport ) );
				}

				if (CurrentContactData.PrimaryPhone != null) {
					// The primary phone arrives as a separate copy, so it is matched by Equals
					// against the built list. With no match, PrimaryPhone stays unset; with
					// several matches, the last one wins.
					Phone primaryPhone = CreatePhoneBuilder().BuildDomainObject( CurrentContactData.PrimaryPhone );
							// Find the instance matching the primary info...
					foreach ( Phone phone in contactPhones.InternalList ) {
						if (phone.Equals(primaryPhone)) {
							contactPhones.PrimaryPhone = phone;
						}
					}
				}
			}

			// E-Mail Addresses
			if ( CurrentContactData.ElectronicAddresses != null ) {
				ElectronicAddressList emailAddresses = contact.ElectronicAddresses;
				foreach ( ElectronicAddressData emailDataTransport in CurrentContactData.ElectronicAddresses ) {
					emailAddresses.InternalList.Add(
						CreateElectronicAddressBuilder( ).BuildDomainObject( emailDataTransport ) );
				}

				if (CurrentContactData.PrimaryEmail != null) {
					// The primary e-mail is matched the same way as the primary phone: by equality
					// against the list, the last match winning, and nothing set when none matches.
					ElectronicAddress primaryEmail = CreateElectronicAddressBuilder().BuildDomainObject( CurrentContactData.PrimaryEmail );
							// Find the instance matching the primary info...
					foreach ( ElectronicAddress email in emailAddresses.InternalList ) {
						if (email.Equals(primaryEmail)) {
							emailAddresses.PrimaryEmail = email;
						}
					}
				}
			}

			// Notes
			if ( CurrentContactData.Notes != null ) {
				DomainObjectList<Note> notes = (DomainObjectList<Note>)contact.Notes ;
				foreach ( NoteData noteTransport in CurrentContactData.Notes ) {
					notes.InternalList.Add( CreateNoteBuilder( ).BuildDomainObject( noteTransport ) );
				}
			}

			// Additional Fields
			if ( CurrentContactData.AdditionalFields != null ) {
				DomainObjectList<ContactAdditionalField> additionalFields = (DomainObjectList<ContactAdditionalField>)contact.AdditionalFields;
				// All the field definitions are cached in one call before the fields are built.
				// The HashSet removes duplicate ids, and DomainId.Parse runs on every
				// DefinitionId.
				if (Connection != null) {
					var fieldDefinitionIds = new HashSet<DomainId>(
						CurrentContactData.AdditionalFields.Select(
							field => DomainId.Parse( field.DefinitionId )
							)
						);
					Connection.AdditionalFields.CacheDefinitions(fieldDefinitionIds);
				}
				foreach ( ContactAdditionalFieldData dataTransport in CurrentContactData.AdditionalFields ) {
					additionalFields.InternalList.Add( (ContactAdditionalField)CreateAppropriateAdditionalFieldBuilder( dataTransport ).BuildDomainObject( dataTransport ) );
				}
			}
		}

		#endregion

		#region Build domain object from transport object operations
		/// <summary>
		/// Used for building instances of Person or Company information that transport to the domain object
		/// with the MyKnowsRelationship (associated with the domain Person and Company objects).
		/// </summary>
		/// <param name="contact">The domain object to receive the information.</param>
		/// <param name="contactData">The transport object to provide the information.</param>
		protected void BuildMyKnowsRelationshipTransport( Contact contact, ContactData contactData ) {
			// The relationship is sent only when it has been loaded, so a relationship that was
			// never read is not written back as empty.
			if (contact.FirmContactInformation.MyKnowsRelationship.RelationshipLoaded) {
				RelationshipBuilder builder = Connection.BuilderFactory.GetRelationshipBuilder( );
				contactData.FirmContactExtendedData.MyKnowsRelationship =
					builder.BuildTransportObject( contact.FirmContactInformation.MyKnowsRelationship.Relationship );
			}
		}

		/// <summary>
		/// Used for building instances of Person or Company information that transport to the domain object
		/// with the MyKnowsRelationship (associated with the domain Person and Company objects).
		/// </summary>
		/// <param name="contact">The domain object to receive the information.</param>
		/// <param name="contactData">The transport object to provide the information.</param>
		protected void BuildMyKnowsRelationshipDomain( Contact contact, ContactData contactData ) {
			if ( contactData.FirmContactExtendedData != null && contactData.FirmContactExtendedData.MyKnowsRelationship != null) {
				RelationshipBuilder builder = Connection.BuilderFactory.GetRelationshipBuilder( );
				contact.FirmContactInformation.MyKnowsRelationship.Relationship =
					builder.BuildDomainObject( contactData.FirmContactExtendedData.MyKnowsRelationship );
				// The relationship is anchored from the current active user to this contact,
				// whatever the transport data says about either end.
				contact.FirmContactInformation.MyKnowsRelationship.Relationship.Contact =
					Connection.CurrentActiveUser.Contact;
				contact.FirmContactInformation.MyKnowsRelationship.Relationship.RelatedContact = contact;
				contact.FirmContactInformation.MyKnowsRelationship.Relationship.MarkLoaded( );
			}
		}
	
		/// <summary>
		/// Used for building the Alternate language versions for a contact for the domain object model.
		/// </summary>
		/// <param name="contact">The contact object to receive the information.</param>
		/// <param name="contactData">The transport object to provide the information.</param>
		protected void BuildAlternateLanguageVersionsDomain(Contact contact, ContactData contactData)
        {
            // A null or empty list leaves any earlier alternate versions in place.
            if (contactData.AlternateLanguageVersions != null && contactData.AlternateLanguageVersions.Any())
            {
                contact.InternalAlternateLanguageVersions = new List<Contact>();
                foreach (ContactData alternateLanguageContactData in contactData.AlternateLanguageVersions)
                {
                    // Each version goes through this same builder, so it is always created as this
                    // builder's contact type. Any nested versions are built recursively.
                    Contact alternateLanguageContact = BuildDomainObject(alternateLanguageContactData);
                    contact.InternalAlternateLanguageVersions.Add(alternateLanguageContact);
                }
            }
        }

        #endregion

		#region Build transport object from domain object operations

		/// <summary>
		/// Used for building instances of Person or Company information that transport to the domain object
		/// with a couple of the fields representing ContactList items (associated with the domain Person and 
		/// Company objects).
		/// </summary>
		/// <param name="contact">The domain object to build the transport object with.</param>
		/// <param name="contactData">The transport object to receive the info from the domain object.</param>
		protected void SetContactListItemsForTransportObject ( Contact contact, ContactData contactData ) {
			// Null internal lists are skipped, so the matching transport list stays null instead
			// of being sent as empty.
			if ( contact.InternalAddresses!= null ) {
				contactData.Addresses = BuildAddressTransportObjects( contact.InternalAddresses ,contact);
			}
			if ( contact.InternalPhones != null ) {
				contactData.Phones = BuildPhonesTransportObjects( contact.InternalPhones, contact );
			}
			if ( contact.InternalElectronicAddresses != null ) {
				contactData.ElectronicAddresses = BuildElectronicAddressesTransportObject( contact.InternalElectronicAddresses, contact );
			}
			if ( contact.InternalAdditionalFields != null ) {
				contactData.AdditionalFields = BuildAdditionalFieldsTransportObject( contact.InternalAdditionalFields, contact );
			}
			if ( contact.InternalNotes != null ) {
				contactData.Notes = BuildNotesTransportObject( contact.InternalNotes, contact );
			}
		}

		/// <summary>
		/// Used for building a list of AddressData transport objects from the Address list.
		/// </summary>
		/// <param name="addresses">The list of domain Address objects to transport.</param>
		/// <param name="contact">The contact object to use in building the addresses.</param>
		/// <returns>A populated list of AddressData transport objects that represent the domain Address object info.</returns>
		protected List<AddressData> BuildAddressTransportObjects ( IList<Address> addresses, Contact contact ) {
			List<AddressData> addressData = new List<AddressData>();

			foreach ( Address address in addresses ) {
				addressData.Add( CreateAddressBuilder( ).BuildTransportObject( address, contact ) );
			}
			return addressData;
		}

		/// <summary>
		/// Used for building a list of PhoneData transport objects from the Phone list.
		/// </summary>
		/// <param name="phones">The Phone domain object to transport.</param>
		/// <param name="contact">The contact object to use in building the phones.</param>
		/// <returns>A populated list of PhoneData transport objects that represent the domain Phone object info.</returns>
		protected List<PhoneData> BuildPhonesTransportObjects ( IList<Phone> phones, Contact contact ) {
			List<PhoneData> phoneData = new List<PhoneData>();

			foreach ( Phone phone in phones ) {
				phoneData.Add( CreatePhoneBuilder( ).BuildTransportObject( phone,contact ) );
			}
			return phoneData;
		}

		/// <summary>
		/// Used for building a list of ElectronicAddressData transport objects from the ElectronicAddress list.
		/// </summary>
		/// <param name="electronicAddresses">The ElectronicAddress domain object to transport.</param>
		/// <param name="contact">The contact object to use in building the electronic address list.</param>
		/// <returns>A populated list of ElectronicAddressData transport objects that represent the domain ElectronicAddress object info.</returns>
		protected List<ElectronicAddressData> BuildElectronicAddressesTransportObject ( IList<ElectronicAddress> electronicAddresses, Contact contact ) {
			List<ElectronicAddressData> eAddressData = new List<ElectronicAddressData>();

			foreach ( ElectronicAddress electronicAddress in electronicAddresses ) {
				eAddressData.Add( CreateElectronicAddressBuilder( ).BuildTransportObject( electronicAddress, contact ) );
			}
			return eAddressData;
		}

		/// <summary>
		/// Used for building a list of NoteData transport objects from the Note list.
		/// </summary>
		/// <param name="notes">The Note domain object to transport.</param>
		/// <param name="contact">The contact object to use in building the Notes.</param>
		/// <returns>A populated list of NoteData transport objects that represent the domain Note object info.</returns>
		protected List<NoteData> BuildNotesTransportObject ( IList<Note> notes, Contact contact ) {
			List<NoteData> noteData = new List<NoteData>();

			foreach ( Note note in notes ) {
				noteData.Add( CreateNoteBuilder( ).BuildTransportObject( note, contact ) );
			}
			return noteData;
		}

		/// <summary>
		/// Used for building a list of AdditionalFieldData transport objects from the Notes list.
		/// </summary>
		/// <param name="additionalFields">The AdditionalField domain object to transport.</param>
		/// <param name="contact">The contact object to use in building the Notes.</param>
		/// <returns>A populated list of AdditionalFieldData transport objects that represent the domain AdditionalField object info.</returns>
		protected List<ContactAdditionalFieldData> BuildAdditionalFieldsTransportObject ( IList<ContactAdditionalField> additionalFields, Contact contact ) {
			List<ContactAdditionalFieldData> notes = new List<ContactAdditionalFieldData>();

			foreach ( ContactAdditionalField additionalField in additionalFields ) {
				// Fields with no values, or with values that cannot be transported, are left out
				// of the request entirely.
				if (additionalField.Values != null 
					&& ((DomainObjectList<Domain.Fields.FieldValue>)additionalField.Values).InternalList.Count > 0 
					&& additionalField.HasTransportableValues) {                
                    notes.Add((ContactAdditionalFieldData)CreateAppropriateAdditionalFieldBuilder(additionalField).BuildTransportObject(additionalField,contact));
				}
			}
			return notes;
		}

		#endregion

		#region Address conversion utilities

		/// <summary>
		/// Converts internal address breakdown list of strings into a single string containing the 
		/// formatted address for mailing...Used with caution since no way to differentiate the add line breaks, etc.
		/// </summary>
		/// <param name="list">The list containing the parsed lines</param>
		/// <returns>A string holding the entire address info.</returns>
		protected string BuildFormattedDomainAddress ( List<string> list ) {
			string formattedAddress = String.Empty;

			// Lines are joined with Environment.NewLine, with no separator after the last one; for
			// example, ["1 Main St", "Springfield"] becomes "1 Main St" + NewLine + "Springfield".
			// An empty list gives an empty string.
			for ( int i = 0; i < list.Count; i++ ) {
				if ( i == list.Count - 1 ) {
					formattedAddress += list[i];
				}
				else {
					formattedAddress += ( list[i] + Environment.NewLine );
				}
			}
			return formattedAddress;
		}

		/// <summary>
		/// Converts a formatted address into the split formatted list containing each line element.
		/// </summary>
		/// <param name="address">The address string, which pontentially has line breaks embedded.</param>
		/// <returns>A list of strings parsed from the entire address.</returns>
		protected static List<string> BuildFormattedTransportAddress ( string address ) {
			// The split uses Environment.NewLine only, so on Windows a lone "\n" does not split a
			// line. StringSplitOptions.None keeps empty lines, so the result round-trips with
			// BuildFormattedDomainAddress. A null address throws.
			string[] addressParts = address.Split( new string[] {Environment.NewLine}, StringSplitOptions.None );
			return new List<string>( addressParts );
		}

		#endregion

		#region Contact Factory Methods

        /// <summary>
        /// Factory method for creating a new instance of the appropriate ContactBuilder object
        /// based upon the Data that is being provided. Used by static methods in the Builder to
        /// streamline the Builder structure and provide a central approach for processing the transport
        /// objects down to the right objects.
        /// </summary>
        /// <param name="contactData">The Transport data to be processed.</param>
        /// <returns>The appropriate ContactBuilder object based upon the incoming transport object.</returns>
        public IContactBuilder CreateContactBuilderFor( ContactData contactData ) {
			// Any entity type other than Person, null included, gets the company builder.
			if ( contactData.ContactEntityType == ContactEntityTypeIndicator.Person.ToString( ) ) {
				return Connection.BuilderFactory.GetPersonBuilder( );
			}
			return Connection.BuilderFactory.GetCompanyBuilder( );
		}

		/// <summary>
		/// Factory method for creating a new instance of the appropriate ContactBuilder object
		/// based upon the Data that is being provided. Used by static methods in the Builder to
		/// streamline the Builder structure and provide a central approach for processing the transport
		/// objects down to the right objects.
		/// </summary>
		/// <param name="contact">The Transport data to be processed.</param>
		/// <returns>The appropriate ContactBuilder object based upon the incoming transport object.</returns>
		public IContactBuilder CreateContactBuilderFor ( Contact contact ) {
			return ( contact is Person ) ? Connection.BuilderFactory.GetPersonBuilder( ) : Connection.BuilderFactory.GetCompanyBuilder( );
		}

		#endregion
		
		#region Child Object Build Factories

		/// <summary>
		/// Factory method for building the ChildObject Builders used within the ContactBuilder and
		/// its derived classes to build child object instances (such as Phone, Address, etc.).
		/// </summary>
		/// <returns>An instance of the PhoneBuilder object.</returns>
		public IPhoneBuilder CreatePhoneBuilder( ) {
			// When there is no connection, these factories build a plain builder with no
			// connection set.
			if ( Connection != null ) {
				return Connection.BuilderFactory.GetPhoneBuilder( );
			}
			return new PhoneBuilder( );
		}

		/// <summary>
		/// Factory method for building the ChildObject Builders used within the ContactBuilder and
		/// its derived classes to build child object instances (such as Phone, Address, etc.).
		/// </summary>
		/// <returns>An instance of the AddressBuilder object.</returns>
		public IAddressBuilder CreateAddressBuilder( ) {
			if ( Connection != null ) {
				return Connection.BuilderFactory.GetAddressBuilder( );
			}
			return new AddressBuilder();
		}

		/// <summary>
		/// Factory method for building the ChildObject Builders used within the ContactBuilder and
		/// its derived classes to build child object instances (such as Phone, Address, etc.).
		/// </summary>
		/// <returns>An instance of the ElectronicAddressBuilder object.</returns>
		public IElectronicAddressBuilder CreateElectronicAddressBuilder( ) {
			if ( Connection != null ) {
				return Connection.BuilderFactory.GetElectronicAddressBuilder( );
			}
			return new ElectronicAddressBuilder( );
		}

		/// <summary>
		/// Factory method for building the ChildObject Builders used within the ContactBuilder and
		/// its derived classes to build child object instances (such as Phone, Address, etc.).
		/// </summary>
		/// <returns>An instance of the NoteBuilder object.</returns>
		public INoteBuilder CreateNoteBuilder() {
			if ( Connection != null ) {
				return Connection.BuilderFactory.GetNoteBuilder( );
			}
			return new NoteBuilder( );
		}

		/// <summary>
		/// Factory method for building the ChildObject Builders used within the ContactBuilder and
		/// its derived classes to build child object instances (such as Phone, Address, etc.).
		/// </summary>
		/// <returns>An instance of the AdditionalFieldBuilder object.</returns>
		public ContactAdditionalFieldBuilder CreateContactAdditionalFieldBuilder() {
			if ( Connection != null ) {
				return Connection.BuilderFactory.GetContactAdditionalFieldBuilder( );
			}
			return new ContactAdditionalFieldBuilder( );
		}

		/// <summary>
		/// Factory method for building the ChildObject Builders used within the ContactBuilder and
		/// its derived classes to build child object instances (such as Phone, Address, etc.).
		/// </summary>
		/// <returns>An instance of the AdditionalFieldBuilder object.</returns>
		public UserContactAdditionalFieldBuilder CreateUserContactAdditionalFieldBuilder() {
			if ( Connection != null ) {
				return Connection.BuilderFactory.GetUserContactAdditionalFieldBuilder( );
			}
			return new UserContactAdditionalFieldBuilder( );
		}

        /// <summary>
        /// Internal convenience lookup on after hitting the transport that provides the correct
        /// derived AdditionalFieldBuilder to handle the transformation based upon the AdditionalField
        /// class type.
        /// </summary>
        /// <param name="data">The Contact Additional Field Data transport instance with details used to
        /// determine the type of builder that is appropriate.</param>
        /// <returns>The appropriate ContactAdditionalFieldBuilder derivation based upon the data being processed.</returns>
        private ContactAdditionalFieldBuilder
                                CreateAppropriateAdditionalFieldBuilder(ContactAdditionalFieldData data) {
			// The builder is chosen by the transport flag in this overload and by the runtime type
			// in the overload below.
			if (!data.IsUserContactField) {
				return CreateContactAdditionalFieldBuilder();
			}
						return CreateUserContactAdditionalFieldBuilder();
		}

        /// <summary>
        /// Internal convenience lookup on hitting the Domain AdditionalField hierarchy that returns the
        /// appropriate Builder based upon the actual instance of the AdditionalField.  This is provided
        /// to isolate this lookup and is only useful from the ContactBuilder perspective.
        /// </summary>
        /// <param name="source">AdditionalField class instance that is going to be transport wrapped into the
        /// correct builder for transformation.</param>
        /// <returns>The appropriate Builder for processing the incoming AdditionalField derivation.</returns>
        private ContactAdditionalFieldBuilder
                                CreateAppropriateAdditionalFieldBuilder(ContactAdditionalField source) {
			if (source is UserContactAdditionalField) {
				return CreateUserContactAdditionalFieldBuilder();
			}
			return CreateContactAdditionalFieldBuilder();
		}

		private SponsorBuilder CreateSponsorBuilder () {
			if ( Connection != null ) {
				return Connection.BuilderFactory.GetSponsorBuilder( );
			}
			return new SponsorBuilder( );
		}
		private FlagBuilder CreateFlagBuilder () {
			if ( Connection != null ) {
				return Connection.BuilderFactory.GetFlagBuilder( );
			}
			return new FlagBuilder();
		}
		private LocaleBuilder CreateLocaleBuilder () {
			if ( Connection != null ) {
				return Connection.BuilderFactory.GetLocaleBuilder( );
			}
			return new LocaleBuilder( );
		}
		#endregion

	}
}
