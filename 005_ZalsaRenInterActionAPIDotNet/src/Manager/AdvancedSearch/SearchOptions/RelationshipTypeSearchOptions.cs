/*
 * Copies six nullable relationship-type filters one to one onto a new transport options object. A
 * flag that was never set is carried over as null rather than being defaulted to true or false
 * here.
 */
using System;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.DotNet.Manager.AdvancedSearch.SearchOptions
{
    /// <summary>
    /// Specifies the options which can be returned with a Relationship Type
    /// </summary>
    public class RelationshipTypeSearchOptions
    {
        public bool? IsValidForPersonContact{ get; set;}
        public bool? IsValidForCompanyContact { get; set; }
        public bool? IsValidForPersonRelatedContact { get; set; }
        public bool? IsValidForCompanyRelatedContact { get; set; }
        public bool? OnlyTypesCurrentUserCanCreate { get; set; }
        public bool? OnlyKeyRelationshipTypes { get; set; }

        /// <summary>
        /// A fresh transport object is built on each call and the flags are copied by value, so
        /// changing these properties afterwards does not alter a result that was already built.
        /// </summary>
        internal RelationshipTypeAdvancedSearchOptionsData BuildTransportReturnFields()
        {
            return new RelationshipTypeAdvancedSearchOptionsData {                
                IsValidForPersonContact = IsValidForPersonContact,
                IsValidForCompanyContact = IsValidForCompanyContact,
                IsValidForPersonRelatedContact = IsValidForPersonRelatedContact,
                IsValidForCompanyRelatedContact = IsValidForCompanyRelatedContact,
                OnlyTypesCurrentUserCanCreate = OnlyTypesCurrentUserCanCreate,
                OnlyKeyRelationshipTypes = OnlyKeyRelationshipTypes
            } ;
        }
    }
}
