/*
 * Holds the fixed identifier values that other code compares against or passes on, grouped into
 * nested static classes by what they identify. Most are DomainId values built from integers,
 * either through the DomainId constructor or through an explicit cast; the rest are strings used
 * as keys or labels, small int and short values, and uint bit masks for folder access rights. Each
 * nested class is a separate type, so its static fields are set up the first time one of its own
 * members is read. A few groups take their values from another group, as FolderClassId and
 * FolderTypeId do from ProjectModuleId. Only StrengthScaleValue and the obsolete DomainIdClassType
 * contain code: the first builds a lookup table in its static constructor, and the second forwards
 * to DomainId.DomainIdClassType.
 */
using Interface.Foundation.Common;
using System;
using System.Collections.Generic;

namespace ZalsaRen.InterAction.API.Common
{
    /// <summary>
    /// The class is static and holds no state of its own, only nested classes. Values are static
    /// readonly fields rather than const, so they are read at run time. That means they cannot be
    /// used as switch case labels or attribute arguments. It also means a changed value reaches
    /// other assemblies without those assemblies being rebuilt, whereas a const is copied into each
    /// caller at build time.
    /// </summary>
    public static class InterActionConstants
    {
        /// <summary>
        /// InvalidUser is 0, the same integer used by ApplicationId.Unknown, GroupId.Everyone,
        /// GroupPermissionId.PermissionForEveryone and CountryId.UnknownCountry. Reading a bare 0
        /// therefore says nothing until the enclosing class is known. The three other user ids are
        /// distinct non-zero integers.
        /// </summary>
        public static class UserId
        {
            public static readonly DomainId SystemAdministrator = new DomainId(999503);
            public static readonly DomainId InvalidUser = new DomainId(0);
            public static readonly DomainId ClientAnalysisUser = new DomainId(999494);
            public static readonly DomainId ErmSyncUser = new DomainId(999495);
        }

        /// <summary>
        /// Contact type ids run from 1 to 14 with no gap. They are made with an explicit cast from
        /// int, where most other groups here call the DomainId constructor; what that cast does is
        /// decided by DomainId itself.
        /// </summary>
        public static class ContactTypeId
        {
            public static readonly DomainId OurPersonnel = (DomainId)1;
            public static readonly DomainId Client = (DomainId)2;
            public static readonly DomainId Alumni = (DomainId)3;
            public static readonly DomainId OurConsultant = (DomainId)4;
            public static readonly DomainId Prospect = (DomainId)5;
            public static readonly DomainId ClientPersonnel = (DomainId)6;
            public static readonly DomainId ProspectPersonnel = (DomainId)7;
            public static readonly DomainId Deceased = (DomainId)8;
            public static readonly DomainId OutOfBusiness = (DomainId)9;
            public static readonly DomainId TopClient = (DomainId)10;
            public static readonly DomainId CollegeUniversity = (DomainId)11;
            public static readonly DomainId CharitableOrganization = (DomainId)12;
            public static readonly DomainId ProfessionalOrganization = (DomainId)13;
            public static readonly DomainId FormerClient = (DomainId)14;
        }

        /// <summary>
        /// Location type ids leave 5 and 7 unnamed, so a loop over 1 to 8 would meet two numbers
        /// that have no field in this class.
        /// </summary>
        public static class LocationTypeId
        {
            public static readonly DomainId Business = new DomainId(1);
            public static readonly DomainId Home = new DomainId(2);
            public static readonly DomainId AltBusiness = new DomainId(3);
            public static readonly DomainId AltHome = new DomainId(4);
            public static readonly DomainId Other = new DomainId(6);
            public static readonly DomainId Business2 = new DomainId(8);
        }

        /// <summary>
        /// Phone type ids are 1, 2, 3, 6 and 7. Numbers 4 and 5 have no name in this group, so the
        /// ids cannot be treated as a dense range.
        /// </summary>
        public static class PhoneTypeId
        {
            public static readonly DomainId Phone = new DomainId(1);
            public static readonly DomainId Fax = new DomainId(2);
            public static readonly DomainId Pager = new DomainId(3);
            public static readonly DomainId Mobile = new DomainId(6);
            public static readonly DomainId Assistant = new DomainId(7);
        }

        public static class ElectronicAddressTypeId
        {
            public static readonly DomainId Email = new DomainId(1);
            public static readonly DomainId WebSite = new DomainId(2);
            public static readonly DomainId Ftp = new DomainId(3);
        }

        public static class AddressTypeId
        {
            public static readonly DomainId Street = new DomainId(1);
        }

        /// <summary>
        /// The first five folder class ids are declared out of numeric order (3, 2, 4, 5, 1), so a
        /// field's position in the list says nothing about its value. The last four are not new
        /// numbers: they are the project module ids 100, 200, 300 and 400, read from
        /// ProjectModuleId.
        /// </summary>
        public static class FolderClassId
        {
            public static readonly DomainId AdministrativeFolder = new DomainId(3);
            public static readonly DomainId MarketingList = new DomainId(2);
            public static readonly DomainId WorkingList = new DomainId(4);
            public static readonly DomainId MarketingListWithSponsorship = new DomainId(5);
            public static readonly DomainId ContactType = new DomainId(1);
            /// <summary>
            /// Reading ProjectModuleId.Matters here first runs ProjectModuleId's own static
            /// initialization if it has not yet run, so this field receives the module id rather
            /// than a default. This holds only while ProjectModuleId does not, in turn, read from
            /// this class.
            /// </summary>
            public static readonly DomainId Matter = ProjectModuleId.Matters;
            public static readonly DomainId Engagement = ProjectModuleId.Engagements;
            public static readonly DomainId Opportunity = ProjectModuleId.Opportunities;
            /// <summary>
            /// AccountPlan takes the StrategicAccountManagement module id, 400. The two names
            /// differ, but the value is the module's.
            /// </summary>
            public static readonly DomainId AccountPlan = ProjectModuleId.StrategicAccountManagement;
        }

        /// <summary>
        /// Built-in folder types use 1, 3, 7, 9, 11 and 15 to 24. The project types reuse the
        /// module ids 100 to 400. ClientAnalysis is declared last but is 25, so it falls
        /// numerically between those two ranges. MarketingListWithSponsorship is 9 here but 5 in
        /// FolderClassId, so same-named fields in the two classes are not interchangeable.
        /// </summary>
        public static class FolderTypeId
        {
            public static readonly DomainId Public = new DomainId(1);
            public static readonly DomainId Private = new DomainId(3);
            public static readonly DomainId Other = new DomainId(7);
            public static readonly DomainId MarketingListWithSponsorship = new DomainId(9);
            public static readonly DomainId MarketingListNoSponsorship = new DomainId(11);
            public static readonly DomainId Personnel = new DomainId(15);
            public static readonly DomainId ClientsAndProspects = new DomainId(16);
            public static readonly DomainId Organizations = new DomainId(17);
            public static readonly DomainId Status = new DomainId(18);
            public static readonly DomainId OtherContactTypes = new DomainId(19);
            public static readonly DomainId Information = new DomainId(20);
            public static readonly DomainId DataManagement = new DomainId(21);
            public static readonly DomainId OtherAdministrative = new DomainId(22);
            public static readonly DomainId Archive = new DomainId(23);
            public static readonly DomainId DistributionLists = new DomainId(24);
            /// <summary>
            /// These four share their values with FolderClassId's project entries because both read
            /// the same ProjectModuleId fields. Changing a module id therefore moves all three
            /// groups together.
            /// </summary>
            public static readonly DomainId Matters = ProjectModuleId.Matters;
            public static readonly DomainId Engagements = ProjectModuleId.Engagements;
            public static readonly DomainId Opportunities = ProjectModuleId.Opportunities;
            public static readonly DomainId AccountPlans = ProjectModuleId.StrategicAccountManagement;
            public static readonly DomainId ClientAnalysis = new DomainId(25);
        }

