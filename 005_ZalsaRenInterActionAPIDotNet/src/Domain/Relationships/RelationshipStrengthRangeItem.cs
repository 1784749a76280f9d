using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.DotNet.Manager;
using Interface.Foundation.Common;
using System.Collections.Generic;


namespace ZalsaRen.InterAction.API.DotNet.Domain.Relationships
{
    /// <summary>
    /// Represents a specific Relationship Strength item.
    /// </summary>
    public class RelationshipStrengthRangeItem : DomainObject, IBasicObject, IModificationInfo
    {
        /// <summary>
        /// This list is filled by a populator whose Items is always empty, so lazy loading here
        /// never yields items.
        /// </summary>
        private DomainObjectList<RelationshipStrengthRangeItem> m_relationshipStrengthRangeItem;
       
        /// <summary>
        /// Creates a new relationship strength range item.
        /// </summary>
        public RelationshipStrengthRangeItem()
        {
            // The populator takes this item as its parent.
            m_relationshipStrengthRangeItem = new DomainObjectList<RelationshipStrengthRangeItem>(new RelationshipStrengthRangeItemPopulator(this));
        }
        
        /// <summary>
		/// Human-readable representation of this Relationship Strength Range Item.
		/// </summary>
		/// <returns>
		/// A human-readable representation of this object.
		/// </returns>
		public override string ToString()
		{
			// May return null when no description has been set.
			return Description;
		}
		
		/// <summary>
		/// Inner class that handles lazy loading implementation for Relationship strength range item
		/// </summary>
		private class RelationshipStrengthRangeItemPopulator : LazyList<RelationshipStrengthRangeItem>.AbstractPopulator
		{
			public RelationshipStrengthRangeItemPopulator(RelationshipStrengthRangeItem parent)
				: base(parent)
			{
			}
			
			public override IList<RelationshipStrengthRangeItem> Items
			{
				get
				{
				    // A new empty list is returned on every read.
				    return new List<RelationshipStrengthRangeItem>();
				}
			}
		}

        #region Public properties

        /// <summary>
        /// The unique identifier of this Relationship Strength Range Item.
        /// </summary>
        public DomainId Id { get; set; }
        
		/// <summary>
        /// Gets or sets the description for the strength range item.
		/// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the minimum value possible for this range items.
        /// </summary>
        public int MinimumValue { get; set; }
        
		/// <summary>
        /// Gets or sets the maximum value possible for this range item.
		/// </summary>
        public int MaximumValue { get; set; }

        /// <summary>
        /// Gets or sets the displayed rank for this Relationship Strength Range Item
        /// </summary>
        public int DisplayRank { get; set; }

        #endregion

        # region Functions
        /// <summary>
        /// Function that will determine if the domain object has been
        /// modified requiring an update to the database.
        /// </summary>
        /// <returns></returns>
        public override bool IsUpdateNeeded()
        {
            // A field change reported by the base class is turned into an Update, unless the
            // object is already marked for Insert or Delete; those actions are kept so a new or
            // removed item is not downgraded to an update.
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
            // An item with no pending action and no changed fields needs no write.
            return false;
        }

        #endregion

        #region Interface Implementations

        /// <summary>
        /// Record of who created this relationship strength item and when it was created.
        /// </summary>
        public ModificationInfo Created
        {
            get { return GetCreatedInfo(); }
            internal set { SetCreatedInfo(value); }
        }

        /// <summary>
        /// Record of who modified this relationship strength item and when it was modified.
        /// </summary>
        public ModificationInfo LastModified
        {
            get { return GetLastModifiedInfo(); }
            internal set { SetLastModifiedInfo(value); }
        }

        #endregion
    }
    
}
