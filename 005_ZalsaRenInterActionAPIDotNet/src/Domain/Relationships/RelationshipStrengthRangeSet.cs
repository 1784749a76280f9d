using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.DotNet.Manager;
using ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions;
using Interface.Foundation;
using System.Collections.Generic;
using Interface.Foundation.Common;


namespace ZalsaRen.InterAction.API.DotNet.Domain.Relationships
{
    /// <summary>
    /// Represents a specific Relationship Strength Range Set.
    /// </summary>
    public class RelationshipStrengthRangeSet : DomainObject, IBasicActiveObject, IBasicObject, IModificationInfo
    {
        /// <summary>
        /// Both lazy lists below use populators that always return empty lists.
        /// </summary>
        private DomainObjectList<RelationshipStrengthRangeSet> m_relationshipStrengthRangeSet;
        /// <summary>
        /// This list is separate from RangeSetItems, which is a plain settable property not backed
        /// by this list.
        /// </summary>
        private readonly DomainObjectList<RelationshipStrengthRangeItem> m_RelationshipStrengthRangeItem;

        /// <summary>
        /// Creates a new relationship strength range set.
        /// </summary>
        public RelationshipStrengthRangeSet()
        {
            // Both populators are built with this set as their parent.
            m_relationshipStrengthRangeSet = new DomainObjectList<RelationshipStrengthRangeSet>(new RelationshipStrengthRangeSetPopulator(this));
            m_RelationshipStrengthRangeItem = new DomainObjectList<RelationshipStrengthRangeItem>(new RelationshipStrengthRangeItemPopulator(this));
        }

        /// <summary>
		/// Inner class that handles lazy loading implementation for RelationshipStrengthRangeSet's parent object.
		/// </summary>
        private class RelationshipStrengthRangeSetPopulator : LazyList<RelationshipStrengthRangeSet>.AbstractPopulator
        {
            public RelationshipStrengthRangeSetPopulator(RelationshipStrengthRangeSet parent)
                : base(parent)
            {
            }

            public override IList<RelationshipStrengthRangeSet> Items
            {
                get
                {
                    // A new empty list is returned on every read, so the parent lookup yields
                    // nothing.
                    return new List<RelationshipStrengthRangeSet>();
                }
            }
        }

        /// <summary>
        /// Inner class that handles lazy loading implementation for RelationshipStrengthRangeSet's Relationship strength range item
        /// </summary>
        private class RelationshipStrengthRangeItemPopulator : LazyList<RelationshipStrengthRangeItem>.AbstractPopulator
        {
            public RelationshipStrengthRangeItemPopulator(RelationshipStrengthRangeSet parent)
                : base(parent)
            {
            }

            public override IList<RelationshipStrengthRangeItem> Items
            {
                get
                {
                    // A new empty list is returned on every read, whatever range items the set
                    // holds.
                    return new List<RelationshipStrengthRangeItem>();
                }
            }
        }

        #region Public properties

        /// <summary>
        /// The unique identifier of this Relationship Strength Range Set.
        /// </summary>
        public DomainId Id { get; set; }

        /// <summary>
        /// The name of this Relationship Strength Range Set.
        /// </summary>
        public string Name { get; set; }
        /// <summary>
		/// Gets or sets the description for the strength range set.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the Active status of the Range Set
        /// </summary>
        public bool IsActive { get; set; }

        /// <summary>
        /// Gets or sets the member list of the Range Set
        /// </summary>
        public IList<RelationshipStrengthRangeItem> RangeSetItems { get; set; }

        #endregion

        #region Functions
        /// <summary>
		/// Function that will determine if the domain object has been
		/// modified requiring an update to the database.
		/// </summary>
		/// <returns></returns>
        public override bool IsUpdateNeeded()
        {
            // A data change becomes an Update, but an Insert or Delete that is already pending is
            // kept as it is.
            if (base.IsUpdateNeeded())
            {
                //The base domain object will return true if a data field was changed.  
                //If the action is invalid for the child object then return false.
                //Child object that DO support updating should never need to do this...
                //Instead, the actions should be set independently.
                if ((PendingAction != UpdateActionIndicator.Delete) &&
                    (PendingAction != UpdateActionIndicator.Insert))
                    PendingAction = UpdateActionIndicator.Update;
            }

            //Determine what type of action was performed on the objectand whether or not it requires
            //an update based on the action selected.  
            if ((PendingAction == UpdateActionIndicator.Update) ||
                (PendingAction == UpdateActionIndicator.Delete) ||
                (PendingAction == UpdateActionIndicator.Insert))
                return true;
            // With no pending action, the set is not written.
            return false;
        }
        #endregion

        #region Interface Implementations

        /// <summary>
        /// Record of who created this relationship strength range object and when it was created.
        /// </summary>
        public ModificationInfo Created
        {
            get { return GetCreatedInfo(); }
            internal set { SetCreatedInfo(value); }
        }

        /// <summary>
        /// Record of who modified this relationship strength range object and when it was modified.
        /// </summary>
        public ModificationInfo LastModified
        {
            get { return GetLastModifiedInfo(); }
            internal set { SetLastModifiedInfo(value); }
        }

        #endregion
    }
    
}
