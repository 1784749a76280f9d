/*
 * Defines a fixed set of nomenclature tokens and looks them up by their token text. Each public
 * static field holds a Token that pairs a placeholder string such as "$(Firm)" with a
 * NomenclatureType category and a DomainId. When the class is first used, the static constructor
 * uses reflection to read every public field and index each Token in a private dictionary keyed by
 * its token text. GetTokenByTokenValue then reads that dictionary, so lookups never see it half
 * filled. Adding a token only needs a new public static Token field; it is indexed without further
 * registration.
 */
using System.Collections.Generic;
using System.Reflection;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;

namespace ZalsaRen.InterAction.API.Common
{
    /// <summary>Some Nomenclature are stored in a table as Name/Value pairs
    /// Where the 'Name' is stored in the app.config or a site specific repository file.
    /// The 'Value' is a unique Nomenclature Token. These 'Values' are listed 
    /// here. The 'Name' the user specifies need never be hard-coded or displayed
    /// in the UI. The 'Name' is only stored to provide the user a familiar association
    /// for the associated 'Value' or token.</summary>
    public static class NomenclatureTokens
    {
        #region Token Struct

        /// <summary>
        /// Value type that bundles one token's placeholder text with the category and id that
        /// locate the user's chosen name. Because it is a struct, each field read, dictionary
        /// insert and lookup result is a separate copy. The properties have public setters, but the
        /// instances declared below are held in static readonly fields, so their members cannot be
        /// assigned through those fields. A default Token has a null TokenValue, the default
        /// NomenclatureType and the default DomainId. Such a token cannot be put in the dictionary,
        /// because a null key is rejected.
        /// </summary>
        public struct Token
        {
            /// <summary>
            /// Id of the nomenclature entry within its category. It does not identify a single
            /// token. Singular and plural pairs share one Id: AdministrativeList and
            /// AdministrativeLists both use AdministrativeFolder. Several role tokens share an Id
            /// as well; MatterClient, EngagementClient, AccountPlanClient and Client all carry
            /// ProjectRoleId.Client. NumberFormat and OpportunityNumberFormat also share an Id.
            /// Code that starts from an Id must therefore expect more than one matching token,
            /// which is why the lookup below is keyed by TokenValue instead.
            /// </summary>
            public DomainId Id { get; set; }
            /// <summary>
            /// Placeholder text that stands for the token, always written here in the "$(Name)"
            /// form, for example "$(Firm)" or "$(MatterClients)". This is the dictionary key, so
            /// across all public Token fields it must be non-null and unique. A duplicate or a null
            /// would make the static constructor throw, and the class could then not be used at
            /// all. Matching is exact and case-sensitive: "$(Firm)" and "$(firm)" are different
            /// keys.
            /// </summary>
            public string TokenValue { get; set; }
            /// <summary>
            /// Category that says which kind of entry the Id refers to. The declarations below use
            /// FolderClass, ApplicationDefault, ProjectModule, ProjectRoleType, ProjectConstant and
            /// ProjectCustomDef. Id values come from different constant sets depending on the
            /// category. The pair of NomenclatureType and Id is therefore what locates a name, not
            /// the Id alone.
            /// </summary>
            public NomenclatureType NomenclatureType { get; set; }
            /// <summary>
            /// Returns the placeholder text, so a token placed in string concatenation or
            /// interpolation produces its "$(...)" form. For example, the Firm token yields
            /// "$(Firm)". No substituted name is produced by this method.
            /// </summary>
            public override string ToString()
            {
                // For a default Token this returns null rather than an empty string, because
                // TokenValue was never set.
                return TokenValue;
            }

        }

        #endregion Token Struct

        #region Token Dictionary

        /// <summary>
        /// Index of every declared token, keyed by TokenValue and filled once by the static
        /// constructor. All static field initializers, this one included, run before the static
        /// constructor body, so the dictionary already exists when the loop adds to it. The field
        /// is private, so the reflection call that gathers public fields does not pick it up and
        /// never tries to cast it to Token. No shown code writes to it after the static constructor
        /// has finished. The default string comparer is used, so keys compare ordinally and
        /// case-sensitively.
        /// </summary>
        private static Dictionary<string, Token> m_tokenDictionary = new Dictionary<string, Token>();

        /// <summary>
        /// Maps placeholder text back to the full token, for example when text containing "$(...)"
        /// markers is being processed. The argument must be the exact placeholder including the
        /// "$(" and ")" wrapper. GetTokenByTokenValue("$(Matters)") returns the Matters token with
        /// category ProjectModule and Id ProjectModuleId.Matters. "Matters" or "$(matters)" returns
        /// null. A null result means "not a known token" and should be checked with HasValue before
        /// use.
        /// </summary>
        public static Token? GetTokenByTokenValue(string tokenValue)
        {
            // The dictionary rejects a null key, so passing null throws ArgumentNullException
            // instead of returning null. The check is case-sensitive and allows no extra spaces: "
            // $(Firm)" does not match.
            if (m_tokenDictionary.ContainsKey(tokenValue))
            {
                // A second lookup with the same key; it cannot fail, because ContainsKey has just
                // confirmed the key. The Token struct is copied into the nullable return value, so
                // a caller changing its copy does not affect the stored entry.
                return m_tokenDictionary[tokenValue];
            }
            // Unknown text, including an empty string, gives a null Token? rather than an
            // exception.
            return null;
        }

