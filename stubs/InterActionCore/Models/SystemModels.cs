// Stands in for the core's user, group, default and analysis models
// (ZalsaRen.InterAction.API.Core.Models) that the server's system, connection and analysis services use.
using System;
using System.Collections.Generic;
using System.Linq;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;

namespace ZalsaRen.InterAction.API.Core.Models
{
    public class SortModel<T> : TransportCopyModel
    {
        public SortModel()
        {
        }

        public SortModel(object sortContext) : base(sortContext)
        {
        }
    }

    public class UserSearchCriteriaModel : TransportCopyModel
    {
        public UserSearchCriteriaModel()
        {
        }

        public UserSearchCriteriaModel(object searchCriteria) : base(searchCriteria)
        {
        }

        public DomainId Id { get; set; }
        public string AccountName { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public bool? IncludeInactive { get; set; }
        public bool? StartsWithSearch { get; set; }
        public bool? IncludeProcessSpecificUsers { get; set; }
        public DomainId GroupId { get; set; }
    }

    public class UserReturnOptionsModel : TransportCopyModel
    {
        public UserReturnOptionsModel()
        {
        }

        public UserReturnOptionsModel(object returnOptions) : base(returnOptions)
        {
        }

        public bool? IncludeContact { get; set; }
    }

    /// <summary>The advanced search text is matched against account, first and last names.</summary>
    public class UserAdvancedSearchModel
    {
        public UserAdvancedSearchModel(string expression)
        {
            Expression = expression;
        }

        public string Expression { get; private set; }
    }

    public class UserAdvancedSearchOptionsModel : TransportCopyModel
    {
        public UserAdvancedSearchOptionsModel(object options) : base(options)
        {
        }
    }

    public class GroupModel
    {
        public DomainId Id { get; set; }
        public string Name { get; set; }
        public bool? IsActive { get; set; }
        public string EmailAddress { get; set; }
        public List<DomainId> UserIds { get; set; } = new List<DomainId>();
    }

    public class GroupSearchCriteriaModel : TransportCopyModel
    {
        public GroupSearchCriteriaModel(object searchCriteria) : base(searchCriteria)
        {
        }

        public DomainId Id { get; set; }
        public string Name { get; set; }
        public DomainId UserId { get; set; }
        public bool? IncludeInactive { get; set; }
        public bool? StartsWithSearch { get; set; }
    }

    public class UserDefaultModel
    {
        public DomainId UserId { get; set; }
        public DomainId UserDefaultId { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
    }

    public class UserDefaultSearchCriteriaModel : TransportCopyModel
    {
        public UserDefaultSearchCriteriaModel(object searchCriteria) : base(searchCriteria)
        {
        }

        public DomainId UserId { get; set; }
        public DomainId UserDefaultId { get; set; }
        public string Name { get; set; }
        public bool? StartsWithSearch { get; set; }
    }

    public class UserLocaleModel
    {
        public string Locale { get; set; }
        public bool IsSetForUser { get; set; }
    }




    public class ClientAnalysisStatisticsModel
    {
        public DomainId ListingId { get; set; }
        public int Month { get; set; }
        public int Year { get; set; }
        public int ActivityCount { get; set; }
        public DateTime? LastActivityDate { get; set; }
        public int RelationshipCount { get; set; }
        public DateTime? LastRelationshipDate { get; set; }
    }

    public class ClientAnalysisStatisticsSearchCriteriaModel : TransportCopyModel
    {
        public ClientAnalysisStatisticsSearchCriteriaModel(object searchCriteria) : base(searchCriteria)
        {
        }

        public List<DomainId> ActivityTypeIds { get; set; }
        public int StartMonth { get; set; }
        public int StartYear { get; set; }
        public int EndMonth { get; set; }
        public int EndYear { get; set; }
    }
}
