// Stands in for the core's phone, address and electronic-address search models
// (ZalsaRen.InterAction.API.Core.Models): the criteria and return options of those searches, taken over
// from the request's 008 objects.
using System.Collections.Generic;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.Core.Models
{
    /// <summary>Criteria shared by the searches of a contact's phones, addresses and electronic addresses.</summary>
    public abstract class ContactItemSearchCriteriaModel : TransportCopyModel
    {
        protected ContactItemSearchCriteriaModel(object data) : base(data)
        {
        }

        public string Id { get; set; }
        public string ContactId { get; set; }
        public List<string> FolderIds { get; set; }
    }

    public class PhoneSearchCriteriaModel : ContactItemSearchCriteriaModel
    {
        public PhoneSearchCriteriaModel(PhoneSearchCriteriaData data) : base(data)
        {
        }
    }

    public class PhoneReturnOptionsModel : TransportCopyModel
    {
        public PhoneReturnOptionsModel(PhoneReturnOptionsData data) : base(data)
        {
        }
    }

    public class AddressSearchCriteriaModel : ContactItemSearchCriteriaModel
    {
        public AddressSearchCriteriaModel(AddressSearchCriteriaData data) : base(data)
        {
        }
    }

    public class AddressReturnOptionsModel : TransportCopyModel
    {
        public AddressReturnOptionsModel(AddressReturnOptionsData data) : base(data)
        {
        }
    }

    public class ElectronicAddressSearchCriteriaModel : ContactItemSearchCriteriaModel
    {
        public ElectronicAddressSearchCriteriaModel(ElectronicAddressSearchCriteriaData data) : base(data)
        {
        }
    }

    public class ElectronicAddressReturnOptionsModel : TransportCopyModel
    {
        public ElectronicAddressReturnOptionsModel(ElectronicAddressReturnOptionsData data) : base(data)
        {
        }
    }
}