        #endregion Token Dictionary

        #region Token Declarations
      #region FolderClass Tokens

      /// <summary>
        /// Administrative List folder class Token
        /// </summary>
        public static readonly Token AdministrativeList = new Token
        {
            TokenValue = "$(AdminList)",
            NomenclatureType = NomenclatureType.FolderClass,
            Id = InterActionConstants.FolderClassId.AdministrativeFolder
        };

        /// <summary>
        /// Administrative Lists folder class Token
        /// </summary>
        public static readonly Token AdministrativeLists = new Token
        {
            TokenValue = "$(AdminLists)",
            NomenclatureType = NomenclatureType.FolderClass,
            Id = InterActionConstants.FolderClassId.AdministrativeFolder
        };

        /// <summary>
        /// Contact Type folder class Token
        /// </summary>
        public static readonly Token ContactType = new Token
        {
            TokenValue = "$(ContactType)",
            NomenclatureType = NomenclatureType.FolderClass,
            Id = InterActionConstants.FolderClassId.ContactType
        };

        /// <summary>
        /// Contact Types folder class Token
        /// </summary>
        public static readonly Token ContactTypes = new Token
        {
            TokenValue = "$(ContactTypes)",
            NomenclatureType = NomenclatureType.FolderClass,
            Id = InterActionConstants.FolderClassId.ContactType
        };

        /// <summary>
        /// Marketing List folder class Token
        /// </summary>
        public static readonly Token MarketingList = new Token
        {
            TokenValue = "$(MarketingList)",
            NomenclatureType = NomenclatureType.FolderClass,
            Id = InterActionConstants.FolderClassId.MarketingList
        };

        /// <summary>
        /// Marketing List folder class Token
        /// </summary>
        public static readonly Token MarketingLists = new Token
        {
            TokenValue = "$(MarketingLists)",
            NomenclatureType = NomenclatureType.FolderClass,
            Id = InterActionConstants.FolderClassId.MarketingList
        };

        /// <summary>
        /// Working List folder class Token
        /// </summary>
        public static readonly Token WorkingList = new Token
        {
            TokenValue = "$(WorkingList)",
            NomenclatureType = NomenclatureType.FolderClass,
            Id = InterActionConstants.FolderClassId.WorkingList
        };

        /// <summary>
        /// Working Lists folder class Token
        /// </summary>
        public static readonly Token WorkingLists = new Token
        {
            TokenValue = "$(WorkingLists)",
            NomenclatureType = NomenclatureType.FolderClass,
            Id = InterActionConstants.FolderClassId.WorkingList
        };
        #endregion FolderClass Tokens

        #region ApplicationDefault Tokens

        /// <summary>
        /// Business Development Interest nomenclature token
        /// </summary>
        public static readonly Token BusinessDevelopmentInterest = new Token
        {
            TokenValue = "$(BusDevInterest)",
            NomenclatureType = NomenclatureType.ApplicationDefault,
            Id = InterActionConstants.ApplicationDefaultId.BusinessDevelopmentInterestNomenclature
        };

        /// <summary>
        /// Firm nomenclature token
        /// </summary>
        public static readonly Token Firm = new Token
        {
            TokenValue = "$(Firm)",
            NomenclatureType = NomenclatureType.ApplicationDefault,
            Id = InterActionConstants.ApplicationDefaultId.FirmNomenclature
        };

        /// <summary>
        /// Firm Abbreviation nomenclature token
        /// </summary>
        public static readonly Token FirmAbbreviation = new Token
        {
            TokenValue = "$(FirmAbbrev)",
            NomenclatureType = NomenclatureType.ApplicationDefault,
            Id = InterActionConstants.ApplicationDefaultId.FirmAbbreviationNomenclature
        };

        /// <summary>
        /// Firm List nomenclature token
        /// </summary>
        public static readonly Token FirmList = new Token
        {
            TokenValue = "$(FirmList)",
            NomenclatureType = NomenclatureType.ApplicationDefault,
            Id = InterActionConstants.ApplicationDefaultId.FirmListNomenclature
        };

        /// <summary>
        /// NAICS Industry Code nomenclature token
        /// </summary>
        public static readonly Token NAICSIndustryCode = new Token
        {
            TokenValue = "$(NAICSCode)",
            NomenclatureType = NomenclatureType.ApplicationDefault,
            Id = InterActionConstants.ApplicationDefaultId.NAICSIndustryCodeNomenclature
        };

        /// <summary>
        /// Personal Contact Type nomenclature token
        /// </summary>
        public static readonly Token PersonalContactType = new Token
        {
            TokenValue = "$(PersonalContactType)",
            NomenclatureType = NomenclatureType.ApplicationDefault,
            Id = InterActionConstants.ApplicationDefaultId.PersonalContactTypeNomenclature
        };