        /// <summary>
        /// These status flags are uint bits rather than DomainId values: Merged is bit 0 and
        /// PossibleDuplicate is bit 1. They can be combined with OR, so a status of 3 carries both.
        /// Testing one flag means masking, as in (status &amp; PossibleDuplicate) != 0, which is
        /// true for 2 and for 3.
        /// </summary>
        public static class UserContactStatusFlags
        {
            public static readonly uint Merged = 1;
            public static readonly uint PossibleDuplicate = 2;
        }
        /// <summary>
        /// Ids of application-wide settings; only the ids are held here, not the setting values.
        /// The list mostly rises in numeric order, but some entries sit out of place
        /// (WhoCanSeeThisActivity is 3321 and UseHTTPSForWebPlatformLinks is 3538), and two names
        /// share 3089. The whole list therefore has to be searched before a number is taken for a
        /// new entry.
        /// </summary>
        public static class ApplicationDefaultId
        {
            /// <summary>
            /// GraceLogins and DatabaseRole are the only ids in this class below 3000.
            /// </summary>
            public static readonly DomainId GraceLogins = (DomainId)102;
            public static readonly DomainId DatabaseRole = (DomainId)114;
            public static readonly DomainId DeleteFolderPermission = (DomainId)3036;
            public static readonly DomainId PublicCompanyFolder = (DomainId)3042;
            public static readonly DomainId PublicPersonFolder = (DomainId)3043;
            public static readonly DomainId DuplicatesFolder = (DomainId)3055;
            public static readonly DomainId ProjectsNomenclature = (DomainId)3058;
            public static readonly DomainId AutoFormatPhoneNumbers = (DomainId)3061;
            public static readonly DomainId PublicContactTypeNomenclature = (DomainId)3066;
            public static readonly DomainId PersonalContactTypeNomenclature = (DomainId)3067;
            public static readonly DomainId AppServerSMTPName = (DomainId)3069;
            public static readonly DomainId AppServerToSysAdminEmail = (DomainId)3070;
            public static readonly DomainId AppServerFromSysAdminEmail = (DomainId)3071;
            public static readonly DomainId AppServerSMTPPortNumber = (DomainId)3073;
            public static readonly DomainId SponsorNomenclature = (DomainId)3080;
            public static readonly DomainId ClientAccountNumber = (DomainId)3089;
            /// <summary>
            /// The same integer, 3107, is also DictionariedAdditionalFieldId.PrimaryClientNumber;
            /// both fields are built from it by an explicit cast.
            /// </summary>
            public static readonly DomainId PrimaryClientNumber = (DomainId)3107;
            public static readonly DomainId AllowAnonymousWKW = (DomainId)3119;
            public static readonly DomainId ContactTypePermission = (DomainId)3128;
            /// <summary>
            /// The internal app server setting ids form a name, port and path triple, 3141 to 3143.
            /// The web platform and external server triples further down follow the same pattern.
            /// </summary>
            public static readonly DomainId InternalAppServerName = (DomainId)3141;
            public static readonly DomainId InternalAppServerPort = (DomainId)3142;
            public static readonly DomainId InternalAppServerPath = (DomainId)3143;
            public static readonly DomainId BusinessDevelopmentInterestNomenclature = (DomainId)3149;
            public static readonly DomainId OrgFirmContactId = (DomainId)3151;
            public static readonly DomainId ApplyContactUpdates = (DomainId)3155;
            public static readonly DomainId AllowUsersToChangeSettings = (DomainId)3156;
            public static readonly DomainId FirmNomenclature = (DomainId)3193;
            public static readonly DomainId FirmAbbreviationNomenclature = (DomainId)3194;
            public static readonly DomainId ReviewContactUpdatesDefault = (DomainId)3198;
            public static readonly DomainId FirmListNomenclature = (DomainId)3199;

