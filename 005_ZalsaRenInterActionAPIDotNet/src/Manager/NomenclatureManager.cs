/*
 * Provides display names ("nomenclature") for the terms a deployment can rename, and expands
 * placeholder tokens in text to those names. Each public string property resolves one name from
 * one of three sources: application defaults, folder classes, or project nomenclature records for
 * a given project module. The constructor uses reflection to pair each such property with the
 * token object of the same name on NomenclatureTokens, so ReplaceTokens can turn a token's text
 * into a property read. Project nomenclature lookups go through FindProjectNomenclature, which
 * tries a type-specific cache first and falls back to a REST call that builds domain objects from
 * the transport response.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.DotNet.Domain.ContactLists;
using ZalsaRen.InterAction.API.DotNet.Domain.Projects;
using ZalsaRen.InterAction.API.DotNet.Exceptions;
using ZalsaRen.InterAction.API.DotNet.Manager.Builders;
using ZalsaRen.InterAction.API.DotNet.Manager.Cache;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;
using ZalsaRen.InterAction.API.REST.Proxy;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Responses;
using System.ServiceModel;
using Interface.Foundation.Common;
using Interface.Foundation.Common.PerformanceMeasure;
using System.Text.RegularExpressions;
using System.Diagnostics;
using System.ServiceModel.Channels;
using System.Reflection;

namespace ZalsaRen.InterAction.API.DotNet.Manager
{
	/// <summary>
	/// Resolves its names on every property read and keeps no values of its own; the only
	/// per-instance state is the token-to-getter map built once in the constructor.
	/// </summary>
	public class NomenclatureManager
            : BaseManager
    {
        /// <summary>
        /// Parameterless getter stored per token; invoking it reads the matching property on this
        /// instance at the moment of the call.
        /// </summary>
        private delegate string GetPropertyValue();

        /// <summary>
        /// Matches a dollar sign, an opening parenthesis, one or more word characters (letters,
        /// digits or underscore) and a closing parenthesis, so a placeholder with spaces or other
        /// punctuation inside the parentheses is never recognised.
        /// </summary>
        public const string TokenMatchExpression = @"\$\(\w+\)";
		/// <summary>
		/// Module id passed to GetProjectNomenclature for the tokens below that are not tied to the
		/// Matters, Engagements, Opportunities or StrategicAccountManagement modules.
		/// </summary>
		private static readonly DomainId EmptyModule = new DomainIdSingleInt(1);

		private ApplicationDefaultManager m_appDefaults;
		private FolderManager m_folders;
        /// <summary>
        /// Keyed by each token's TokenValue text, which is the form ReplaceTokens finds in input
        /// strings; filled only in the constructor.
        /// </summary>
        private Dictionary<string, GetPropertyValue> m_tokenDictionary = new Dictionary<string, GetPropertyValue>();

        /// <summary>
        /// The connection must already expose ApplicationDefaults and Folders, because both are
        /// captured here and used by every property that reads defaults or folder classes.
        /// </summary>
        internal NomenclatureManager(Connection conn)
            : base(conn)
        {

            m_appDefaults = conn.ApplicationDefaults;
            m_folders = conn.Folders;
            // GetProperties returns public properties, including inherited ones, but only those
            // whose name matches a public field of NomenclatureTokens are kept below, so a
            // property only becomes a token target when both names exist and match exactly.
            PropertyInfo[] clsProps = typeof(NomenclatureManager).GetProperties();
            FieldInfo[] clsFields = typeof(NomenclatureTokens).GetFields();
            List<String> clsFieldNames = new List<String>();
            // Collects the field names once so the membership test in the loop below is a simple
            // list lookup by name.
            foreach (FieldInfo y in clsFields)
            {
                clsFieldNames.Add(y.Name);
            }
            GetPropertyValue propFunc = null;
            NomenclatureTokens.Token fieldVal;
            // A NomenclatureTokens field with no property of the same name is never mapped, so its
            // token text is left untouched by ReplaceTokens; adding a new token therefore needs
            // both the field and a public string property here.
            foreach (PropertyInfo info in clsProps)
            {
                propFunc = null;
                // Copies the loop variable into a local so each lambda captures its own
                // PropertyInfo rather than sharing one variable across iterations.
                PropertyInfo infoItem = info;
                // Name matching is exact and case-sensitive, since List.Contains uses string
                // equality.
                if (clsFieldNames.Contains(infoItem.Name))
                {
                    if (propFunc == null)
                    {
                        // The lambda defers the property read until a token is replaced, so each
                        // replacement reflects the current server-side settings; the cast to
                        // string requires the property to return a string.
                        propFunc = () => (string)ReflectionTools.GetPropertyValue(this, infoItem.Name);
                    }
                    var getFunc = propFunc;
                    // The static field is read and cast to NomenclatureTokens.Token; a matching
                    // field of any other type makes the cast throw and the constructor fail.
                    fieldVal = (NomenclatureTokens.Token)ReflectionTools.GetStaticFieldValue(typeof(NomenclatureTokens), infoItem.Name);

                    // Dictionary.Add throws if two mapped fields share the same TokenValue, so
                    // token texts must be unique among the mapped names.
                    m_tokenDictionary.Add(fieldVal.TokenValue, getFunc);
                }
            }
        }

		#region Properties
		/// <summary>
		/// Singular and plural folder-class names come from the same folder class record, Name for
		/// one and PluralName for the other.
		/// </summary>
		public string AdministrativeList
		{
			get { return GetFolderClass(InterActionConstants.FolderClassId.AdministrativeFolder).Name; }
		}

		public string AdministrativeLists
		{
			get { return GetFolderClass(InterActionConstants.FolderClassId.AdministrativeFolder).PluralName; }
		}

		/// <summary>
		/// Looks up the application default whose id is the given constant and returns its Value,
		/// with no caching on this side.
		/// </summary>
		public string BusinessDevelopmentInterest
		{
			get { return GetAppDefault(InterActionConstants.ApplicationDefaultId.BusinessDevelopmentInterestNomenclature); }
		}

		public string ContactType
		{
			get { return GetFolderClass(InterActionConstants.FolderClassId.ContactType).Name; }
		}

		public string ContactTypes
		{
			get { return GetFolderClass(InterActionConstants.FolderClassId.ContactType).PluralName; }
		}

		public string Firm
		{
			get { return GetAppDefault(InterActionConstants.ApplicationDefaultId.FirmNomenclature); }
		}

		public string FirmAbbreviation
		{
			get { return GetAppDefault(InterActionConstants.ApplicationDefaultId.FirmAbbreviationNomenclature); }
		}

		public string FirmList
		{
			get { return GetAppDefault(InterActionConstants.ApplicationDefaultId.FirmListNomenclature); }
		}

		public string MarketingList
		{
			get { return GetFolderClass(InterActionConstants.FolderClassId.MarketingList).Name; }
		}

		public string MarketingLists
		{
			get { return GetFolderClass(InterActionConstants.FolderClassId.MarketingList).PluralName; }
		}

		public string MarketingListWithSponsorship
		{
			get { return GetFolderClass(InterActionConstants.FolderClassId.MarketingListWithSponsorship).Name; }
		}

		public string MarketingListsWithSponsorship
		{
			get { return GetFolderClass(InterActionConstants.FolderClassId.MarketingListWithSponsorship).PluralName; }
		}

		public string NAICSIndustryCode
		{
			get { return GetAppDefault(InterActionConstants.ApplicationDefaultId.NAICSIndustryCodeNomenclature); }
		}

		public string PersonalContactType
		{
			get { return GetAppDefault(InterActionConstants.ApplicationDefaultId.PersonalContactTypeNomenclature); }
		}

		public string Projects
		{
			get { return GetAppDefault(InterActionConstants.ApplicationDefaultId.ProjectsNomenclature); }
		}

		public string PublicContactType
		{
			get { return GetAppDefault(InterActionConstants.ApplicationDefaultId.PublicContactTypeNomenclature); }
		}

		public string SICIndustryCode
		{
			get { return GetAppDefault(InterActionConstants.ApplicationDefaultId.SICIndustryCodeNomenclature); }
		}

		public string Sponsor
		{
			get { return GetAppDefault(InterActionConstants.ApplicationDefaultId.SponsorNomenclature); }
		}

		public string WorkingList
		{
			get { return GetFolderClass(InterActionConstants.FolderClassId.WorkingList).Name; }
		}

		public string WorkingLists
		{
			get { return GetFolderClass(InterActionConstants.FolderClassId.WorkingList).PluralName; }
		}

		public string Task
		{
			get { return GetAppDefault(InterActionConstants.ApplicationDefaultId.TaskNomenclature); }
		}

		public string Tasks
		{
			get { return GetAppDefault(InterActionConstants.ApplicationDefaultId.TasksNomenclature); }
		}

		public string UserHomePage
		{
			get { return GetAppDefault(InterActionConstants.ApplicationDefaultId.UserHomePageNomenclature); }
		}
        #endregion

        #region Projects Properties

        /// <summary>
        /// Unlike the plain project-nomenclature properties further down, this one and the Matter,
        /// Engagement and Opportunity pairs guard against a missing record or an empty value and
        /// return an empty string instead.
        /// </summary>
        public string AccountPlan
        {
            get 
            {
                ProjectNomenclature projNomenclature = GetProjectNomenclature(NomenclatureTokens.AccountPlan, 
                    InterActionConstants.ProjectModuleId.StrategicAccountManagement);

                // Both a null record and a null or empty Value lead to string.Empty, so callers
                // never receive null here.
                if (projNomenclature != null && !string.IsNullOrEmpty(projNomenclature.Value))
                {
                    return projNomenclature.Value;
                }
                return string.Empty;
            }
        }

        public string AccountPlans
        {
            get 
            {
                ProjectNomenclature projNomenclature = GetProjectNomenclature(NomenclatureTokens.AccountPlans, 
                    InterActionConstants.ProjectModuleId.StrategicAccountManagement);

                if (projNomenclature != null && !string.IsNullOrEmpty(projNomenclature.PluralValue))
                {
                    return projNomenclature.PluralValue;
                }
                return string.Empty;
            }
        }

        public string RelationshipGoal
        {
            get { return GetAppDefault(InterActionConstants.ApplicationDefaultId.RelationshipGoalNomenclature); }
        }

        public string RelationshipGoals
        {
            get { return GetAppDefault(InterActionConstants.ApplicationDefaultId.RelationshipGoalsNomenclature); }
        }

        public string ActionPlan
        {
            get { return GetAppDefault(InterActionConstants.ApplicationDefaultId.ActionPlanNomenclature); }
        }

        public string ActionPlans
        {
            get { return GetAppDefault(InterActionConstants.ApplicationDefaultId.ActionPlansNomenclature); }
        }

        public string ClientIssue
        {
            get { return GetAppDefault(InterActionConstants.ApplicationDefaultId.ClientIssueNomenclature); }
        }

        public string ClientIssues
        {
            get { return GetAppDefault(InterActionConstants.ApplicationDefaultId.ClientIssuesNomenclature); }
        }

        public string KeyObjective
        {
            get { return GetAppDefault(InterActionConstants.ApplicationDefaultId.KeyObjectiveNomenclature); }
        }

        public string KeyObjectives
        {
            get { return GetAppDefault(InterActionConstants.ApplicationDefaultId.KeyObjectivesNomenclature); }
        }

        public string Matter
        {
            get
            {
                ProjectNomenclature projNomenclature = GetProjectNomenclature(NomenclatureTokens.Matter, InterActionConstants.ProjectModuleId.Matters);

                if (projNomenclature != null && !string.IsNullOrEmpty(projNomenclature.Value))
                {
                    return projNomenclature.Value;
                }
                return string.Empty;
            }
        }

        public string Matters
        {
            get
            {
                ProjectNomenclature projNomenclature = GetProjectNomenclature(NomenclatureTokens.Matters, InterActionConstants.ProjectModuleId.Matters);

                if (projNomenclature != null && !string.IsNullOrEmpty(projNomenclature.PluralValue))
                {
                    return projNomenclature.PluralValue;
                }
                return string.Empty;
            }
        }

        public string Engagement
        {
            get
            {
                ProjectNomenclature projNomenclature = GetProjectNomenclature(NomenclatureTokens.Engagement, InterActionConstants.ProjectModuleId.Engagements);

                if (projNomenclature != null && !string.IsNullOrEmpty(projNomenclature.Value))
                {
                    return projNomenclature.Value;
                }
                return string.Empty;
            }
        }

        public string Engagements
        {
            get
            {
                ProjectNomenclature projNomenclature = GetProjectNomenclature(NomenclatureTokens.Engagements, InterActionConstants.ProjectModuleId.Engagements);

                if (projNomenclature != null && !string.IsNullOrEmpty(projNomenclature.PluralValue))
                {
                    return projNomenclature.PluralValue;
                }
                return string.Empty;
            }
        }

        public string Opportunity
        {
            get
            {
                ProjectNomenclature projNomenclature = GetProjectNomenclature(NomenclatureTokens.Opportunity, InterActionConstants.ProjectModuleId.Opportunities);

                if (projNomenclature != null && !string.IsNullOrEmpty(projNomenclature.Value))
                {
                    return projNomenclature.Value;
                }
                return string.Empty;
            }
        }

        public string Opportunities
        {
            get
            {
                ProjectNomenclature projNomenclature = GetProjectNomenclature(NomenclatureTokens.Opportunities, InterActionConstants.ProjectModuleId.Opportunities);

                if (projNomenclature != null && !string.IsNullOrEmpty(projNomenclature.PluralValue))
                {
                    return projNomenclature.PluralValue;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// These role and module names dereference the result directly, so if
        /// GetProjectNomenclature finds no record they throw rather than return an empty string.
        /// </summary>
        public string MatterClient
        {
            get { return GetProjectNomenclature(NomenclatureTokens.Client, InterActionConstants.ProjectModuleId.Matters).Value; }
        }

        public string MatterClients
        {
            get { return GetProjectNomenclature(NomenclatureTokens.Client, InterActionConstants.ProjectModuleId.Matters).PluralValue; }
        }

        public string MatterHandlingAttorney
        {
            get { return GetProjectNomenclature(NomenclatureTokens.ManagedBy, InterActionConstants.ProjectModuleId.Matters).Value; }
        }

        public string MatterHandlingAttorneys
        {
            get { return GetProjectNomenclature(NomenclatureTokens.ManagedBy, InterActionConstants.ProjectModuleId.Matters).PluralValue; }
        }

        public string MatterAdministrator
        {
            get { return GetProjectNomenclature(NomenclatureTokens.ProjectAdministrator, InterActionConstants.ProjectModuleId.Matters).Value; }
        }

        public string MatterAdministrators
        {
            get { return GetProjectNomenclature(NomenclatureTokens.ProjectAdministrator, InterActionConstants.ProjectModuleId.Matters).PluralValue; }
        }

        public string EngagementAdministrator
        {
            get { return GetProjectNomenclature(NomenclatureTokens.ProjectAdministrator, InterActionConstants.ProjectModuleId.Engagements).Value; }
        }

        public string EngagementAdministrators
        {
            get { return GetProjectNomenclature(NomenclatureTokens.ProjectAdministrator, InterActionConstants.ProjectModuleId.Engagements).PluralValue; }
        }

        public string EngagementClient
        {
            get { return GetProjectNomenclature(NomenclatureTokens.Client, InterActionConstants.ProjectModuleId.Engagements).Value; }
        }

        public string EngagementClients
        {
            get { return GetProjectNomenclature(NomenclatureTokens.Client, InterActionConstants.ProjectModuleId.Engagements).PluralValue; }
        }

        public string EngagementManagedBy
        {
            get { return GetProjectNomenclature(NomenclatureTokens.ManagedBy, InterActionConstants.ProjectModuleId.Engagements).Value; }
        }

        public string EngagementManagedByPlural
        {
            get { return GetProjectNomenclature(NomenclatureTokens.ManagedBy, InterActionConstants.ProjectModuleId.Engagements).PluralValue; }
        }

        public string OpportunityManagedBy
        {
            get { return GetProjectNomenclature(NomenclatureTokens.ManagedBy, InterActionConstants.ProjectModuleId.Opportunities).Value; }
        }

        public string OpportunityManagedByPlural
        {
            get { return GetProjectNomenclature(NomenclatureTokens.ManagedBy, InterActionConstants.ProjectModuleId.Opportunities).PluralValue; }
        }

        public string OpportunityAdministrator
        {
            get { return GetProjectNomenclature(NomenclatureTokens.ProjectAdministrator, InterActionConstants.ProjectModuleId.Opportunities).Value; }
        }

        public string OpportunityAdministrators
        {
            get { return GetProjectNomenclature(NomenclatureTokens.ProjectAdministrator, InterActionConstants.ProjectModuleId.Opportunities).PluralValue; }
        }

        public string OpportunityProspectClient
        {
            get { return GetProjectNomenclature(NomenclatureTokens.Client, InterActionConstants.ProjectModuleId.Opportunities).Value; }
        }

        public string OpportunityProspectClients
        {
            get { return GetProjectNomenclature(NomenclatureTokens.Client, InterActionConstants.ProjectModuleId.Opportunities).PluralValue; }
        }

        public string AccountPlanClient
        {
            get { return GetProjectNomenclature(NomenclatureTokens.Client, InterActionConstants.ProjectModuleId.StrategicAccountManagement).Value; }
        }

        public string AccountPlanClients
        {
            get { return GetProjectNomenclature(NomenclatureTokens.Client, InterActionConstants.ProjectModuleId.StrategicAccountManagement).PluralValue; }
        }

        public string AccountPlanManagedBy
        {
            get { return GetProjectNomenclature(NomenclatureTokens.ManagedBy, InterActionConstants.ProjectModuleId.StrategicAccountManagement).Value; }
        }

        public string AccountPlanManagedByPlural
        {
            get { return GetProjectNomenclature(NomenclatureTokens.ManagedBy, InterActionConstants.ProjectModuleId.StrategicAccountManagement).PluralValue; }
        }

        public string AccountPlanAdministrator
        {
            get { return GetProjectNomenclature(NomenclatureTokens.ProjectAdministrator, InterActionConstants.ProjectModuleId.StrategicAccountManagement).Value; }
        }

        public string AccountPlanAdministrators
        {
            get { return GetProjectNomenclature(NomenclatureTokens.ProjectAdministrator, InterActionConstants.ProjectModuleId.StrategicAccountManagement).PluralValue; }
        }

        public string AccountPlanTeamMember
        {
            get { return GetProjectNomenclature(NomenclatureTokens.TeamMember, InterActionConstants.ProjectModuleId.StrategicAccountManagement).Value; }
        }

        public string AccountPlanTeamMembers
        {
            get { return GetProjectNomenclature(NomenclatureTokens.TeamMember, InterActionConstants.ProjectModuleId.StrategicAccountManagement).PluralValue; }
        }

        public string AccountPlanStrategicContact
        {
            get { return GetProjectNomenclature(NomenclatureTokens.AccountPlanStrategicContact, InterActionConstants.ProjectModuleId.StrategicAccountManagement).Value; }
        }

        public string AccountPlanStrategicContacts
        {
            get { return GetProjectNomenclature(NomenclatureTokens.AccountPlanStrategicContacts, InterActionConstants.ProjectModuleId.StrategicAccountManagement).PluralValue; }
        }

        public string AccountPlanMarketingManager
        {
            get { return GetProjectNomenclature(NomenclatureTokens.AccountPlanMarketingManager, InterActionConstants.ProjectModuleId.StrategicAccountManagement).Value; }
        }

        public string AccountPlanMarketingManagers
        {
            get { return GetProjectNomenclature(NomenclatureTokens.AccountPlanMarketingManager, InterActionConstants.ProjectModuleId.StrategicAccountManagement).PluralValue; }
        }

        public string AccountPlanBusDevManager
        {
            get { return GetProjectNomenclature(NomenclatureTokens.AccountPlanBusDevManager, InterActionConstants.ProjectModuleId.StrategicAccountManagement).Value; }
        }

        public string AccountPlanBusDevManagers
        {
            get { return GetProjectNomenclature(NomenclatureTokens.AccountPlanBusDevManager, InterActionConstants.ProjectModuleId.StrategicAccountManagement).PluralValue; }
        }

        public string AccountPlanRelationshipOwner
        {
            get { return GetProjectNomenclature(NomenclatureTokens.AccountPlanRelationshipOwner, InterActionConstants.ProjectModuleId.StrategicAccountManagement).Value; }
        }

        public string AccountPlanRelationshipOwners
        {
            get { return GetProjectNomenclature(NomenclatureTokens.AccountPlanRelationshipOwner, InterActionConstants.ProjectModuleId.StrategicAccountManagement).PluralValue; }
        }

        public string AccountPlanPracticeGroupPartner
        {
            get { return GetProjectNomenclature(NomenclatureTokens.AccountPlanPracticeGroupPartner, InterActionConstants.ProjectModuleId.StrategicAccountManagement).Value; }
        }

        public string AccountPlanPracticeGroupPartners
        {
            get { return GetProjectNomenclature(NomenclatureTokens.AccountPlanPracticeGroupPartner, InterActionConstants.ProjectModuleId.StrategicAccountManagement).PluralValue; }
        }

        /// <summary>
        /// Uses EmptyModule as the project type id, so the lookup is made with that module id
        /// rather than with one of the named project modules.
        /// </summary>
        public string RestrictedAccess
        {
            get { return GetProjectNomenclature(NomenclatureTokens.RestrictedAccess, EmptyModule).Value; }
        }

        public string NumberFormat
        {
            get { return GetProjectNomenclature(NomenclatureTokens.NumberFormat, EmptyModule).Value; }
        }

        public string Member
        {
            get { return GetProjectNomenclature(NomenclatureTokens.Member, EmptyModule).Value; }
        }

        /// <summary>
        /// Reads PluralValue from the MembersPlural token record, whereas Member reads Value from
        /// the Member token record.
        /// </summary>
        public string MembersPlural
        {
            get { return GetProjectNomenclature(NomenclatureTokens.MembersPlural, EmptyModule).PluralValue; }
        }

        public string DistributionList
        {
            get { return GetProjectNomenclature(NomenclatureTokens.DistributionList, EmptyModule).Value; }
        }

        public string DistributionListPlural
        {
            get { return GetProjectNomenclature(NomenclatureTokens.DistributionListPlural, EmptyModule).PluralValue; }
        }

        public string DistributionListAbbreviated
        {
            get { return GetProjectNomenclature(NomenclatureTokens.DistributionListAbbreviated, EmptyModule).Value; }
        }

        public string CloseDateGridHeading
        {
            get { return GetProjectNomenclature(NomenclatureTokens.CloseDateGridHeading, EmptyModule).Value; }
        }

        /// <summary>
        /// Same token as NumberFormat but scoped to the Opportunities module, so the two can return
        /// different values.
        /// </summary>
        public string OpportunityNumberFormat
        {
            get { return GetProjectNomenclature(NomenclatureTokens.NumberFormat, InterActionConstants.ProjectModuleId.Opportunities).Value; }
        }

        public string OpportunityForecast
        {
            get { return GetProjectNomenclature(NomenclatureTokens.OpportunityForecast, InterActionConstants.ProjectModuleId.Opportunities).Value; }
        }

        public string OpportunityProbabilityAbbreviated
        {
            get { return GetProjectNomenclature(NomenclatureTokens.OpportunityProbabilityAbbreviated, 
                InterActionConstants.ProjectModuleId.Opportunities).Value; }
        }

        /// <summary>
        /// Returns the Name of the account plan field definition with id 13, or an empty string if
        /// the search yields no definition with that id.
        /// </summary>
        public string AccountPlanRevenueGoal
        {
            get
            {
                string retVal = "";
                ProjectFieldDefinitionSearchCriteria opFieldDefinitionSearchCriteria = new ProjectFieldDefinitionSearchCriteria();
                // The search criteria and the check inside the loop use the same id, so only a
                // definition matching it can set the result.
                opFieldDefinitionSearchCriteria.Id = new DomainIdSingleInt(13);
                IList<ProjectFieldDefinition> accountPlanFieldDefinitions = CurrentConnection.AccountPlans.FindAccountPlanFieldDefinitions(opFieldDefinitionSearchCriteria);
                // If several definitions match, the loop keeps the last one's name.
                foreach (ProjectFieldDefinition projFldDef in accountPlanFieldDefinitions)
                {
                    
                            if (projFldDef.Id.SingleId == 13)
                            {
                                retVal = projFldDef.Name;
                            }
                }

                return retVal;
            }
        }

        /// <summary>
        /// Same lookup as AccountPlanRevenueGoal but returns the definition's PluralName.
        /// </summary>
        public string AccountPlanRevenueGoals
        {
            get
            {
                string retVal = "";
                ProjectFieldDefinitionSearchCriteria opFieldDefinitionSearchCriteria = new ProjectFieldDefinitionSearchCriteria();
                opFieldDefinitionSearchCriteria.Id = new DomainIdSingleInt(13);
                IList<ProjectFieldDefinition> accountPlanFieldDefinitions = CurrentConnection.AccountPlans.FindAccountPlanFieldDefinitions(opFieldDefinitionSearchCriteria);
                foreach (ProjectFieldDefinition projFldDef in accountPlanFieldDefinitions)
                {

                    if (projFldDef.Id.SingleId == 13)
                    {
                        retVal = projFldDef.PluralName;
                    }
                }

                return retVal;
            }
        }

        /// <summary>
        /// Same pattern with field definition id 12, returning its Name, or an empty string when
        /// none matches.
        /// </summary>
        public string AccountPlanRevenue
        {
            get
            {
                string retVal = "";
                ProjectFieldDefinitionSearchCriteria opFieldDefinitionSearchCriteria = new ProjectFieldDefinitionSearchCriteria();
                opFieldDefinitionSearchCriteria.Id = new DomainIdSingleInt(12);
                IList<ProjectFieldDefinition> accountPlanFieldDefinitions = CurrentConnection.AccountPlans.FindAccountPlanFieldDefinitions(opFieldDefinitionSearchCriteria);
                foreach (ProjectFieldDefinition projFldDef in accountPlanFieldDefinitions)
                {

                    if (projFldDef.Id.SingleId == 12)
                    {
                        retVal = projFldDef.Name;
                    }
                }

                return retVal;
            }
        }
        #endregion

        /// <summary>
        /// Returns the input unchanged when it is null, empty or has no placeholders; otherwise
        /// each recognised placeholder is replaced by its current name, and unrecognised ones stay
        /// as written. For example, if a mapped token's text is "$(Firm)" and Firm returns
        /// "Company", then "Your $(Firm) list" becomes "Your Company list", while "$(Unknown)" is
        /// left in place.
        /// </summary>
        public string ReplaceTokens(string tokenizedString)
        {
            string retValue = null;

            PerformanceMeasure.ExecuteAndAggregate(Layer.ClientApi, "NomenclatureManager.ReplaceTokens(string)",
            delegate()
            {
                // Null and empty input skip matching entirely and reach the final assignment, so
                // the result is the same null or empty string.
                if (!string.IsNullOrEmpty(tokenizedString))
                {
                    // Matches are taken once from the original text; later replacements never
                    // create new matches to process.
                    MatchCollection coll = Regex.Matches(tokenizedString, TokenMatchExpression);
                    if (coll.Count > 0)
                    {
                        // A StringBuilder holds the running result so that every replacement is
                        // applied to the text already modified by earlier ones.
                        StringBuilder strBldr = new StringBuilder(tokenizedString);
                        foreach (Match m in coll)
                        {
                            string token = m.Value;
                            string nomentValue = GetNomenclatureValue(token);
                            // A null value means the token is not in the map (or its property
                            // returned null), and in both cases the placeholder is kept verbatim.
                            if (nomentValue != null)
                            {
                                // StringBuilder.Replace swaps every occurrence of the token at
                                // once, so a placeholder repeated in the text is fully replaced on
                                // its first match and later matches of it find nothing left.
                                // Because it works on the modified text, a name inserted earlier
                                // that happens to contain a later token's text is also replaced.
                                strBldr.Replace(token, nomentValue);
                            }

                        }
                        // Returning from the anonymous method only ends it; the result travels
                        // back through the captured retValue variable.
                        retValue = strBldr.ToString();
                        return;
                    }
                }
                // Reached for null, empty or placeholder-free input.
                retValue = tokenizedString;
            });

			return retValue;
        }
		
		/// <summary>
		/// Looks up one nomenclature record by the token's Id and NomenclatureType within the given
		/// project module, returning the first match or null when there is none.
		/// </summary>
		public ProjectNomenclature GetProjectNomenclature(NomenclatureTokens.Token token, DomainId moduleId)
        {
            ProjectNomenclature retValue = null;

			PerformanceMeasure.ExecuteAndAggregate(Layer.ClientApi, "NomenclatureManager.GetProjectNomenclature(NomenclatureTokens.Token, DomainId)", 
			delegate()
			{
				// Rejects an invalid token before any lookup is attempted.
				ManagerArgumentValidator.ValidateArguments(token);
				// All three criteria fields are always set, which lets FindProjectNomenclature
				// take its typed cache path when the criteria count as a simple query.
				IList<ProjectNomenclature> pns = FindProjectNomenclature(new ProjectNomenclatureSearchCriteria
				{
					Id = token.Id, ProjectTypeId = moduleId, NomenclatureType = token.NomenclatureType
				});

				// FirstOrDefault yields null on an empty result, which the guarded properties
				// above turn into an empty string and the unguarded ones do not handle.
				retValue = pns.FirstOrDefault();
			});

			return retValue;
        }

        /// <summary>
        /// Server-side fetch used as the cache's fallback for role-type nomenclature; it keeps only
        /// results that are ProjectNomenclatureRoleType and drops the rest.
        /// </summary>
        internal IList<ProjectNomenclatureRoleType> FindProjectNomenclatureServerRoleType(ProjectNomenclatureSearchCriteria searchCriteria)
        {
            IList<ProjectNomenclatureRoleType> pnList = new List<ProjectNomenclatureRoleType>();
            IList<ProjectNomenclature> list = FindProjectNomenclatureServer(searchCriteria);
            foreach (ProjectNomenclature nomenclature in list)
            {
                // The type test filters out other nomenclature kinds the server may return for the
                // same criteria.
                if (nomenclature is ProjectNomenclatureRoleType)
                {
                    pnList.Add(nomenclature as ProjectNomenclatureRoleType);
                }
            }
            return pnList;
        }

        /// <summary>
        /// Constants counterpart of the role-type fetch, keeping only ProjectNomenclatureConstants
        /// results.
        /// </summary>
        internal IList<ProjectNomenclatureConstants> FindProjectNomenclatureServerConstants(ProjectNomenclatureSearchCriteria searchCriteria)
        {
            IList<ProjectNomenclatureConstants> pnList = new List<ProjectNomenclatureConstants>();
            IList<ProjectNomenclature> list = FindProjectNomenclatureServer(searchCriteria);
            foreach (ProjectNomenclature nomenclature in list)
            {
                if (nomenclature is ProjectNomenclatureConstants)
                {
                    pnList.Add(nomenclature as ProjectNomenclatureConstants);
                }
            }
            return pnList;
        }

        /// <summary>
        /// Module counterpart, keeping only ProjectNomenclatureModule results.
        /// </summary>
        internal IList<ProjectNomenclatureModule> FindProjectNomenclatureServerModule(ProjectNomenclatureSearchCriteria searchCriteria)
        {
            IList<ProjectNomenclatureModule> pnList = new List<ProjectNomenclatureModule>();
            IList<ProjectNomenclature> list = FindProjectNomenclatureServer(searchCriteria);
            foreach (ProjectNomenclature nomenclature in list)
            {
                if (nomenclature is ProjectNomenclatureModule)
                {
                    pnList.Add(nomenclature as ProjectNomenclatureModule);
                }
            }
            return pnList;
        }

        /// <summary>
        /// Performs the REST call for nomenclature records and converts each transport object into
        /// a domain object, returning an empty list when the response carries no records.
        /// </summary>
        internal IList<ProjectNomenclature> FindProjectNomenclatureServer(ProjectNomenclatureSearchCriteria searchCriteria)
        {
            List<ProjectNomenclature> projectNomenclatures = new List<ProjectNomenclature>();
            // Validation happens before the try block, so its exceptions are not routed through
            // HandleException below.
            ManagerArgumentValidator.ValidateArguments(searchCriteria);
            try
            {
                // A new proxy is created per call against the connection's REST URL.
                ProjectProxy proxy = new ProjectProxy(Connection.RESTAPIUrl);
                FindProjectNomenclatureResponse response = proxy.FindProjectNomenclature(CurrentConnection, searchCriteria.BuildTransportQueryFields());
                // Any error code other than Success is logged and raised as DotNetAPIException,
                // carrying the server's code and text.
                if (response.ErrorCode != ErrorCode.Success)
                {
                    LogClientAPIException(this.GetType().ToString(), new StackFrame().GetMethod().Name.ToString(), response);
                    throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                }
                // Warnings are checked only after the response is known to be successful.
                CheckForSystemWarnings(response);
                ProjectNomenclatureBuilder builder = CurrentConnection.BuilderFactory.GetProjectNomenclatureBuilder();
                // A null record list is treated as no records rather than an error, leaving the
                // list empty.
                if (response.ProjectNomenclatures != null)
                {
                    response.ProjectNomenclatures.ForEach(pn => projectNomenclatures.Add(builder.BuildDomainObject(pn)));
                }
                // The returned list is a new list created for this call.
                return projectNomenclatures;
            }
            catch (FaultException e)
            {
                // Each catch hands the exception to HandleException and then rethrows it with its
                // original stack; FaultException is caught before CommunicationException because
                // it derives from it.
                HandleException(e);
                throw;
            }
            catch (System.Net.Sockets.SocketException e)
            {
                HandleException(e);
                throw;
            }
            catch (CommunicationException e)
            {
                HandleException(e);
                throw;
            }
        }

        /// <summary>
        /// Returns nomenclature records for the criteria, preferring the typed caches for simple
        /// queries with a NomenclatureType set and otherwise calling the server directly.
        /// searchCriteria is dereferenced before any validation, so it must not be null.
        /// </summary>
        public IList<ProjectNomenclature> FindProjectNomenclature(ProjectNomenclatureSearchCriteria searchCriteria)
		{
			IList<ProjectNomenclature> projectNomenclature = new List<ProjectNomenclature>();
            
			PerformanceMeasure.ExecuteAndAggregate(Layer.ClientApi, "NomenclatureManager.FindProjectNomenclature(ProjectNomenclatureSearchCriteria)", 
			delegate()
			{
                // Only simple queries are served from the caches; any other query goes straight to
                // FindProjectNomenclatureServer.
                if (searchCriteria.IsSimpleQuery())
                {
                    // Without a NomenclatureType there is no cache to choose, so the query falls
                    // through to the server call.
                    if (searchCriteria.NomenclatureType.HasValue)
                    {
                        if ((searchCriteria.NomenclatureType == NomenclatureType.ROLETYPE) &&
                            (searchCriteria.NomenclatureType.HasValue))
                        {
                            // The cache receives the criteria, the connection and a server method
                            // to call when it cannot answer; the typed results are copied into the
                            // base-typed list.
                            System.Collections.Generic.IList<ProjectNomenclatureRoleType> roleTypes = CacheFactory.GetProjectNomenclatureRoleTypeCache().FindDomainObjects(
                                searchCriteria,
                                CurrentConnection,
                                new ServerMethod<ProjectNomenclatureRoleType, ProjectNomenclatureSearchCriteria>(CurrentConnection.Nomenclature.FindProjectNomenclatureServerRoleType));
                            foreach (ProjectNomenclatureRoleType ppc in roleTypes)
                            {
                                projectNomenclature.Add(ppc as ProjectNomenclature);
                            }
                            // A non-empty cache result is returned at once; an empty one falls
                            // through to the direct server call below, which replaces the list.
                            if ((projectNomenclature != null) && (projectNomenclature.Count > 0))
                            {
                                return;
                            }
                        }
                        else if ((searchCriteria.NomenclatureType == NomenclatureType.CONSTANT) &&
                            (searchCriteria.NomenclatureType.HasValue))
                        {
                            System.Collections.Generic.IList<ProjectNomenclatureConstants> constants = CacheFactory.GetProjectNomenclatureConstantsCache().FindDomainObjects(
                                searchCriteria,
                                CurrentConnection,
                                new ServerMethod<ProjectNomenclatureConstants, ProjectNomenclatureSearchCriteria>(CurrentConnection.Nomenclature.FindProjectNomenclatureServerConstants));
                            foreach (ProjectNomenclatureConstants ppc in constants)
                            {
                                projectNomenclature.Add(ppc as ProjectNomenclature);
                            }
                            if ((projectNomenclature != null) && (projectNomenclature.Count > 0))
                            {
                                return;
                            }
                        }
                        else if ((searchCriteria.NomenclatureType == NomenclatureType.MODULE) &&
                            (searchCriteria.NomenclatureType.HasValue))
                        {
                            System.Collections.Generic.IList<ProjectNomenclatureModule> modules = CacheFactory.GetProjectNomenclatureModuleCache().FindDomainObjects(
                                searchCriteria,
                                CurrentConnection,
                                new ServerMethod<ProjectNomenclatureModule, ProjectNomenclatureSearchCriteria>(CurrentConnection.Nomenclature.FindProjectNomenclatureServerModule));
                            foreach (ProjectNomenclatureModule ppc in modules)
                            {
                                projectNomenclature.Add(ppc as ProjectNomenclature);
                            }
                            if ((projectNomenclature != null) && (projectNomenclature.Count > 0))
                            {
                                return;
                            }
                        }
                    }
                }

                // Reached for non-simple queries, missing NomenclatureType, types other than the
                // three handled, and empty cache results; the server result replaces whatever list
                // was there.
                projectNomenclature = FindProjectNomenclatureServer(searchCriteria);
			});

			return projectNomenclature;
        }

        /// <summary>
        /// Maps token text to its current name; returns null for null or empty input and for tokens
        /// not in the map, so the caller can leave those untouched.
        /// </summary>
        private string GetNomenclatureValue(string token)
        {
            if (string.IsNullOrEmpty(token))
            {
                return null;
            }

            // Exceptions thrown by the mapped property (for example, a missing project
            // nomenclature record) propagate out of ReplaceTokens.
            if (m_tokenDictionary.ContainsKey(token))
            {
                return m_tokenDictionary[token]();
            }
            return null;
        }

        /// <summary>
        /// Converts the id's SingleId to int and delegates to the int overload; the explicit cast
        /// does not check for overflow in an unchecked context.
        /// </summary>
        private string GetAppDefault(DomainId id)
		{
			return GetAppDefault((int)id.SingleId);
		}

		private string GetAppDefault(int id)
		{
			// Wraps the int in a new DomainIdSingleInt and returns the Value of the application
			// default it names.
			return m_appDefaults.GetApplicationDefault(new DomainIdSingleInt(id)).Value;
		}

		/// <summary>
		/// Returns the first folder class matching the id; the result is indexed without a count
		/// check, so an empty result surfaces as the indexer's exception rather than null.
		/// </summary>
		private FolderClass GetFolderClass(DomainId id)
		{
			return m_folders.FindFolderClasses(new FolderClassSearchCriteria
			{
				Id = id
			})[0];
		}
	}
}
