using System;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions;
using Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.DotNet.Manager.AdvancedSearch.SearchOptions
{
    /// <summary>
    /// The employee connections search type has a special requirement that a company contact id be specified for the search.
    /// </summary>
    /// <remarks>
    /// This advanced search type has a special requirement that a Company Contact Identity be specified as part of the search criteria. 
    /// This is the only plug-in advanced search that does not apply a LogicalAndQualifier to the rest of the search condition; instead, 
    /// this Company Contact Identity field is prepended to the search conditions WHERE CLAUSE. While it still bypasses all security 
    /// checks, it does not, by design, use the Company ContactID as part of a logical qualification of all other search conditions. 
    /// </remarks>
    public class EmployeeConnectionsSearchCriteria
    {
        /// <summary>
        /// Gets and sets the object id of company Contact for this Employee Connection.
        /// </summary>
        public DomainId CompanyContactId { get; set; }

        /// <summary>
        /// Gets and sets the ConnectionType required for this AdvancedSearch.
        /// The Administrator has control over enabled/disables existing that are created by a Clerk. 
        /// Available connection types are read from a Master File table. This table is editable by administrators. 
        /// However, administrators cannot change the pre-shipped values but can disable them. 
        /// </summary>
        public EmployeeConnectionType ConnectionType { get; set; }

        internal Transport.Requests.EmployeeConnectionsSearchCriteriaData BuildTransportReturnFields()
        {
            Transport.Requests.EmployeeConnectionsSearchCriteriaData result = new Transport.Requests.EmployeeConnectionsSearchCriteriaData();

            // A null CompanyContactId throws here, so it has to be set before the criteria are
            // sent.
            result.CompanyContactId = CompanyContactId.ToString();
            // Sends the enum member name. A value outside the enum gives null.
            result.ConnectionType = Enum.GetName(typeof(EmployeeConnectionType), ConnectionType);

            return result;
        }
    }
}
