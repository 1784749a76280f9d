using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Transport.Requests;


namespace ZalsaRen.InterAction.API.DotNet.Manager.AdvancedSearch.SearchOptions
{
    /// <summary>
    /// Specifies the options which can be returned with an activity
    /// </summary>
    public class ActivitySearchOptions
    {	
     
        /// <summary>
        /// No activity option can be set yet, so this always returns default options data.
        /// </summary>
        internal ActivityAdvancedSearchOptionsData BuildTransportReturnFields()
        {
            var transportReturnFields = new ActivityAdvancedSearchOptionsData();
            return transportReturnFields;
        }

    }
}
