// Stands in for the core's user, group, default and analysis models
// (ZalsaRen.InterAction.API.Core.Models) that the server's system, connection and analysis services use.
using System;
using System.Collections.Generic;
using System.Linq;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;

namespace ZalsaRen.InterAction.API.Core.Models
{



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
