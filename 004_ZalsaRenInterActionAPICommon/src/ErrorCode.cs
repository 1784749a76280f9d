using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Text;
using ZalsaRen.InterAction.API.Common.Properties;

namespace ZalsaRen.InterAction.API.Common
{
    /// <summary>
    /// Contains a list of constants that hold the values of all the error codes
    /// returned by the various components of the SDK.
    /// </summary>
    public static class ErrorCode
    {
        #region HttpCode enum

        /// <summary>
        /// Several members share one numeric value (Success, SuccessfulUpdate and SuccessfulDelete
        /// are all 200), so casting 200 back to HttpCode or calling ToString on it yields just one
        /// of those names. Code that needs to tell them apart must keep the member it started with
        /// rather than round-tripping through the number.
        /// </summary>
        public enum HttpCode
        {
            /// <summary>
            /// Zero is the default of the enum and the value some error codes are mapped to below.
            /// A caller that receives NotSet gets no HTTP status to send and has to choose one
            /// itself.
            /// </summary>
            NotSet = 0,

            /// <summary>The request succeeded.</summary>
            Success = 200,

            /// <summary>
            /// HTTP 200 : The server successfully processed the request and is not returning any content.
            /// This status code is used for GET requests.
            /// </summary>
            SuccessfulUpdate = 200,

            /// <summary>
            /// HTTP 200 : The server successfully processed the request and is not returning any content.
            /// This status code is used for DELETE requests.
            /// </summary>
            SuccessfulDelete = 200,

            /// <summary>
            /// HTTP 201 : The API server successfully processed a POST request and created a resource.
            /// </summary>
            SuccessfulCreate = 201,

            /// <summary>
            /// HTTP 204 : The API server successfully processed the request and is not returning any content.
            /// </summary>
            SuccessNoReturnedData = 204,

            /// <summary>
            /// HTTP 400 : There is a problem with the HTTP request headers that could not be resolved.
            /// </summary>
            UnhandledError = 400,

            /// <summary>
            /// HTTP 401 : Authentication is required and has failed or has not been provided for the HTTP request.
            /// </summary>
            Unauthorized = 401,

            /// <summary>
            /// HTTP 403 : Authentication/Authorization was accepted, but the user does not have permission to the resource.
            /// </summary>
            Forbidden = 403,

            /// <summary>
            /// HTTP 404 : The URI specified in the HTTP request could not be found.
            /// </summary>
            RequestUriNotFound = 404,

            /// <summary>
            /// HTTP 409 : The HTTP request could not be completed due to a conflict with the current state of the resource.
            /// </summary>
            ResourceConflict = 409,

            /// <summary>
            /// HTTP 422 : There was an error in the request body that prevented the API server from fulfilling the request.
            /// </summary>
            SemanticErrorInRequestBody = 422,
        }

        #endregion

        #region Fields

        /// <summary>
        /// Filled once in the static constructor, keyed by the numeric error code and holding the
        /// unformatted resource text. GetMeaning reads it and never changes it.
        /// </summary>
        private static Dictionary<int, string> m_errorMessageDictionary;
        /// <summary>
        /// Holds only the codes given a specific suggestion in AddSuggestions. Every other code
        /// falls back to the general suggestion resource.
        /// </summary>
        private static Dictionary<int, string> m_errorFixSuggestionDictionary;
        /// <summary>
        /// Keys are error codes and must be unique, because AddHttpCodes fills this with
        /// Dictionary.Add. A code missing from here makes GetHttpCode return 422, not NotSet.
        /// </summary>
        private static readonly Dictionary<int, HttpCode> m_httpCodeDictionary;

        #endregion

        #region Error Codes

        /// <summary>
        /// The operation succeeded.
        /// </summary>
        public static readonly Int32 Success = 0;

        public static readonly Int32 NoError = Success;

        public static readonly Int32 NotSet = Success;

        public static readonly Int32 AppDefaultValueNullOrEmpty = 100;

        public static readonly Int32 AppSettingsNotFoundInConfigFile = 101;

        public static readonly Int32 AuthenticateInvalidLogin = 102;

        public static readonly Int32 AuthenticateWindowsUserNotAuthenticated = 103;

        public static readonly Int32 CannotDeleteLogFilesBecauseLogPathIsNotSet = 104;

        public static readonly Int32 DotNetAPIIsInSingleUserMode = 105;

        public static readonly Int32 DotNetAPINotAppropriateVersion = 106;

        public static readonly Int32 DotNetCrossDomainClientServer = 107;

        public static readonly Int32 DotNetIncompatibleApiServerVersion = 108;

        public static readonly Int32 DotNetInvalidLazyLoadStrategy = 109;

        public static readonly Int32 DotNetInvalidLogLevelValue = 110;

        public static readonly Int32 DotNetInvalidLogToFileValue = 111;

        public static readonly Int32 DotNetMissingLogPathValue = 112;

        public static readonly Int32 DotNetServerSecurityNegotiation = 113;

        public static readonly Int32 DotNetSomeLogFilesCouldNotBeDeleted = 114;

        public static readonly Int32 DotNetUnableToConnectToApiServer = 115;

        public static readonly Int32 DotNetUnableToConnectToDb = 116;

        public static readonly Int32 DotNetUnauthenticatedSessionInstance = 117;

        public static readonly Int32 CouldNotStartProcessForVSSOOperation = 118;

        public static readonly Int32 IaAppServerNonZeroReturnCode = 119;

        public static readonly Int32 IncompatibleApiClientVersion = 120;

        public static readonly Int32 IncompatibleAppServerDatabaseVersion = 121;

        public static readonly Int32 IncompatibleAppServerVersion = 122;

        public static readonly Int32 IncompatibleDataBaseVersion = 123;

        public static readonly Int32 InvalidAuthHeaders = 124;

        public static readonly Int32 MethodHasBeenDeprecated = 125;

        public static readonly Int32 MultipleConfigProvidersAreEnabled = 126;

        public static readonly Int32 NoConfigProviderIsEnabled = 127;

        public static readonly Int32 ServerAPIIsInSingleUserMode = 128;

        public static readonly Int32 ServerAPINotAppropriateVersion = 129;

        public static readonly Int32 SomeLogFilesCouldNotBeDeleted = 130;

        public static readonly Int32 UnableToConnectToDb = 131;

        public static readonly Int32 UnableToLog = 132;

        public static readonly Int32 WindowsAuthenticationDisabledInClientApplication = 134;

        public static readonly Int32 WindowsAuthenticationDisabledInRestServerAPI = 135;

        public static readonly Int32 AppDefaultCannotBeParsed = 136;

        public static readonly Int32 DotNetApiHmacKeyNotSet = 137;

        public static readonly Int32 DotNetApiPublicKeyNotSet = 138;

        public static readonly Int32 InvalidAccessToReservedMethod = 139;

        public static readonly Int32 AuthenticateConfiguration = 140;

        public static readonly Int32 InvalidTrustedClientSecurityToken = 141;

        /// <summary>
        ///
        /// Returned when the server detects a caller has inappropriate permissions to add an external relationship to a project. This includes in most cases modifying a project
        /// without edit permissions in the project.
        /// </summary>
        public static readonly int AddProjectRelationshipInsufficientAccessRights = 1000;

        /// <summary>
        /// Returned when the server detects a null pointer exception encountered while trying to query the external application program data base.
        /// </summary>
        public static readonly Int32 APIVSSOExecuteProgramNullOperation = 1001;

        /// <summary>
        /// Returned when the server detects the appointment location string is larger than the design specified limit.
        /// </summary>
        public static readonly Int32 AppointmentLocationSizeExceedsSpecifiedLimit = 1002;

        /// <summary>
        /// Returned when the server detects an invalid activity settings which required at least one contact.
        /// </summary>
        public static readonly Int32 AtLeastOneContactRequiredOnActivity = 1003;

        /// <summary>
        /// Returned when the dot net API detects that the RestMapper was unsuccessful in converting the XML response to a proper Domain object because there is no
        /// error in the operation.
        /// </summary>
        public static readonly Int32 DotNetAddMyKnowsRelationshipInvalidOperation = 1004;

        /// <summary>
        /// Returned when the dot net API detects that the Additional Field definition reader found for a certain entity type does not match.
        /// </summary>
        public static readonly Int32 DotNetInvalidFieldDefinitionForValue = 1005;

        /// <summary>
        /// Returned when the dot net API detects that the AdditionalFieldValue object is null when one is expected.
        /// </summary>
        public static readonly Int32 DotNetInvalidFieldValue = 1006;

        /// <summary>
        /// Returned when the dot net API detects that the user contact specified in the AddContact method is not in the 'global address list', but has no user contact ID.
        /// </summary>
        public static readonly Int32 DotNetInvalidParameterUserContactAddContactToFolder = 1007;

        /// <summary>
        /// Returned when the ResourceURI object determines that multiple uri values where specified but was not expected.
        /// </summary>
        public static readonly Int32 DotNetMultipleUriNotAllowed = 1008;

        /// <summary>
        ///
        /// Returned when the server detects an indicator of create flag which is not editable.
        ///
        /// </summary>
        public static readonly Int32 CreateIndicatorCannotBeEdited = 1009;

        /// <summary>
        ///
        /// Some additional Custom Entities will not be defined
        ///
        /// </summary>
        public static readonly int CustomEntityNotDefined = 1010;

        /// <summary>
        /// Returned when the API server detects that a caller attempted to remove a standard folder via a DeleteFolder API.
        /// </summary>
        public static readonly Int32 DeleteFolderCanOnlyBeUsedForStandardFolders = 1011;

        /// <summary>
        /// Returned when the server detects that an activity's 'edit restrict' setting is 'admin', indicating a delete restriction, and the
        /// caller is not a member of the administrator group of the system.
        /// </summary>
        public static readonly Int32 DeleteNotAllowedOnActivityWhenEditRestrictIsAdminAndUserNotSuperuser = 1012;

        /// <summary>
        /// Returned when the server detects that an activity's 'edit restrict' setting is 'originator', indicating a delete restriction, and the
        /// caller is not the activity originator or an activity user.
        /// </summary>
        public static readonly Int32 DeleteNotAllowedOnActivityWhenEditRestrictIsOriginatorAndUserNotCreatorOrActivityUser = 1013;

        /// <summary>
        /// Returned when the server detects a change to a contact's global mailing address which is wrong.
        /// </summary>
        public static readonly Int32 DoNotAddAGlobalMailingAddressToTheFolderSpecificMailingAddressList = 1014;

        /// <summary>
        /// Returned when the server detects a change to the folder class of a existing folder which is not allowed.
        /// </summary>
        public static readonly Int32 EditFolderOnlyIaadminCanChangeFolderClass = 1015;

        /// <summary>
        /// Returned when the server detects that a requests provides conflicting information.
        /// </summary>
        public static readonly Int32 InconsistentInput = 1016;

        /// <summary>
        /// Returned when the server detects a caller has inappropriate permissions to complete the requested action.
        /// </summary>
        public static readonly Int32 InsufficientSecurity = 1017;

        /// <summary>
        /// Returned when the server detects a caller has inappropriate permissions to complete the requested action. </summary>
        public static readonly Int32 InsufficientSecurityGroupBasedPermission = 1019;

        /// <summary>
        /// Returned when the server detects a caller has inappropriate permissions to complete the requested action.
        /// </summary>
        public static readonly Int32 InsufficientSecurityAddProject = 1020;

        /// <summary>
        /// Returned when the server detects a caller has inappropriate permissions to complete the requested action.
        /// </summary>
        public static readonly Int32 InsufficientSecurityDeleteContact = 1021;

        /// <summary>
        /// Returned when the server detects a caller has inappropriate permissions to complete the requested action.
        /// </summary>
        public static readonly Int32 InsufficientSecurityDeleteFolder = 1022;

        /// <summary>
        /// Returned when the server detects the user is not permitted to delete a project or parts of it.
        /// </summary>
        public static readonly Int32 InsufficientSecurityDeleteProject = 1023;

        /// <summary>
        /// Returned when the server detects a user editing a folder that is administered by a different user.
        /// </summary>
        public static readonly Int32 InsufficientSecurityEditFolder = 1024;

        public static readonly Int32 InsufficientSecurityEditProjectField = 1025;

        /// <summary>
        /// Returned when the server detects a caller has inappropriate access rights to a folder.
        /// </summary>
        public static readonly Int32 InsufficientSecurityFolderAccessRights = 1026;

        /// <summary>
        /// Returned when the server detects a caller has inappropriate permissions to complete the requested action.
        /// </summary>
        public static readonly Int32 InsufficientSecurityGroupPermission = 1027;

        /// <summary>
        /// Returned when the server detects a caller has inappropriate permissions to manage contact types.
        /// </summary>
        public static readonly Int32 InsufficientSecurityManageContactType = 1028;

        /// <summary>
        /// Returned when the server detects that a folder administration change has been requested on a folder by a user that is not an administrator of that folder.
        /// </summary>
        public static readonly Int32 InsufficientSecurityNotFolderAdministrator = 1029;

        /// <summary>
        /// Returned when the server detects an addition field date value which is not valid.
        /// </summary>
        public static readonly Int32 InvalidAdditionalFieldDateValue = 1030;

        /// <summary>
        /// Returned when the server detects an addition field numeric value which is not valid.
        /// </summary>
        public static readonly Int32 InvalidAdditionalFieldIsLargerThanMaximumValue = 1031;

