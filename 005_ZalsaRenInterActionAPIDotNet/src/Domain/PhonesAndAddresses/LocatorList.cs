/*
 * Lists of locators built on DomainObjectList. RemoveAllByLocationType marks for deletion every
 * live locator whose LocationType.Id equals the given id, comparing with ==.
 */
using Interface.Foundation.Common;
using System.Collections.Generic;

namespace ZalsaRen.InterAction.API.DotNet.Domain.PhonesAndAddresses
{
    public abstract class LocatorList<LocatorType> : DomainObjectList<LocatorType> where LocatorType : Locator
    {
        public LocatorList() : base() { }    
        public LocatorList(LazyList<LocatorType>.IPopulator populator) : base(populator) { }


        public void RemoveAllByLocationType(DomainId locationTypeId)
        {
            this.Remove(locator => locator.LocationType.Id == locationTypeId);
        }
    }
}