            /// <summary>
            /// PhoneRegExp is only the id of a setting; no pattern text is held in this class.
            /// </summary>
            public static readonly DomainId PhoneRegExp = (DomainId)3250;
            public static readonly DomainId DefaultSiteLocale = (DomainId)3280;
            public static readonly DomainId DefaultSiteCountry = (DomainId)3281;
            public static readonly DomainId AllowUsersToSetTheirRegionalSettingsPreference = (DomainId)3282;
            public static readonly DomainId AppServerSupportedDomainNames = (DomainId)3284;
            public static readonly DomainId DefaultActivityTypeId = (DomainId)3322;
            public static readonly DomainId AddPersonsAssociatedCompanyToActivity = (DomainId)3323;
            public static readonly DomainId AddInternalPersonnelToActivity = (DomainId)3324;
            public static readonly DomainId IsOutlookAppointmentSyncEnabled = (DomainId)3325;
            public static readonly DomainId IncludeTextIndicator = (DomainId)3326;
            public static readonly DomainId InteractionReportingServerUrl = (DomainId)3335;
            public static readonly DomainId SICIndustryCodeNomenclature = (DomainId)3339;
            public static readonly DomainId NAICSIndustryCodeNomenclature = (DomainId)3340;
            public static readonly DomainId AppServerReplyToSysAdminEmail = (DomainId)3365;
            public static readonly DomainId UseHttpsForAppServerLinks = (DomainId)3366;
            public static readonly DomainId IsLinkedInEnabled = (DomainId)3382;
            public static readonly DomainId TitleSuffixSortOrder = (DomainId)3383;
            public static readonly DomainId ExcludeSurnamePrefixesInSearchDisplayOfLastNames = (DomainId)3398;
            public static readonly DomainId MaximumResultCount = (DomainId)3400;
            public static readonly DomainId DefaultPageSize = (DomainId)3401;
            public static readonly DomainId WhereInBatchSize = (DomainId)3402;
            public static readonly DomainId LastNameSeparators = (DomainId)3403;
            /// <summary>
            /// The API cache, lockout, session and authentication settings take the consecutive ids
            /// 3461 to 3465. The number 3466 has no name here.
            /// </summary>
            public static readonly DomainId IsAPICachingOn = (DomainId)3461;
            public static readonly DomainId IntervalBetweenIntCachedTableCheckInSeconds = (DomainId)3462;
            public static readonly DomainId APIMethodsLockout = (DomainId)3463;
            public static readonly DomainId APISessionTimeoutInMinutes = (DomainId)3464;
            public static readonly DomainId APIAuthMethod = (DomainId)3465;
            /// <summary>
            /// The three planning cycle settings take the consecutive ids 3467 to 3469.
            /// </summary>
            public static readonly DomainId PlanningCycleStartMonth = (DomainId)3467;
            public static readonly DomainId PlanningCycleDuration = (DomainId)3468;
            public static readonly DomainId PlanningCycleSeedYear = (DomainId)3469;
            /// <summary>
            /// The injection check settings run from 3472 to 3477. The related
            /// APISkipCSSInjectionDetectionForTextFields sits apart at 3571, so a range check over
            /// 3472 to 3477 would not include it.
            /// </summary>
            public static readonly DomainId APIPerformSQLInjectionCheck = (DomainId)3472;
            public static readonly DomainId APIPerformCSSInjectionCheck = (DomainId)3473;
            public static readonly DomainId APIUseRegExForCSSInjectionDetection = (DomainId)3474;
            public static readonly DomainId APIUseHeuristicAlgorithmForCSSInjectionDetection = (DomainId)3475;
            public static readonly DomainId APIRegularExpressionForCSSInjectionDetection = (DomainId)3476;
            public static readonly DomainId APICSSInjectionHeuristicCheckExclusionList = (DomainId)3477;
            /// <summary>
            /// APIHMACKey and the two encryption key entries that follow are setting ids like the
            /// rest; this class holds no key material.
            /// </summary>
            public static readonly DomainId APIHMACKey = (DomainId)3478;
            public static readonly DomainId APIPrivateKeyForEncryption = (DomainId)3479;
            public static readonly DomainId APIPublicKeyForEncryption = (DomainId)3480;
            public static readonly DomainId APIClientSecurityCacheExpiration = (DomainId)3481;
            public static readonly DomainId APINotificationEnabled = (DomainId)3482;
            public static readonly DomainId APIUseDefaultEmail = (DomainId)3483;
            public static readonly DomainId APIFromEmailAddress = (DomainId)3485;
            public static readonly DomainId APIFromDisplayName = (DomainId)3486;
            public static readonly DomainId APIToEmailAddress = (DomainId)3487;
            /// <summary>
            /// The SMTP login settings take 3490 to 3492. The SMTP server name and port settings
            /// sit far earlier, at 3069 and 3073.
            /// </summary>
            public static readonly DomainId SMTPAuthentication = (DomainId)3490;
            public static readonly DomainId SMTPLogin = (DomainId)3491;
            public static readonly DomainId SMTPPassword = (DomainId)3492;
            /// <summary>
            /// Server name, port and path settings come in triples: 3506 to 3508 here, 3510 to 3512
            /// for the external app server and 3513 to 3515 for the next block. The two application
            /// ids at 3516 and 3517 follow directly.
            /// </summary>
            public static readonly DomainId WebPlatformServerName = (DomainId)3506;
            public static readonly DomainId WebPlatformServerPort = (DomainId)3507;
            public static readonly DomainId WebPlatformServerPath = (DomainId)3508;
            public static readonly DomainId ExternalAppServerName = (DomainId)3510;
            public static readonly DomainId ExternalAppServerPort = (DomainId)3511;
            public static readonly DomainId ExternalAppServerPath = (DomainId)3512;
            public static readonly DomainId ExtWebPlatformServerName = (DomainId)3513;
            public static readonly DomainId ExtWebPlatformServerPort = (DomainId)3514;
            public static readonly DomainId ExtWebPlatformServerPath = (DomainId)3515;
            public static readonly DomainId WebPlatformSAMApplicationID = (DomainId)3516;
            public static readonly DomainId WebPlatformPHPApplicationID = (DomainId)3517;
            /// <summary>
            /// Declared between 3517 and 3518 although its id is 3538, one above
            /// DataLogPurgeInterval's 3537.
            /// </summary>
            public static readonly DomainId UseHTTPSForWebPlatformLinks = (DomainId)3538;
            public static readonly DomainId APIServerLogDestination = (DomainId)3518;
            public static readonly DomainId APIServerLogToFileDirectoryPath = (DomainId)3519;
            public static readonly DomainId APIServerOnDemandCacheExpiration = (DomainId)3520;
            /// <summary>
            /// Singular and plural nomenclature settings sit in consecutive pairs: 3523 and 3524,
            /// 3525 and 3526, and further down 3542 and 3543, 3544 and 3545, and 3546 and 3547.
            /// </summary>
            public static readonly DomainId TaskNomenclature = (DomainId)3523;
            public static readonly DomainId TasksNomenclature = (DomainId)3524;
            public static readonly DomainId ActionPlanNomenclature = (DomainId)3525;
            public static readonly DomainId ActionPlansNomenclature = (DomainId)3526;
            public static readonly DomainId UserHomePageNomenclature = (DomainId)3527;
            public static readonly DomainId DataLogPurgeInterval = (DomainId)3537;
            public static readonly DomainId APIExcludeRuleViolations = (DomainId)3539;
            public static readonly DomainId ApiRestServerTrustedSvcAccounts = (DomainId)3540;
            public static readonly DomainId RelationshipGoalNomenclature = (DomainId)3542;
            public static readonly DomainId RelationshipGoalsNomenclature = (DomainId)3543;
            public static readonly DomainId ClientIssueNomenclature = (DomainId)3544;
            public static readonly DomainId ClientIssuesNomenclature = (DomainId)3545;
            public static readonly DomainId KeyObjectiveNomenclature = (DomainId)3546;
            public static readonly DomainId KeyObjectivesNomenclature = (DomainId)3547;
            public static readonly DomainId ApiDatabaseLoggingBatchCount = (DomainId)3550;
            /// <summary>
            /// ClientAnalysisFolderId is a setting id, 3552. It is a different value from
            /// FolderTypeId.ClientAnalysis (25) and from UserId.ClientAnalysisUser, which belong to
            /// other groups.
            /// </summary>
            public static readonly DomainId ClientAnalysisFolderId = (DomainId)3552;
            public static readonly DomainId InteractionsActivityGroupId = (DomainId)3566;
            public static readonly DomainId IMOAllowExpandedSidebar = (DomainId)3567;
            public static readonly DomainId OtherInteractionsActivityGroupId = (DomainId)3568;
            public static readonly DomainId APISkipCSSInjectionDetectionForTextFields = (DomainId)3571;
            public static readonly DomainId EnableLanguageSpecificContentInformation = (DomainId)3574;
            public static readonly DomainId GenderAdditionalFieldId = (DomainId)3575;
            /// <summary>
            /// The alerts refresh interval is 3577, and the six icon activity type settings that
            /// follow take 3578 to 3583 in declaration order.
            /// </summary>
            public static readonly DomainId IMOAlertsRefreshInterval = (DomainId)3577;
            public static readonly DomainId IMOMeetingIconActivityTypes = (DomainId)3578;
            public static readonly DomainId IMOEmailIconActivityTypes = (DomainId)3579;
            public static readonly DomainId IMOPhoneCallIconActivityTypes = (DomainId)3580;
            public static readonly DomainId IMOEmploymentChangeIconActivityTypes = (DomainId)3581;
            public static readonly DomainId IMOAllOtherInformationUpdatesIconActivityTypes = (DomainId)3582;
            public static readonly DomainId IMOMarketingIconActivityTypes = (DomainId)3583;
            public static readonly DomainId DefaultAppointmentType = (DomainId)3586;
            public static readonly DomainId EnableMLVContactsFeature = (DomainId)3591;
            public static readonly DomainId IMOInitialStartMode = (DomainId)3607;
            public static readonly DomainId APIOmitAlertTOPStatement = (DomainId)3613;
            public static readonly DomainId AbilityToAddContactsToOnlyIAActivities = (DomainId)3614;
            /// <summary>
            /// WhoCanSeeThisActivity is 3321, just below DefaultActivityTypeId's 3322, even though
            /// it is declared near the end of the class.
            /// </summary>
            public static readonly DomainId WhoCanSeeThisActivity = (DomainId)3321;
            /// <summary>
            /// The last four entries take the new ids 3617 to 3619, except the final one, which
            /// reuses 3089.
            /// </summary>
            public static readonly DomainId EdgeOpportunitySourceId = (DomainId)3617;
            public static readonly DomainId EdgeOpportunitySecretKeyId = (DomainId)3618;
            public static readonly DomainId EdgeGatewayEndpoint = (DomainId)3619;
            /// <summary>
            /// 3089 is also ClientAccountNumber, so both names resolve to the same setting id.
            /// </summary>
            public static readonly DomainId EdgeClientAccountNumberId = (DomainId)3089;
        };