        /// <summary>
        /// Returned when the server detects an addition field numeric value which is not valid.
        /// </summary>
        public static readonly Int32 InvalidAdditionalFieldIsSmallerThanMinimumValue = 1032;

        /// <summary>
        ///
        /// Returned when the server detects a value in an additional field list value.
        ///
        /// </summary>
        public static readonly Int32 InvalidAdditionalFieldListItemValue = 1033;

        /// <summary>
        /// Returned when the server detects a request to create an addition field definitions that include a primary key and does not have the 'unique' flag set.
        /// </summary>
        public static readonly Int32 InvalidOperationWithDcmOn = 1034;

        /// <summary>
        /// Returned when the session token is not valid.
        /// </summary>
        public static readonly Int32 InvalidSessionToken = 1035;

        /// <summary>
        /// The server does not support access to this object.
        /// </summary>
        public static readonly Int32 MethodIsObsolete = 1036;

        /// <summary>
        /// Returned when the server detects that an argument was not provided.
        /// </summary>
        public static readonly Int32 MissingArgument = 1037;

        /// <summary>
        /// Returned when the server detects that a non-admin user tried to add activity type group.
        /// </summary>
        public static readonly Int32 OnlyAdminCanAddActivityTypeGroup = 1038;

        /// <summary>
        /// Returned when the server detects a delete request on an activity type data record and that record based on the criteria specified in the request, cannot be deleted.
        /// </summary>
        public static readonly Int32 OnlyAnAdminCanDeleteActivityType = 1039;

        /// <summary>
        /// Returned when the server detects a non admin user trying to delete an activity type group.
        /// </summary>
        public static readonly Int32 OnlyAnAdminCanDeleteActivityTypeGroup = 1040;

        /// <summary>
        /// Returned when API detects that delete activity is invoked with more than one referenceId, e.g. job for an appointment.
        /// </summary>
        public static readonly Int32 OnlyAnAdminCanDeleteAppointmentOrAppointmentRelatedData = 1041;

        /// <summary>
        /// Returned when the server detects an update to a activity type group from a non-admin account.
        /// </summary>
        public static readonly Int32 OnlyAnAdminCanUpdateActivityTypeGroup = 1042;

        /// <summary>
        /// Returned when the server detects that a caller is asking for a worker type to be added (or updated). Worker types are keys with values that are
        /// presented in the personnel tab of the desktop client. These can only be managed by global administrator accounts.
        /// </summary>
        public static readonly Int32 OnlyIaadminCanAddActivityType = 1043;

        /// <summary>
        /// Returned when the server detects a folder add request that contains an administration setting with an audited setting.
        /// </summary>
        public static readonly Int32 OnlyIaadminCanAddFolderWithAuditing = 1044;

        /// <summary>
        /// Returned when the server detects a caller has inappropriate permissions to add audit setting to a given folder.
        /// </summary>
        public static readonly Int32 OnlyIaadminCanModifyFolderAuditing = 1045;

        /// <summary>
        /// Returned when a user is not a superuser and attempts to get the proxy user list of user(s).
        /// </summary>
        public static readonly Int32 OnlyUsersOrAdminCouldGetProxyUserList = 1046;

        /// <summary>
        /// Returned when the number of requested list items exceeds the database limit.
        /// </summary>
        public static readonly Int32 PageSizeExceedsDatabaseLimit = 1047;

        /// <summary>
        /// Reports that an project additional field value uniqueness violation did occur.
        /// </summary>
        public static readonly Int32 ProjectFieldUniquenessError = 1048;

        /// <summary>
        /// Returned when server detects an insufficient access to a project to obtain project member data.
        /// </summary>
        public static readonly Int32 ProjectMemberViewAccessSecurity = 1049;

        /// <summary>
        /// Returned when the API detects that the refresh server cache request could not be completed due to server caching not being enabled.
        /// </summary>
        public static readonly Int32 RefreshServerCacheFailedCachingNotOn = 1050;

        /// <summary>
        /// Returned when the API detects that the refresh server cache request could not be completed due to some error outside of the API code.
        /// </summary>
        public static readonly Int32 RefreshServerCacheFailedDueToError = 1051;

        /// <summary>
        /// Returned when the server detects that some additional field value submitted to a custom field require exactly one value.
        /// </summary>
        public static readonly Int32 SingleValueAdditionalFieldMustHaveExactlyOneValue = 1052;

        /// <summary>
        /// Returned when server detects an update request on an activity that has 'Edit/Delete restriction' as 'admin' and the user requesting
        /// the update is not a superuser.
        /// </summary>
        public static readonly Int32 UpdateNotAllowedOnActivityWhenEditRestrictIsAdminAndUserNotSuperuser = 1053;

        /// <summary>
        /// Returned when the server detects that a user is requesting to modify the proxy user list of another user.
        /// </summary>
        public static readonly Int32 YouCanOnlyAddOrRemoveAProxyWhichIsYourselfOrSomeoneYouCanProxyFor = 1054;

        /// <summary>
        /// Returned when the API server detects an un caught exception.
        /// </summary>
        public static readonly Int32 UnhandledException = 1055;

        /// <summary>
        /// Return with the Delete Activity when the user does not have permission to delete the activity.
        /// </summary>
        public static readonly Int32 InsufficientSecurityDeleteActivity = 1056;

        /// <summary>
        /// the input value of the delete log date is invalid
        /// </summary>
        public static readonly Int32 InvalidDeleteLogDate = 1057;

        /// <summary>
        /// Returned when the server detects a caller has inappropriate permissions to add or remove a link.
        /// </summary>
        public static readonly Int32 InsufficientSecurityDcmAddRemoveLink = 1058;

        /// <summary>
        /// Returned when the API detects that the SetAdditionalFieldValueFromObject method raised a cast error.
        /// </summary>
        public static readonly Int32 DotNetSetAdditionalFieldValueFromObjectCastError = 1276;

        /// <summary>
        /// Project security requires one or two entities.
        /// </summary>
        public static readonly Int32 InvalidNumberOfProjectSecurityGroups = 1282;

        /// <summary>
        /// Project security entities or accessors cannot be updated, only the Edit and View indicators can be changed.
        /// </summary>
        public static readonly Int32 ProjectSecurityEntityAndAccessorCannotBeUpdated = 1283;

        /// <summary>
        /// API detected the the AdditionalFieldDefinition object was null when one was expected.
        /// </summary>
        public static readonly Int32 DotNetCouldNotFindFieldDefinitionWhenBuildingDomainObject = 1298;

        /// <summary>
        /// API detected that an AdditionalFieldDefinition is not of an appropriate type.
        /// </summary>
        public static readonly Int32 DotNetFieldIsNotOfAppropriateType = 1299;

        /// <summary>
        /// API detected that an AdditionalFieldDefinition is not of an appropriate type.
        /// </summary>
        public static readonly Int32 DotNetFieldDefinitionIsNotOfAppropriateType = 1300;

        /// <summary>
        /// Returned when the API server detects that a caller has inappropriate permissions to modify task.
        /// </summary>
        /// <remarks>
        /// Not used external to API.
        /// </remarks>
        public static readonly Int32 InsufficientSecurityModifyTask = 1301;

        /// <summary>
        /// Returned when the API server detects that a caller has inappropriate permissions to modify milestone.
        /// </summary>
        /// <remarks>
        /// Not used external to API.
        /// </remarks>
        public static readonly Int32 InsufficientSecurityModifyMilestone = 1302;

        /// <summary>
        /// Returned when the API server detects that a caller has inappropriate permissions to view task.
        /// </summary>
        /// <remarks>
        /// Not used external to API.
        /// </remarks>
        public static readonly Int32 InsufficientSecurityViewTask = 1303;

        /// <summary>
        /// Returned when the API server detects that a caller has inappropriate permissions to view milestone.
        /// </summary>
        /// <remarks>
        /// Not used external to API.
        /// </remarks>
        public static readonly Int32 InsufficientSecurityViewMilestone = 1304;

        /// <summary>
        /// Delete flag is not allowed on flag-only folders (all users share the same flags).
        /// </summary>
        public static readonly Int32 DeleteFlagIsNotAllowed = 1305;

        /// <summary>
        /// Cannot set flags because flags are disabled for the folder.
        /// </summary>
        public static readonly Int32 CannotSetFlagsBecauseFlagsAreDisabledForTheFolder = 1306;

        /// <summary>
        /// Cannot set flags because the contact is not in the folder.
        /// </summary>
        public static readonly Int32 CannotSetFlagsBecauseContactIsNotInTheFolder = 1307;

        /// <summary>
        /// Returned when the API server detects that a caller has inappropriate permissions to view custom entity.
        /// </summary>
        /// <remarks>
        /// Not used external to API.
        /// </remarks>
        public static readonly Int32 InsufficientSecurityViewCustomEntity = 1308;

        /// <summary>
        /// Returned when the API server detects that a caller has inappropriate permissions to modify custom entity.
        /// </summary>
        /// <remarks>
        /// Not used external to API.
        /// </remarks>
        public static readonly Int32 InsufficientSecurityModifyCustomEntity = 1309;

        /// <summary>
        /// The API server detects that an operation expects a user contact collection to exist for the target user but none
        /// could not be found.
        /// </summary>
        public static readonly Int32 CannotAddAUserContactBecauseTheUserDoesNotHaveAContactCollection = 1310;

        /// <summary>
        /// The API detected that the app server returned an unexpected result.
        /// </summary>
        public static readonly Int32 AppServerResultUnexpectedDataReturned = 1311;

        /// <summary>
        /// Returned when a contact change requires an appserver UI process but the contact is not in the appserver cache.
        /// </summary>
        public static readonly Int32 AppServerContactCacheRefreshRequired = 1312;

        ////
        //// Major categories SendDataValidValue and SendDataInvalidValue - error codes 1313-4999 reserved for future expansion
        ////

        /// <summary>
        /// Account plan must have open date.
        /// </summary>
        public static readonly Int32 AccountPlanMustHaveOpenDate = 5000;

        /// <summary>
        /// Activity is owned by another user cannot be deleted unless there are no entries and user is admin.
        /// </summary>
        public static readonly Int32 ActivityCannotBeDeleted = 5001;

        /// <summary>
        /// Activity type cannot be deleted unless user is admin and activity type is not
        /// used by any activities and is not linkable to appointments.
        /// </summary>
        public static readonly Int32 ActivityTypeCannotBeDeleted = 5002;

        /// <summary>
        /// Activity type group cannot be deleted as it is in use by an activity type.
        /// </summary>
        public static readonly Int32 ActivityTypeGroupCannotBeDeleted = 5003;

        /// <summary>
        /// Activity type group names cannot be edited once created.
        /// </summary>
        public static readonly Int32 ActivityTypeGroupNameCannotBeEdited = 5004;

        /// <summary>
        /// Activity type group cannot be deleted as it is in use by an activity type.
        /// </summary>
        public static readonly Int32 ActivityTypeGroupUsedByActivityType = 5005;

        /// <summary>
        /// Activity type names cannot be edited once created.
        /// </summary>
        public static readonly Int32 ActivityTypeNameCannotBeEdited = 5006;

        /// <summary>
        /// Activity type is not linkable to appointments.
        /// </summary>
        public static readonly Int32 ActivityTypeNotLinkableToAppointment = 5007;

        /// <summary>
        /// Activity type cannot be deleted as it is in use by an activity.
        /// </summary>
        public static readonly Int32 ActivityTypeUsedByActivity = 5008;

        /// <summary>
        /// An additional field that supports only Person contacts can only be added to a Person contact.
        /// </summary>
        public static readonly Int32 AddCompanyOnlyAdditionalFieldToPerson = 5009;

        /// <summary>
        /// Company to person links can only be made into Person only folders.
        /// </summary>
        public static readonly Int32 AddCompanyToPersonOnlyFolder = 5010;

        /// <summary>
        /// API cannot 'add' folder specific mailing addresses to the main resource via the add contact method, only the 'update' contact method can add those addresses.
        /// </summary>
        public static readonly Int32 AddContactDoesNotSupportAddingFolderSpecificMailingAddresses = 5011;

        /// <summary>
        /// An additional field that supports only Company contacts can only be added to a Company contact.
        /// </summary>
        public static readonly Int32 AddPersonOnlyAdditionalFieldToCompany = 5012;

        /// <summary>
        /// Person to Company links can only be made into 'Company Only' folders.
        /// </summary>
        public static readonly Int32 AddPersonToCompanyOnlyFolder = 5013;

        /// <summary>
        /// Trying to add a project client with the same name as the project primary key produces this error.<br />
        /// It is disallowed, because such a configuration could cause unknown issues in the UI.
        /// </summary>
        public static readonly Int32 AddProjectClient = 5014;

        /// <summary>
        /// A relationship between 2 different projects, but neither of them are hierarchical that do not share the same module as
        /// defined by the project type is not allowed.
        /// </summary>
        public static readonly Int32 AddProjectRelationshipBothProjectsMustShareSameModule = 5015;

        /// <summary>
        /// Returned when the server detects a caller wants to have created two or more hierarchical relationships for a project,
        /// which is not allowed.
        /// </summary>
        public static readonly Int32 AddProjectRelationshipParentAlreadyExists = 5016;

        /// <summary>
        /// Returned when the server detects a caller wants to have created a relationship which already exists between two projects which
        /// is not allowed.
        /// This error originated from the 10.1 era, but externally it has always reported during both add and update requests as this error code.
        /// </summary>
        public static readonly Int32 RelationshipAlreadyExists = 5017;

