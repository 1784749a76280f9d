using System.Collections.Generic;
using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;
using ZalsaRen.InterAction.API.DotNet.Enumeration;
using ZalsaRen.InterAction.API.DotNet.Exceptions;
using ZalsaRen.InterAction.API.DotNet.Manager;
using ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;
using Interface.Foundation;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.DotNet;
using ErrorCode = ZalsaRen.InterAction.API.Common.ErrorCode;


namespace ZalsaRen.InterAction.API.DotNet.Domain.Relationships
{
    /// <summary>
    /// Represents a relationship between two <see cref="Contact"/>s within InterAction.
    /// </summary>
    public class Relationship : DomainObject, IModificationInfo
    {

        #region Backing Fields
        private Contact m_contact;
        private Contact m_relatedContact;
        private string m_description;
        private RelationshipType m_relationshipType;
        private bool m_isFormer;
        private bool m_isPrivate;
        private Relationship m_converseRelationship;
        private RelationshipStrengthRangeItem m_strength;
        private int m_calculatedStrength;
        private ExternalSystemRelationshipInformation m_externalSystemInformation;
        private RelationshipStrengthRangeItem m_calculatedStrengthLevel = null;
        private int m_originatedBy;

        #endregion
        /// <summary>
        /// Returns a display name for a relationship
        /// This functions only if the relationship contact has been data fetched on
        /// </summary>
        /// <returns>this Relationship's information, as a string</returns>
        public override string ToString()
        {
            // Falls back to the base representation until the type and both contacts are present,
            // since the sentence below needs all three.
            if (m_relationshipType == null || m_contact == null || m_relatedContact == null)
                return base.ToString();

            string sentence;
            // The former sentence is chosen only when the relationship is flagged former;
            // otherwise the current sentence text is used.
            if (m_isFormer == true)
            {
                sentence = m_relationshipType.FormerSentenceText;
            }
            else
            {
                sentence = m_relationshipType.SentenceText;
            }

            // A sentence starting with an apostrophe attaches directly to the first name, as in
            // "Ann's manager Bob"; any other sentence gets a separating space, as in "Ann manager
            // of Bob". An empty sentence text throws here, because Substring(0, 1) needs at least
            // one character.
            if (!sentence.Substring(0, 1).Equals("'"))
            {
                sentence = " " + sentence;
            }

            // Format is contact name, sentence, then a space and the related contact name.
            return string.Format("{0}{1} {2}", m_contact.DisplayName, sentence, m_relatedContact.DisplayName);
        }

        /// <summary>
        /// Function that will determine if the domain object has been
        /// modified requiring an update to the database.
        /// </summary>
        /// <returns></returns>
        public override bool IsUpdateNeeded()
        {
            //Determine what type of action was performed on the object 
            //and whether or not it requires an update
            if ((PendingAction == UpdateActionIndicator.Update) ||
           (PendingAction == UpdateActionIndicator.Delete) ||
            (PendingAction == UpdateActionIndicator.Insert))
                return true;
            // Any other pending action means nothing needs to be written, so field changes alone
            // do not trigger an update here, unlike the strength range classes.
            return false;
        }
       

        /// <summary>
        /// Loads any additional information related to this relationship from the InterAction data store.
        /// </summary>
        protected override void Load()
        {
            // Without a connection there is nothing to load from, so the object keeps whatever
            // values it already has.
            if (this.Connection != null)
            {
                RelationshipSearchCriteria searchCriteria = new RelationshipSearchCriteria();
                // Searching by this object's id with paging switched off should give at most one
                // match; only the first result is copied in.
                searchCriteria.Id = this.Id;

                RelationshipReturnOptions options = new RelationshipReturnOptions();

                IList<Relationship> relationships = Connection.Relationships.FindRelationships(searchCriteria, options, new PageContext(PagingMode.NoPaging));
                // When no relationship matches the id, the object is left unchanged and no error
                // is raised.
                if (relationships.Count > 0)
                {
                    this.CopyFrom(relationships[0]);
                }
            }
        }

        /// <summary>
        /// Record of who created this relationship and when it was created
        /// </summary>
        public ModificationInfo Created
        {
            get { return GetCreatedInfo(); }
            internal set { SetCreatedInfo(value); }
        }

