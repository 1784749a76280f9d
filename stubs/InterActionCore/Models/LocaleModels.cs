// Stands in for the core's locale search criteria (ZalsaRen.InterAction.API.Core.Models).
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.Core.Models
{
    public class LocaleSearchCriteriaModel
    {
        public LocaleSearchCriteriaModel(LocaleSearchCriteriaData data)
        {
            SearchOption = ExtensibleEnum<LocaleSearchOption>.Parse(data.SearchOption);
            FirmContactId = string.IsNullOrEmpty(data.FirmContactId) ? null : DomainId.Parse(data.FirmContactId);
        }

        public LocaleSearchOption SearchOption { get; }
        public DomainId FirmContactId { get; }
    }
}