        /// <summary>
        /// The DomainId entries in this group are 1 to 13, with 2 and 9 left unnamed.
        /// </summary>
        public static class HarvestNotificationSettings
        {
            public static readonly DomainId IdAPITaskNotifyDisplayFormat = (DomainId)1;
            public static readonly DomainId IdAPITaskNotifyNotifyAssignedOwneronAssignmentChange = (DomainId)3;
            public static readonly DomainId IdAPITaskNotifyNotifyAssignedOwneronStatusChange = (DomainId)4;
            public static readonly DomainId IdAPITaskNotifyNotifyAssignedOwneronDueDateChange = (DomainId)5;
            public static readonly DomainId IdAPITaskNotifyNotifyManagedByonAssignmentChange = (DomainId)6;
            public static readonly DomainId IdAPITaskNotifyNotifyManagedByonStatusChange = (DomainId)7;
            public static readonly DomainId IdAPITaskNotifyNotifyManagedByonDueDateChange = (DomainId)8;
            public static readonly DomainId IdAPITaskNotifySendRemindersBeforeDue = (DomainId)10;
            public static readonly DomainId IdAPITaskNotifySendRemindersBeforeDueDays = (DomainId)11;
            public static readonly DomainId IdAPITaskNotifySendRemindersOnDueDate = (DomainId)12;
            public static readonly DomainId IdAPITaskNotifySendRemindersOnFirstDayOverdue = (DomainId)13;

            /// <summary>
            /// These two are plain Int32 values, 0 and 1, not DomainId values like the rest of this
            /// class, so they are compared as integers.
            /// </summary>
            public static readonly Int32 TaskNotificationMailPreferenceIndicator = 0;
            public static readonly Int32 TaskNotificationUserHarvestStatusIsInActive = 1;
        }
        /// <summary>
        /// Ids of settings held per user. DefaultActivityDurationFrom and DefaultActivityDurationTo
        /// are consecutive, as are Locale and Country. The last two share their names with the
        /// site-wide DefaultSiteLocale (3280) and DefaultSiteCountry (3281), but not their values.
        /// </summary>
        public static class UserDefaultId
        {
            public static readonly DomainId DefaultActivityDurationFrom = (DomainId)3018;
            public static readonly DomainId DefaultActivityDurationTo = (DomainId)3019;
            public static readonly DomainId Locale = (DomainId)3022;
            public static readonly DomainId Country = (DomainId)3023;
            public static readonly DomainId HideRelationshipCalculatedScores = (DomainId)3048;
        }

        /// <summary>
        /// PrimaryClientNumber's 3107 is also ApplicationDefaultId.PrimaryClientNumber, so the same
        /// integer appears under two classes.
        /// </summary>
        public static class DictionariedAdditionalFieldId
        {
            /*
             *
             * Fields currently used:
             *
             * - 3107	PrimaryClientNumber
             * - 3108	AllClientNumbers
             * - 3132	TickerSymbol
             *
             */

            public static readonly DomainId PrimaryClientNumber = (DomainId)3107;
            public static readonly DomainId AllClientNumbers = (DomainId)3108;
            public static readonly DomainId TickerSymbol = (DomainId)3132;
        }

        /// <summary>
        /// The built-in field definitions use negative ids: -1 to -4 and -13. The four user custom
        /// fields are built with the two-argument constructor from the UserContact class type and
        /// an index from 1 to 4. The fourth is named IdUserCustom4 here but UserCustom4 in
        /// AdditionalFieldId, although both use the same class type and index.
        /// </summary>
        public static class AdditionalFieldDefinitionId
        {
            public static readonly DomainId PrimarySponsor = new DomainId(-1);
            public static readonly DomainId OtherSponsor = new DomainId(-2);
            public static readonly DomainId DefaultSalutation = new DomainId(-3);
            public static readonly DomainId UserSalutations = new DomainId(-4);
            public static readonly DomainId UserCustom1 = new DomainId(DomainId.DomainIdClassType.UserContact, 1);
            public static readonly DomainId UserCustom2 = new DomainId(DomainId.DomainIdClassType.UserContact, 2);
            public static readonly DomainId UserCustom3 = new DomainId(DomainId.DomainIdClassType.UserContact, 3);
            public static readonly DomainId IdUserCustom4 = new DomainId(DomainId.DomainIdClassType.UserContact, 4);
            public static readonly DomainId ClientAnalysisDossierId = new DomainId(-13);
        }

        /// <summary>
        /// This class repeats the four user custom entries of AdditionalFieldDefinitionId with the
        /// same arguments. The two classes build their values separately, so editing one class does
        /// not change the other.
        /// </summary>
        public static class AdditionalFieldId
        {
            public static readonly DomainId UserCustom1 = new DomainId(DomainId.DomainIdClassType.UserContact, 1);
            public static readonly DomainId UserCustom2 = new DomainId(DomainId.DomainIdClassType.UserContact, 2);
            public static readonly DomainId UserCustom3 = new DomainId(DomainId.DomainIdClassType.UserContact, 3);
            public static readonly DomainId UserCustom4 = new DomainId(DomainId.DomainIdClassType.UserContact, 4);
        }

        //other module ids can be added as they are required.
        public static class ProjectModuleId
        {
            /// <summary>
            /// Module ids are spaced 100 apart. FolderClassId and FolderTypeId copy them, but
            /// adding a module here does not add a matching folder class or folder type; those
            /// classes name each module explicitly.
            /// </summary>
            public static readonly DomainId Matters = new DomainId(100);
            public static readonly DomainId Engagements = new DomainId(200);
            public static readonly DomainId Opportunities = new DomainId(300);
            public static readonly DomainId StrategicAccountManagement = new DomainId(400);
        }