        /// <summary>
        /// Record of who modified this relationship and when it was modified
        /// </summary>
        public ModificationInfo LastModified
        {
            get { return GetLastModifiedInfo(); }
            internal set { SetLastModifiedInfo(value); }
        }

		#region "Foundation-Added Fields"

        /// <summary>
        /// The inverse of this relationship.
        /// </summary>
		public Relationship ConverseRelationship
		{
			// Each getter calls HandleGhost first so that a partly loaded object can be filled in
			// before the field is read.
			get { HandleGhost(); return m_converseRelationship; }
			internal set { m_converseRelationship = value; }
		}

		/// <summary>
		/// The real relationship strength for these two parties, based on objective metrics and individual preferences.
		/// </summary>
		public RelationshipStrengthRangeItem CalculatedStrengthLevel
		{
			get { HandleGhost(); return m_calculatedStrengthLevel; }
            internal set { m_calculatedStrengthLevel = value; }
		}

		/// <summary>
		/// This is information about the external system where this relationship information originated 
		/// and the relationship in that system.
		/// </summary>
		public ExternalSystemRelationshipInformation ExternalSystemInformation
		{
			get { HandleGhost(); return m_externalSystemInformation; }
			internal set { m_externalSystemInformation = value; }
		}

        /// <summary>
        /// Caller's reference ID (e.g. ClientId for ClientRequests)
        /// </summary>
        public int OriginatedBy
        {
            get { HandleGhost(); return m_originatedBy; }
            internal set { m_originatedBy = value; }
        }

		#endregion

        #region Public Properties

        /// <summary>
        /// The current owner of the Information in InterAction.  Note: This property is not 
        /// retained after the transaction has been processed.
        /// </summary>
        public Contact Contact
        {
            get { HandleGhost(); return m_contact; }
            // Setters go through SetValue with the property name, so changes are tracked by name;
            // a renamed property needs its string updated too.
            set { SetValue("Contact", ref this.m_contact, value); }
        }

        /// <summary>
        /// The contact associated with the first contact.
        /// </summary>
        public Contact RelatedContact
        {
            get { HandleGhost(); return m_relatedContact; }
            set { SetValue("RelatedContact", ref this.m_relatedContact, value); }
        }

        /// <summary>
        /// A description about the relationship.
        /// </summary>
        public string Description
        {
            get { HandleGhost(); return m_description; }
            set { SetValue("Description", ref this.m_description, value); }
        }

        /// <summary>
        /// The type of relationship this is.
        /// </summary>
        public RelationshipType RelationshipType
        {
            get { HandleGhost(); return m_relationshipType; }
            set { SetValue("RelationshipType", ref this.m_relationshipType, value); }
        }

        /// <summary>
        /// A flag indicating that the relationship is completed.
        /// </summary> 
        public bool IsFormer
        {
            get { HandleGhost(); return m_isFormer; }
            // IsFormer decides which sentence text ToString uses.
            set { SetValue("IsFormer", ref this.m_isFormer, value); }
        }

        /// <summary>
        /// A flag that determines if the information is private indicating who can see the data within the InterAction application.
        /// </summary>
        public bool IsPrivate
        {
            get { HandleGhost(); return m_isPrivate; }
            set { SetValue("IsPrivate", ref this.m_isPrivate, value); }
        }

        /// <summary>
        /// The manually input relationship strength for these two parties.
        /// </summary>
        public RelationshipStrengthRangeItem StrengthLevel
        {
            get { HandleGhost(); return m_strength; }
            set { SetValue("StrengthLevel", ref this.m_strength, value); }
        }

        /// <summary>
        /// The real relationship strength for these two parties, based on objective metrics.
        /// </summary>
        public int CalculatedStrength
        {
            get { HandleGhost(); return m_calculatedStrength; }
            // CalculatedStrength is a plain number, while CalculatedStrengthLevel holds the range
            // item and can only be set internally.
            set { SetValue("CalculatedStrength", ref this.m_calculatedStrength, value); }
        }

        #endregion
    }
	
}