        /// <summary>
        /// Projects nomenclature token
        /// </summary>
        public static readonly Token Projects = new Token
        {
            TokenValue = "$(Projects)",
            NomenclatureType = NomenclatureType.ApplicationDefault,
            Id = InterActionConstants.ApplicationDefaultId.ProjectsNomenclature
        };

        /// <summary>
        /// Public Contact Type nomenclature token
        /// </summary>
        public static readonly Token PublicContactType = new Token
        {
            TokenValue = "$(PublicContactType)",
            NomenclatureType = NomenclatureType.ApplicationDefault,
            Id = InterActionConstants.ApplicationDefaultId.PublicContactTypeNomenclature
        };

        /// <summary>
        /// SIC Industry Code nomenclature token
        /// </summary>
        public static readonly Token SICIndustryCode = new Token
        {
            TokenValue = "$(SICCode)",
            NomenclatureType = NomenclatureType.ApplicationDefault,
            Id = InterActionConstants.ApplicationDefaultId.SICIndustryCodeNomenclature
        };

        /// <summary>
        /// Sponsor nomenclature token
        /// </summary>
        public static readonly Token Sponsor = new Token
        {
            TokenValue = "$(Sponsor)",
            NomenclatureType = NomenclatureType.ApplicationDefault,
            Id = InterActionConstants.ApplicationDefaultId.SponsorNomenclature
        };

        /// <summary>
        /// Task nomenclature token
        /// </summary>
        public static readonly Token Task = new Token
        {
            TokenValue = "$(Task)",
            NomenclatureType = NomenclatureType.ApplicationDefault,
            Id = InterActionConstants.ApplicationDefaultId.TaskNomenclature
        };

        /// <summary>
        /// Tasks nomenclature token
        /// </summary>
        public static readonly Token Tasks = new Token
        {
            TokenValue = "$(Tasks)",
            NomenclatureType = NomenclatureType.ApplicationDefault,
            Id = InterActionConstants.ApplicationDefaultId.TasksNomenclature
        };

        /// <summary>
        /// User Home Page Nomenclature nomenclature token
        /// </summary>
        public static readonly Token UserHomePage = new Token
        {
            TokenValue = "$(UserHomePage)",
            NomenclatureType = NomenclatureType.ApplicationDefault,
            Id = InterActionConstants.ApplicationDefaultId.UserHomePageNomenclature
        };

        /// <summary>
        /// RelationshipGoal nomenclature token
        /// </summary>
        public static readonly Token RelationshipGoal = new Token
        {
            TokenValue = "$(RelationshipGoal)",
            NomenclatureType = NomenclatureType.ApplicationDefault,
            Id = InterActionConstants.ApplicationDefaultId.RelationshipGoalNomenclature
        };

        /// <summary>
        /// RelationshipGoals nomenclature token
        /// </summary>
        public static readonly Token RelationshipGoals = new Token
        {
            TokenValue = "$(RelationshipGoals)",
            NomenclatureType = NomenclatureType.ApplicationDefault,
            Id = InterActionConstants.ApplicationDefaultId.RelationshipGoalsNomenclature
        };

        /// <summary>
        /// ActionPlan nomenclature token
        /// </summary>
        public static readonly Token ActionPlan = new Token
        {
            TokenValue = "$(ActionPlan)",
            NomenclatureType = NomenclatureType.ApplicationDefault,
            Id = InterActionConstants.ApplicationDefaultId.ActionPlanNomenclature
        };

        /// <summary>
        /// ActionPlans nomenclature token
        /// </summary>
        public static readonly Token ActionPlans = new Token
        {
            TokenValue = "$(ActionPlans)",
            NomenclatureType = NomenclatureType.ApplicationDefault,
            Id = InterActionConstants.ApplicationDefaultId.ActionPlansNomenclature
        };

        /// <summary>
        /// ClientIssue nomenclature token
        /// </summary>
        public static readonly Token ClientIssue = new Token
        {
            TokenValue = "$(ClientIssue)",
            NomenclatureType = NomenclatureType.ApplicationDefault,
            Id = InterActionConstants.ApplicationDefaultId.ClientIssueNomenclature
        };

        /// <summary>
        /// ClientIssues nomenclature token
        /// </summary>
        public static readonly Token ClientIssues = new Token
        {
            TokenValue = "$(ClientIssues)",
            NomenclatureType = NomenclatureType.ApplicationDefault,
            Id = InterActionConstants.ApplicationDefaultId.ClientIssuesNomenclature
        };

        /// <summary>
        /// KeyObjective nomenclature token
        /// </summary>
        public static readonly Token KeyObjective = new Token
        {
            TokenValue = "$(KeyObjective)",
            NomenclatureType = NomenclatureType.ApplicationDefault,
            Id = InterActionConstants.ApplicationDefaultId.KeyObjectiveNomenclature
        };

