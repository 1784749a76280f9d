/*
 * Identifies a phone or address location type by its Id and provides shared instances for six
 * known ids. IsUnique marks which types count as unique, and the nested AlternateLocationType maps
 * a type to the one used as its alternate. Every check compares Id, and the mapping returns new
 * objects rather than the shared static instances.
 */
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;

namespace ZalsaRen.InterAction.API.DotNet.Domain.PhonesAndAddresses
{
    public class LocationType : PhoneAndAddressType
    {
        /// <summary>
        /// Each shared instance is a fresh LocationType with only Id set; its other values keep
        /// their defaults.
        /// </summary>
        public static readonly LocationType Business = new LocationType()
                          {
                              Id = InterActionConstants.LocationTypeId.Business,
                          };

        public static readonly LocationType Home = new LocationType()
                          {
                              Id = InterActionConstants.LocationTypeId.Home,
                          };

        public static readonly LocationType AltBusiness = new LocationType()
                          {
                              Id = InterActionConstants.LocationTypeId.AltBusiness,
                          };

        public static readonly LocationType AltHome = new LocationType()
                          {
                              Id = InterActionConstants.LocationTypeId.AltHome,
                          };

        public static readonly LocationType Other = new LocationType()
                          {
                              Id = InterActionConstants.LocationTypeId.Other,
                          };

        public static readonly LocationType Business2 = new LocationType()
                          {
                              Id = InterActionConstants.LocationTypeId.Business2,
                          };

        /// <summary>
        /// Unlike the id-based values, this has a public setter, and none of the shared instances
        /// set it.
        /// </summary>
        public PersonCompanyAllowedIndicator PersonCompanyAllowed { get; set; }

        /// <summary>
        /// Builds a type for any id, including ids that have no shared instance.
        /// </summary>
        public LocationType(Interface.Foundation.Common.DomainId locationTypeId)
            : base()
        {
            this.Id = locationTypeId;
        }

        public LocationType()
            : base()
        {
        }

        /// <summary>
        /// Determines whether a specified location type is unique
        /// </summary>
        internal bool IsUnique()
        {
            // Business, Business2 and Home give true. AltBusiness, AltHome, Other and any other id
            // give false.
            if (Id == InterActionConstants.LocationTypeId.Business || Id == InterActionConstants.LocationTypeId.Business2 || Id == InterActionConstants.LocationTypeId.Home)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Wraps one LocationType, fixed at construction, and computes its alternate each time Get
        /// is called.
        /// </summary>
        internal class AlternateLocationType
        {
            private LocationType m_locationType;
            internal AlternateLocationType(LocationType locationType)
            {
                m_locationType = locationType;
            }

            internal LocationType Get()
            {
                // Business maps to a new AltBusiness instance.
                if (m_locationType.Id == InterActionConstants.LocationTypeId.Business)
                {
                    return new LocationType()
                                     {
                                      Id = InterActionConstants.LocationTypeId.AltBusiness,
                                     };
                }

                // Business2 maps to a new instance with the same Business2 id.
                if (m_locationType.Id == InterActionConstants.LocationTypeId.Business2)
                {
                    return new LocationType()
                    {
                        Id = InterActionConstants.LocationTypeId.Business2,
                    };
                }
                
                // Every other id, including Home, AltHome and Other, falls through to AltHome; for
                // example, Home yields a new AltHome object.
                return new LocationType()
                                 {
                                     Id = InterActionConstants.LocationTypeId.AltHome,
                                 };
            }
        }
    }
}
