using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Transport.Requests;


namespace ZalsaRen.InterAction.API.DotNet.Manager.AdvancedSearch.SearchOptions
{
       /// <summary>
    /// Specifies the options which can be returned with an Appointment
    /// </summary>
    public class AppointmentSearchOptions
    {
        /// <summary>
        /// Appointments have no options to set, so every call returns a fresh, default options
        /// object.
        /// </summary>
        internal AppointmentAdvancedSearchOptionsData BuildTransportReturnFields()
        {
            var transportReturnFields = new AppointmentAdvancedSearchOptionsData();
            return transportReturnFields;
        }
     }
}