        /// <summary>
        /// KeyObjectives nomenclature token
        /// </summary>
        public static readonly Token KeyObjectives = new Token
        {
            TokenValue = "$(KeyObjectives)",
            NomenclatureType = NomenclatureType.ApplicationDefault,
            Id = InterActionConstants.ApplicationDefaultId.KeyObjectivesNomenclature
        };
      #endregion ApplicationDefault Tokens

      #region ProjectModule Tokens

      /// <summary>
      /// Engagement nomenclature token
      /// </summary>
      public static readonly Token Engagement = new Token
        {
            TokenValue = "$(Engagement)",
            NomenclatureType = NomenclatureType.ProjectModule,
            Id = InterActionConstants.ProjectModuleId.Engagements
        };

        /// <summary>
        /// Engagements nomenclature token
        /// </summary>
        public static readonly Token Engagements = new Token
        {
            TokenValue = "$(Engagements)",
            NomenclatureType = NomenclatureType.ProjectModule,
            Id = InterActionConstants.ProjectModuleId.Engagements
        };

        /// <summary>
        /// Matter nomenclature token
        /// </summary>
        public static readonly Token Matter = new Token
        {
            TokenValue = "$(Matter)",
            NomenclatureType = NomenclatureType.ProjectModule,
            Id = InterActionConstants.ProjectModuleId.Matters
        };

        /// <summary>
        /// Matters nomenclature token
        /// </summary>
        public static readonly Token Matters = new Token
        {
            TokenValue = "$(Matters)",
            NomenclatureType = NomenclatureType.ProjectModule,
            Id = InterActionConstants.ProjectModuleId.Matters
        };

        /// <summary>
        /// Opportunity nomenclature token
        /// </summary>
        public static readonly Token Opportunity = new Token
        {
            TokenValue = "$(Opportunity)",
            NomenclatureType = NomenclatureType.ProjectModule,
            Id = InterActionConstants.ProjectModuleId.Opportunities
        };

        /// <summary>
        /// Opportunites nomenclature token
        /// </summary>
        public static readonly Token Opportunities = new Token
        {
            TokenValue = "$(Opportunities)",
            NomenclatureType = NomenclatureType.ProjectModule,
            Id = InterActionConstants.ProjectModuleId.Opportunities
        };

        /// <summary>
        /// AccountPlan nomenclature token
        /// </summary>
        public static readonly Token AccountPlan = new Token
        {
            TokenValue = "$(AccountPlan)",
            NomenclatureType = NomenclatureType.ProjectModule,
            Id = InterActionConstants.ProjectModuleId.StrategicAccountManagement
        };

        /// <summary>
        /// AccountPlans nomenclature token
        /// </summary>
        public static readonly Token AccountPlans = new Token
        {
            TokenValue = "$(AccountPlans)",
            NomenclatureType = NomenclatureType.ProjectModule,
            Id = InterActionConstants.ProjectModuleId.StrategicAccountManagement
        };

      #endregion ProjectModule Tokens

      #region ProjectRoleType Tokens

      /// <summary>
      /// Matter Client Token
      /// </summary>
      public static readonly Token MatterClient = new Token
        {
            TokenValue = "$(MatterClient)",
            NomenclatureType = NomenclatureType.ProjectRoleType,
            Id = (DomainId) InterActionConstants.ProjectRoleId.Client
        };

        /// <summary>
        /// Matter Clients (plural) Token
        /// </summary>
        public static readonly Token MatterClients = new Token
        {
            TokenValue = "$(MatterClients)",
            NomenclatureType = NomenclatureType.ProjectRoleType,
            Id = (DomainId)InterActionConstants.ProjectRoleId.Client
        };

        /// <summary>
        /// Matter Handling Attorney Token
        /// </summary>
        public static readonly Token MatterHandlingAttorney = new Token
        {
            TokenValue = "$(MatterHandlingAttorney)",
            NomenclatureType = NomenclatureType.ProjectRoleType,
            Id = (DomainId)InterActionConstants.ProjectRoleId.ManagedBy
        };

        /// <summary>
        /// Matter Handling Attorney (plural) Token
        /// </summary>
        public static readonly Token MatterHandlingAttorneys = new Token
        {
            TokenValue = "$(MatterHandlingAttorneys)",
            NomenclatureType = NomenclatureType.ProjectRoleType,
            Id = (DomainId)InterActionConstants.ProjectRoleId.ManagedBy
        };

        /// <summary>
        /// Matter Administrator Token
        /// </summary>
        public static readonly Token MatterAdministrator = new Token
        {
            TokenValue = "$(MatterAdministrator)",
            NomenclatureType = NomenclatureType.ProjectRoleType,
            Id = (DomainId)InterActionConstants.ProjectRoleId.ProjectAdministrator
        };

        /// <summary>
        /// Matter Administrator (plural) Token
        /// </summary>
        public static readonly Token MatterAdministrators = new Token
        {
            TokenValue = "$(MatterAdministrators)",
            NomenclatureType = NomenclatureType.ProjectRoleType,
            Id = (DomainId)InterActionConstants.ProjectRoleId.ProjectAdministrator
        };

