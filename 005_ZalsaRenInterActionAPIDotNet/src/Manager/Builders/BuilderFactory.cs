/*
 * Hands out builders that each receive the factory's current Connection when they are created.
 * Every Get method, and FindProjectForecastBuilder, constructs a fresh builder on each call and
 * assigns CurrentConnection to its Connection property, so no builder instance is cached or shared
 * between callers. The two GetContactBuilderFor overloads choose among the person, company and
 * unknown-contact builders: one uses a domain Contact's runtime type, the other the entity-type
 * string on a ContactData. A few methods pass extra inputs, such as a module id or a list of
 * project field definitions, to the builder's constructor or to a static creation method.
 */
using System;
using System.Collections.Generic;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.DotNet.Domain.Activities;
using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;
using ZalsaRen.InterAction.API.DotNet.Domain.ContactLists;
using ZalsaRen.InterAction.API.DotNet.Domain.CustomEntities;
using ZalsaRen.InterAction.API.DotNet.Domain.PhonesAndAddresses;
using ZalsaRen.InterAction.API.DotNet.Domain.Projects;
using ZalsaRen.InterAction.API.DotNet.Domain.Tasks;
using ZalsaRen.InterAction.API.DotNet.Manager.Builders.Milestones;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.DotNet.Domain.Milestones;
using Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders {
	/// <summary>
	/// Holds one Connection and stamps it onto every builder it creates; it keeps no other state.
	/// </summary>
	internal class BuilderFactory {

		/// <summary>
		/// The connection is stored as given, with no null check. A null connection is therefore
		/// handed to every builder; AddressBuilder.BuildDomainObject, for example, then skips its
		/// location type search.
		/// </summary>
		internal BuilderFactory(Connection connection) {
			CurrentConnection = connection;
		}

		/// <summary>
		/// Tests Person before Company. A Contact of neither runtime type, and a null reference
		/// (for which is yields false), falls through to the unknown-contact builder. Returning
		/// PersonBuilder and CompanyBuilder as ContactBuilder compiles only because both convert to
		/// that type.
		/// </summary>
		internal ContactBuilder GetContactBuilderFor(Contact contact) {
			if(contact is Person) {
				return GetPersonBuilder();
			} else if(contact is Company) {
				return GetCompanyBuilder();
			}

			return GetUnknownContactBuilder();
		}

		/// <summary>
		/// Enum.Parse reads ContactEntityType by member name, case-sensitively here, and throws for
		/// a null string or a name it does not know. Company shares its branch with default, so any
		/// other parsed value yields the company builder. That includes a numeric string such as
		/// "99", which Enum.Parse accepts even when no member has that value.
		/// </summary>
		internal ContactBuilder GetContactBuilderFor(ContactData contactData) {
			switch((ContactEntityTypeIndicator)Enum.Parse(typeof(ContactEntityTypeIndicator), contactData.ContactEntityType)) {
				case ContactEntityTypeIndicator.Person:
					return GetPersonBuilder();
				case ContactEntityTypeIndicator.Unknown:
					return GetUnknownContactBuilder();
				case ContactEntityTypeIndicator.Company:
				default:
					return GetCompanyBuilder();
			}
		}

		/// <summary>
		/// Each call returns a new instance, so two calls give two distinct builders that share
		/// only the connection reference.
		/// </summary>
		internal AccountPlanBuilder GetAccountPlanBuilder() {
			return new AccountPlanBuilder { Connection = this.CurrentConnection };
		}

		internal ActivityBuilder GetActivityBuilder() {
			return new ActivityBuilder { Connection = this.CurrentConnection };
		}

		internal ActivityContactInformationBuilder GetActivityContactBuilder() {
			return new ActivityContactInformationBuilder { Connection = this.CurrentConnection };
		}

		internal AppointmentContactInformationBuilder GetAppointmentContactBuilder() {
			return new AppointmentContactInformationBuilder { Connection = this.CurrentConnection };
		}

        internal ApplicationDefaultBuilder GetApplicationDefaultBuilder() {
            return new ApplicationDefaultBuilder { Connection = this.CurrentConnection };
        }

		/// <summary>
		/// Returned for company contacts by both dispatch methods, and for ContactData with every
		/// parsed entity type other than Person and Unknown.
		/// </summary>
		internal CompanyBuilder GetCompanyBuilder() {
			return new CompanyBuilder { Connection = this.CurrentConnection };
		}

		internal CountryBuilder GetCountryBuilder() {
			return new CountryBuilder { Connection = this.CurrentConnection };
		}

		internal ElectronicAddressTypeBuilder GetElectronicAddressTypeBuilder() {
			return new ElectronicAddressTypeBuilder { Connection = this.CurrentConnection };
		}

		internal EngagementBuilder GetEngagementBuilder() {
			return new EngagementBuilder { Connection = this.CurrentConnection };
		}

		internal FolderAccessRightsBuilder GetFolderAccessRightsBuilder() {
			return new FolderAccessRightsBuilder { Connection = this.CurrentConnection };
		}

		internal FolderBuilder GetFolderBuilder() {
			return new FolderBuilder { Connection = this.CurrentConnection };
		}

		internal FolderClassBuilder GetFolderClassBuilder() {
			return new FolderClassBuilder { Connection = this.CurrentConnection };
		}

		internal FolderTypeBuilder GetFolderTypeBuilder() {
			return new FolderTypeBuilder { Connection = this.CurrentConnection };
		}

        /// <summary>
        /// AddressBuilder in this document resolves location types through
        /// Connection.LocationTypes, not through a builder obtained here.
        /// </summary>
        internal LocationTypeBuilder GetLocationTypeBuilder() {
            return new LocationTypeBuilder { Connection = this.CurrentConnection };
        }

        internal MatterBuilder GetMatterBuilder() {
            return new MatterBuilder { Connection = this.CurrentConnection };
        }

        internal MilestoneBuilder GetMilestoneBuilder() {
            return new MilestoneBuilder { Connection = this.CurrentConnection };
        }

		internal OpportunityBuilder GetOpportunityBuilder() {
			return new OpportunityBuilder { Connection = this.CurrentConnection };
		}

		/// <summary>
		/// Both GetContactBuilderFor overloads call this for person contacts, so any change to how
		/// a PersonBuilder is set up here also changes contact dispatch.
		/// </summary>
		internal PersonBuilder GetPersonBuilder() {
			return new PersonBuilder { Connection = this.CurrentConnection };
		}

		internal TitleBuilder GetPersonTitleBuilder() {
			return new TitleBuilder { Connection = this.CurrentConnection };
		}

		internal SuffixBuilder GetPersonSuffixBuilder() {
			return new SuffixBuilder { Connection = this.CurrentConnection };
		}

		internal PhoneTypeBuilder GetPhoneTypeBuilder() {
			return new PhoneTypeBuilder { Connection = this.CurrentConnection };
		}

		internal ProjectMemberBuilder GetProjectMemberBuilder() {
			return new ProjectMemberBuilder { Connection = this.CurrentConnection };
		}

		internal ProjectRoleBuilder GetProjectRoleBuilder() {
			return new ProjectRoleBuilder { Connection = this.CurrentConnection };
		}

		internal ProjectSearchFieldBuilder GetProjectSearchFieldBuilder() {
			return new ProjectSearchFieldBuilder { Connection = this.CurrentConnection };
		}

		/// <summary>
		/// The module id goes to the ProjectTypeBuilder constructor. The connection is set by the
		/// object initializer, which runs after that constructor, so the constructor itself cannot
		/// see Connection.
		/// </summary>
		internal ProjectTypeBuilder GetProjectTypeBuilder(DomainId moduleId) {
			return new ProjectTypeBuilder(moduleId) { Connection = this.CurrentConnection };
		}

		internal RawProjectBuilder GetRawProjectBuilder() {
			return new RawProjectBuilder() { Connection = this.CurrentConnection };
		}

		/// <summary>
		/// The field definition list goes to the RawProjectBuilder constructor; the overload above
		/// creates the builder without one.
		/// </summary>
		internal RawProjectBuilder GetRawProjectBuilder(List<ProjectFieldDefinition> projectFieldDefinitions) {
			return new RawProjectBuilder(projectFieldDefinitions) { Connection = this.CurrentConnection };
		}

		internal RelationshipBuilder GetRelationshipBuilder() {
			return new RelationshipBuilder { Connection = this.CurrentConnection };
		}

		internal RelationshipTypeBuilder GetRelationshipTypeBuilder() {
			return new RelationshipTypeBuilder { Connection = this.CurrentConnection };
		}

		/// <summary>
		/// Declared to return the IRelationshipStrengthRangeSetBuilder interface rather than the
		/// concrete RelationshipStrengthRangeSetBuilder, so callers see only the interface members.
		/// </summary>
		internal IRelationshipStrengthRangeSetBuilder GetRelationshipStrengthRangeSetsBuilder() {
			return new RelationshipStrengthRangeSetBuilder { Connection = this.CurrentConnection };
		}

		internal StateBuilder GetStateBuilder() {
			return new StateBuilder { Connection = this.CurrentConnection };
		}

		internal SponsorBuilder GetSponsorBuilder() {
			return new SponsorBuilder { Connection = this.CurrentConnection };
		}

		internal FlagBuilder GetFlagBuilder() {
			return new FlagBuilder { Connection = this.CurrentConnection };
		}

		/// <summary>
		/// The task, task type, task status and task priority builders each have their own getter
		/// and share nothing but the connection.
		/// </summary>
		internal TaskBuilder GetTaskBuilder() {
			return new TaskBuilder { Connection = this.CurrentConnection };
		}
		internal TaskTypeBuilder GetTaskTypeBuilder() {
			return new TaskTypeBuilder { Connection = this.CurrentConnection };
		}
		internal TaskStatusBuilder GetTaskStatusBuilder() {
			return new TaskStatusBuilder { Connection = this.CurrentConnection };
		}
		internal TaskPriorityBuilder GetTaskPriorityBuilder() {
			return new TaskPriorityBuilder { Connection = this.CurrentConnection };
		}

		/// <summary>
		/// The milestone type, subtype, status and priority builders follow the same pattern, each
		/// created fresh per call.
		/// </summary>
		internal MilestoneTypeBuilder GetMilestoneTypeBuilder() {
			return new MilestoneTypeBuilder { Connection = this.CurrentConnection };
        }

        internal MilestoneSubTypeBuilder GetMilestoneSubTypeBuilder() {
            return new MilestoneSubTypeBuilder { Connection = this.CurrentConnection };
        }

        internal MilestoneStatusBuilder GetMilestoneStatusBuilder() {
			return new MilestoneStatusBuilder { Connection = this.CurrentConnection };
		}

		internal MilestonePriorityBuilder GetMilestonePriorityBuilder() {
			return new MilestonePriorityBuilder { Connection = this.CurrentConnection };
		}

		internal UserBuilder GetUserBuilder() {
			return new UserBuilder { Connection = this.CurrentConnection };
		}

		internal AppointmentBuilder GetAppointmentsBuilder() {
			return new AppointmentBuilder { Connection = this.CurrentConnection };
		}

        internal UnlinkedAttendeeBuilder GetUnlinkedAttendeeBuilder() {
            return new UnlinkedAttendeeBuilder { Connection = this.CurrentConnection };
        }

		/// <summary>
		/// AddressBuilder reads Connection in BuildDomainObject only to search for a location type,
		/// and only when Connection is non-null.
		/// </summary>
		internal AddressBuilder GetAddressBuilder() {
			return new AddressBuilder { Connection = this.CurrentConnection };
		}
		internal PhoneBuilder GetPhoneBuilder() {
			return new PhoneBuilder { Connection = this.CurrentConnection };
		}

		internal ElectronicAddressBuilder GetElectronicAddressBuilder() {
			return new ElectronicAddressBuilder { Connection = this.CurrentConnection };
		}

		internal NoteBuilder GetNoteBuilder() {
			return new NoteBuilder { Connection = this.CurrentConnection };
		}

		internal ContactAdditionalFieldDefinitionBuilder GetContactAdditionalFieldDefinitionBuilder() {
			return new ContactAdditionalFieldDefinitionBuilder { Connection = this.CurrentConnection };
		}

		internal UserContactAdditionalFieldDefinitionBuilder GetUserContactAdditionalFieldDefinitionBuilder() {
			return new UserContactAdditionalFieldDefinitionBuilder { Connection = this.CurrentConnection };
		}

		/// <summary>
		/// The constraint getters from here on cover seven kinds: boolean, date, integer, decimal,
		/// string, user and list, each returning a new builder.
		/// </summary>
		internal AdditionalFieldBooleanConstraintBuilder GetAdditionalFieldBooleanConstraintBuilder() {
			return new AdditionalFieldBooleanConstraintBuilder { Connection = this.CurrentConnection };
		}

		internal AdditionalFieldDateConstraintBuilder GetAdditionalFieldDefinitionDateConstraintBuilder() {
			return new AdditionalFieldDateConstraintBuilder { Connection = this.CurrentConnection };
		}

		internal AdditionalFieldIntegerConstraintBuilder GetAdditionalFieldDefinitionIntegerConstraintBuilder() {
			return new AdditionalFieldIntegerConstraintBuilder { Connection = this.CurrentConnection };
		}

		internal AdditionalFieldDecimalConstraintBuilder GetAdditionalFieldDefinitionDecimalConstraintBuilder() {
			return new AdditionalFieldDecimalConstraintBuilder { Connection = this.CurrentConnection };
		}

		internal AdditionalFieldStringConstraintBuilder GetAdditionalFieldDefinitionStringConstraintBuilder() {
			return new AdditionalFieldStringConstraintBuilder { Connection = this.CurrentConnection };
		}

		internal AdditionalFieldUserConstraintBuilder GetAdditionalFieldDefinitionUserConstraintBuilder() {
			return new AdditionalFieldUserConstraintBuilder { Connection = this.CurrentConnection };
		}

		internal AdditionalFieldListConstraintBuilder GetAdditionalFieldDefinitionListConstraintBuilder() {
			return new AdditionalFieldListConstraintBuilder { Connection = this.CurrentConnection };
		}

		internal AdditionalFieldListItemBuilder GetAdditionalFieldListItemBuilder() {
			return new AdditionalFieldListItemBuilder { Connection = this.CurrentConnection };
		}

		internal ContactAdditionalFieldBuilder GetContactAdditionalFieldBuilder() {
			return new ContactAdditionalFieldBuilder { Connection = this.CurrentConnection };
		}

		internal UserContactAdditionalFieldBuilder GetUserContactAdditionalFieldBuilder() {
			return new UserContactAdditionalFieldBuilder { Connection = this.CurrentConnection };
		}

		/// <summary>
		/// The field value getters from here on cover nine kinds: string, boolean, date, decimal,
		/// user, integer, list, unit of measure and generic.
		/// </summary>
		internal StringFieldValueBuilder GetStringFieldValueBuilder() {
			return new StringFieldValueBuilder { Connection = this.CurrentConnection };
		}

		internal BooleanFieldValueBuilder GetBooleanFieldValueBuilder() {
			return new BooleanFieldValueBuilder { Connection = this.CurrentConnection };
		}

		internal DateFieldValueBuilder GetDateFieldValueBuilder() {
			return new DateFieldValueBuilder { Connection = this.CurrentConnection };
		}

		internal DecimalFieldValueBuilder GetDecimalFieldValueBuilder() {
			return new DecimalFieldValueBuilder { Connection = this.CurrentConnection };
		}

		internal UserFieldValueBuilder GetUserFieldValueBuilder() {
			return new UserFieldValueBuilder { Connection = this.CurrentConnection };
		}

		internal IntegerFieldValueBuilder GetIntegerFieldValueBuilder() {
			return new IntegerFieldValueBuilder { Connection = this.CurrentConnection };
		}

		internal ListFieldValueBuilder GetListFieldValueBuilder() {
			return new ListFieldValueBuilder { Connection = this.CurrentConnection };
		}

		internal UnitOfMeasureFieldValueBuilder GetUnitOfMeasureFieldValueBuilder() {
			return new UnitOfMeasureFieldValueBuilder { Connection = this.CurrentConnection };
		}

		internal GenericFieldValueBuilder GetGenericFieldValueBuilder() {
			return new GenericFieldValueBuilder { Connection = this.CurrentConnection };
		}

        internal CustomEntityBuilder GetCustomEntityBuilder() {
			return new CustomEntityBuilder { Connection = this.CurrentConnection };
        }

        internal CustomEntityFieldBuilder GetCustomEntityFieldBuilder() {
            return new CustomEntityFieldBuilder { Connection = this.CurrentConnection };
        }

        internal ProjectRelationshipBuilder GetProjectRelationshipBuilder() {
            return new ProjectRelationshipBuilder { Connection = this.CurrentConnection };
        }

        internal CustomEntityDefinitionBuilder GetCustomEntityDefintionBuilder() {

            return new CustomEntityDefinitionBuilder { Connection = this.CurrentConnection };
        }

        internal CustomEntityFieldDefinitionBuilder GetCustomEntityFieldDefintionBuilder() {
            return new CustomEntityFieldDefinitionBuilder { Connection = this.CurrentConnection };
        }

        internal TaskGroupBuilder GetTaskGroupBuilder() {
            return new TaskGroupBuilder { Connection = this.CurrentConnection };
        }

        /// <summary>
        /// The builder comes from the static CreateBuilderByModule, so Connection cannot go in an
        /// object initializer and is assigned afterward. That assignment must stay before the
        /// return, or the caller gets a builder without this factory's connection.
        /// </summary>
        internal ProjectFieldDefinitionBuilder GetProjectFieldDefinitionBuilder(DomainId moduleId) {
            var builder = ProjectFieldDefinitionBuilder.CreateBuilderByModule(moduleId);
            builder.Connection = this.CurrentConnection;
            return builder;
        }

        internal UserCollectionBuilder GetUserCollectionBuilder() {
            return new UserCollectionBuilder { Connection = this.CurrentConnection };
        }

        #region member properties
        /// <summary>
        /// Each getter reads this property at the moment it builds. Setting it later changes the
        /// connection only of builders created afterwards; builders already handed out keep the
        /// reference they were given.
        /// </summary>
        internal Connection CurrentConnection { get; set; }

        #endregion

        #region Forecasting Builder's

        internal OpportunityForecastBuilder GetOpportunityForecastBuilder() {
            return new OpportunityForecastBuilder() { Connection = this.CurrentConnection };
        }

        /// <summary>
        /// Named Find rather than Get, yet it also just builds a new RawProjectForecastBuilder with
        /// the connection and performs no lookup.
        /// </summary>
        internal RawProjectForecastBuilder FindProjectForecastBuilder() {
            return new RawProjectForecastBuilder() { Connection = this.CurrentConnection };
        }
        #endregion

        internal MyProjectAccessRightsBuilder GetMyProjectAccessRightsBuilder() {
            return new MyProjectAccessRightsBuilder {Connection = this.CurrentConnection};
        }

        internal MilestoneObjectiveTypeBuilder GetMilestoneObjectiveTypeBuilder() {
            return new MilestoneObjectiveTypeBuilder { Connection = this.CurrentConnection };
        }

        internal MilestoneObjectiveBuilder GetMilestoneObjectiveBuilder() {
            return new MilestoneObjectiveBuilder { Connection = this.CurrentConnection };
        }

        internal MilestoneIssueBuilder GetMilestoneIssueBuilder() {
            return new MilestoneIssueBuilder { Connection = this.CurrentConnection };
        }

        internal VersionSpecificStartupOperationBuilder GetVersionSpecificStartupOperationBuilder() {
            return new VersionSpecificStartupOperationBuilder { Connection = this.CurrentConnection };
        }

        /// <summary>
        /// Returns a UserFolderAccessRightsBuilder, a different type from the
        /// FolderAccessRightsBuilder that GetFolderAccessRightsBuilder returns.
        /// </summary>
        internal UserFolderAccessRightsBuilder GetCacheFolderRightsBuilder() {
            return new UserFolderAccessRightsBuilder() { Connection = this.CurrentConnection };
        }

        internal LogConfigurationBuilder GetLogConfigurationBuilder() {
            return new LogConfigurationBuilder { Connection = this.CurrentConnection };
        }

        internal ProjectSecurityBuilder GetProjectSecurityBuilder() {
            return new ProjectSecurityBuilder {Connection = CurrentConnection};
        }
        internal ProjectNomenclatureBuilder GetProjectNomenclatureBuilder() {
            return new ProjectNomenclatureBuilder {Connection = CurrentConnection};
        }

        internal ProjectConstantBuilder GetProjectConstantBuilder() {
            return new ProjectConstantBuilder {Connection = CurrentConnection};
        }

        /// <summary>
        /// There are three ProjectFieldBuilder overloads: no argument, a module id given as a
        /// string, or a list of field definitions. Each argument is passed to the matching
        /// constructor. GetProjectTypeBuilder and GetProjectFieldDefinitionBuilder take their
        /// module id as a DomainId instead.
        /// </summary>
        internal ProjectFieldBuilder GetProjectFieldBuilder() {
            return new ProjectFieldBuilder { Connection = CurrentConnection };
        }

        internal ProjectFieldBuilder GetProjectFieldBuilder(string moduleId) {
            return new ProjectFieldBuilder(moduleId) { Connection = CurrentConnection };
        }

        internal ProjectFieldBuilder GetProjectFieldBuilder(List<ProjectFieldDefinition> projectFieldDefinitions) {
            return new ProjectFieldBuilder(projectFieldDefinitions) { Connection = CurrentConnection };
        }

        internal UnitOfMeasureBuilder GetUnitOfMeasureBuilder() {
            return new UnitOfMeasureBuilder { Connection = CurrentConnection };
        }

        internal ClientStatisticsBuilder GetClientStatisticsBuilder() {
            return new ClientStatisticsBuilder { Connection = CurrentConnection };
        }

        /// <summary>
        /// Also the fallback of both GetContactBuilderFor overloads: for a domain contact that is
        /// neither Person nor Company, and for a ContactData whose type string parses to Unknown.
        /// </summary>
        internal UnknownContactBuilder GetUnknownContactBuilder() {
            return new UnknownContactBuilder { Connection = CurrentConnection }; 
        }

		internal ContactCategoryBuilder GetContactCategoryBuilder() {
			return new ContactCategoryBuilder { Connection = CurrentConnection };
		}

		internal ContactAlertBuilder GetContactAlertBuilder() {
			return new ContactAlertBuilder { Connection = CurrentConnection };
		}

        internal LocaleBuilder GetLocaleBuilder() {
            return new LocaleBuilder { Connection = CurrentConnection };
        }
    }
}
