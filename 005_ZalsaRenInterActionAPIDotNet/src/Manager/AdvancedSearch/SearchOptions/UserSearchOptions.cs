using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.DotNet.Manager.AdvancedSearch.SearchOptions
{
    /// <summary>
    /// Specifies the options which can be returned with a User
    /// </summary>
    public class UserSearchOptions
    {
        /// <summary>
        /// No user options can be set yet, so every call yields default data.
        /// </summary>
        internal UserAdvancedSearchOptionsData BuildTransportFields()
        {
            var transportFields = new UserAdvancedSearchOptionsData();
            return transportFields;
        }
    }
}