        /// <summary>
        /// Engagement Administrator Token
        /// </summary>
        public static readonly Token EngagementAdministrator = new Token
        {
            TokenValue = "$(EngagementAdministrator)",
            NomenclatureType = NomenclatureType.ProjectRoleType,
            Id = (DomainId)InterActionConstants.ProjectRoleId.ProjectAdministrator
        };

        /// <summary>
        /// Engagement Administrator (plural) Token
        /// </summary>
        public static readonly Token EngagementAdministrators = new Token
        {
            TokenValue = "$(EngagementAdministrators)",
            NomenclatureType = NomenclatureType.ProjectRoleType,
            Id = (DomainId)InterActionConstants.ProjectRoleId.ProjectAdministrator
        };

        /// <summary>
        /// Engagement Client Token
        /// </summary>
        public static readonly Token EngagementClient = new Token
        {
            TokenValue = "$(EngagementClient)",
            NomenclatureType = NomenclatureType.ProjectRoleType,
            Id = (DomainId)InterActionConstants.ProjectRoleId.Client
        };

        /// <summary>
        /// Engagement Clients (plural) Token
        /// </summary>
        public static readonly Token EngagementClients = new Token
        {
            TokenValue = "$(EngagementClients)",
            NomenclatureType = NomenclatureType.ProjectRoleType,
            Id = (DomainId)InterActionConstants.ProjectRoleId.Client
        };

        /// <summary>
        /// Engagement Managed By Token
        /// </summary>
        public static readonly Token EngagementManagedBy = new Token
        {
            TokenValue = "$(EngagementManagedBy)",
            NomenclatureType = NomenclatureType.ProjectRoleType,
            Id = (DomainId)InterActionConstants.ProjectRoleId.ManagedBy
        };

        /// <summary>
        /// Engagement Managed By plural Token
        /// </summary>
        public static readonly Token EngagementManagedByPlural = new Token
        {
            TokenValue = "$(EngagementManagedByPlural)",
            NomenclatureType = NomenclatureType.ProjectRoleType,
            Id = (DomainId)InterActionConstants.ProjectRoleId.ManagedBy
        };

        /// <summary>
        /// Opportunity Managed By Token
        /// </summary>
        public static readonly Token OpportunityManagedBy = new Token
        {
            TokenValue = "$(OpportunityManagedBy)",
            NomenclatureType = NomenclatureType.ProjectRoleType,
            Id = (DomainId)InterActionConstants.ProjectRoleId.ManagedBy
        };

        /// <summary>
        /// Opportunity Managed By plural Token
        /// </summary>
        public static readonly Token OpportunityManagedByPlural = new Token
        {
            TokenValue = "$(OpportunityManagedByPlural)",
            NomenclatureType = NomenclatureType.ProjectRoleType,
            Id = (DomainId)InterActionConstants.ProjectRoleId.ManagedBy
        };

        /// <summary>
        /// Opportunity Administrator Token
        /// </summary>
        public static readonly Token OpportunityAdministrator = new Token
        {
            TokenValue = "$(OpportunityAdministrator)",
            NomenclatureType = NomenclatureType.ProjectRoleType,
            Id = (DomainId)InterActionConstants.ProjectRoleId.ProjectAdministrator
        };

        /// <summary>
        /// Opportunity Administrator (plural) Token
        /// </summary>
        public static readonly Token OpportunityAdministrators = new Token
        {
            TokenValue = "$(OpportunityAdministrators)",
            NomenclatureType = NomenclatureType.ProjectRoleType,
            Id = (DomainId)InterActionConstants.ProjectRoleId.ProjectAdministrator
        };

        /// <summary>
        /// Opportunity Prospect Client Token
        /// </summary>
        public static readonly Token OpportunityProspectClient = new Token
        {
            TokenValue = "$(OpportunityProspectClient)",
            NomenclatureType = NomenclatureType.ProjectRoleType,
            Id = (DomainId)InterActionConstants.ProjectRoleId.Client
        };

        /// <summary>
        /// Opportunity Prospect Clients (plural) Token
        /// </summary>
        public static readonly Token OpportunityProspectClients = new Token
        {
            TokenValue = "$(OpportunityProspectClients)",
            NomenclatureType = NomenclatureType.ProjectRoleType,
            Id = (DomainId)InterActionConstants.ProjectRoleId.Client
        };

        /// <summary>
        /// Account Plan Client Token
        /// </summary>
        public static readonly Token AccountPlanClient = new Token
        {
            TokenValue = "$(AccountPlanClient)",
            NomenclatureType = NomenclatureType.ProjectRoleType,
            Id = (DomainId)InterActionConstants.ProjectRoleId.Client
        };

        /// <summary>
        /// Account Plan Clients (plural) Token
        /// </summary>
        public static readonly Token AccountPlanClients = new Token
        {
            TokenValue = "$(AccountPlanClients)",
            NomenclatureType = NomenclatureType.ProjectRoleType,
            Id = (DomainId)InterActionConstants.ProjectRoleId.Client
        };

