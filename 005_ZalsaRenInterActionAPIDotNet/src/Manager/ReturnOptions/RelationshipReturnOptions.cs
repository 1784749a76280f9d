using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Transport.Requests;


namespace ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions
{
    /// <summary>
    /// Class used to specify the return options of any <see cref="RelationshipManager"/> 
    /// "find" operation.
    /// All API call objects can be converted into respective zeus return options via BuildTransportReturnFields().
    /// </summary>
    public class RelationshipReturnOptions : ReturnOptions<RelationshipSortFields,RelationshipReturnOptionsData>
    {
        /// <summary>
        /// Nullable so that leaving it unset sends no preference and the server decides.
        /// </summary>
        public bool? IncludeConverseRelationship { get; set; }
        public ContactLimitedReturnOptions ContactReturnOptions { get; set; }

        #region Public Constructor/Destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="RelationshipReturnOptions"/> class.
        /// </summary>
        public RelationshipReturnOptions()
            : base()
        {
        }
        #endregion
	

		/// <summary>
		/// Both the contact and the related contact are always requested, whatever the caller sets.
		/// </summary>
		internal override RelationshipReturnOptionsData BuildTransportReturnFields()
        {
            RelationshipReturnOptionsData transportReturnOptions = new RelationshipReturnOptionsData();

            transportReturnOptions.IncludeQueryResults = true;
            transportReturnOptions.IncludeTotalCount = true;
            transportReturnOptions.SortContext = this.BuildSortingInfo();
            
			transportReturnOptions.IncludeContact = true;
            transportReturnOptions.IncludeRelatedContact = true;
            transportReturnOptions.IncludeConverseRelationship = this.IncludeConverseRelationship;

            // Fills in default contact options on this instance the first time it is built, so the
            // caller sees the property set afterwards.
            if (ContactReturnOptions == null)
                ContactReturnOptions = new ContactLimitedReturnOptions();

            // Cannot be null here, because of the default filled in just above.
            transportReturnOptions.ContactReturnOptions = this.ContactReturnOptions.BuildTransportReturnFields();

            return transportReturnOptions;
        }
    }
}