        /// <summary>
        /// Maps the two strength scale numbers to string codes. NotStrong and Strong are public
        /// fields that are not readonly. The static constructor sets them to 20 and 75, and it runs
        /// before the first access to any member of this class, so a read sees those values unless
        /// some code has assigned them since.
        /// </summary>
        public static class StrengthScaleValue
        {
            /// <summary>
            /// Keyed by the scale number. The dictionary is filled once, in the static constructor,
            /// from the values NotStrong and Strong hold at that moment.
            /// </summary>
            private static readonly Dictionary<int, string> m_values;

            /// <summary>
            /// The two numbers must be assigned before the dictionary is built, because the keys
            /// are read from the fields. If the dictionary came first, both keys would still be 0.
            /// The collection initializer would then throw on the duplicate key, and the class
            /// would fail to initialize.
            /// </summary>
            static StrengthScaleValue()
            {
                NotStrong = 20;
                Strong = 75;

                // After this step, m_values[20] is "NOT_STRONG" and m_values[75] is "STRONG". Any
                // other number is not a key: m_values[50] throws KeyNotFoundException, while
                // TryGetValue(50, out v) returns false.
                m_values = new Dictionary<int, string>
                           {
                               { NotStrong, "NOT_STRONG" },
                               { Strong, "STRONG" }
                           };
            }

            /// <summary>
            /// Because these fields are writable, assigning a new number to one of them later does
            /// not change the dictionary. Its keys stay 20 and 75, so the fields and the dictionary
            /// can hold different numbers.
            /// </summary>
            public static int NotStrong;
            public static int Strong;

            /// <summary>
            /// Returns the one shared dictionary instance, not a copy. A caller that adds or
            /// removes an entry therefore changes the result seen by every later caller.
            /// </summary>
            public static Dictionary<int, string> GetValidValues()
            {
                return m_values;
            }
        }

        /// <summary>
        /// Relationship type ids come in consecutive pairs: 1 and 2, 84 and 85, 101 and 102. Knows
        /// is 84 here, 2 in RelationshipStrengthRangeSetId and 6 in
        /// RelationshipStrengthRangeItemId, so the enclosing class has to be named whenever one of
        /// them is used.
        /// </summary>
        public static class RelationshipTypeId
        {
            public static readonly DomainId FormerEmployee = new DomainId(1);
            public static readonly DomainId FormerEmployer = new DomainId(2);
            public static readonly DomainId Knows = new DomainId(84);
            public static readonly DomainId KnownBy = new DomainId(85);
            public static readonly DomainId Strategic = new DomainId(101);
            public static readonly DomainId StrategicIncluded = new DomainId(102);
        }

        /// <summary>
        /// Category names are strings. In C#, == on strings compares content, so a category read
        /// from elsewhere matches these fields when the text is identical, case included.
        /// </summary>
        public static class LogCategory
        {
            public static readonly string Response = "CATEGORY_RESPONSE";
            public static readonly string SQL = "CATEGORY_SQL";
            public static readonly string Performance = "CATEGORY_PERFORMANCE";
            public static readonly string Cache = "CATEGORY_CACHE";
        }

        /// <summary>
        /// Application ids: 0 for Unknown and 41 to 43 for the three named applications.
        /// </summary>
        public static class ApplicationId
        {
            public static readonly DomainId Unknown = new DomainId(0);
            public static readonly DomainId RESTAPI = new DomainId(41);
            public static readonly DomainId DotNetAPI = new DomainId(42);
            public static readonly DomainId WebPlatformId = new DomainId(43);
        }

        /// <summary>
        /// PermissionForEveryone is 0 and PermissionForAdminOnly is -1. GroupId.Everyone is also 0.
        /// </summary>
        public static class GroupPermissionId
        {
            public static readonly DomainId PermissionForEveryone = new DomainId(0);
            public static readonly DomainId PermissionForAdminOnly = new DomainId(-1);
        }


        /// <summary>
        /// Everyone and InvalidGroup are both built from 0. A test for one of them therefore takes
        /// the same path as a test for the other whenever DomainId compares by the integer.
        /// </summary>
        public static class GroupId
        {
            public static readonly DomainId Everyone = new DomainId(0);
            public static readonly DomainId InvalidGroup = new DomainId(0);
        }

        /// <summary>
        ///  These WordGroupIds pertain to the WordGroup table in IADATABASE.
        /// </summary>
        public static class WordGroupId
        {
            /// <summary>
            /// The only word group id here is negative, -1, like the built-in ids in
            /// AdditionalFieldDefinitionId and GroupPermissionId.PermissionForAdminOnly.
            /// </summary>
            public static readonly DomainId LanguageNeutral = new DomainId(-1);
        }

        public static class CountryId
        {
            public static readonly DomainId UnknownCountry = new DomainId(0);
        }

        public static class ActivityTypeRelationship
        {
            public static readonly short ActivityTypeStructRelationship = 1;
        }
        /// <summary>
        /// Root is a short set to 9999, well inside short's range of -32768 to 32767.
        /// </summary>
        public static class ActivityTypeGroupRoot
        {
            public static readonly short Root = 9999;
        }

        /// <summary>
        /// The values 1, 2 and 4 are separate bits, so they can be combined: Folder | MyContacts is
        /// 5. Combining two shorts with | gives an int in C#, so the result needs a cast back to
        /// short before it can be stored as one.
        /// </summary>
        public static class ActivityEntityType
        {
            public static readonly short Folder = 1;
            public static readonly short ContactsIKnow = 2;
            public static readonly short MyContacts = 4;

        }
        /// <summary>
        /// ActivitySummaryLength holds 254 as a plain int. ExpirationDaysUseDefaultValue (-1) and
        /// ExpirationDaysNeverExpires (0) are distinct values, so neither one can also stand for an
        /// ordinary positive day count. ActivitySummaryDocument is a fixed label string.
        /// </summary>
        public static class ActivityConstants
        {
            public static readonly int ActivitySummaryLength = 254;
            public static readonly string ActivitySummaryDocument = "Automatically-created document holder";
            public static readonly int ExpirationDaysUseDefaultValue = -1;
            public static readonly int ExpirationDaysNeverExpires = 0;
        }

        /// <summary>
        /// NameDelimiter is a single comma. Splitting on it turns "a,b" into two parts, so any name
        /// that itself holds a comma would split as well. TempDomainName is a fixed literal string.
        /// </summary>
        public static class StringConstants
        {
            public static readonly string NameDelimiter = ",";
            public static readonly string TempDomainName = ".$#123TEMP.DOMAIN321#$.";
        }

        public static class RelationshipStrengthRangeSetId
        {
            public static readonly DomainId Calculated = new DomainId(1);
            public static readonly DomainId Knows = new DomainId(2);
            public static readonly DomainId Default = new DomainId(3);
            public static readonly DomainId Strategic = new DomainId(4);
        }

        /// <summary>
        /// Range item ids are 6, 7, 9, 10 and 12, which is not a contiguous run. Knows here (6)
        /// differs from RelationshipStrengthRangeSetId.Knows (2).
        /// </summary>
        public static class RelationshipStrengthRangeItemId
        {
            public static readonly DomainId Knows = new DomainId(6);
            public static readonly DomainId KnowsWell = new DomainId(7);
            public static readonly DomainId DefaultModerate = new DomainId(9);
            public static readonly DomainId DefaultStrong = new DomainId(10);
            public static readonly DomainId StrategicUnknown = new DomainId(12);
        }