        /// <summary>
        /// Account Plan Managed By Token
        /// </summary>
        public static readonly Token AccountPlanManagedBy = new Token
        {
            TokenValue = "$(AccountPlanManagedBy)",
            NomenclatureType = NomenclatureType.ProjectRoleType,
            Id = (DomainId)InterActionConstants.ProjectRoleId.ManagedBy
        };

        /// <summary>
        /// Account Plan Managed By plural Token
        /// </summary>
        public static readonly Token AccountPlanManagedByPlural = new Token
        {
            TokenValue = "$(AccountPlanManagedByPlural)",
            NomenclatureType = NomenclatureType.ProjectRoleType,
            Id = (DomainId)InterActionConstants.ProjectRoleId.ManagedBy
        };

        /// <summary>
        /// Account Plan Administrator Token
        /// </summary>
        public static readonly Token AccountPlanAdministrator = new Token
        {
            TokenValue = "$(AccountPlanAdministrator)",
            NomenclatureType = NomenclatureType.ProjectRoleType,
            Id = (DomainId)InterActionConstants.ProjectRoleId.ProjectAdministrator
        };

        /// <summary>
        /// Account Plan Administrator (plural) Token
        /// </summary>
        public static readonly Token AccountPlanAdministrators = new Token
        {
            TokenValue = "$(AccountPlanAdministrators)",
            NomenclatureType = NomenclatureType.ProjectRoleType,
            Id = (DomainId)InterActionConstants.ProjectRoleId.ProjectAdministrator
        };

        /// <summary>
        /// Account Plan TeamMember Token
        /// </summary>
        public static readonly Token AccountPlanTeamMember = new Token
        {
            TokenValue = "$(AccountPlanTeamMember)",
            NomenclatureType = NomenclatureType.ProjectRoleType,
            Id = (DomainId)InterActionConstants.ProjectRoleId.TeamMember
        };

        /// <summary>
        /// Account Plan Team Members (plural) Token
        /// </summary>
        public static readonly Token AccountPlanTeamMembers = new Token
        {
            TokenValue = "$(AccountPlanTeamMembers)",
            NomenclatureType = NomenclatureType.ProjectRoleType,
            Id = (DomainId)InterActionConstants.ProjectRoleId.TeamMember
        };

        /// <summary>
        /// Account Plan Strategic Contact Token
        /// </summary>
        public static readonly Token AccountPlanStrategicContact = new Token
        {
            TokenValue = "$(AccountPlanStrategicContact)",
            NomenclatureType = NomenclatureType.ProjectRoleType,
            Id = (DomainId) InterActionConstants.ProjectRoleId.StrategicContact
        };

        /// <summary>
        /// Account Plan Strategic Contact (plural) Token
        /// </summary>
        public static readonly Token AccountPlanStrategicContacts = new Token
        {
            TokenValue = "$(AccountPlanStrategicContacts)",
            NomenclatureType = NomenclatureType.ProjectRoleType,
            Id = (DomainId)InterActionConstants.ProjectRoleId.StrategicContact
        };

        /// <summary>
        /// Account Plan Marketing Manager Token
        /// </summary>
        public static readonly Token AccountPlanMarketingManager = new Token
        {
            TokenValue = "$(AccountPlanMarketingManager)",
            NomenclatureType = NomenclatureType.ProjectRoleType,
            Id = (DomainId) InterActionConstants.ProjectRoleId.MarketingManager
        };

        /// <summary>
        /// Account Plan Marketing Manager (plural) Token
        /// </summary>
        public static readonly Token AccountPlanMarketingManagers = new Token
        {
            TokenValue = "$(AccountPlanMarketingManagers)",
            NomenclatureType = NomenclatureType.ProjectRoleType,
            Id = (DomainId)InterActionConstants.ProjectRoleId.MarketingManager
        };

        /// <summary>
        /// Account Plan Business Development Manager Token
        /// </summary>
        public static readonly Token AccountPlanBusDevManager = new Token
        {
            TokenValue = "$(AccountPlanBusDevManager)",
            NomenclatureType = NomenclatureType.ProjectRoleType,
            Id = (DomainId)InterActionConstants.ProjectRoleId.BusinessDevelopmentManager
        };

        /// <summary>
        /// Account Plan Business Development Manager (plural) Token
        /// </summary>
        public static readonly Token AccountPlanBusDevManagers = new Token
        {
            TokenValue = "$(AccountPlanBusDevManagers)",
            NomenclatureType = NomenclatureType.ProjectRoleType,
            Id = (DomainId)InterActionConstants.ProjectRoleId.BusinessDevelopmentManager
        };

        /// <summary>
        /// Account Plan Relationship Owner Token
        /// </summary>
        public static readonly Token AccountPlanRelationshipOwner = new Token
        {
            TokenValue = "$(AccountPlanRelationshipOwner)",
            NomenclatureType = NomenclatureType.ProjectRoleType,
            Id = (DomainId)InterActionConstants.ProjectRoleId.RelationshipOwner
        };

