using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.DotNet.Exceptions;
using ZalsaRen.InterAction.API.DotNet.Manager;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;
using Interface.Foundation;
using ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions;
using System;
using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.DotNet;
using Interface.Foundation.Common;


namespace ZalsaRen.InterAction.API.DotNet.Domain.Relationships
{
    /// <summary>
    /// A defined relationship between two entities within InterAction.
    /// </summary>
    public class RelationshipType : DomainObject, IBasicActiveObject, IBasicObject
    {

        #region Backing Fields
        /// <summary>
        /// IsSystem can only be set inside the library; like the other properties, its getter
        /// calls HandleGhost.
        /// </summary>
        private bool m_isSystem;
        /// <summary>
        /// The converse type references another RelationshipType, so a pair of types can point at
        /// each other.
        /// </summary>
        private RelationshipType m_converseType;
        private Group m_permissionGroup;
        private string m_name;
        private string m_description;
        private bool m_isActive;
        private bool m_isValidForPersonToPerson;
        private bool m_isValidForPersonToCompany;
        private bool m_isValidForCompanyToPerson;
        private bool m_isValidForCompanyToCompany;
        private bool m_isKey;
        private string m_categoryName;
        private int m_weightedOrder;
        private bool m_isFormerAllowed;
        private int m_formerWeightedOrder;
        private RelationshipStrengthRangeItem m_defaultStrength;
        private RelationshipStrengthRangeSet m_availableStrengths;
        private RelationshipStrengthRangeSet m_availableCalculatedStrengths;
        bool m_isAvailableForCleanup;
        private string m_formerName;
        private string m_sentenceText;
        private string m_formerSentenceText;
        #endregion

        /// <summary>
        /// Returns a human-readable representation of a this Relationship Type
        /// </summary>
        /// <returns>A string representation of this Relationship Type</returns>
        public override string ToString()
        {
            // May return null when the name is not set or not yet loaded.
            return Name;
        }

        #region Public Properties

        /// <summary>
        /// The intent of this relationship from the other party's perspective.
        /// </summary>
        public RelationshipType ConverseType
        {
            get { HandleGhost(); return m_converseType; }
            // Changes are tracked under the property name string, so renaming the property
            // requires updating this string.
            set { SetValue("ConverseType", ref this.m_converseType, value); }
        }

        /// <summary>
        /// The group that has the ability to view and edit this relationship.
        /// </summary>
        public Group PermissionGroup
        {
			get { HandleGhost(); return m_permissionGroup; }
            set { SetValue("PermissionGroup", ref this.m_permissionGroup, value); }
        }

        /// <summary>
        /// The name associated with the type of relationship that is defined.
        /// </summary>
        public string Name
        {
            get { HandleGhost(); return m_name; }
            set { SetValue("Name", ref this.m_name, value); }
        }

        /// <summary>
        /// A description for this type of relationship.
        /// </summary>
        public string Description
        {
            get { HandleGhost(); return m_description; }
            set { SetValue("Description", ref this.m_description, value); }
        }

        /// <summary>
        /// A flag that determines if this type of relationship is active within the system.
        /// </summary>
        public bool IsActive
        {
            get { HandleGhost(); return m_isActive; }
            set { SetValue("IsActive", ref this.m_isActive, value); }
        }

        /// <summary>
        /// A flag that determines if this type of relationship is available for person to person relationships. 
        /// </summary>
        public bool IsValidForPersonToPerson
        {
            get { HandleGhost(); return m_isValidForPersonToPerson; }
            set { SetValue("IsValidForPersonToPerson", ref this.m_isValidForPersonToPerson, value); }
        }

        /// <summary>
        /// A flag that determines if this type of relationship is available for person to company relationships. 
        /// </summary>
        public bool IsValidForPersonToCompany
        {
            get { HandleGhost(); return m_isValidForPersonToCompany; }
            set { SetValue("IsValidForPersonToCompany", ref this.m_isValidForPersonToCompany, value); }
        }

        /// <summary>
        /// A flag that determines if this type of relationship is available for company to person relationships. 
        /// </summary>
        public bool IsValidForCompanyToPerson
        {
            get { HandleGhost(); return m_isValidForCompanyToPerson; }
            set { SetValue("IsValidForCompanyToPerson", ref this.m_isValidForCompanyToPerson, value); }
        }

        /// <summary>
        /// A flag that determines if this type of relationship is available for company to company relationships. 
        /// </summary>
        public bool IsValidForCompanyToCompany
        {
            get { HandleGhost(); return m_isValidForCompanyToCompany; }
            set { SetValue("IsValidForCompanyToCompany", ref this.m_isValidForCompanyToCompany, value); }
        }