        /// <summary>
        /// ActionPlan is 2 as a milestone type but 3 as a milestone subtype. Type and subtype
        /// values therefore cannot be compared with each other by number.
        /// </summary>
        public static class MilestoneTypeId
        {
            public static readonly DomainId Goal = new DomainId(1);
            public static readonly DomainId ActionPlan = new DomainId(2);
            public static readonly DomainId Issue = new DomainId(3);
        }

        public static class MilestoneSubTypeId
        {
            public static readonly DomainId KeyObjective = new DomainId(1);
            public static readonly DomainId RelationshipGoal = new DomainId(2);
            public static readonly DomainId ActionPlan = new DomainId(3);
            public static readonly DomainId ClientIssue = new DomainId(4);
        }

        /// <summary>
        /// Status ids 1 to 9 are spread across three milestone kinds, with 5 left unnamed. The
        /// numbers do not follow declaration order: GoalComplete is 3 and GoalExceeded is 2.
        /// Comparing status numbers with &lt; or &gt; therefore does not give the order in which
        /// the fields are listed.
        /// </summary>
        public static class MilestoneStatusId
        {
            public static readonly DomainId GoalNotComplete = new DomainId(1);
            public static readonly DomainId GoalComplete = new DomainId(3);
            public static readonly DomainId GoalExceeded = new DomainId(2);
            public static readonly DomainId GoalCancelled = new DomainId(9);
            
            public static readonly DomainId ActionPlanOpen = new DomainId(4);
            public static readonly DomainId ActionPlanClosed = new DomainId(6);

            public static readonly DomainId ClientIssueOpen = new DomainId(7);
            public static readonly DomainId ClientIssueClosed = new DomainId(8);
        }

        /// <summary>
        /// Goal priorities use 1 to 3, while action plan and issue priorities share 4 to 6.
        /// ActionPlanHigh and IssueHigh are both 6, so a priority id on its own cannot say which
        /// kind of milestone it belongs to.
        /// </summary>
        public static class MilestonePriorityId
        {
            public static readonly DomainId GoalLow = new DomainId(1);
            public static readonly DomainId GoalNormal = new DomainId(2);
            public static readonly DomainId GoalHigh = new DomainId(3);

            public static readonly DomainId ActionPlanLow = new DomainId(4);
            public static readonly DomainId ActionPlanNormal = new DomainId(5);
            public static readonly DomainId ActionPlanHigh = new DomainId(6);

            public static readonly DomainId IssueLow = new DomainId(4);
            public static readonly DomainId IssueNormal = new DomainId(5);
            public static readonly DomainId IssueHigh = new DomainId(6);
        }

        /// <summary>
        /// Task status ids run from 1 to 5 with no gap. TaskCompleted is 3, the same integer as
        /// MilestoneStatusId.GoalComplete.
        /// </summary>
        public static class TaskStatusId
        {
            public static readonly DomainId TaskNotStarted = new DomainId(1);
            public static readonly DomainId TaskInProgress = new DomainId(2);
            public static readonly DomainId TaskCompleted = new DomainId(3);
            public static readonly DomainId TaskWaiting = new DomainId(4);
            public static readonly DomainId TaskCancelled = new DomainId(5);
        }

        /// <summary>
        /// Task priorities use the integers 1 to 3, the same integers as GoalLow, GoalNormal and
        /// GoalHigh in MilestonePriorityId.
        /// </summary>
        public static class TaskPriorityId
        {
            public static readonly DomainId Low = new DomainId(1);
            public static readonly DomainId Normal = new DomainId(2);
            public static readonly DomainId High = new DomainId(3);
        }

        public static class ProjectRelationshipTypeId
        {
            /// <summary>
            /// Parent Project/Child Project (Parent DomainIdClassType is Opportunity)
            /// </summary>
            public static readonly DomainId Parent = new DomainId(1);
            /// <summary>
            /// Child Project/Parent Project (Parent DomainIdClassType is Matter)
            /// </summary>
            public static readonly DomainId Child = new DomainId(2);

            /// <summary>
            /// Originating Project/Resulting Project (Parent DomainIdClassType is Opportunity)
            /// </summary>
            public static readonly DomainId Originator = new DomainId(3);
            /// <summary>
            /// Resulting Project/Originating Project (Parent DomainIdClassType is Matter)
            /// </summary>
            public static readonly DomainId Result = new DomainId(4);
        }

        /// <summary>
        /// Unlike most groups here, this class is not static, so it can be instantiated even though
        /// all its members are static. Its values are entity name strings.
        /// </summary>
        public class CustomEntityIdentifier
        {
            public static readonly string Note = "Note";
            public static readonly string Announcement = "Announcement";
            public static readonly string CompetitorData = "CompetitorData";
        }

        /// <summary>
        /// Field name strings, grouped by entity through the member name prefixes. Several values
        /// repeat across entities: "ProjectId", "CreateID" and "LastEditID" each appear for notes,
        /// announcements and competitor data, and "CreateDate" and "ChangeDate" appear for the last
        /// two. The values are written CreateID and LastEditID while the member names end in Id, so
        /// the string values, not the member names, are what a lookup compares.
        /// </summary>
        public class CustomEntityFieldIdentifier
        {
            public static readonly string NoteId = "NoteId";
            public static readonly string NoteCategoryName = "CategoryName";
            public static readonly string NoteProjectId = "ProjectId";
            public static readonly string NoteCreateId = "CreateID";
            public static readonly string NoteLastEditId = "LastEditID";
            public static readonly string NoteRichTextValue = "RichTextValue";

            /// <summary>
            /// AnnouncementText holds "Announcement", the same string as
            /// CustomEntityIdentifier.Announcement.
            /// </summary>
            public static readonly string AnnouncementText = "Announcement";
            public static readonly string AnnouncementProjectId = "ProjectId";
            public static readonly string AnnouncementCreateId = "CreateID";
            public static readonly string AnnouncementLastEditId = "LastEditID";
            public static readonly string AnnouncementId = "AnnouncementId";
            public static readonly string AnnouncementCreateDate = "CreateDate";
            public static readonly string AnnouncementChangeDate = "ChangeDate";

            public static readonly string CompetitorDataCompetitorId = "CompetitorId";
            public static readonly string CompetitorDataCompetitorIdSource = "CompetitorIdSource";
            /// <summary>
            /// The member name says ServicesProvided, but the value is "ServicesDelivered", and the
            /// value is the string that gets compared.
            /// </summary>
            public static readonly string CompetitorDataServicesProvided = "ServicesDelivered";
            public static readonly string CompetitorDataMarketValue = "MarketValue";
            public static readonly string CompetitorDataProjectId = "ProjectId";
            public static readonly string CompetitorDataCreateId = "CreateID";
            public static readonly string CompetitorDataLastEditId = "LastEditID";
            public static readonly string CompetitorDataId = "CompetitorDataId";
            public static readonly string CompetitorDataCompetitorSponsorId = "CompetitorSponsorId";
            public static readonly string CompetitorDataCompetitorSponsorIdSource = "CompetitorSponsorIdSource";
            public static readonly string CompetitorDataCreateDate = "CreateDate";
            public static readonly string CompetitorDataChangeDate = "ChangeDate";
        }