        /// <summary>
        /// Account Plan Relationship Owner (plural) Token
        /// </summary>
        public static readonly Token AccountPlanRelationshipOwners = new Token
        {
            TokenValue = "$(AccountPlanRelationshipOwners)",
            NomenclatureType = NomenclatureType.ProjectRoleType,
            Id = (DomainId)InterActionConstants.ProjectRoleId.RelationshipOwner
        };

        /// <summary>
        /// Account Plan Practice Group Partner Token
        /// </summary>
        public static readonly Token AccountPlanPracticeGroupPartner = new Token
        {
            TokenValue = "$(AccountPlanPracticeGroupPartner)",
            NomenclatureType = NomenclatureType.ProjectRoleType,
            Id = (DomainId)InterActionConstants.ProjectRoleId.PracticeGroupPartner
        };

        /// <summary>
        /// Account Plan Practice Group Partner (plural) Token
        /// </summary>
        public static readonly Token AccountPlanPracticeGroupPartners = new Token
        {
            TokenValue = "$(AccountPlanPracticeGroupPartners)",
            NomenclatureType = NomenclatureType.ProjectRoleType,
            Id = (DomainId)InterActionConstants.ProjectRoleId.PracticeGroupPartner
        };

      #endregion ProjectRoleType Tokens

      #region ProjectConstant Tokens
      /// <summary>
      /// Restricted Access nomenclature token
      /// </summary>
      public static readonly Token RestrictedAccess = new Token
        {
            TokenValue = "$(RestrictedAccess)",
            NomenclatureType = NomenclatureType.ProjectConstant,
            Id = NomenclatureValues.Domain.ProjectConstantCodes.RestrictedAccess
        };

        /// <summary>
        /// Number format nomenclature token
        /// </summary>
        public static readonly Token NumberFormat = new Token
        {
            TokenValue = "$(NumberFormat)",
            NomenclatureType = NomenclatureType.ProjectConstant,
            Id = NomenclatureValues.Domain.ProjectConstantCodes.NumberFormat
        };

        /// <summary>
        /// Member nomenclature token
        /// </summary>
        public static readonly Token Member = new Token
        {
            TokenValue = "$(Member)",
            NomenclatureType = NomenclatureType.ProjectConstant,
            Id = NomenclatureValues.Domain.ProjectConstantCodes.MemberSingular
        };

        /// <summary>
        /// Members (plural) nomenclature token
        /// </summary>
        public static readonly Token MembersPlural = new Token
        {
            TokenValue = "$(MembersPlural)",
            NomenclatureType = NomenclatureType.ProjectConstant,
            Id = NomenclatureValues.Domain.ProjectConstantCodes.MemberPlural
        };

        /// <summary>
        /// DistributionListSingular nomenclature token
        /// </summary>
        public static readonly Token DistributionList = new Token
        {
            TokenValue = "$(DistributionList)",
            NomenclatureType = NomenclatureType.ProjectConstant,
            Id = NomenclatureValues.Domain.ProjectConstantCodes.DistributionListSingular
        };

        /// <summary>
        /// DistributionListPlural nomenclature token
        /// </summary>
        public static readonly Token DistributionListPlural = new Token
        {
            TokenValue = "$(DistributionListPlural)",
            NomenclatureType = NomenclatureType.ProjectConstant,
            Id = NomenclatureValues.Domain.ProjectConstantCodes.DistributionListPlural
        };

        /// <summary>
        /// DistributionListAbbreviated nomenclature token
        /// </summary>
        public static readonly Token DistributionListAbbreviated = new Token
        {
            TokenValue = "$(DistributionListAbbreviated)",
            NomenclatureType = NomenclatureType.ProjectConstant,
            Id = NomenclatureValues.Domain.ProjectConstantCodes.DistributionListAbbreviated
        };

        /// <summary>
        /// Close Date grid heading Token
        /// </summary>
        public static readonly Token CloseDateGridHeading = new Token
        {
            TokenValue = "$(CloseDateGridHeading)",
            NomenclatureType = NomenclatureType.ProjectConstant,
            Id = NomenclatureValues.Domain.ProjectConstantCodes.CloseDateGridHeading
        };

        /// <summary>
        /// Opportunity number format nomenclature token
        /// </summary>
        public static readonly Token OpportunityNumberFormat = new Token
        {
            TokenValue = "$(OpportunityNumberFormat)",
            NomenclatureType = NomenclatureType.ProjectConstant,
            Id = NomenclatureValues.Domain.ProjectConstantCodes.NumberFormat
        };

        /// <summary>
        /// OpportunityForecast nomenclature token
        /// </summary>
        public static readonly Token OpportunityForecast = new Token
        {
            TokenValue = "$(OpportunityForecast)",
            NomenclatureType = NomenclatureType.ProjectConstant,
            Id = NomenclatureValues.Domain.ProjectConstantCodes.Forecast
        };

