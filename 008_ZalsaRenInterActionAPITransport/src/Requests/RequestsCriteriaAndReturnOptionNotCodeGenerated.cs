/*
 * Declares the data contracts that callers fill in to describe searches, paging, sorting and which
 * extra data to return for projects, phones, relationships, people, states and proxy users. The
 * classes are plain carriers: DataContractSerializer maps their DataMember properties and fields
 * to XML elements under one shared contract namespace, and nothing here validates or interprets
 * the values. Several classes override ToString to build log text through StringBuilderTools, one
 * labelled value per call, in call order. SortContextData and SortLevelData also expose shared
 * default instances, with StandardSortContext built lazily under a lock around
 * SortLevelData.StandardSortKey.
 */
using ZalsaRen.InterAction.API.Common.Logging;
using ZalsaRen.InterAction.API.Transport.Objects;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
    /// <summary>
    /// Paging request: PageNumber picks the page and PageSize the number of items per page, and
    /// neither is range-checked here, so zero or negative values pass through as they stand.
    /// </summary>
    [DataContract(Name = "PageContextData", Namespace = "http://www.interaction.com/v1.0/API/Transport")]
    public class PageContextData : TransportDataObject
    {
        /// <summary>
        /// Both members are plain ints and IsRequired defaults to false, so a message that omits
        /// them deserializes to 0, which cannot be told apart from an explicit 0.
        /// </summary>
        [DataMember(Order = 1)]
        public int PageNumber { get; set; }

        [DataMember(Order = 1)]
        public int PageSize { get; set; }

        /// <summary>
        /// Writes PageNumber before PageSize, each in curly brackets, so page 2 of size 50 logs the
        /// 2 ahead of the 50; the log order follows these calls, not the serialized order.
        /// </summary>
        public override string ToString()
        {
            StringBuilder logOutput = new StringBuilder();
            StringBuilderTools.Append(logOutput, PageNumber, "PageNumber", BracketIndicator.CurlyBrackets);
            StringBuilderTools.Append(logOutput, PageSize, "PageSize", BracketIndicator.CurlyBrackets);
            return logOutput.ToString();
        }
    }

    /// <summary>
    /// Suffix lookup filter with no base type, so only the four members below are serialized.
    /// Because every member shares Order 1, DataContractSerializer writes them alphabetically by
    /// name, not in declaration order.
    /// </summary>
    [DataContract(Name = "PersonSuffixSearchCriteriaData", Namespace = "http://www.interaction.com/v1.0/API/Transport")]
    public class PersonSuffixSearchCriteriaData
    {
        [DataMember(IsRequired = false, Order = 1)]
        public string Id { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool? IncludeLanguageNeutralSuffixes { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string IncludeLanguageSpecificSuffixes { get; set; }

        /// <summary>
        /// LanguageId is a public field rather than a property; DataContractSerializer treats a
        /// marked field like a marked property, so it still appears on the wire.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string LanguageId;

    }

    /// <summary>
    /// Mirrors PersonSuffixSearchCriteriaData for person titles, with the same member layout and
    /// the same optional, alphabetically written members.
    /// </summary>
    [DataContract(Name = "PersonTitleSearchCriteriaData", Namespace = "http://www.interaction.com/v1.0/API/Transport")]
    public class PersonTitleSearchCriteriaData
    {

        [DataMember(IsRequired = false, Order = 1)]
        public string Id { get; set; }

        /// <summary>
        /// Nullable flag: null is written as a nil element and is a distinct state from an explicit
        /// false.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public bool? IncludeLanguageNeutralTitles { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string IncludeLanguageSpecificTitles { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string LanguageId;
    }

    /// <summary>
    /// Adds no members of its own; everything it carries comes from ReturnOptionsData, and only its
    /// contract name sets it apart on the wire.
    /// </summary>
    [DataContract(Name = "PhoneReturnOptionsData", Namespace = "http://www.interaction.com/v1.0/API/Transport")]
    public class PhoneReturnOptionsData : ReturnOptionsData
    {

    }

    /// <summary>
    /// Phone filter built on BaseRequest; DataContractSerializer writes the base type's members
    /// before the ones declared here.
    /// </summary>
    [DataContract(Name = "PhoneSearchCriteriaData", Namespace = "http://www.interaction.com/v1.0/API/Transport")]
    public class PhoneSearchCriteriaData : BaseRequest
    {

        [DataMember(IsRequired = false, Order = 1)]
        public string Id { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string ContactId { get; set; }

        /// <summary>
        /// A null FolderIds list is written as a nil element and an empty list as an empty element,
        /// so the two are not the same on the wire.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public List<string> FolderIds { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool? SearchAllFolders { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string PhoneFlags { get; set; }
    }

    /// <summary>
    /// Phone type lookup: Id narrows the result to one type, and IncludeInactive is three-state
    /// like the other nullable flags here.
    /// </summary>
    [DataContract(Name = "PhoneTypeSearchCriteriaData", Namespace = "http://www.interaction.com/v1.0/API/Transport")]
    public class PhoneTypeSearchCriteriaData : BaseRequest
    {

        [DataMember(IsRequired = false, Order = 1)]
        public string Id { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool? IncludeInactive { get; set; }
    }

    /// <summary>
    /// Project membership filter based on TransportDataObject rather than BaseRequest; it has no
    /// ToString override in this file, so its log text comes from its base types.
    /// </summary>
    [DataContract(Name = "ProjectMemberSearchCriteriaData", Namespace = "http://www.interaction.com/v1.0/API/Transport")]
    public class ProjectMemberSearchCriteriaData : TransportDataObject
    {

        [DataMember(IsRequired = false, Order = 1)]
        public string ProjectId { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string ContactEntityType { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string RoleTypeId { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool? IncludeInactive { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool? KeyRolesOnly { get; set; }

        /// <summary>
        /// ContactIds follows the same null-versus-empty rule as other list members: null gives a
        /// nil element, an empty list an empty element.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public List<string> ContactIds { get; set; }
    }

    /// <summary>
    /// Pairs include switches with nested option objects for contacts and projects; the nested
    /// objects are separate data contracts written as child elements and may be left null.
    /// </summary>
    [DataContract(Name = "ProjectMemberReturnOptionsData", Namespace = "http://www.interaction.com/v1.0/API/Transport")]
    public class ProjectMemberReturnOptionsData : ReturnOptionsData
    {
        [DataMember(IsRequired = false, Order = 1)]
        public bool? IncludeContact { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public ContactReturnOptionsData ContactReturnOptions { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool? IncludeProject { get; set; }

 
        /// <summary>
        /// ProjectReturnOptions uses the ProjectReturnOptionsData contract declared further down in
        /// this file.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public ProjectReturnOptionsData ProjectReturnOptions { get; set; }
    }

    /// <summary>
    /// Adds a single nullable flag to the members inherited from ReturnOptionsData.
    /// </summary>
    [DataContract(Name = "ProjectRelationshipReturnOptionsData", Namespace = "http://www.interaction.com/v1.0/API/Transport")]
    public class ProjectRelationshipReturnOptionsData : ReturnOptionsData
    {
        [DataMember(IsRequired = false, Order = 1)]
        public bool? IncludeRelatedProjects { get; set; }
    }

    public class ProjectRelationshipSearchCriteriaData
    {
        /// <summary>
        /// StartingProjectId does not spell out IsRequired = false like its neighbours, but
        /// IsRequired still defaults to false, so it is optional on the wire as well.
        /// </summary>
        [DataMember(Order = 1)]
        public string StartingProjectId { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string ProjectRelationshipTypeId { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string ModuleId { get; set; }
    }

    /// <summary>
    /// Project role lookup with three independent optional string filters.
    /// </summary>
    [DataContract(Name = "ProjectRoleSearchCriteriaData", Namespace = "http://www.interaction.com/v1.0/API/Transport")]
    public class ProjectRoleSearchCriteriaData : TransportDataObject
    {
        [DataMember(IsRequired = false, Order = 1)]
        public string Id { get; set; }
           
        [DataMember(IsRequired = false, Order = 1)]
        public string ProjectId { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string ProjectTypeId { get; set; }
    }

    /// <summary>
    /// Main project search filter. Fields carries extra definition and value pairs as
    /// ProjectSearchFieldData items, and StartsWithSearch is left null unless the caller sets it.
    /// </summary>
    [DataContract(Name = "ProjectSearchCriteriaData", Namespace = "http://www.interaction.com/v1.0/API/Transport")]
    public class ProjectSearchCriteriaData : TransportDataObject
    {

        [DataMember(IsRequired = false, Order = 1)]
        public string Id { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string Name { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string ProjectNumber { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string ClientNumber { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string PrimaryTypeId { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string TypeId { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string ModuleId { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool? IsFrequentlyUsed { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string ContactId { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string ContactProjectRoleId { get; set; }

        /// <summary>
        /// Each list item is a ProjectSearchFieldData contract, written as its own child element.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public List<ProjectSearchFieldData> Fields { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool? StartsWithSearch { get; set; }
        /// <summary>
        /// Static and not a DataMember, so it is never serialized; it holds true for other code to
        /// read and does not set StartsWithSearch on new instances, which stays null.
        /// </summary>
        public static readonly bool StandardStartsWithSearch = true;

        /// <summary>
        /// Appends every criterion in declaration order, so the log reads in the order the
        /// properties are declared rather than in serialized order.
        /// </summary>
        public override string ToString()
        {
            StringBuilder logOutput = new StringBuilder();
            StringBuilderTools.Append(logOutput, Id, "Id", BracketIndicator.CurlyBrackets);
            StringBuilderTools.Append(logOutput, Name, "Name", BracketIndicator.CurlyBrackets);
            // ProjectNumber and ClientNumber are logged under the labels Code and ClientCode, so a
            // log search has to use those names.
            StringBuilderTools.Append(logOutput, ProjectNumber, "Code", BracketIndicator.CurlyBrackets);
            StringBuilderTools.Append(logOutput, ClientNumber, "ClientCode", BracketIndicator.CurlyBrackets);
            StringBuilderTools.Append(logOutput, PrimaryTypeId, "PrimaryTypeId", BracketIndicator.CurlyBrackets);
            StringBuilderTools.Append(logOutput, TypeId, "TypeId", BracketIndicator.CurlyBrackets);
            StringBuilderTools.Append(logOutput, ModuleId, "ModuleId", BracketIndicator.CurlyBrackets);
            StringBuilderTools.Append(logOutput, IsFrequentlyUsed, "IsFrequentlyUsed", BracketIndicator.CurlyBrackets);
            StringBuilderTools.Append(logOutput, ContactId, "ContactId", BracketIndicator.CurlyBrackets);
            // ContactProjectRoleId is appended with BracketIndicator.None, while the scalar
            // members around it use curly brackets.
            StringBuilderTools.Append(logOutput, ContactProjectRoleId, "ContactProjectRoleId", BracketIndicator.None);
            // Fields goes through AppendList with a list label and a per-item label rather than
            // the single-value Append.
            StringBuilderTools.AppendList(logOutput, Fields, "Fields", "Field", BracketIndicator.CurlyBrackets);
            StringBuilderTools.Append(logOutput, StartsWithSearch, "StartsWithSearch", BracketIndicator.CurlyBrackets);
            return logOutput.ToString();
        }
    }

    /// <summary>
    /// Chooses which extra project data to return, on top of the members inherited from
    /// ReturnOptionsData.
    /// </summary>
    [DataContract(Name = "ProjectReturnOptionsData", Namespace = "http://www.interaction.com/v1.0/API/Transport")]
    public class ProjectReturnOptionsData : ReturnOptionsData
    {
        [DataMember(IsRequired = false, Order = 1)]
        public bool? IncludeProjectTypes { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool? IncludeAllFields { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public List<string> SpecifiedFieldIds { get; set; }

        /// <summary>
        /// Logs only the three members declared here and does not call base.ToString, so the
        /// inherited ReturnOptionsData members are left out of this text.
        /// </summary>
        public override string ToString()
        {
            StringBuilder logOutput = new StringBuilder();
            // IncludeProjectTypes is logged under the shorter label IncludeTypes.
            StringBuilderTools.Append(logOutput, IncludeProjectTypes, "IncludeTypes", BracketIndicator.CurlyBrackets);
            StringBuilderTools.Append(logOutput, IncludeAllFields, "IncludeAllFields", BracketIndicator.CurlyBrackets);
            // SpecifiedFieldIds appears as SpecifiedFieldList, with SpecifiedField as the per-item
            // label.
            StringBuilderTools.AppendList<string>(logOutput, SpecifiedFieldIds, "SpecifiedFieldList", "SpecifiedField", BracketIndicator.CurlyBrackets);
            return logOutput.ToString();
        }
    }

    /// <summary>
    /// One custom-field condition for ProjectSearchCriteriaData.Fields: DefinitionId names the
    /// field definition and Value holds the value for it, both carried as strings.
    /// </summary>
    [DataContract(Name = "ProjectSearchFieldData", Namespace = "http://www.interaction.com/v1.0/API/Transport")]
    public class ProjectSearchFieldData : TransportDataObject
    {

        [DataMember(IsRequired = false, Order = 1)]
        public string DefinitionId { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string Value { get; set; }

        /// <summary>
        /// Logs DefinitionId then Value, each in curly brackets, so a list of fields logs as a run
        /// of such pairs.
        /// </summary>
        public override string ToString()
        {
            StringBuilder logOutput = new StringBuilder();
            StringBuilderTools.Append(logOutput, DefinitionId, "DefinitionId", BracketIndicator.CurlyBrackets);
            StringBuilderTools.Append(logOutput, Value, "Value", BracketIndicator.CurlyBrackets);
            return logOutput.ToString();
        }
    }

    /// <summary>
    /// Project type lookup filtered by Id and ModuleId, both optional.
    /// </summary>
    [DataContract(Name = "ProjectTypeSearchCriteriaData", Namespace = "http://www.interaction.com/v1.0/API/Transport")]
    public class ProjectTypeSearchCriteriaData : TransportDataObject
    {

        [DataMember(IsRequired = false, Order = 1)]
        public string Id { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string ModuleId { get; set; }
    }

    /// <summary>
    /// Adds no members; only its contract name distinguishes it from ReturnOptionsData on the wire.
    /// </summary>
    [DataContract(Name = "ProxyUsersReturnOptionsData", Namespace = "http://www.interaction.com/v1.0/API/Transport")]
    public class ProxyUsersReturnOptionsData : ReturnOptionsData
    {

    }

    /// <summary>
    /// Stands alone with no base type. IsAProxy is typed as a string, not a bool, so whatever text
    /// the caller sets is sent unchanged.
    /// </summary>
    [DataContract(Name = "ProxyUsersSearchCriteriaData", Namespace = "http://www.interaction.com/v1.0/API/Transport")]
    public class ProxyUsersSearchCriteriaData
    {
        [DataMember(IsRequired = false, Order = 1)]
        public string UserId { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string IsAProxy { get; set; }
    }

    /// <summary>
    /// These members set only Order, so IsRequired keeps its default of false, the same as the
    /// members elsewhere that state it explicitly.
    /// </summary>
    [DataContract(Name = "RelationshipReturnOptionsData", Namespace = "http://www.interaction.com/v1.0/API/Transport")]
    public class RelationshipReturnOptionsData : ReturnOptionsData
    {
        [DataMember(Order = 1)]
        public bool? IncludeContact { get; set; }

        [DataMember(Order = 1)]
        public bool? IncludeRelatedContact { get; set; }

        [DataMember(Order = 1)]
        public bool? IncludeConverseRelationship { get; set; }

        /// <summary>
        /// Uses ContactLimitedReturnOptionsData here, unlike ProjectMemberReturnOptionsData, which
        /// takes ContactReturnOptionsData.
        /// </summary>
        [DataMember(Order = 1)]
        public ContactLimitedReturnOptionsData ContactReturnOptions { get; set; }

        /// <summary>
        /// Logs the three include flags only; IncludeRelatedContact appears under the label
        /// IncludeRelated, and ContactReturnOptions does not reach this text.
        /// </summary>
        public override string ToString()
        {
            StringBuilder logOutput = new StringBuilder();
            StringBuilderTools.Append(logOutput, IncludeContact, "IncludeContact", BracketIndicator.CurlyBrackets);
            StringBuilderTools.Append(logOutput, IncludeRelatedContact, "IncludeRelated", BracketIndicator.CurlyBrackets);
            StringBuilderTools.Append(logOutput, IncludeConverseRelationship, "IncludeConverseRelationship", BracketIndicator.CurlyBrackets);
            return logOutput.ToString();
        }
    }

    /// <summary>
    /// Relationship filter with nine optional string or flag members that work from both the
    /// contact side and the related-contact side.
    /// </summary>
    [DataContract(Name = "RelationshipSearchCriteriaData", Namespace = "http://www.interaction.com/v1.0/API/Transport")]
    public class RelationshipSearchCriteriaData : TransportDataObject
    {
        [DataMember(IsRequired = false, Order = 1)]
        public string Id { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string ContactId { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string RelatedContactId { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string RelationshipTypeId { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool? IncludeFormer { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string ContactFolderId { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string ContactProjectId { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string RelatedContactFolderId { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string RelatedContactProjectId { get; set; }


        /// <summary>
        /// Writes all nine members in declaration order, each in curly brackets and under its own
        /// property name.
        /// </summary>
        public override string ToString()
        {
            StringBuilder logOutput = new StringBuilder();
            StringBuilderTools.Append(logOutput, Id, "Id", BracketIndicator.CurlyBrackets);
            StringBuilderTools.Append(logOutput, ContactId, "ContactId", BracketIndicator.CurlyBrackets);
            StringBuilderTools.Append(logOutput, RelatedContactId, "RelatedContactId", BracketIndicator.CurlyBrackets);
            StringBuilderTools.Append(logOutput, RelationshipTypeId, "RelationshipTypeId", BracketIndicator.CurlyBrackets);
            StringBuilderTools.Append(logOutput, IncludeFormer, "IncludeFormer", BracketIndicator.CurlyBrackets);
            StringBuilderTools.Append(logOutput, ContactFolderId, "ContactFolderId", BracketIndicator.CurlyBrackets);
            StringBuilderTools.Append(logOutput, ContactProjectId, "ContactProjectId", BracketIndicator.CurlyBrackets);
            StringBuilderTools.Append(logOutput, RelatedContactFolderId, "RelatedContactFolderId", BracketIndicator.CurlyBrackets);
            StringBuilderTools.Append(logOutput, RelatedContactProjectId, "RelatedContactProjectId", BracketIndicator.CurlyBrackets);
            return logOutput.ToString();
        }
    }

    /// <summary>
    /// Lookup of relationship strength range sets by Id, with the usual three-state IncludeInactive
    /// flag.
    /// </summary>
    [DataContract(Name = "RelationshipStrengthRangeSetSearchCriteriaData", Namespace = "http://www.interaction.com/v1.0/API/Transport")]
    public class RelationshipStrengthRangeSetSearchCriteriaData : BaseRequest
    {
        [DataMember(IsRequired = false, Order = 1)]
        public string Id { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool? IncludeInactive { get; set; }
    }

    /// <summary>
    /// Relationship type filter built on BaseRequest; it has no ToString override here, so none of
    /// these filters are spelled out by this class in logs.
    /// </summary>
    [DataContract(Name = "RelationshipTypeSearchCriteriaData", Namespace = "http://www.interaction.com/v1.0/API/Transport")]
    public class RelationshipTypeSearchCriteriaData : BaseRequest
    {
        [DataMember(IsRequired = false, Order = 1)]
        public string Id { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool? IncludeInactive { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string Name { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool? IsValidForPersonContact { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool? IsValidForCompanyContact { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool? IsValidForPersonRelatedContact { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool? IsValidForCompanyRelatedContact { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool? OnlyTypesCurrentUserCanCreate { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string CategoryName { get; set; }
        
        [DataMember(IsRequired = false, Order = 1)]
        public bool? OnlyKeyRelationshipTypes { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool? StartsWithSearch { get; set; }

    }

    /// <summary>
    /// Ordered list of sort levels for a request; StandardSortContext supplies a shared default
    /// holding one level.
    /// </summary>
    [DataContract(Name ="SortContextData", Namespace = "http://www.interaction.com/v1.0/API/Transport")]
    public class SortContextData: TransportDataObject
    {
        /// <summary>
        /// Static, so DataContractSerializer never writes it; it holds the single default instance
        /// shared by all callers.
        /// </summary>
        private static SortContextData m_sortContext = null;
        /// <summary>
        /// Private lock object, so no outside code can take the same lock and stall the getter.
        /// </summary>
        private static object sortLockObject = new object();

        /// <summary>
        /// The first call builds the instance inside the lock and fills its list before any other
        /// thread can pass the null check, so two callers racing on that first call cannot create
        /// two defaults. Every later call returns the same object, and because SortLevels is
        /// settable and the list can be changed, a change made by one caller is seen by all later
        /// callers.
        /// </summary>
        public static SortContextData StandardSortContext
        {
            get
            {
                lock (sortLockObject)
                {
                    if(m_sortContext == null)
                    {
                        m_sortContext = new SortContextData();
                        m_sortContext.SortLevels = new List<SortLevelData>();
                        // The list holds the StandardSortKey instance itself, so the default
                        // context and SortLevelData.StandardSortKey share one object.
                        m_sortContext.SortLevels.Add(SortLevelData.StandardSortKey);
                    }
                }
                // Read after the lock is released; once assigned, the reference is never set back
                // to null in this code.
                return m_sortContext;
            }
        }

        [DataMember(Order = 1)]
        public List<SortLevelData> SortLevels { get; set; }

        /// <summary>
        /// Logs the sort levels as one list with BracketIndicator.None, so the output order matches
        /// the SortLevels order.
        /// </summary>
        public override string ToString()
        {
            StringBuilder logOutput = new StringBuilder();
            StringBuilderTools.AppendList(logOutput, SortLevels, "SortLevels", "SortLevel", BracketIndicator.None);

            return logOutput.ToString();
        }
    }

    /// <summary>
    /// One level of sorting, made of an expression and a direction, both public fields rather than
    /// properties.
    /// </summary>
    [DataContract(Name = "SortLevelData", Namespace = "http://www.interaction.com/v1.0/API/Transport")]
    public class SortLevelData: TransportDataObject
    {
        /// <summary>
        /// Created once when the type initializes. Readonly fixes only the reference; its public
        /// fields can still be changed by any holder, and that change would also reach
        /// StandardSortContext.
        /// </summary>
        public static readonly SortLevelData StandardSortKey = new SortLevelData()
        {
            SortExpression = "Default",
            SortDirection = "Ascending"
        };

        /// <summary>
        /// SortExpression and SortDirection are free text; nothing here limits SortDirection to a
        /// fixed set of words.
        /// </summary>
        [DataMember(Order = 1)]
        public string SortExpression;

        [DataMember(Order = 1)]
        public string SortDirection;

        /// <summary>
        /// Writes SortExpression before SortDirection, so the default key logs Default ahead of
        /// Ascending.
        /// </summary>
        public override string ToString()
        {
            StringBuilder logOutput = new StringBuilder();
            StringBuilderTools.Append(logOutput, SortExpression, "SortExpression", BracketIndicator.CurlyBrackets);
            StringBuilderTools.Append(logOutput, SortDirection, "SortDirection", BracketIndicator.CurlyBrackets);

            return logOutput.ToString();
        }
    }

    /// <summary>
    /// State lookup filtered by country, name or abbreviation, with optional inactive and
    /// starts-with flags.
    /// </summary>
    [DataContract(Name = "StateSearchCriteriaData", Namespace = "http://www.interaction.com/v1.0/API/Transport")]
    public class StateSearchCriteriaData : TransportDataObject
    {

        [DataMember(IsRequired = false, Order = 1)]
        public string Id { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string CountryId { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string Name { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string Abbreviation { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool? IncludeInactive { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool? StartsWithSearch { get; set; }
    }
}