        /// <summary>
        /// WatchListExcludedContacts is a label string. NoRecordInDatabaseForDaysWatched is -1, a
        /// value that no count of days can take, and it stays distinct from 0.
        /// </summary>
        public static class WatchListPreferences
        {
            public static readonly string WatchListExcludedContacts = "Watch List Excluded Contacts";
            public static readonly int NoRecordInDatabaseForDaysWatched = -1;
        }

        /// <summary>
        /// Marked with Obsolete. Each member forwards to, or copies from,
        /// DomainId.DomainIdClassType, so calling that class directly gives the same results.
        /// </summary>
        [System.Obsolete]
        public static class DomainIdClassType
        {
            /// <summary>
            /// Passes the DomainId straight through. What counts as a known type, and what happens
            /// on null, is decided entirely by DomainId.DomainIdClassType.IsKnownType.
            /// </summary>
            public static bool IsKnownType(DomainId domainId)
            {
                return DomainId.DomainIdClassType.IsKnownType(domainId);
            }

            /// <summary>
            /// The same forwarding, for a class type given as a string.
            /// </summary>
            public static bool IsKnownType(string classType)
            {
                return DomainId.DomainIdClassType.IsKnownType(classType);
            }

            /// <summary>
            /// These two are copied once, when this class is first initialized, so they hold
            /// whatever DomainId.DomainIdClassType's fields held at that moment.
            /// </summary>
            public static readonly string UserContact = DomainId.DomainIdClassType.UserContact;
            public static readonly string FirmContact = DomainId.DomainIdClassType.FirmContact;
        }

        public static class NoteId
        {
            public static readonly DomainId UserNote = new DomainId(1);
        }

        /// <summary>
        /// Currency ids run from 1 to 5 with no gap.
        /// </summary>
        public static class UnitOfMeasureId
        {
            public static readonly DomainId UnitedStatesDollars = new DomainId(1);
            public static readonly DomainId PoundSterling = new DomainId(2);
            public static readonly DomainId Euro = new DomainId(3);
            public static readonly DomainId CanadaDollars = new DomainId(4);
            public static readonly DomainId AustraliaDollars = new DomainId(5);
        }

        /// <summary>
        /// ActivityUserId is 0, the same integer as UserId.InvalidUser but held as an int rather
        /// than a DomainId. AppServerMagicDateTime is one fixed DateTime whose Kind is Utc. A
        /// local-time value has to be converted to UTC before an equality test against it means
        /// anything.
        /// </summary>
        public static class ActivityDefaults
        {
            public static readonly int ActivityUserId = 0;
            public static readonly DateTime AppServerMagicDateTime = new DateTime(1964, 12, 12, 7, 55, 0, DateTimeKind.Utc);
        }

        /// <summary>
        /// These defaults are plain ints and label strings. DefaultDaysAheadToBeSearched and
        /// DaysBack are both 7, and DefaultDaysAheadToBeReset is 30.
        /// </summary>
        public static class WatchListPreferencesDefaults
        {
            public static readonly int DefaultDaysAheadToBeSearched = 7;
            public static readonly int DefaultDaysAheadToBeReset = 30;
            public static readonly int DaysBack = 7;
            public static readonly string UserDefaultLabelFrom = "Default Activity Duration From";
            public static readonly string UserDefaultLabelTo = "Default Activity Duration To";
        }

        public static class AppointmentDefaults
        {
            /// <summary>
            /// A fixed string value used as text, not as a DomainId.
            /// </summary>
            public static readonly string NewAppointmentExchangeServerId = "IAObjects Insert";
        }

        /// <summary>
        /// Folder access rights as 32-bit masks. The top four bits pick one of four groups, each
        /// marked by a single bit: AccessRight1Base to AccessRight4Base, 0x10000000 to 0x80000000.
        /// The low 28 bits pick the right within that group. The same low bit is reused across
        /// groups: 0x2 is EditFolderNameAndSettings in group 1, AddAddressesAllowed in group 2,
        /// EditAddressesAllowed in group 3 and DeleteAddressesAllowed in group 4. A right is
        /// therefore identified only by its group bit and its low bits together. uint is needed
        /// because group 4 values such as 0x80000002 do not fit in int.
        /// </summary>
        public static class FolderAccessFlag
        {
            /// <summary>
            /// Each of these four masks is one group bit with all 28 low bits set, so it contains
            /// every right of its group. For example, FolderEditAll &amp; EditPhonesAllowed is
            /// 0x4FFFFFFF &amp; 0x40000004, which gives 0x40000004 back. FolderManagement plays the
            /// same role for group 1.
            /// </summary>
            public static readonly uint FolderManagement = 536870911U; // 0x1FFFFFFF;
            public static readonly uint FolderAddAll = 805306367U; // 0x2FFFFFFF;
            public static readonly uint FolderEditAll = 1342177279U; // 0x4FFFFFFF;
            public static readonly uint FolderDeleteAll = 2415919103U; // 0x8FFFFFFF;
            /// <summary>
            /// Group 1 rights use the low bits 0x1 to 0x2000, fourteen positions in all.
            /// </summary>
            public static readonly uint ReadAllowed = 268435457U; // 0x10000001;
            public static readonly uint EditFolderNameAndSettings = 268435458U; // 0x10000002;
            public static readonly uint AddContactAllowed = 268435460U; // 0x10000004;
            public static readonly uint DeleteContactAllowed = 268435464U; // 0x10000008;
            public static readonly uint AddToAllowed = 268435472U; // 0x10000010;
            public static readonly uint AddFromAllowed = 268435488U; // 0x10000020;
            public static readonly uint AddAdditionalFieldDefinitionsAllowed = 268435520U; // 0x10000040;
            public static readonly uint AddClassificationDefinitionsAllowed = 268435584U; // 0x10000080;
            public static readonly uint EditAdditionalFieldDefinitionsAllowed = 268435968U; // 0x10000100;
            public static readonly uint EditClassificationDefinitionsAllowed = 268436480U; // 0x10000200;
            public static readonly uint DeleteAdditionalFieldDefinitionsAllowed = 268437504U; // 0x10000400;
            public static readonly uint DeleteClassificationDefinitionsAllowed = 268439552U; // 0x10000800;
            public static readonly uint SetFlagAllowed = 268443648U; // 0x10001000;
            public static readonly uint ClearFlagAllowed = 268451840U; // 0x10002000;
            /// <summary>
            /// Group 2 rights use the low bits 0x2 to 0x40; bit 0x1 has no name in this group.
            /// </summary>
            public static readonly uint AddAddressesAllowed = 536870914U; // 0x20000002;
            public static readonly uint AddPhonesAllowed = 536870916U; // 0x20000004;
            public static readonly uint AddElectronicAddressesAllowed = 536870920U; // 0x20000008;
            public static readonly uint AddActivitiesAllowed = 536870928U; // 0x20000010;
            public static readonly uint AddClassificationsAllowed = 536870944U; // 0x20000020;
            public static readonly uint AddRelatedContactsAllowed = 536870976U; // 0x20000040;
            /// <summary>
            /// Group 3 rights use the low bits 0x1 to 0x100, nine positions in all.
            /// </summary>
            public static readonly uint EditContactNameAllowed = 1073741825U; // 0x40000001;
            public static readonly uint EditAddressesAllowed = 1073741826U; // 0x40000002;
            public static readonly uint EditPhonesAllowed = 1073741828U; // 0x40000004;
            public static readonly uint EditElectronicAddressesAllowed = 1073741832U; // 0x40000008;
            public static readonly uint EditNotesAllowed = 1073741840U; // 0x40000010;
            public static readonly uint EditAdditionalFieldsAllowed = 1073741856U; // 0x40000020;
            public static readonly uint EditActivitiesAllowed = 1073741888U; // 0x40000040;
            public static readonly uint EditRelatedContactsAllowed = 1073741952U; // 0x40000080;
            public static readonly uint EditCompanyAssociationAllowed = 1073742080U; // 0x40000100;
            /// <summary>
            /// Group 4 rights use the low bits 0x2 to 0x40, the same positions as group 2.
            /// </summary>
            public static readonly uint DeleteAddressesAllowed = 2147483650U; // 0x80000002;
            public static readonly uint DeletePhonesAllowed = 2147483652U; // 0x80000004;
            public static readonly uint DeleteElectronicAddressesAllowed = 2147483656U; // 0x80000008;
            public static readonly uint DeleteActivitiesAllowed = 2147483664U; // 0x80000010;
            public static readonly uint DeleteClassificationsAllowed = 2147483680U; // 0x80000020;
            public static readonly uint DeleteRelatedContactsAllowed = 2147483712U; // 0x80000040;
            /// <summary>
            /// OR-ing rights from two groups, as in ReadAllowed | AddAddressesAllowed, gives
            /// 0x30000003. That value, bit for bit, also contains EditFolderNameAndSettings
            /// (0x10000002), which neither input named. Rights from different groups therefore stay
            /// distinct only while they are held as separate values.
            /// </summary>
            public static readonly uint AccessRight1Base = 268435456U; // 0x10000000;
            public static readonly uint AccessRight2Base = 536870912U; // 0x20000000;
            public static readonly uint AccessRight3Base = 1073741824U; // 0x40000000;
            public static readonly uint AccessRight4Base = 2147483648U; // 0x80000000;
        }

