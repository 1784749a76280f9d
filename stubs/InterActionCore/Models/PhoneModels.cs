// Stands in for the core's phone search models (ZalsaRen.InterAction.API.Core.Models): the criteria and
// return options of a phone search, taken over from the request's 008 objects.
using System.Collections.Generic;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.Core.Models
{
    public class PhoneSearchCriteriaModel : TransportCopyModel
    {
        public PhoneSearchCriteriaModel(PhoneSearchCriteriaData data) : base(data)
        {
        }

        public string Id { get; set; }
        public string ContactId { get; set; }
        public List<string> FolderIds { get; set; }
    }

    public class PhoneReturnOptionsModel : TransportCopyModel
    {
        public PhoneReturnOptionsModel(PhoneReturnOptionsData data) : base(data)
        {
        }
    }
}