        /// <summary>
        /// This is a new throw of this error during Update project work, however the error type existed in 10.1.B<br/>
        /// Adding a project has presale contact input but no firm contact?<br />
        /// Due to 'dryrun' apse needs to be added before the project has a project ID number, therefore the firm ID must be provided as
        /// the contact ID's role type is used for determining which roles are visible during the add.
        /// </summary>
        public static readonly Int32 AddProjectWellKnownRoleFirmContactIdNull = 5018;

        /// <summary>
        /// Returned when a programmer attempts to add an APE to a customer contact which is not possible.
        /// </summary>
        public static readonly Int32 ApesCanOnlyBeSharedOnAnAssociatedCompany = 5019;

        /// <summary>
        /// Returned when an attempt is made to find APEs but the contact Id was not supplied
        /// </summary>
        public static readonly Int32 ApesContactIdRequiredWhenFindingApes = 5020;

        /// <summary>
        /// Returned if additional properties such as name populated when id populated.
        /// </summary>
        public static readonly Int32 ApesNoOtherCriteriaAreAllowedForFindById = 5021;

        /// <summary>
        /// Returned when the API server detects that a caller did not specify 'any' search criteria in the find contact methods.
        /// </summary>
        public static readonly Int32 AtLeastOneSearchCriteriaMustBeSpecified = 5022;

        /// <summary>
        /// Returned when the API server detects that a caller has attempted to add both a user and firm contact at the same time, and one of the two
        /// was added into any folder other than a special folder.<br />
        /// This means that though its possible for a user contact to have a firm contact, only a firm contact can be added to a folder, and that as
        /// a result of the firm affiliation.
        /// </summary>
        public static readonly Int32 CannotAddFirmAndUserContactsInSpecialFolder = 5023;

        /// <summary>
        /// Returned when the server detects that an attempt is being made by a caller to create a personal 'knows' or 'my knows' relationship to
        /// another system user. This is not allowed.
        /// </summary>
        public static readonly Int32 CannotAddOrModifyKnowsRelationshipOfAnotherUser = 5024;

        /// <summary>
        /// Returned when the user requests to search for APEs by ID while logged in as a 'User Contact'.
        /// </summary>
        public static readonly Int32 CannotSearchForApesByIdInContextOfUserContact = 5025;

        /// <summary>
        /// This error code has been replaced by InvalidOperationRelationshipNotAllowed.
        /// </summary>
        public static readonly Int32 DotNetAddContactAddKnowsRelationshipInvalidContacts = 5026;

        /// <summary>
        /// Returned when the dot net API detects it cannot create a knows relationship for a contact because the relationship type did
        /// not return one which is sufficient.
        /// </summary>
        public static readonly Int32 DotNetAddKnowsRelationshipInvalidRelationshipType = 5027;

        public static readonly Int32 DotNetCannotChangeCompanyName = 5028;

        /// <summary>
        /// Returned when the dot net API detects you cannot set the source folder id if the contact has an id (after find for instance).
        /// </summary>
        public static readonly Int32 DotNetCannotSetSourceFolderIfIdIsSet = 5029;

        /// <summary>
        /// Returned when the dot net API detects that you cannot use a single criteria to find contacts in multiple folders.
        /// </summary>
        public static readonly Int32 DotNetCannotSpecifyMultipleFoldersOnFindContacts = 5030;

        /// <summary>
        /// Returned when the dot net API detects the user instance method purpose is an error since there is no server side operation
        /// defined to support it.
        /// </summary>
        public static readonly Int32 DotNetCurrentUserNullListing = 5031;

        /// <summary>
        /// Returned when the dot net API detects that the adding a folder specific mailing address to the Contact object. This
        /// is not allowed as the user must first set the ContactId on that object.
        /// </summary>
        public static readonly Int32 DotNetFolderSpecificMailingAddressContactIdNull = 5032;

        /// <summary>
        /// Returned when the dot net API detects that the adding a folder specific mailing address to the Contact object. This
        /// is not allowed as the user must first set the  source FolderId on that object.
        /// </summary>
        public static readonly Int32 DotNetFolderSpecificMailingAddressFolderIdNull = 5033;

        /// <summary>
        /// Returned when the dot net API detects that the contact object specified in UserAttendee construct or is using the parent folder not
        /// be API contact or it is a user contact, but has no parent firm contact.
        /// </summary>
        public static readonly Int32 DotNetInvalidContactNotFirm = 5034;

        /// <summary>
        /// Returned when the dot net API detects that the contact object specified in a UserAttendee construct or is using the parent folder not
        /// be an API user contact, but instead refers to a firm contact.
        /// </summary>
        public static readonly Int32 DotNetInvalidContactNotUser = 5035;

        /// <summary>
        /// Returned when the API detects DAL object graphs which indicate that multiple add paths are being invoked (but not database add is made).
        /// For instance, only a user object is provided, which is invalid, or an add object is provided and it also has either firm or user object with one or more
        /// of those being an 'add" or 'new' object when only one can (presumably due to the nature of the server side api).
        /// </summary>
        public static readonly Int32 DotNetInvalidOperationAddId = 5036;

        /// <summary>
        /// Contact id is missing on an method requires it.
        /// </summary>
        public static readonly Int32 DotNetInvalidOperationMissingId = 5037;

        /// <summary>
        /// Returned when the API detects that there is no known user to add the specified firm contact.
        /// </summary>
        public static readonly Int32 DotNetInvalidParameterUserFirmScopeAddContact = 5038;

        /// <summary>
        /// Returned when the API detects the primary key attribute exists for more than one location type
        /// </summary>
        public static readonly Int32 DotNetNonUniqueLocationTypeId = 5039;

        /// <summary>
        /// Returned when the API server detects a programmer attempted to invoke a manager method with a parameter that was null.
        /// </summary>
        public static readonly Int32 DotNetNullManagerMethodParameter = 5040;

        /// <summary>
        /// Returned when the API server detects that the calling update method operation is not valid for this type of contact.
        /// </summary>
        public static readonly Int32 DotNetUpdateContactAddKnowsRelationshipInvalidContacts = 5041;

        /// <summary>
        /// Returned when the server detects the caller is wanting to add the same contact to a project more than once.
        /// </summary>
        public static readonly Int32 ContactAlreadyExistsOnProject = 5042;

        /// <summary>
        /// Returned when the server detects the caller is wanting to remove a contact from a project, but the contact is not
        /// a member of the project.
        /// </summary>
        public static readonly Int32 ContactDoesNotExistOnProject = 5043;

        /// <summary>
        /// Returned when there is a request to add a 'My Knows' relationship, but the contact id isn't set
        /// to the user's firm contact.
        /// </summary>
        public static readonly Int32 ContactIdForMyKnowsRelationshipMustBeUsersFirmContactId = 5044;

        /// <summary>
        /// Returned when API detects invalid contact state value that can not be parsed properly.
        /// </summary>
        public static readonly Int32 ContactStateResourceFormatError = 5045;

        /// <summary>
        /// Returned when the server detects a request to add an activity type group which has a duplicate name.
        /// </summary>
        public static readonly Int32 DuplicateActivityTypeGroupName = 5046;

        /// <summary>
        /// Returned when the server detects a request to add an activity type which has a duplicate name.
        /// </summary>
        public static readonly Int32 DuplicateActivityTypeName = 5047;

        /// <summary>
        /// Returned when the server detects a caller tries to add a folder of the same name as the requested add.
        /// </summary>
        public static readonly Int32 DuplicateFolderName = 5048;

        /// <summary>
        /// Returned when the server detects a caller wants to change a folders class from a non contact one to a contact one
        /// and the admin override indicator <see cref="Folder.EnableAdministratorOverride" /> isn't properly set.
        /// </summary>
        public static readonly Int32 EditFolderContactTypeCannotChangeFolderClass = 5049;

        /// <summary>
        /// Returned when the User object has not set UserAttendee and the contact is not set on the Activity Object.
        /// </summary>
        public static readonly Int32 EitherContactIdOrRelatedContactIdMustBePopulated = 5050;

        /// <summary>
        /// On a request by the client to add an appointment at least one of either the start time or end time of the appointment must be provided.
        /// </summary>
        public static readonly Int32 EitherStartTimeOrEndTimeMustBePopulated = 5051;

        /// <summary>
        /// Returned when the server detects that an activity may not have an expiration of 'never' as the days are locked 'on'.
        /// </summary>
        public static readonly Int32 ExpirationDaysCannotBeEdited = 5052;

        /// <summary>
        /// Returned when the server detects that an activity cannot have its expiration days overridden.
        /// <see cref="Settings.ExpirationDaysOverrideIndicator"/>
        /// </summary>
        public static readonly Int32 ExpirationOverrideIndicatorCannotBeEdited = 5053;

        /// <summary>
        /// Returned when the server detects the override value within an activity session object is locked (only globally defined value may be used).
        /// </summary>
        public static readonly Int32 ExpirationOverridingNotAllowedForActivityType = 5054;

        /// <summary>
        /// Returned when the server detects the caller is attempting to modify an object which is externally owned, which is not allowed.
        /// </summary>
        public static readonly Int32 ExternallyOwnedObjectsCannotBeUpdated = 5055;

        /// <summary>
        /// Returned when a group member's firm contact record ID is not populated and their personal user contact record ID is populated.
        /// </summary>
        public static readonly Int32 FirmAndUserOnlyAllowedForAddContact = 5056;

        /// <summary>
        /// Returned when a caller tries to use a folder-specific activity type with a folder for an activity.
        /// </summary>
        public static readonly Int32 FolderActivityDoesNotAllowProjectRelatedInput = 5057;

        /// <summary>
        /// Returned when server detects that a global activity can not relates to folder or project.
        /// </summary>
        public static readonly Int32 GlobalActivityDoesNotAllowFolderOrProjectRelatedInput = 5058;

        /// <summary>
        /// Returned when the user object is null, has no eyimage, required for building an HomeAPE.
        /// </summary>
        public static readonly Int32 HomeApeForCompany = 5059;

        /// <summary>
        /// Returned when the server detects a caller wants to make an IAC only contact a member of a folder or project related activity.
        /// </summary>
        public static readonly Int32 IacOnlyContactNotAllowedForProjectOrFolderSpecificActivity = 5060;

        /// <summary>
        /// Returned when the server detects an attempt by a caller to create an IAD contact which is a contact in an activity,
        /// but that activity is folder-specific or project-specific, neither of which are allowed.
        /// </summary>
        public static readonly Int32 IacOnlyContactsCanOnlyBeAddedToPrivateActivitiesOfGlobalContext = 5061;

        /// <summary>
        /// Returned when the server detects the input object identifier is set on the add, when only null or 0 are accepted.
        /// </summary>
        public static readonly Int32 IdCannotBeSetForAdd = 5062;

        /// <summary>
        /// Returned when the server detects the input object identifier is not set on an update, which is always required.
        /// </summary>
        public static readonly Int32 IdMustBeSetForUpdate = 5063;

        /// <summary>
        /// Returned when a caller sets a contact ID, but one which is not in the folder(s) the caller is also wanting to operate on.
        /// </summary>
        public static readonly Int32 IfContactIdIsPopulatedDoNotPopulateContactFolderId = 5064;

        /// <summary>
        /// Returned when callers set the ContactId property, but also the RelatedContactFolderId property.
        /// </summary>
        public static readonly Int32 IfRelatedContactIdIsPopulatedDoNotPopulateRelatedContactFolderId = 5065;

        /// <summary>
        /// Returned when the server detects the caller is providing an ID which is not found in the database.
        /// </summary>
        public static readonly Int32 InputIdNotFoundInDatabase = 5066;

        /// <summary>
        /// Returned when the server detects the caller does not have sufficient permissions to access the target project.
        /// </summary>
        public static readonly Int32 InsufficientSecurityProjectAccessRights = 5067;

        /// <summary>
        /// Returned when the caller does not have sufficient permissions to update a contact.
        /// </summary>
        public static readonly Int32 InsufficientSecurityUpdateContact = 5068;

        /// <summary>
        /// Returned when the server detects the caller is trying to use an activity ID parameter which is not valid.
        /// </summary>
        public static readonly Int32 InvalidActivityId = 5069;

        /// <summary>
        /// Returned when the server detects that the caller has provided an addition field boolean value that does not have an 'in range' value. (0 or 1 only)
        /// </summary>
        public static readonly Int32 InvalidAdditionalFieldBooleanValue = 5070;

        /// <summary>
        /// Returned when the server detects an addition field user value which is not valid.
        /// </summary>
        public static readonly int InvalidAdditionalFieldUserValue = 5071;

        /// <summary>
        /// Returned when the server detects the caller is trying to use an appointment ID parameter which is not valid.
        /// </summary>
        public static readonly Int32 InvalidAppointmentId = 5072;

        /// <summary>
        /// Returned when the server detects that the value of an input parameter is considered to be invalid.
        /// </summary>
        public static readonly Int32 InvalidArgument = 5073;

        /// <summary>
        /// Returned when the server detects that a list that was provided is empty.
        /// </summary>
        public static readonly Int32 InvalidArgumentListIsEmpty = 5074;

        /// <summary>
        /// Returned when the server detects that the caller has set a contact ID that is not a firm contact when a firm contact is required.
        /// Example: - You may not add a mailing address to a user personal data record.
        /// </summary>
        public static readonly Int32 InvalidArgumentMustBeAFirmContactId = 5075;

        /// <summary>
        /// Returned when the server detects that the caller has set a contact ID that is not a user contact when a user contact is required (a personally defined entry).
        /// </summary>
        public static readonly Int32 InvalidArgumentMustBeAUserContactId = 5076;