        /// <summary>
        /// Built-in project fields run from 9001 to 9027 and the non-standard system fields from
        /// 9028 to 9030. The last four fields use 4, 5, 7 and 8, outside that range, so a check
        /// such as id &gt;= 9001 misses them.
        /// </summary>
        public static class ProjectFieldId
        {
            //built in fields
            public static readonly DomainId Name = new DomainId(9001);                         //contact type
            public static readonly DomainId ClientNumber = new DomainId(9002);                 //contact type
            public static readonly DomainId ProjectNumber = new DomainId(9003);                //contact type
            public static readonly DomainId ProjectType = new DomainId(9004);                  //project domain
            public static readonly DomainId Description = new DomainId(9005);                  //project domain
            public static readonly DomainId Status = new DomainId(9006);                       //code type
            public static readonly DomainId PrimaryPracticeGroup = new DomainId(9007);         //word group
            public static readonly DomainId PrimaryOffice = new DomainId(9008);                //word group
            public static readonly DomainId OpenDate = new DomainId(9009);                     //project domain
            public static readonly DomainId CloseDate = new DomainId(9010);                    //project domain
            public static readonly DomainId OurRole = new DomainId(9011);                      //word group
            public static readonly DomainId OutcomeDescription = new DomainId(9012);           //project domain
            public static readonly DomainId Size = new DomainId(9013);                         //project domain
            public static readonly DomainId Fees = new DomainId(9014);                         //project domain
            public static readonly DomainId Profiled = new DomainId(9015);                     //project domain
            public static readonly DomainId ExternalReference = new DomainId(9016);            //project domain
            public static readonly DomainId Outcome = new DomainId(9017);                      //code type
            public static readonly DomainId Stage = new DomainId(9018);                        //code type
            public static readonly DomainId EstimatedCloseDate = new DomainId(9019);           //project domain
            public static readonly DomainId Probability = new DomainId(9020);                  //word group
            public static readonly DomainId IncludeInForecast = new DomainId(9021);            //project domain
            public static readonly DomainId OnHoldReason = new DomainId(9022);                 //code type
            public static readonly DomainId ForecastUpdated = new DomainId(9023);              //project domain
            public static readonly DomainId ParentProject = new DomainId(9024);                //project domain
            public static readonly DomainId ChildProjects = new DomainId(9025);                //project domain
            public static readonly DomainId OriginatingOpportunity = new DomainId(9026);       //project domain
            public static readonly DomainId ResultingProject = new DomainId(9027);             //project domain

            //non-standard system fields
            public static readonly DomainId OnHold = new DomainId(9028);                       //project domain
            public static readonly DomainId PlanProject = new DomainId(9029);                  //project domain
            public static readonly DomainId AccountPlan = new DomainId(9030);                  //project domain

            //these are here due to database schema inconsistencies
            public static readonly DomainId EstimatedStartDate = new DomainId(4);
            public static readonly DomainId AdditionalOffices = new DomainId(5);
            public static readonly DomainId ProjectSource = new DomainId(7);
            public static readonly DomainId OutcomeReason = new DomainId(8);
        }

        /// <summary>
        /// Project custom field definitions that carry account plan revenue.
        /// </summary>
        public static class CustomFieldDefinitionId
        {
            public static readonly DomainId Revenue = new DomainId(12);
            public static readonly DomainId RevenueGoal = new DomainId(13);
        }

        /// <summary>
        /// Project role ids lie between 1 and 29, but 2, 5, 12, 13 and 16 to 20 have no name here,
        /// so the ids are not a dense range.
        /// </summary>
        public static class ProjectRoleId
        {

            public static readonly DomainId Client = new DomainId(1);
            public static readonly DomainId ManagedBy = new DomainId(3);
            public static readonly DomainId Member = new DomainId(4);
            public static readonly DomainId Competitor = new DomainId(6);
            public static readonly DomainId ReferredBy = new DomainId(7);
            public static readonly DomainId Influencer = new DomainId(8);
            public static readonly DomainId DecisionMaker = new DomainId(9);
            public static readonly DomainId ProjectAdministrator = new DomainId(10);
            public static readonly DomainId ProjectWinner = new DomainId(11);
            public static readonly DomainId Accountant = new DomainId(14);
            public static readonly DomainId Attorney = new DomainId(15);
            public static readonly DomainId PrimaryProjectContact = new DomainId(21);
            public static readonly DomainId ClientTeamMember = new DomainId(22);
            public static readonly DomainId StrategicContact = new DomainId(23);
            public static readonly DomainId ClientTeamLeader = new DomainId(24);
            public static readonly DomainId TeamMember = new DomainId(25);
            public static readonly DomainId MarketingManager = new DomainId(26);
            public static readonly DomainId BusinessDevelopmentManager = new DomainId(27);
            public static readonly DomainId RelationshipOwner = new DomainId(28);
            public static readonly DomainId PracticeGroupPartner = new DomainId(29);
        }
    }
}
