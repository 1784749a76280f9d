// Stands in for the core's contact search models (ZalsaRen.InterAction.API.Core.Models): the criteria and
// options of a contact search, taken over from the request's 008 objects.
using System.Collections.Generic;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.Core.Models
{
    public class ContactSearchCriteriaModel : TransportCopyModel
    {
        public ContactSearchCriteriaModel()
        {
        }

        public ContactSearchCriteriaModel(ContactSearchCriteriaData data) : base(data)
        {
        }

        public DomainId Id { get; set; }
        public List<DomainId> FirmContactIds { get; set; }
        public List<string> Ids { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string CompanyName { get; set; }
        public string JobTitle { get; set; }
        public string Email { get; set; }
        public string FolderId { get; set; }
        public UserFirmScopeIndicator? UserFirmScope { get; set; }
        public ContactEntityTypeIndicator? ContactEntityType { get; set; }
        public bool? StartsWithSearch { get; set; }
    }

    public class ContactAdvancedSearchModel
    {
        public ContactAdvancedSearchModel(object expression)
        {
            Expression = expression == null ? string.Empty : expression.ToString();
        }

        public string Expression { get; private set; }
    }

    public class ContactAdvancedSearchOptionsModel : TransportCopyModel
    {
        public ContactAdvancedSearchOptionsModel(ContactAdvancedSearchOptionsData data) : base(data)
        {
        }
    }

    public class ContactSearchByEmailCriteriaModel
    {
        public List<string> EmailAddresses { get; set; }
        public UserFirmScopeIndicator UserFirmScope { get; set; }
        public ContactEntityTypeIndicator? ContactEntityType { get; set; }
    }

    public class ContactSearchByTermsCriteriaModel
    {
        public string SearchTerms { get; set; }
        public UserFirmScopeIndicator UserFirmScope { get; set; }
        public ContactEntityTypeIndicator? ContactEntityType { get; set; }
        public List<DomainId> LocaleIds { get; set; }
        public bool? MLVCompatibleClient { get; set; }
    }
}
