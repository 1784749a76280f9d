/*
 * Converts relationship search options into the transport request object. IncludeFormer is passed
 * through as is, and nested relationship-type options are handed to their own builder.
 */
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.DotNet.Manager.AdvancedSearch.SearchOptions
{
    /// <summary>
    /// Specifies the options which can be returned with a Relationship
    /// </summary>
    public class RelationshipSearchOptions
    {        
        public bool? IncludeFormer { get; set; }
        public RelationshipTypeSearchOptions RelationshipType { get; set; }

        internal RelationshipAdvancedSearchOptionsData BuildTransportReturnFields()
        {
            var transportReturnFields = new RelationshipAdvancedSearchOptionsData
            {
                IncludeFormer = IncludeFormer
            };

            // A null RelationshipType leaves the transport field at its default rather than
            // building an empty nested options object.
            if (RelationshipType != null)
            {
                transportReturnFields.RelationshipType = RelationshipType.BuildTransportReturnFields();
            }

            return transportReturnFields;
        }
    }
}