        /// <summary>
        /// OpportunityProbabilityAbbreviated nomenclature token
        /// </summary>
        public static readonly Token OpportunityProbabilityAbbreviated = new Token
        {
            TokenValue = "$(OpportunityProbabilityAbbreviated)",
            NomenclatureType = NomenclatureType.ProjectConstant,
            Id = NomenclatureValues.Domain.ProjectConstantCodes.ProbabilityAbbreviated
        };


      #endregion ProjectConstant Tokens

      #region General ProjectRoleType Tokens

        /// <summary>
        /// Client role Token
        /// </summary>
        public static readonly Token Client = new Token
        {
            TokenValue = "$(Client)",
            NomenclatureType = NomenclatureType.ProjectRoleType,
            Id = (DomainId)InterActionConstants.ProjectRoleId.Client
        };

        /// <summary>
        /// Managed By role Token
        /// </summary>
        public static readonly Token ManagedBy = new Token
        {
            TokenValue = "$(ManagedBy)",
            NomenclatureType = NomenclatureType.ProjectRoleType,
            Id = (DomainId)InterActionConstants.ProjectRoleId.ManagedBy
        };

        /// <summary>
        /// Project Administrator role Token
        /// </summary>
        public static readonly Token ProjectAdministrator = new Token
        {
            TokenValue = "$(ProjectAdministrator)",
            NomenclatureType = NomenclatureType.ProjectRoleType,
            Id = (DomainId)InterActionConstants.ProjectRoleId.ProjectAdministrator
        };

        /// <summary>
        /// Team Member role Token
        /// </summary>
        public static readonly Token TeamMember = new Token
        {
            TokenValue = "$(TeamMember)",
            NomenclatureType = NomenclatureType.ProjectRoleType,
            Id = (DomainId)InterActionConstants.ProjectRoleId.TeamMember
        };

      #endregion General ProjectRoleType Tokens

      #region ProjectCustomDef tokens


        /// <summary>
        /// Account Plan Revenue Goal Token
        /// </summary>
        public static readonly Token AccountPlanRevenueGoal = new Token
        {
            TokenValue = "$(RevenueGoal)",
            NomenclatureType = NomenclatureType.ProjectCustomDef,
            Id = InterActionConstants.CustomFieldDefinitionId.RevenueGoal
        };

        /// <summary>
        /// Account Plan Revenue Goals (plural) Token
        /// </summary>
        public static readonly Token AccountPlanRevenueGoals = new Token
        {
            TokenValue = "$(RevenueGoals)",
            NomenclatureType = NomenclatureType.ProjectCustomDef,
            Id = InterActionConstants.CustomFieldDefinitionId.RevenueGoal
        };

        /// <summary>
        /// Account Plan Revenue
        /// </summary>
        public static readonly Token AccountPlanRevenue = new Token
        {
            TokenValue = "$(Revenue)",
            NomenclatureType = NomenclatureType.ProjectCustomDef,
            Id = InterActionConstants.CustomFieldDefinitionId.Revenue
        };

      #endregion ProjectCustomDef tokens
      #endregion Token Declarations

      /// <summary>
      /// Fills m_tokenDictionary from the public Token fields. The runtime runs this constructor
      /// once, before any static member of the class is first used, so GetTokenByTokenValue always
      /// sees the complete set. If anything here throws, such as a duplicate or null TokenValue or
      /// a public field that is not a Token, the class fails to initialise. Every later use of any
      /// of its members then throws TypeInitializationException. A new token therefore needs both a
      /// unique placeholder text and the public static Token field form.
      /// </summary>
      static NomenclatureTokens()
        {
            // Collect a list of all our static nomenclature tokens for use in token replacement algorithms.
            FieldInfo[] fields = typeof (NomenclatureTokens).GetFields();

            // GetFields with no arguments returns only public fields, both static and instance; a
            // static class has only static ones. So every public static Token declared above is
            // visited, and the private dictionary is not. The nested Token struct is a type, not a
            // field, so it is not returned. The order of reflection results is not guaranteed, but
            // order does not matter here: each entry is keyed independently, and the outcome is
            // the same set in any order.
            foreach (FieldInfo field in fields)
            {
                // For a static field the object argument of GetValue is ignored, so the Type
                // passed here has no effect and the field's current value is returned boxed. The
                // cast unboxes it into a fresh Token copy. A public field of any other type would
                // make this cast throw InvalidCastException and stop the class from initialising.
                // Any future public non-Token field must be excluded from this loop or made
                // non-public.
                Token token = (Token) field.GetValue(typeof (NomenclatureTokens));
                // Add throws ArgumentException when a key is already present, rather than
                // overwriting it. Two fields with the same TokenValue would therefore stop
                // initialisation rather than hide one token. A null TokenValue throws
                // ArgumentNullException. Tokens that share an Id but have different text are fine:
                // NumberFormat and OpportunityNumberFormat become two separate entries,
                // "$(NumberFormat)" and "$(OpportunityNumberFormat)", both pointing at
                // ProjectConstantCodes.NumberFormat.
                m_tokenDictionary.Add(token.TokenValue, token);
            }
        }
    }
}