        /// <summary>
        /// Returned when the value for a column should be null and is not null, or the scheme of requirement is not satisfied.
        /// </summary>
        public static readonly Int32 InvalidArgumentShouldBeNull = 5077;

        /// <summary>
        /// Returned when the server detects the caller is trying to use a folder ID parameter which is not valid.
        /// </summary>
        public static readonly Int32 InvalidFolderId = 5078;

        /// <summary>
        /// Returned when the server detects the caller is trying to use a project ID parameter which is not valid.
        /// </summary>
        public static readonly Int32 InvalidProjectId = 5079;

        /// <summary>
        /// Returned when the server detects the caller is trying to use a project module ID which is not valid.
        /// </summary>
        public static readonly Int32 InvalidProjectModuleId = 5080;

        /// <summary>
        /// Returned when the server detects the caller is trying to use a project relationship type ID parameter which is not valid.
        /// </summary>
        public static readonly Int32 InvalidProjectRelationshipTypeId = 5081;

        /// <summary>
        /// Returned when the server detects the caller is trying to use a project type ID parameter which is not valid.
        /// </summary>
        public static readonly Int32 InvalidProjectTypeId = 5082;

        /// <summary>
        /// Returned when the server detects a proxy caller is wanting to access a system feature they are not allowed to access.
        /// </summary>
        public static readonly Int32 InvalidProxyTarget = 5083;

        /// <summary>
        /// Returned when a user contact input address does not have a type (Home, Mailing, Work, and Other are the only valid ones).
        /// </summary>
        public static readonly Int32 InvalidUserContactAddressType = 5084;

        /// <summary>
        /// Returned when a user contact input electronic address does not have a recognized type (Email, Fax and Internet are the only valid ones).
        /// </summary>
        public static readonly Int32 InvalidUserContactElectronicAddressType = 5085;

        /// <summary>
        /// Returned when a user contact input phone does not have a type (Phone, Mobile, Pager are the only valid ones).
        /// </summary>
        public static readonly Int32 InvalidUserContactPhoneType = 5086;

        /// <summary>
        /// Returned when a caller trys to determine is former relationship data for a relationship type.
        /// </summary>
        public static readonly Int32 IsFormerIsNotAllowedByTheRelationshipType = 5087;

        /// <summary>
        /// Returned when a caller is trying to set the Is Private when the relationship type is not 'knows'.
        /// </summary>
        public static readonly Int32 IsPrivateIsOnlyValidForKnowsRelationships = 5088;

        /// <summary>
        /// Returned when the server detects the caller is wanting to add an activity where it is regarding a contact, but was not
        /// also added into a folder or project as it was the 'vehicle' for adding that folder.
        /// </summary>
        public static readonly Int32 IsRegardingContactWhenTrueDoesNotAllowFolderOrProjectId = 5089;

        /// <summary>
        /// Returned when the server detects an attempt to 'edit' the contact within the condition settings of an activity,<br />
        /// however doing so would exclude the contact the system require exist within that collection.
        /// </summary>
        public static readonly Int32 LinkIndicatorCannotBeEdited = 5090;

        /// <summary>
        /// Returned when the server returns multiple record candidates and no single one can be returned.
        /// </summary>
        public static readonly Int32 MultipleRecordsMatchedNothingReturned = 5091;

        /// <summary>
        /// Returned when the callers input includes a multi-value additional field with no data (field with data present, but value absent?)
        /// </summary>
        public static readonly Int32 MultiValueAdditionalFieldMustHaveAtLeastOneValue = 5092;

        /// <summary>
        /// Returned when API detects no destinations or other location properties are populated.
        /// </summary>
        public static readonly Int32 NoAddressPropertiesArePopulated = 5093;

        /// <summary>
        /// Returned when input to a find contact method (contact management) has an identifier and other criteria.<br />
        /// The server only allows for an identifier if this is true, otherwise it returns this error code.
        /// </summary>
        public static readonly Int32 NoOtherCriteriaAreAllowedForFindById = 5094;

        /// <summary>
        /// Returned when the server detects an add contact type method that has not yet been implemented.
        /// </summary>
        public static readonly Int32 NotImplementedAddContactTypes = 5095;

        /// <summary>
        /// Returned when the server detects a caller is wanting to link a company contact into a context (folder) that
        /// is limited to folders who have person only contacts.
        /// </summary>
        public static readonly Int32 OnlyFirmContactsCanBeLinkedIntoFolders = 5096;

        /// <summary>
        /// Returned when the server detects that an attempt is being made to link an APE to a user contact, which is not possible.
        /// </summary>
        public static readonly Int32 OnlyFirmContactsCanShareApes = 5097;

        /// <summary>
        /// Returned when the server detects an attempt by the caller to add a non knows relationship using the knows package.
        /// </summary>
        public static readonly Int32 OnlyKnowsRelationshipAllowed = 5098;

        /// <summary>
        /// Returned when the API detects more than one user contact collection on the desktop user account, which should never happen as each user
        /// has only one personal id, which has only one personal database (thus only one user contact collection).
        /// </summary>
        public static readonly Int32 OnlyOneContactCollectionAllowedForActivityUser = 5099;

        /// <summary>
        /// Returned when the input object parameter PageSize has a value of less than 1 (paging must have a fetch size of at least 1).
        /// </summary>
        public static readonly Int32 PageSizeCannotBeNegative = 5100;

        /// <summary>
        /// Returned when only a relationship is set (no Id, RelatedContactId, etc).
        /// </summary>
        public static readonly Int32 PrivateKnowsRelationshipsAreNotValid = 5101;

        /// <summary>
        /// Returned when a caller trys to use a project-only activity with a folder.
        /// </summary>
        public static readonly Int32 ProjectActivityDoesNotAllowFolderRelatedInput = 5102;

        public static readonly Int32 RelatedContactIdForMyKnowsRelationshipMustBeIdOfTheContact = 5103;

        /// <summary>
        /// Returned when the server detects a caller wants to have created a relationship which already exists between two projects which
        /// is not allowed.
        /// </summary>
        public static readonly Int32 AddProjectRelationshipRelationshipAlreadyExists = 5104;

        /// <summary>
        /// Returned when the server detects a caller has attempted to create a relationship of a relationship type who has no firm contact connection
        /// for one entity and cannot support linking companies to companies.
        /// </summary>
        public static readonly Int32 RelationshipTypeDoesNotSupportCompanyCompany = 5105;

        /// <summary>
        /// Returned when the server detects a caller has attempted to create a relationship of a relationship type who has no user contact connection
        /// for one entity and cannot support linking companies to people.
        /// </summary>
        public static readonly Int32 RelationshipTypeDoesNotSupportCompanyPerson = 5106;

        /// <summary>
        /// Returned when the server detects a caller has attempted to create a relationship of a relationship type who has no user contact connection
        /// for one entity and cannot support linking people to companies.
        /// </summary>
        public static readonly Int32 RelationshipTypeDoesNotSupportPersonCompany = 5107;

        /// <summary>
        /// Returned when the server detects a caller has attempted to create a relationship of a relationship type who is a knows relationship and
        /// one does not exist, so the people to people relationship is not supported.
        /// </summary>
        public static readonly Int32 RelationshipTypeDoesNotSupportPersonPerson = 5108;

        /// <summary>
        /// Returned when the inverse relationship type is no the inverse of the primary relationship type.
        /// </summary>
        public static readonly Int32 RelationshipTypeIsInconsistentWithConverseRelationshipType = 5109;

        /// <summary>
        /// Returned when the server detects a caller has set the 'occurs for project' indicator into a role and the module
        /// for that project does not allow this type of role (<see cref="RoleType.OccursForProject"/> property)
        /// </summary>
        public static readonly Int32 RoleCannotOccurForProject = 5110;

        /// <summary>
        /// Returned when the server detects the caller is attempting to use a role-with-contact add function to add a role, but a
        /// role is not specified in the input parameters.
        /// </summary>
        public static readonly Int32 RoleMustBeAssigned = 5111;

        /// <summary>
        /// Returned when the server detects an indicator of search which is not editable.
        /// </summary>
        public static readonly Int32 SearchIndicatorCannotBeEdited = 5112;

        /// <summary>
        /// Returned when the server detects a requests to add/update a marketing list with the 'can have sponsor' indicator does not match the records in marketing list,
        /// such as an update marketing list which indicates the marketing list cannot have a sponsor, but has entries for sponsors.  This error occurs when the
        /// server detects that the list contains sponsors when the input indicator is false.
        /// </summary>
        public static readonly Int32 SponsorsCannotBeUpdated = 5113;

        /// <summary>
        /// Returned when the server detects a request to add sponsors to a marketing list with the 'can have sponsor' indicator does not match the records in marketing list,
        /// such as an add sponsor request where the indicator is false for the list.
        /// </summary>
        public static readonly Int32 SponsorsCanOnlyBeAddedToMarketingListsWithSponsorship = 5114;

        /// <summary>
        /// Returned when a caller inputs a start date which is larger than the end date.
        /// </summary>
        public static readonly Int32 StartDateCannotBeGreaterThanEndDate = 5115;

        /// <summary>
        /// Returned if caller attempts to promote a special contact which is not currently a firm, such as 'System and RCU', 'Unknown', or 'Unknown Company'.
        /// </summary>
        public static readonly Int32 UnknownContactCannotBePromoted = 5117;

        /// <summary>
        /// This se does not seem to be used anywhere.
        /// </summary>
        public static readonly Int32 UnlinkedAttendeeIdAlreadyExists = 5118;

        /// <summary>
        /// Returned when server detects an update request on an activity that has 'Edit/Delete restriction' as 'originator' and the user requesting
        /// the update is not the originator.
        /// </summary>
        public static readonly Int32 UpdateNotAllowedOnActivityWhenEditRestrictIsOriginatorAndUserNotOriginator = 5119;

        /// <summary>
        /// Returned when the detects a caller has requested for an ADD update actions to occur on a base object, but the base object is not a new one.
        /// </summary>
        public static readonly Int32 UpdateWithAddActionForBaseObject = 5120;

        /// <summary>
        /// Returned when the callers update requested status and global action indicator flag are both set to DoNothing.  This falls under the rule that at least one
        /// indicator must not be `DoNothing`, which does not allow for two indicators of such a value.
        /// </summary>
        public static readonly Int32 UpdateWithAllDoNothing = 5121;

        /// <summary>
        /// Returned when the server detects a caller has requested for a DELETE operation to occur on a base object.
        /// </summary>
        public static readonly Int32 UpdateWithDeleteActionForBaseObject = 5122;

        /// <summary>
        /// Returned when the API detects that a user contact address has a description.
        /// </summary>
        public static readonly Int32 UserContactAddressCannotHaveADescription = 5123;

        /// <summary>
        /// Returned when the API detects that a user contact electronic address has a description (DescriptionField).
        /// </summary>
        public static readonly Int32 UserContactElectronicAddressCannotHaveADescription = 5124;

        /// <summary>
        /// Returned when a caller is trying to add a 'my knows' relationship to the api user, but there is no firm contact for this user (bad contract or data).
        /// </summary>
        public static readonly Int32 UserWithoutFirmContactCannotAddMyKnowsRelationship = 5125;

        /// <summary>
        /// Returned when a API user does not have a user contact collecion, which is required for the user to add any user contact.
        /// </summary>
        public static readonly Int32 UserWithoutUserContactCollectionCannotAddUserContact = 5126;

        /// <summary>
        /// Returned when the API detects that the assigned FOLDER property of an Activity object is not null and the other property VISIBILITY has a value set to GLOBAL.
        /// As an example to this check the Activity.Folder should be null if the A action.Visibility is set to ActivityVisibility.Global.
        /// </summary>
        public static readonly Int32 VisibilityCannotBeSetAsFolderOrProjectForGlobalActivity = 5127;

        /// <summary>
        /// Returned when the server detects an attempt to 'edit' the watch indicator, which is controlled by the server (not user editable).
        /// </summary>
        public static readonly Int32 WatchIndicatorCannotBeEdited = 5128;

        /// <summary>
        /// Returned when the server detects a find contact request that included an advanced search criteria object and a search criteria object that is empty.
        /// </summary>
        public static readonly Int32 WeCannotHaveBothAdvancedSearchCriteriaAndSearchCriteriaEmpty = 5129;

        /// <summary>
        /// Returned when the API detects a find contact request that included both an advanced search criteria object and a search criteria object that is populated,
        /// which is invalid.
        /// </summary>
        public static readonly Int32 WeCannotHaveBothAdvancedSearchCriteriaAndSearchCriteriaPopulated = 5130;

        /// <summary>
        /// Returned when the server detects a caller has inappropriate permissions to add a contact to the required folder when moving a contact to another folder.
        /// </summary>
        public static readonly Int32 InsufficientSecurityAddContactRequiredForTheMovedToFolderId = 5131;

        /// <summary>
        /// <para>This error could be retired as it is never seen as the controlling magic string operation has remained in the operational database code base.
        /// However the code is in. If the report requests a client-side pre-detection of this error that is prompting the magic for this folder type misconfiguration,
        /// then that code must be relocated to the API client.
        /// Prior to 10.2 API implementation the error message was 'You cannot add users to this Account Plan folder' and was sourced from IA.DotNet's ODataStorable.cs</para>
        /// </summary>
        [Obsolete("This error code is obsolete.", false)]
        public static readonly Int32 CannotAddUserContactsToAccountPlan = 5132;