        /// <summary>
        /// A flag that determines if this type of relationship is considered a 'KEY' relationship. 
        /// </summary>
        public bool IsKey
        {
            // Like the other flags, this is read through HandleGhost so that a partly loaded type
            // is filled in first.
            get { HandleGhost(); return m_isKey; }
            set { SetValue("IsKey", ref this.m_isKey, value); }
        }

        /// <summary>
        /// The category of this type of relationship.
        /// </summary>
        public string CategoryName
        {
            get { HandleGhost(); return m_categoryName; }
            set { SetValue("CategoryName", ref this.m_categoryName, value); }
        }

        /// <summary>
        /// The user defined sorting order of this type of relationship.
        /// </summary>
        public int WeightedOrder
        {
            get { HandleGhost(); return m_weightedOrder; }
            set { SetValue("WeightedOrder", ref this.m_weightedOrder, value); }
        }

        /// <summary>
        /// A flag that determines if an association of this relationship type is permitted for expired relationships. 
        /// </summary>
        public bool IsFormerAllowed
        {
            get { HandleGhost(); return m_isFormerAllowed; }
            set { SetValue("IsFormerAllowed", ref this.m_isFormerAllowed, value); }
        }

        /// <summary>
        /// The user defined sorting order of this type of relationship for expired relationships.
        /// </summary>
        public int FormerWeightedOrder
        {
            get { HandleGhost(); return m_formerWeightedOrder; }
            set { SetValue("FormerWeightedOrder", ref this.m_formerWeightedOrder, value); }
        }

        /// <summary>
        /// The default strength associated with this type of relationship where the engine will utilize this value 
        /// if none other is available (e.g. does not match any individual rule or sfa for the two contacts).
        /// </summary>
        public RelationshipStrengthRangeItem DefaultStrength
        {
            get { HandleGhost(); return m_defaultStrength; }
            // This item is expected to come from one of the strength range sets below, although
            // nothing here enforces it.
            set { SetValue("DefaultStrength", ref this.m_defaultStrength, value); }
        }

        /// <summary>
        /// The range set of values that can be used to calculate the relationship strength for this type of relationship.
        /// </summary>
        public RelationshipStrengthRangeSet AvailableStrengths
        {
            get { HandleGhost(); return m_availableStrengths; }
            // Per the summaries, this set is the one used for calculated strengths, while
            // AvailableCalculatedStrengths below is the one for manual values, the reverse of what
            // the names suggest.
            set { SetValue("AvailableStrengths", ref this.m_availableStrengths, value); }
        }

        /// <summary>
        /// The range set of values that can be assigned manually to a relationship strength for this type of relationship.
        /// </summary>
        public RelationshipStrengthRangeSet AvailableCalculatedStrengths
        {
            get { HandleGhost(); return m_availableCalculatedStrengths; }
            set { SetValue("AvailableCalculatedStrengths", ref this.m_availableCalculatedStrengths, value); }
        }

        /// <summary>
        /// A flag that determines if this relationship type is unavailable to be utilized during contact cleanup.
        /// </summary>
        public bool IsAvailableForCleanup
        {
            get { HandleGhost(); return m_isAvailableForCleanup; }
            set { SetValue("IsAvailableForCleanup", ref this.m_isAvailableForCleanup, value); }
        }

        /// <summary>
        /// The name associated with the 'FORMER' version of the type of relationship that is defined.
        /// </summary>
        public string FormerName
        {
            get { HandleGhost(); return m_formerName; }
            set { SetValue("FormerName", ref this.m_formerName, value); }
        }

        /// <summary>
        /// A readable sentence that conveys the entity relationship.
        /// </summary>
        public string SentenceText
        {
            get { HandleGhost(); return m_sentenceText; }
            // Relationship.ToString reads this text and calls Substring on it, so it must not be
            // empty when the type is used for display.
            set { SetValue("SentenceText", ref this.m_sentenceText, value); }
        }

        /// <summary>
        /// A readable sentence that conveys the entity relationship in its former state.
        /// </summary>
        public string FormerSentenceText
        {
            get { HandleGhost(); return m_formerSentenceText; }
            // Used instead of SentenceText for former relationships, so the same non-empty rule
            // applies.
            set { SetValue("FormerSentenceText", ref this.m_formerSentenceText, value); }
        }

        /// <summary>
        /// A flag that determines if this relationship type is classified as a system type of relationship.
        /// </summary>
        public bool IsSystem
        {
            // Read through HandleGhost so that a partly loaded type is filled in first.
            get { HandleGhost(); return m_isSystem; }
            internal set { SetValue("IsSystem", ref this.m_isSystem, value); }
        }

		#endregion

    }
	
}
