using System;
using System.Collections.Generic;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;

namespace ZalsaRen.InterAction.API.DotNet.Domain
{
    /// <summary>
    /// This class represents the data sent to and received from SOAP operations for the Country
    /// Domain object.
    /// </summary>
    public class Country : DomainObject, IBasicActiveObject
    {
        #region FieldsAndProperties
        /// <summary>
        /// HasStates is a plain stored flag. It is never derived from, or checked against, the
        /// lazily loaded States list.
        /// </summary>
        private bool m_hasStates;
        private bool m_isActive;
        /// <summary>
        /// Gets or sets the name of the Country.
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Gets or sets the ISOCode for the country.
        /// </summary>
        public string ISOCode { get; set; }
        /// <summary>
        /// Gets or Sets the POLAddress format which will be used by client to FORMAT addresses to be presented.
        /// </summary>
        public String AddressFormat { get; set; }
        /// <summary>
        /// Gets or sets the State Nomenclature to be used in client applications for State.
        /// </summary>
        public String StateNomenclature { get; set; }
        /// <summary>
        /// Gets or sets the PostalCode Nomenclature to be used in client apps for the Postal Cod
        /// </summary>
        public String PostalCodeNomenclature { get; set; }
        /// <summary>
        /// Gets or Sets if the country has any associated States
        /// </summary>
        public bool HasStates { get { return m_hasStates; } set { m_hasStates = value; } }
        /// <summary>
        /// Gets or sets the Country aliases
        /// </summary>
        public List<string> Aliases { get; internal set; }
                                                           
        /// <summary>
        /// Gets the Collection of States related to this country.
        /// </summary>
        /// 
        private DomainObjectList<State> m_states;
        /// <summary>
        /// Exposed as IList, but the list is filled from the server on first access, so the first
        /// read of States can make a server call.
        /// </summary>
        public IList<State> States { get { return m_states; } }
        
        /// <summary>
        /// Identifies whether or not the Country is active or not.
        /// </summary>
        public bool IsActive
        {
            get
            {
                return m_isActive;
            }
            set
            {
                m_isActive = value;
            }
        }
        #endregion
        #region Constructors
        /// <summary>
        /// Default Constructor.
        /// </summary>
        public Country()
        {
            // Each Country gets its own populator bound to this instance, so the states query uses
            // whatever Id and Connection the object has when the list is first read, not at
            // construction.
            m_states = new DomainObjectList<State>(new StatePopulator(this));
        }
        #endregion

        #region PublicMethods
        /// <summary>
        /// This method returns a string representation of the Country object.
        /// </summary>
        /// <returns>The name of the Country.</returns>
        public override String ToString()
        {
            // May return null when Name has not been set.
            return Name;
        }
        #endregion

        #region StatePopulator Class
        private class StatePopulator : LazyList<State>.AbstractPopulator
        {
            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="parent"></param>
            public StatePopulator(Country parent)
                : base(parent) { }

            /// <summary>
            /// Items
            /// </summary>
            public override IList<State> Items
            {
                get
                {
                    if(Parent.Id != null && Parent.Connection != null)
                    {
                        // Needs both an Id and a Connection. A country that has not been saved or
                        // attached gets an empty list instead of a query.
                        return Parent.Connection.States.FindStates(new StateSearchCriteria() { CountryId = Parent.Id });
                    }
                    return new List<State>();
                }
            }
        }
        #endregion        
    }
}