        /// <summary>
        /// Supplied value is not a valid data type for the field being searched<br/>
        /// </summary>
        public static readonly Int32 InvalidSearchValue = 5133;

        /// <summary>
        /// Invalid search attribute<br/>
        /// </summary>
        public static readonly Int32 InvalidSearchAttribute = 5134;

        /// <summary>
        /// Invalid logical operation for a search value<br/>
        /// E.g. greater-than on a character field<br/>
        /// </summary>
        public static readonly Int32 InvalidSearchOperation = 5135;

        /// <summary>
        /// Search expression provided cannot be interpreted<br/>
        /// </summary>
        public static readonly Int32 IncorrectSearchExpression = 5136;

        /// <summary>
        /// Search operation cannot be supported by the search engine<br />
        /// E.g. case-insensitive search on character fields<br />
        /// </summary>
        public static readonly Int32 UnsupportedSearchOperation = 5137;

        /// <summary>
        /// This error indicates that the API caller has attempted to add Notes for a Firm contact, but though this
        /// is technically possible, the correct method should be used by API callers as this ability will be deprecated in the
        /// future.
        /// </summary>
        public static readonly Int32 FirmContactsCannotHaveUserNotes = 5138;

        /// <summary>
        /// This error indicates that the API caller has attempted to add Notes for a User contact, but this is not allowed.
        /// </summary>
        public static readonly Int32 UserContactsCannotHaveFirmNotes = 5139;

        /// <summary>
        /// Returned when server detects a request to set a contact to firm and user scope, when only IaDataModel contact scope is allowed.
        /// </summary>
        public static readonly Int32 DotNetCannotSetContactToFirmAndUserScope = 5140;

        /// <summary>
        /// The project security entity and accessor collection already exists.
        /// </summary>
        public static readonly Int32 ProjectSecurityWithEntityAndAccessorAlreadyExists = 5141;

        /// <summary>
        /// The project security entry's view and edit values are invalid.
        /// </summary>
        public static readonly Int32 InvalidProjectSecurityViewAndEditSetting = 5142;

        /// <summary>
        /// Returned when the server detects a caller is wanting to link a user contact when its not allowed to do so.
        /// </summary>
        public static readonly Int32 OnlyFirmContactsCanBeMovedToFolder = 5143;

        /// <summary>
        /// Returned when the server detects a caller has inappropriate permissions to Delete contact from source folders of contacts when moving a contact to another folder.
        /// </summary>
        public static readonly Int32 InsufficientSecurityDeleteContactRequiredForEachSourceFolderId = 5144;

        /// <summary>
        /// return error code, when user have no permission to add link for source folders.
        /// </summary>
        public static readonly Int32 InsufficientSecurityAddLinkRequiredForEachSourceFolderId = 5145;

        /// <summary>
        /// Reports that there is an attempt to set a single additional field value with a multi-value entity.
        /// </summary>
        /// <see cref="UnableToLocateAppropriateAdditionalFieldDefinition" /> - If this happens, there is a more fundamental error in development.
        public static readonly Int32 DotNetCannotUseSingleValueForMultiValueFields = 5146;

        /// <summary>
        /// Reports that during access to a project came to failure due to an inabibility to create a Project object. This is an indication that a very fundamental of the regular
        /// API no longer works, and is considered a major failure of the API update to support 10.2.
        /// </summary>
        public static readonly Int32 DotNetCouldNotLocatePrimaryTypeWhenBuildingProject = 5147;

        /// <summary>
        /// Reports that the method to update a given module type, was unable to find an appropriately typed domain object to update.
        /// </summary>
        public static readonly Int32 DotNetCouldNotLocateAppropriateProjectCacheByModule = 5148;

        /// <summary>
        /// Returned when the starting 'project from' property in a find relationship request (ProjectResource) has a module, but that module does not match that
        /// of the object being searched.  This typically occurs when the caller is using a Matter project and setting the 'from project module' property to
        /// a different module type (such as opportunity).  If you must request a different module specific project type, those must populate the LinkedProjectId
        /// properties to match the project being searched, and then the ProjectId property to the one for the target searched (there is no way to use this API to to
        /// find projects linked to other projects who are not of the same module).
        /// </summary>
        public static readonly Int32 FindProjectRelationshipModuleIdDoesNotMatchStartingProject = 5149;

        /// <summary>
        /// Returned when the API detects a an error in the paging mechanism: when max pages are done for 'a set', there is no next page
        /// </summary>
        public static readonly Int32 DotNetMaxPageHasNextPageError = 5150;

        /// <summary>
        /// Input indicates paging mode is set to none, but a page size is supplied.
        /// This is client side validation added to the API for 10.2, as previously this error was only detected on the server.
        /// </summary>
        public static readonly Int32 DotNetPagingModeSetToNoPagingAndPageSizeSpecified = 5151;

        /// <summary>
        /// Returned when role types requested for a project have multiple module assignments, which causes a client-side error as only associating a project type with a
        /// single module is allowed.
        /// </summary>
        public static readonly Int32 FindProjectRoleTypesInconsistentModule = 5152;

        /// <summary>
        /// Returned when Data Community Management additional field value entity constraints are violated.
        /// </summary>
        public static readonly Int32 AdditionalFieldValueConstraintViolation = 5153;

        /// <summary>
        /// Returned when the caller attempts to modify an externally owned record (like 'system iaedit' DCM's prepackaged entities)
        /// </summary>
        public static readonly Int32 CannotEditExternallyOwnedAdditionalFieldValuesSystemIaEdit = 5154;
        
        /// <summary>
        ///Returned when required field is not present in request data
        /// </summary>
        public static readonly Int32 CustomEntityRequiredFieldNullOrEmpty = 5155;

        /// <summary>
        /// The server detects an attempt to add or update a private activity where the originator is another user of the system, which is not allowed.
        /// </summary>
        public static readonly Int32 CannotAddOrModifyPrivateActivityWithAnotherUserAsOriginatorId = 5156;

        /// <summary>
        /// The API detects that a caller is asking for a user contact of a user other than the one they are logged in as, which is not allowed.
        /// </summary>
        public static readonly Int32 CannotAccessUserContactOfAnotherUser = 5157;

        /// <summary>
        /// The server detects an attempt to add a user contact into an activity which also has a firm that contact links to, but the caller
        /// does not have access to that folder the firm is in.  This is an attempt to prevent IAC indicators being used to 'weasel' into
        /// a folder they may not have access to, such as use who doesn't have access to Account X being able to attach their
        /// user contact to the firm contact for Account X.
        /// </summary>
        public static readonly Int32 CannotAddUserContactWithLinkedInaccesibleFirmContactToActivity = 5158;

        /// <summary>
        /// Returned when the server detects the target contact cannot be added to the activity either as an 'incurs' or 'IAC' contact since the
        /// target folder for the activity cannot support having a member that is also member of another folder in a way that it can access
        /// (such as global to contact, contact to project, etc as it violates some rule that maybe doesn't exist in the desktop that is being
        /// caught as a error in the general server).
        /// </summary>
        public static readonly Int32 CannotAddInaccessibleFirmContactToActivity = 5159;

        /// <summary>
        /// This error is returned when one attempts to remove all the contacts (more than one) from a folder during a Move Contact operation with the input
        /// parameter <see cref="MoveResource.RemoveSource" /> set to true. <br />
        /// </summary>
        public static readonly Int32 CannotUnlinkContactFromSourceFolder = 5160;

        /// <summary>
        /// This database source does not support paging.  Returned on any qsq request that has paging (if <see cref="SearchContext.PageSize"/>
        /// is non-zero) when ANY of the specified iterable sources are not backed by a sql database that we support paging on
        /// (currently just relational live and panorama).
        /// </summary>
        /// /// <remarks>
        /// This error code is not used externally as the original dot net code throws this error on the client side, whereas it is unknown where the
        /// code is type checked against the sql type.
        /// </remarks>
        public static readonly Int32 PagingNotSupported = 5161;

        /// <summary>
        /// Returned when API detects the project status element is null and the have input to be applied to the server operation.
        /// </summary>
        public static readonly Int32 ProjectStatusCannotBeNull = 5162;

        /// <summary>
        /// Returned when API detects the open date element is null and the have input to be applied to the server operation.
        /// </summary>
        public static readonly Int32 OpenDateCannotBeNull = 5163;

        /// <summary>
        /// Returned when API detects contact to promote is already a firm contact (can only promote user contact).
        /// </summary>
        public static readonly Int32 ContactToPromoteIsAlreadyAFirmContact = 5165;

        /// <summary>
        /// Returned when an unsupported operator is used for a date field in the advanced search criteria
        /// </summary>
        public static readonly Int32 AdvancedSearchUnsupportedOperatorForDateField = 5166;

        /// <summary>
        /// Multi-value fields cannot be used as a sort key
        /// </summary>
        public static readonly Int32 CannotSortByMultiValueField = 5167;

        /// <summary>
        /// Returned when API detects any failure when adding/updating a batch of contacts.
        /// </summary>
        public static readonly Int32 AddBatchError = 5168;

        /// <summary>
        /// Returned when API detects when add/update a batch of contacts and the size of the batch is zero
        /// </summary>
        public static readonly Int32 BatchSizeIsZero = 5169;

        /// <summary>
        /// Returned when API detects wildcard is used during find contact by terms
        /// </summary>
        public static readonly Int32 SearchByTermsWildcardNotSupported = 5170;

        /// <summary>
        /// Returned when API detects there is no any valid character in search by terms cause search criteria is empty
        /// </summary>
        public static readonly Int32 SearchByTermsNoValidCharacters = 5171;

        /// <summary>
        /// Returned when API detects it is trying to add a note and the note already exists.
        /// </summary>
        public static readonly Int32 NoteAlreadyExists = 5172;

        /// <summary>
        /// Returned when a contact cannot be added to a collection as it already exists in the collection.
        /// </summary>
        public static readonly Int32 ContactAlreadyAddedToCollection = 5173;

        /// <summary>
        /// Returned when an appointment entry at the server detects that the calling code intends to update a non-existent appointment.
        /// </summary>
        public static readonly Int32 AppointmentDateMismatch = 5174;

        /// <summary>
        /// Returned when the contact category already exists.
        /// </summary>
        public static readonly Int32 ContactCategoryAlreadyExists = 5175;

        /// <summary>
        /// Returned when the range input to archive does not actually identify a subset of already archived data.
        /// </summary>
        public static readonly Int32 DatabaseArchiveInvalidTimeRange = 5176;

        /// <summary>
        /// Returned when a caller is trying to add a user contact to a project, which is not allowed.
        /// </summary>
        public static readonly Int32 CannotAddUserContactsToProject = 5177;

        /// <summary>
        /// Returned when the API detects that the core additional field 'goes by' has been populated for a contact who is a /user only/ (desktop only) /company/ which is not allowed.
        /// This field cannot be populated for the core additional field 'goes by' has been populated for a contact who is a /user only/ (desktop only) /company/ which is not allowed.
        /// </summary>
        public static readonly Int32 GoesByNotSupportedOnUserOnlyCompanies = 5178;

        /// <summary>
        /// Returned when the API detects that a caller is trying to add an appointment which has configurations that indicate it is being added as Exchange Outlook users
        /// mailbox linked, but the mailbox has already defined an appointment item that the caller is redundantly trying to add.
        /// </summary>
        public static readonly Int32 DuplicateAppointmentExchangeServerId = 5179;

        /// <summary>
        /// Returned when the API detects activity type which is inactive
        /// </summary>
        public static readonly Int32 ActivityTypeInactiveForAppointment = 5180;

        /// <summary>
        /// Returned when the list of contact identifiers being added to a group, or removed from a group, includes one or more contacts which are an alternate version
        /// of another contact already in this operation.
        /// </summary>
        public static readonly Int32 InvalidArgumentContainsAlternateVersionContactIds = 5181;

        /// <summary>
        /// Returned when the list of contact identifiers being added to a group, or removed from a group, includes one or more contacts which are not active
        /// in the target locale(s) as defined in the operation.
        /// </summary>
        public static readonly Int32 InvalidArgumentContainsNotActiveLocaleIds = 5182;

        /// <summary>
        /// Returned when the API detects a request to add a company 'related contact' to a person contact, or vice versa, where the target locales do not match and could
        /// not be matched by the server.
        /// </summary>
        public static readonly Int32 CannotLinkPersonAndCompanyDueToLocaleMismatch = 5183;

        // User Administration / User Synchronization

        /// <summary>
        /// Returned when the user making the call does not have the authority to maintain contact collection synchronization settings.<br/>
        /// e.g. requires iaserver
        /// </summary>
        public static readonly Int32 MissingPermissionToMaintainContactCollectionSyncSettings = 5184;

        /// <summary>
        /// Returned when the input User ID is invalid<br/>
        /// e.g. Input User ID does not exist in the E-Discovery Desktop database.<br/>
        /// Or the input User ID is exist in the E-Discovery Desktop database, but its special user
        /// </summary>
        public static readonly Int32 InvalidUserId = 5185;

        /// <summary>
        /// Returned when the input Contact Collection ID is invalid<br/>
        /// e.g. Input Contact Collection ID does not exist in the E-Discovery Desktop database, or exist in E-Discovery Desktop database, 
        /// but the user account to which this contact collection is attached is special user account.
        /// </summary>
        public static readonly Int32 InvalidUserContactCollectionId = 5186;

        /// <summary>
        /// Returned when the input User ID is invalid<br/>
        /// e.g. empty name
        /// </summary>
        public static readonly Int32 InvalidUserAccountName = 5187;

