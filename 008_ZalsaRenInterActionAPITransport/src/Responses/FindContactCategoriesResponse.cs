using System.Collections.Generic;
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    /// <summary>
    /// FindContactCategories Response
    /// </summary>
    [DataContract(Name = "FindContactCategoriesResponse",
        Namespace = "http://contacts-crm.example/v6.1/API/Transport")]
    public class FindContactCategoriesResponse : BaseResponse
    {
        /// <summary>
        /// ContactCategories
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public List<ContactCategoryData> ContactCategories { get; set; }
    }
}