        /// <summary>
        /// Returned when the User Administration / User Synchronization operation was setting /DeleteUserData and RemoveApplicationAreaIndicators settings at the same time
        /// </summary>
        public static readonly Int32 MissingSynchronizationSettingAction = 5188;

        /// <summary>
        /// Returned when the user making the call does not have the authority to maintain contact collection contact availability settings.<br/>
        /// e.g. requires iaserver
        /// </summary>
        public static readonly Int32 MissingPermissionToMaintainContactCollectionContactAvailabilitySettings = 5189;

        /// <summary>
        /// Returned when FirmPersonnelContactId is supplied on the input but the contact is not a firm personnel contact
        /// </summary>
        public static readonly Int32 OnlyFirmPersonnelContactsAreAllowedToBeAssociatedWithUserAccount = 5190;

        /// <summary>
        /// Returned when FirmPersonnelContactId is supplied on the input but the contact already has an account
        /// </summary>
        public static readonly Int32 FirmPersonnelContactIsAssociatedWithDifferentUserAccount = 5191;

        /// <summary>
        /// Returned when the user account name matches the database type name
        /// </summary>
        public static readonly Int32 UserAccountNameMustBeUnique = 5192;

        /// <summary>
        /// Returned when the session 'user' does not have sufficient permission to maintain user account<br />
        /// e.g anonymous 'iaserver' caller is not allowed to maintain a user account with the 'Active' property set
        /// </summary>
        public static readonly Int32 MissingPermissionToMaintainUserAccount = 5193;

        /// <summary>
        /// Returned when we are exceeding the number of active users supported by the license
        /// </summary>
        public static readonly Int32 ActiveUserSupportedByLicenseExceeded = 5194;

        /// <summary>
        /// Returned when the server group settings contains an unsupported action (things like APESyncAction etc)
        /// </summary>
        public static readonly Int32 MissingServerGroupSettingAction = 5195;

        /// <summary>
        /// Returned when input User ID is a special user account
        /// </summary>
        public static readonly Int32 SpecialAccountCannotBeUsedInThisContext = 5196;

        /// <summary>
        /// Returned when a user account attempts to break the group based sharing because it has its own active personal data collection
        /// </summary>
        public static readonly Int32 BreakShareUserToFirmNotAllowed = 5197;

        #endregion

        #region Methods

        /// <summary>
        /// The static field initializers above run before this body, so every error code field
        /// already holds its number when it is read through reflection here. Any exception thrown
        /// in this constructor becomes a TypeInitializationException, and every later use of
        /// ErrorCode in the AppDomain fails.
        /// </summary>
        [SuppressMessage( "Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity" )]
        [SuppressMessage( "Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling" )]
        static ErrorCode( )
        {
            // All three dictionaries must exist before the reflection pass and before AddHttpCodes
            // and AddSuggestions run, because those fill them in place.
            m_errorMessageDictionary = new Dictionary<int, string>( );
            m_errorFixSuggestionDictionary = new Dictionary<int, string>( );
            m_httpCodeDictionary = new Dictionary<int, HttpCode>( );

            var errorMessageDictionary = new Dictionary<int, string>( );
            foreach( var errorMessage in errorMessageDictionary )
            {
                m_errorMessageDictionary.Add( errorMessage.Key, errorMessage.Value );
            }

            // Picks up every public static field of this class, including the readonly Int32 error
            // codes. The nested HttpCode enum is a type, not a field, so it is not returned.
            var errorCodeFields = typeof( ErrorCode ).GetFields( BindingFlags.Public | BindingFlags.Static );
            // The generated resource class exposes its strings as non-public static properties, so
            // NonPublic is needed to see them.
            var errorCodeResourceProperties = typeof( ErrorCodeResources ).GetProperties( BindingFlags.NonPublic | BindingFlags.Static );
            var errorCodeResourcePropertyDictionary = new Dictionary<string, PropertyInfo>( );

            // find all of the Error code resources and store a dictionary for faster lookup
            foreach( var property in errorCodeResourceProperties )
            {
                // Only string resources can be error messages. Properties of other types, such as
                // the ResourceManager and Culture accessors, are left out.
                if( property.PropertyType == typeof( System.String ) )
                {
                    // Uses the indexer, not Add, so a repeated property name overwrites the
                    // earlier entry instead of throwing.
                    errorCodeResourcePropertyDictionary[ property.Name ] = property;
                }
            }

            // A message is linked to a code only by matching the field name to a resource property
            // name exactly. Renaming either side without the other leaves that code with no
            // message, and GetMeaning then returns the unknown text.
            foreach( var errorCodeField in errorCodeFields )
            {
                // Skips any public static field that is not an Int32, so only error code fields
                // get here.
                if( errorCodeField.FieldType == typeof( System.Int32 ) == true )
                {
                    // Static field, so the instance argument is null. The unboxing cast holds
                    // because the type was checked just above.
                    int errorCode = ( Int32 )errorCodeField.GetValue( null );

                    // not all error codes are filled out, check to see if its already defined
                    if( m_errorMessageDictionary.ContainsKey( errorCode ) == true )
                    {
                        if( errorMessageDictionary.ContainsKey( errorCode ) == true )
                        {
                            continue;
                        }
                    }
                    else
                    {
                        PropertyInfo errorPropertyInfo;

                        // When two fields share a numeric value, the first one reflection returns
                        // supplies the message. The other fields then take the branch above and do
                        // not replace it.
                        if( errorCodeResourcePropertyDictionary.TryGetValue( errorCodeField.Name, out errorPropertyInfo ) == true )
                        {
                            // The resource is read once, in the culture current when the type
                            // initializes. Changing the UI culture later does not change messages
                            // already stored.
                            m_errorMessageDictionary[ errorCode ] = ( string )errorPropertyInfo.GetValue( null, null );
                        }
                        else
                        {
                            var customAttributes = Attribute.GetCustomAttributes( errorCodeField );
                            bool attributeIsObsolete = Array.Exists( customAttributes, p => p.TypeId.ToString( ) == "System.ObsoleteAttribute" );
                        }
                    }
                }
            }

            // Both calls use Dictionary.Add. A code that appears twice, or two constants with the
            // same number, throws here and brings down type initialization.
            AddHttpCodes( );
            AddSuggestions( );
        }

        /// <summary>
        /// Supplies if the error code has an associated HTTP code.
        /// </summary>
        /// <param name="errorCode">The error code.</param>
        /// <returns>True if an HTTP code is mapped to the error code.</returns>
        public static bool ExistsHttpCode( int errorCode )
        {
            // True even when the mapped value is NotSet. This lets callers tell an explicit NotSet
            // mapping apart from the 422 fallback that GetHttpCode returns.
            return m_httpCodeDictionary.ContainsKey( errorCode );
        }

        /// <summary>
        /// Gets the Http code for a given code.
        /// </summary>
        /// <param name="errorCode">The error code IaDataModel returned.</param>
        /// <returns>An http code associated with the error, or the semantic error code when none is mapped.</returns>
        public static HttpCode GetHttpCode( int errorCode )
        {
            // Zero is answered before the lookup, so Success gives 200 whether or not it is in the
            // map.
            if( errorCode == 0 )
                return HttpCode.Success;

            HttpCode httpCode;

            bool result = m_httpCodeDictionary.TryGetValue( errorCode, out httpCode );
            if( result == true )
            {
                return httpCode;
            }

            // Any unmapped code, including negative or unknown numbers, is reported as 422.
            // Callers cannot tell this fallback from a real 422 mapping unless they also call
            // ExistsHttpCode.
            return HttpCode.SemanticErrorInRequestBody;
        }

        /// <summary>Gets the meaning of an error code.</summary>
        /// <param name="errorCode">Error code.</param>
        /// <param name="parameters">Parameters to use in variable substitution in error message string.</param>
        /// <returns>The meaning of an error code using locale definition if one can be found.</returns>
        public static string GetMeaning( int errorCode, params object[] parameters )
        {
            // A code with no resource message, or an unknown code, never reaches String.Format.
            // Its parameters are ignored and the fixed English text below is returned.
            if( m_errorMessageDictionary.ContainsKey( errorCode ) == true )
            {
                var message = m_errorMessageDictionary[ errorCode ];

                // With no parameters, or a null array, the stored text is returned unformatted.
                // Braces in it then stay as they are.
                if( parameters != null && parameters.Length > 0 )
                {
                    // Placeholders use String.Format indexes. Text holding {2} with only two
                    // arguments throws FormatException, and so do stray literal braces. Example:
                    // "Folder {0} not found" with 42 gives "Folder 42 not found".
                    message = String.Format( message, parameters );
                }
                return message;
            }
            // This text is not localized, unlike the resource messages.
            return "Unknown error code";
        }

        /// <summary>
        /// Attempts to find a suggestion on how to remedy a server operation error through examination of the error code.
        /// </summary>
        /// <param name="errorCode">The error code returned from a server operation.</param>
        /// <returns>A suggestion on how to fix the error, or a default suggestion response if the error code is unknown.</returns>
        public static string GetErrorFixSuggestion( int errorCode )
        {
            string suggestion;

            // Only codes added in AddSuggestions get a specific answer. Any other code, including
            // 0, gets the general ErrorFixSuggestion resource.
            bool result = m_errorFixSuggestionDictionary.TryGetValue( errorCode, out suggestion );
            if( result == true )
            {
                return suggestion;
            }
            return Resources.ErrorFixSuggestion;
        }

        /// <summary>
        /// Attempts to find a contact information to report the error code, where that contact specifically is not available, indicating to contact support.
        /// </summary>
        /// <param name="errorCode">The error code input.</param>
        /// <returns>The support contact value.</returns>
        public static string GetSupportContact( int errorCode )
        {
            // The errorCode argument is not used, so every code returns the same support contact
            // resource.
            return Resources.SupportContact;
        }

        /// <summary>
        /// Sets additional data on the error suggestion the client may parlay up the stack.
        /// </summary>
        /// <param name="values">The values.</param>
        /// <returns>An error suggestion message with (hopefully all) valid values for the error caller.</returns>
        public static string CreateErrorSuggestionForValidValues( IList<Object> values )
        {
            // Joins the values with a single space and puts the joined string into the
            // ValidValuesSuggestion format at index {0}.
            var stringBuilder = new StringBuilder( );

            // A null or empty list still produces a suggestion, with an empty string in place of
            // the values.
            if( values != null && values.Count > 0 )
            {
                var first = true;

                foreach( var current in values )
                {
                    // The flag puts the separator only between items, with no leading or trailing
                    // space. Example: values 1, "Home", 3 give "1 Home 3".
                    if( first == true )
                    {
                        first = false;
                    }
                    else
                    {
                        stringBuilder.Append( " " );
                    }

                    // Each element must be non-null, because ToString is called on it directly.
                    // Values that contain spaces cannot be told apart from the separator in the
                    // output.
                    stringBuilder.Append( current.ToString( ) );
                }
            }

            var validValuesList = stringBuilder.ToString( );
            var formatString = Resources.ValidValuesSuggestion;
            // The resource format must use only index {0}. A higher index throws FormatException,
            // since just one argument is passed.
            var errorSuggestion = String.Format( formatString, validValuesList );

            return errorSuggestion;
        }

        /// <summary>
        /// Runs after AddHttpCodes and fills the suggestion map with Dictionary.Add, so each code
        /// may be added only once.
        /// </summary>
        private static void AddSuggestions( )
        {
            // At present this is the only code with a specific suggestion. It is paired with a
            // resource of the same name plus the _Suggestion suffix.
            m_errorFixSuggestionDictionary.Add( InsufficientSecurityFolderAccessRights, Resources.InsufficientSecurityFolderAccessRights_Suggestion );
        }

        // This code should really be implemented into the server somehow
        // to pass the HttpCode from the server to the client (currently each http status code must be set on the client in no particular order)
        [SuppressMessage( "Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity" )]
        [SuppressMessage( "Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling" )]
        private static void AddHttpCodes( )
        {
            // The list is sorted roughly by name only to make it easier to read. Lookup does not
            // depend on order. A constant added to the class gets no HTTP status until a line is
            // added here, and until then GetHttpCode returns 422 for it.
            m_httpCodeDictionary.Add( AccountPlanMustHaveOpenDate, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( ActivityCannotBeDeleted, HttpCode.Forbidden );
            m_httpCodeDictionary.Add( ActivityTypeCannotBeDeleted, HttpCode.Forbidden );
            m_httpCodeDictionary.Add( ActivityTypeGroupCannotBeDeleted, HttpCode.Forbidden );
            m_httpCodeDictionary.Add( ActivityTypeGroupNameCannotBeEdited, HttpCode.Forbidden );
            m_httpCodeDictionary.Add( ActivityTypeGroupUsedByActivityType, HttpCode.Forbidden );
            m_httpCodeDictionary.Add( ActivityTypeInactiveForAppointment, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( ActivityTypeNameCannotBeEdited, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( ActivityTypeNotLinkableToAppointment, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( ActivityTypeUsedByActivity, HttpCode.Forbidden );
            m_httpCodeDictionary.Add( AddBatchError, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( AddCompanyOnlyAdditionalFieldToPerson, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( AddCompanyToPersonOnlyFolder, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( AddContactDoesNotSupportAddingFolderSpecificMailingAddresses, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( AddPersonOnlyAdditionalFieldToCompany, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( AddPersonToCompanyOnlyFolder, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( AddProjectClient, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( AddProjectRelationshipBothProjectsMustShareSameModule, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( AddProjectRelationshipInsufficientAccessRights, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( AddProjectRelationshipParentAlreadyExists, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( AddProjectRelationshipRelationshipAlreadyExists, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( AddProjectWellKnownRoleFirmContactIdNull, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( AdditionalFieldValueConstraintViolation, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( AdvancedSearchUnsupportedOperatorForDateField, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( ApesCanOnlyBeSharedOnAnAssociatedCompany, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( ApesContactIdRequiredWhenFindingApes, HttpCode.RequestUriNotFound );
            m_httpCodeDictionary.Add( ApesNoOtherCriteriaAreAllowedForFindById, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( APIVSSOExecuteProgramNullOperation, HttpCode.UnhandledError );
            m_httpCodeDictionary.Add( AppDefaultCannotBeParsed, HttpCode.UnhandledError );
            m_httpCodeDictionary.Add( AppDefaultValueNullOrEmpty, HttpCode.UnhandledError );
            m_httpCodeDictionary.Add( AppointmentDateMismatch, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( AppointmentLocationSizeExceedsSpecifiedLimit, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( AppServerResultUnexpectedDataReturned, HttpCode.UnhandledError );
            m_httpCodeDictionary.Add( AppServerContactCacheRefreshRequired, HttpCode.UnhandledError );
            // Mapped to NotSet on purpose, so GetHttpCode returns 0 for this code, not the 422
            // fallback.
            m_httpCodeDictionary.Add( AppSettingsNotFoundInConfigFile, HttpCode.NotSet );
            m_httpCodeDictionary.Add( AtLeastOneContactRequiredOnActivity, HttpCode.Forbidden );
            m_httpCodeDictionary.Add( AtLeastOneSearchCriteriaMustBeSpecified, HttpCode.Forbidden );
            m_httpCodeDictionary.Add( AuthenticateConfiguration, HttpCode.UnhandledError );
            m_httpCodeDictionary.Add( AuthenticateInvalidLogin, HttpCode.UnhandledError );
            m_httpCodeDictionary.Add( AuthenticateWindowsUserNotAuthenticated, HttpCode.Unauthorized );
            m_httpCodeDictionary.Add( BatchSizeIsZero, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( BreakShareUserToFirmNotAllowed, HttpCode.ResourceConflict );
            m_httpCodeDictionary.Add( CannotAccessUserContactOfAnotherUser, HttpCode.Forbidden );
            m_httpCodeDictionary.Add( CannotAddAUserContactBecauseTheUserDoesNotHaveAContactCollection, HttpCode.Forbidden );
            m_httpCodeDictionary.Add( CannotAddFirmAndUserContactsInSpecialFolder, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( CannotAddOrModifyKnowsRelationshipOfAnotherUser, HttpCode.ResourceConflict );
            m_httpCodeDictionary.Add( CannotAddOrModifyPrivateActivityWithAnotherUserAsOriginatorId, HttpCode.Forbidden );
            m_httpCodeDictionary.Add( CannotAddUserContactsToProject, HttpCode.Forbidden );
            m_httpCodeDictionary.Add( CannotAddUserContactWithLinkedInaccesibleFirmContactToActivity, HttpCode.Forbidden );
            m_httpCodeDictionary.Add( CannotAddInaccessibleFirmContactToActivity, HttpCode.Forbidden );
            m_httpCodeDictionary.Add( CannotDeleteLogFilesBecauseLogPathIsNotSet, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( CannotEditExternallyOwnedAdditionalFieldValuesSystemIaEdit, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( CannotSearchForApesByIdInContextOfUserContact, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( CannotSetFlagsBecauseFlagsAreDisabledForTheFolder, HttpCode.Forbidden );
            m_httpCodeDictionary.Add( CannotSetFlagsBecauseContactIsNotInTheFolder, HttpCode.Forbidden );
            m_httpCodeDictionary.Add( CannotSortByMultiValueField, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( CannotUnlinkContactFromSourceFolder, HttpCode.Forbidden );
            m_httpCodeDictionary.Add( ContactAlreadyAddedToCollection, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( ContactAlreadyExistsOnProject, HttpCode.ResourceConflict );
            m_httpCodeDictionary.Add( ContactCategoryAlreadyExists, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( ContactDoesNotExistOnProject, HttpCode.ResourceConflict );
            m_httpCodeDictionary.Add( ContactIdForMyKnowsRelationshipMustBeUsersFirmContactId, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( ContactStateResourceFormatError, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( ContactToPromoteIsAlreadyAFirmContact, HttpCode.ResourceConflict );
            m_httpCodeDictionary.Add( CouldNotStartProcessForVSSOOperation, HttpCode.UnhandledError );
            m_httpCodeDictionary.Add( CreateIndicatorCannotBeEdited, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( CustomEntityNotDefined, HttpCode.RequestUriNotFound );
            m_httpCodeDictionary.Add( CustomEntityRequiredFieldNullOrEmpty, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( DatabaseArchiveInvalidTimeRange, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( DeleteFlagIsNotAllowed, HttpCode.Forbidden );
            m_httpCodeDictionary.Add( DeleteFolderCanOnlyBeUsedForStandardFolders, HttpCode.ResourceConflict );
            m_httpCodeDictionary.Add( DeleteNotAllowedOnActivityWhenEditRestrictIsAdminAndUserNotSuperuser, HttpCode.ResourceConflict );
            m_httpCodeDictionary.Add( DeleteNotAllowedOnActivityWhenEditRestrictIsOriginatorAndUserNotCreatorOrActivityUser, HttpCode.ResourceConflict );
            m_httpCodeDictionary.Add( DoNotAddAGlobalMailingAddressToTheFolderSpecificMailingAddressList, HttpCode.SemanticErrorInRequestBody );
            // The client-side codes mapped to NotSet from here on return 0 from GetHttpCode, so
            // callers need their own status for them.
            m_httpCodeDictionary.Add( DotNetApiHmacKeyNotSet, HttpCode.NotSet );
            m_httpCodeDictionary.Add( DotNetApiPublicKeyNotSet, HttpCode.NotSet );
            m_httpCodeDictionary.Add( DotNetCannotSetContactToFirmAndUserScope, ErrorCode.HttpCode.NotSet );
            m_httpCodeDictionary.Add( DotNetCannotUseSingleValueForMultiValueFields, HttpCode.NotSet );
            m_httpCodeDictionary.Add( DotNetCouldNotFindFieldDefinitionWhenBuildingDomainObject, HttpCode.NotSet );
            m_httpCodeDictionary.Add( DotNetFieldIsNotOfAppropriateType, HttpCode.NotSet );
            m_httpCodeDictionary.Add( DotNetFieldDefinitionIsNotOfAppropriateType, HttpCode.NotSet );
            m_httpCodeDictionary.Add( DotNetCouldNotLocatePrimaryTypeWhenBuildingProject, HttpCode.NotSet );
            m_httpCodeDictionary.Add( DotNetCouldNotLocateAppropriateProjectCacheByModule, HttpCode.NotSet );
            m_httpCodeDictionary.Add( DotNetMaxPageHasNextPageError, HttpCode.NotSet );
            m_httpCodeDictionary.Add( DotNetPagingModeSetToNoPagingAndPageSizeSpecified, HttpCode.NotSet );
            m_httpCodeDictionary.Add( DotNetAddContactAddKnowsRelationshipInvalidContacts, HttpCode.NotSet );
            m_httpCodeDictionary.Add( DotNetAddKnowsRelationshipInvalidRelationshipType, HttpCode.NotSet );
            m_httpCodeDictionary.Add( DotNetAddMyKnowsRelationshipInvalidOperation, HttpCode.ResourceConflict );
            m_httpCodeDictionary.Add( DotNetAPIIsInSingleUserMode, HttpCode.UnhandledError );
            m_httpCodeDictionary.Add( DotNetAPINotAppropriateVersion, HttpCode.UnhandledError );
            m_httpCodeDictionary.Add( DotNetCannotChangeCompanyName, HttpCode.NotSet );
            m_httpCodeDictionary.Add( DotNetCannotSetSourceFolderIfIdIsSet, HttpCode.NotSet );
            m_httpCodeDictionary.Add( DotNetCannotSpecifyMultipleFoldersOnFindContacts, HttpCode.NotSet );
            m_httpCodeDictionary.Add( DotNetCrossDomainClientServer, HttpCode.NotSet );
            m_httpCodeDictionary.Add( DotNetCurrentUserNullListing, HttpCode.NotSet );
            m_httpCodeDictionary.Add( DotNetFolderSpecificMailingAddressContactIdNull, HttpCode.NotSet );
            m_httpCodeDictionary.Add( DotNetFolderSpecificMailingAddressFolderIdNull, HttpCode.NotSet );
            m_httpCodeDictionary.Add( DotNetIncompatibleApiServerVersion, HttpCode.NotSet );
            m_httpCodeDictionary.Add( DotNetInvalidFieldDefinitionForValue, HttpCode.NotSet );
            m_httpCodeDictionary.Add( DotNetInvalidFieldValue, HttpCode.NotSet );
            m_httpCodeDictionary.Add( DotNetInvalidContactNotFirm, HttpCode.NotSet );
            m_httpCodeDictionary.Add( DotNetInvalidContactNotUser, HttpCode.NotSet );
            m_httpCodeDictionary.Add( DotNetInvalidLazyLoadStrategy, HttpCode.NotSet );
            m_httpCodeDictionary.Add( DotNetInvalidLogLevelValue, HttpCode.NotSet );
            m_httpCodeDictionary.Add( DotNetInvalidLogToFileValue, HttpCode.NotSet );
            m_httpCodeDictionary.Add( DotNetInvalidOperationAddId, HttpCode.NotSet );
            m_httpCodeDictionary.Add( DotNetInvalidOperationMissingId, HttpCode.NotSet );
            m_httpCodeDictionary.Add( DotNetInvalidParameterUserContactAddContactToFolder, HttpCode.NotSet );
            m_httpCodeDictionary.Add( DotNetInvalidParameterUserFirmScopeAddContact, HttpCode.NotSet );
            m_httpCodeDictionary.Add( DotNetMissingLogPathValue, HttpCode.NotSet );
            m_httpCodeDictionary.Add( DotNetMultipleUriNotAllowed, HttpCode.NotSet );
            m_httpCodeDictionary.Add( DotNetNonUniqueLocationTypeId, HttpCode.NotSet );
            m_httpCodeDictionary.Add( DotNetNullManagerMethodParameter, HttpCode.NotSet );
            m_httpCodeDictionary.Add( DotNetServerSecurityNegotiation, HttpCode.NotSet );
            m_httpCodeDictionary.Add( DotNetSomeLogFilesCouldNotBeDeleted, HttpCode.NotSet );
            m_httpCodeDictionary.Add( DotNetUnableToConnectToApiServer, HttpCode.NotSet );
            m_httpCodeDictionary.Add( DotNetUnableToConnectToDb, HttpCode.NotSet );
            m_httpCodeDictionary.Add( DotNetUnauthenticatedSessionInstance, HttpCode.NotSet );
            m_httpCodeDictionary.Add( DotNetUpdateContactAddKnowsRelationshipInvalidContacts, HttpCode.NotSet );
            m_httpCodeDictionary.Add( DotNetSetAdditionalFieldValueFromObjectCastError, HttpCode.NotSet );
            m_httpCodeDictionary.Add( DuplicateActivityTypeGroupName, HttpCode.ResourceConflict );
            m_httpCodeDictionary.Add( DuplicateActivityTypeName, HttpCode.ResourceConflict );
            m_httpCodeDictionary.Add( DuplicateAppointmentExchangeServerId, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( DuplicateFolderName, HttpCode.ResourceConflict );
            m_httpCodeDictionary.Add( EditFolderContactTypeCannotChangeFolderClass, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( EditFolderOnlyIaadminCanChangeFolderClass, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( EitherContactIdOrRelatedContactIdMustBePopulated, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( EitherStartTimeOrEndTimeMustBePopulated, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( ExpirationDaysCannotBeEdited, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( ExpirationOverrideIndicatorCannotBeEdited, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( ExpirationOverridingNotAllowedForActivityType, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( ExternallyOwnedObjectsCannotBeUpdated, HttpCode.ResourceConflict );
            m_httpCodeDictionary.Add( FindProjectRelationshipModuleIdDoesNotMatchStartingProject, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( FindProjectRoleTypesInconsistentModule, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( FirmAndUserOnlyAllowedForAddContact, ErrorCode.HttpCode.ResourceConflict );
            m_httpCodeDictionary.Add( FirmContactsCannotHaveUserNotes, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( FolderActivityDoesNotAllowProjectRelatedInput, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( GlobalActivityDoesNotAllowFolderOrProjectRelatedInput, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( GoesByNotSupportedOnUserOnlyCompanies, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( HomeApeForCompany, HttpCode.RequestUriNotFound );
            m_httpCodeDictionary.Add( IaAppServerNonZeroReturnCode, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( IacOnlyContactNotAllowedForProjectOrFolderSpecificActivity, HttpCode.ResourceConflict );
            m_httpCodeDictionary.Add( IacOnlyContactsCanOnlyBeAddedToPrivateActivitiesOfGlobalContext, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( IdCannotBeSetForAdd, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( IdMustBeSetForUpdate, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( IfContactIdIsPopulatedDoNotPopulateContactFolderId, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( IfRelatedContactIdIsPopulatedDoNotPopulateRelatedContactFolderId, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( IncompatibleApiClientVersion, HttpCode.Forbidden );
            m_httpCodeDictionary.Add( IncompatibleAppServerDatabaseVersion, HttpCode.Forbidden );
            m_httpCodeDictionary.Add( IncompatibleAppServerVersion, HttpCode.Forbidden );
            m_httpCodeDictionary.Add( IncompatibleDataBaseVersion, HttpCode.Forbidden );
            m_httpCodeDictionary.Add( InconsistentInput, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( IncorrectSearchExpression, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( InputIdNotFoundInDatabase, HttpCode.RequestUriNotFound );
            m_httpCodeDictionary.Add( InsufficientSecurity, HttpCode.Forbidden );
            m_httpCodeDictionary.Add( InsufficientSecurityAddContactRequiredForTheMovedToFolderId, HttpCode.Forbidden );
            m_httpCodeDictionary.Add( InsufficientSecurityGroupBasedPermission, HttpCode.Forbidden );
            m_httpCodeDictionary.Add( InsufficientSecurityAddLinkRequiredForEachSourceFolderId, HttpCode.Forbidden );
            m_httpCodeDictionary.Add( InsufficientSecurityAddProject, HttpCode.Forbidden );
            m_httpCodeDictionary.Add( InsufficientSecurityDeleteContact, HttpCode.Forbidden );
            m_httpCodeDictionary.Add( InsufficientSecurityDeleteActivity, HttpCode.Forbidden );
            m_httpCodeDictionary.Add( InsufficientSecurityDeleteContactRequiredForEachSourceFolderId, HttpCode.Forbidden );
            m_httpCodeDictionary.Add( InsufficientSecurityDeleteFolder, HttpCode.Forbidden );
            m_httpCodeDictionary.Add( InsufficientSecurityDeleteProject, HttpCode.Forbidden );
            m_httpCodeDictionary.Add( InsufficientSecurityEditFolder, HttpCode.Forbidden );
            m_httpCodeDictionary.Add( InsufficientSecurityEditProjectField, HttpCode.Forbidden );
            m_httpCodeDictionary.Add( InsufficientSecurityFolderAccessRights, HttpCode.Forbidden );
            m_httpCodeDictionary.Add( InsufficientSecurityGroupPermission, HttpCode.Forbidden );
            m_httpCodeDictionary.Add( InsufficientSecurityManageContactType, HttpCode.Forbidden );
            m_httpCodeDictionary.Add( InsufficientSecurityModifyMilestone, HttpCode.Forbidden );
            m_httpCodeDictionary.Add( InsufficientSecurityModifyTask, HttpCode.Forbidden );
            m_httpCodeDictionary.Add( InsufficientSecurityModifyCustomEntity, HttpCode.Forbidden );
            m_httpCodeDictionary.Add( InsufficientSecurityNotFolderAdministrator, HttpCode.Forbidden );
            m_httpCodeDictionary.Add( InsufficientSecurityProjectAccessRights, HttpCode.Forbidden );
            m_httpCodeDictionary.Add( InsufficientSecurityUpdateContact, HttpCode.Forbidden );
            m_httpCodeDictionary.Add( InsufficientSecurityViewMilestone, HttpCode.Forbidden );
            m_httpCodeDictionary.Add( InsufficientSecurityViewTask, HttpCode.Forbidden );
            m_httpCodeDictionary.Add( InsufficientSecurityViewCustomEntity, HttpCode.Forbidden );
            m_httpCodeDictionary.Add( InsufficientSecurityDcmAddRemoveLink, HttpCode.Forbidden );
            m_httpCodeDictionary.Add( InvalidAccessToReservedMethod, HttpCode.Forbidden );
            m_httpCodeDictionary.Add( InvalidActivityId, HttpCode.RequestUriNotFound );
            m_httpCodeDictionary.Add( InvalidAdditionalFieldBooleanValue, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( InvalidAdditionalFieldDateValue, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( InvalidAdditionalFieldIsLargerThanMaximumValue, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( InvalidAdditionalFieldIsSmallerThanMinimumValue, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( InvalidAdditionalFieldListItemValue, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( InvalidAdditionalFieldUserValue, HttpCode.RequestUriNotFound );
            m_httpCodeDictionary.Add( InvalidAppointmentId, HttpCode.RequestUriNotFound );
            m_httpCodeDictionary.Add( InvalidArgument, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( InvalidArgumentContainsAlternateVersionContactIds, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( InvalidArgumentContainsNotActiveLocaleIds, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( InvalidArgumentListIsEmpty, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( InvalidArgumentMustBeAFirmContactId, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( InvalidArgumentMustBeAUserContactId, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( InvalidArgumentShouldBeNull, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( InvalidAuthHeaders, HttpCode.Unauthorized );
            m_httpCodeDictionary.Add( InvalidDeleteLogDate, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( InvalidFolderId, HttpCode.RequestUriNotFound );
            m_httpCodeDictionary.Add( InvalidNumberOfProjectSecurityGroups, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( InvalidOperationWithDcmOn, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( InvalidProjectId, HttpCode.RequestUriNotFound );
            m_httpCodeDictionary.Add( InvalidProjectModuleId, HttpCode.RequestUriNotFound );
            m_httpCodeDictionary.Add( InvalidProjectRelationshipTypeId, HttpCode.RequestUriNotFound );
            m_httpCodeDictionary.Add( InvalidProjectSecurityViewAndEditSetting, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( InvalidProjectTypeId, HttpCode.RequestUriNotFound );
            m_httpCodeDictionary.Add( InvalidProxyTarget, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( InvalidSearchAttribute, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( InvalidSearchOperation, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( InvalidSearchValue, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( InvalidSessionToken, HttpCode.Forbidden );
            m_httpCodeDictionary.Add( InvalidTrustedClientSecurityToken, HttpCode.Unauthorized );
            m_httpCodeDictionary.Add( InvalidUserAccountName, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( InvalidUserContactAddressType, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( InvalidUserContactCollectionId, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( InvalidUserContactElectronicAddressType, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( InvalidUserContactPhoneType, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( InvalidUserId, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( IsFormerIsNotAllowedByTheRelationshipType, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( IsPrivateIsOnlyValidForKnowsRelationships, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( IsRegardingContactWhenTrueDoesNotAllowFolderOrProjectId, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( LinkIndicatorCannotBeEdited, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( MethodHasBeenDeprecated, HttpCode.Forbidden );
            m_httpCodeDictionary.Add( MethodIsObsolete, HttpCode.Forbidden );
            m_httpCodeDictionary.Add( MissingArgument, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( MissingPermissionToMaintainContactCollectionContactAvailabilitySettings, HttpCode.Forbidden );
            m_httpCodeDictionary.Add( MissingPermissionToMaintainContactCollectionSyncSettings, HttpCode.Forbidden );
            m_httpCodeDictionary.Add( MissingServerGroupSettingAction, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( MissingSynchronizationSettingAction, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( MultipleConfigProvidersAreEnabled, HttpCode.UnhandledError );
            m_httpCodeDictionary.Add( MultipleRecordsMatchedNothingReturned, HttpCode.Forbidden );
            m_httpCodeDictionary.Add( MultiValueAdditionalFieldMustHaveAtLeastOneValue, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( NoAddressPropertiesArePopulated, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( NoConfigProviderIsEnabled, HttpCode.UnhandledError );
            m_httpCodeDictionary.Add( NoOtherCriteriaAreAllowedForFindById, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( NoteAlreadyExists, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( NotImplementedAddContactTypes, HttpCode.Forbidden );
            m_httpCodeDictionary.Add( OnlyAdminCanAddActivityTypeGroup, HttpCode.Forbidden );
            m_httpCodeDictionary.Add( OnlyAnAdminCanDeleteActivityType, HttpCode.Forbidden );
            m_httpCodeDictionary.Add( OnlyAnAdminCanDeleteActivityTypeGroup, HttpCode.Forbidden );
            m_httpCodeDictionary.Add( OnlyAnAdminCanDeleteAppointmentOrAppointmentRelatedData, HttpCode.Forbidden );
            m_httpCodeDictionary.Add( OnlyAnAdminCanUpdateActivityTypeGroup, HttpCode.Forbidden );
            m_httpCodeDictionary.Add( OnlyFirmContactsCanBeLinkedIntoFolders, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( OnlyFirmContactsCanBeMovedToFolder, HttpCode.Forbidden );
            m_httpCodeDictionary.Add( OnlyFirmContactsCanShareApes, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( OnlyIaadminCanAddActivityType, HttpCode.Forbidden );
            m_httpCodeDictionary.Add( OnlyIaadminCanAddFolderWithAuditing, HttpCode.Forbidden );
            m_httpCodeDictionary.Add( OnlyIaadminCanModifyFolderAuditing, HttpCode.Forbidden );
            m_httpCodeDictionary.Add( OnlyKnowsRelationshipAllowed, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( OnlyOneContactCollectionAllowedForActivityUser, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( OnlyUsersOrAdminCouldGetProxyUserList, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( OpenDateCannotBeNull, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( PageSizeExceedsDatabaseLimit, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( PageSizeCannotBeNegative, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( PagingNotSupported, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( CannotLinkPersonAndCompanyDueToLocaleMismatch, ErrorCode.HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( PrivateKnowsRelationshipsAreNotValid, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( ProjectActivityDoesNotAllowFolderRelatedInput, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( ProjectFieldUniquenessError, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( ProjectMemberViewAccessSecurity, HttpCode.Forbidden );
            m_httpCodeDictionary.Add( ProjectSecurityEntityAndAccessorCannotBeUpdated, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( ProjectSecurityWithEntityAndAccessorAlreadyExists, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( ProjectStatusCannotBeNull, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( RefreshServerCacheFailedCachingNotOn, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( RefreshServerCacheFailedDueToError, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( RelatedContactIdForMyKnowsRelationshipMustBeIdOfTheContact, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( RelationshipAlreadyExists, HttpCode.ResourceConflict );
            m_httpCodeDictionary.Add( RelationshipTypeDoesNotSupportCompanyCompany, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( RelationshipTypeDoesNotSupportCompanyPerson, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( RelationshipTypeDoesNotSupportPersonCompany, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( RelationshipTypeDoesNotSupportPersonPerson, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( RelationshipTypeIsInconsistentWithConverseRelationshipType, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( RoleCannotOccurForProject, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( RoleMustBeAssigned, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( SearchByTermsNoValidCharacters, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( SearchByTermsWildcardNotSupported, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( SearchIndicatorCannotBeEdited, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( ServerAPIIsInSingleUserMode, HttpCode.UnhandledError );
            m_httpCodeDictionary.Add( ServerAPINotAppropriateVersion, HttpCode.UnhandledError );
            m_httpCodeDictionary.Add( SingleValueAdditionalFieldMustHaveExactlyOneValue, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( SomeLogFilesCouldNotBeDeleted, HttpCode.Forbidden );
            m_httpCodeDictionary.Add( SpecialAccountCannotBeUsedInThisContext, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( SponsorsCannotBeUpdated, HttpCode.ResourceConflict );
            m_httpCodeDictionary.Add( SponsorsCanOnlyBeAddedToMarketingListsWithSponsorship, HttpCode.ResourceConflict );
            m_httpCodeDictionary.Add( StartDateCannotBeGreaterThanEndDate, HttpCode.SemanticErrorInRequestBody );
            // Redundant for lookup, because GetHttpCode answers 0 before reading the map. It does
            // make ExistsHttpCode true for Success.
            m_httpCodeDictionary.Add( Success, HttpCode.Success );
            m_httpCodeDictionary.Add( UnableToConnectToDb, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( UnableToLog, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( UnhandledException, HttpCode.UnhandledError );
            m_httpCodeDictionary.Add( UnknownContactCannotBePromoted, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( UnlinkedAttendeeIdAlreadyExists, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( UnsupportedSearchOperation, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( UpdateNotAllowedOnActivityWhenEditRestrictIsAdminAndUserNotSuperuser, HttpCode.ResourceConflict );
            m_httpCodeDictionary.Add( UpdateNotAllowedOnActivityWhenEditRestrictIsOriginatorAndUserNotOriginator, HttpCode.ResourceConflict );
            m_httpCodeDictionary.Add( UpdateWithAddActionForBaseObject, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( UpdateWithAllDoNothing, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( UpdateWithDeleteActionForBaseObject, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( UserContactAddressCannotHaveADescription, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( UserContactElectronicAddressCannotHaveADescription, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( UserContactsCannotHaveFirmNotes, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( UserWithoutFirmContactCannotAddMyKnowsRelationship, HttpCode.ResourceConflict );
            m_httpCodeDictionary.Add( UserWithoutUserContactCollectionCannotAddUserContact, HttpCode.ResourceConflict );
            m_httpCodeDictionary.Add( VisibilityCannotBeSetAsFolderOrProjectForGlobalActivity, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( WatchIndicatorCannotBeEdited, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( WeCannotHaveBothAdvancedSearchCriteriaAndSearchCriteriaEmpty, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( WeCannotHaveBothAdvancedSearchCriteriaAndSearchCriteriaPopulated, HttpCode.SemanticErrorInRequestBody );
            m_httpCodeDictionary.Add( WindowsAuthenticationDisabledInClientApplication, HttpCode.NotSet );
            m_httpCodeDictionary.Add( WindowsAuthenticationDisabledInRestServerAPI, HttpCode.UnhandledError );
            m_httpCodeDictionary.Add( YouCanOnlyAddOrRemoveAProxyWhichIsYourselfOrSomeoneYouCanProxyFor, HttpCode.SemanticErrorInRequestBody );
        }

        #endregion
    }
}
