/*
 * Fetches one appointment by id through the appointment search. The id must be present, the search
 * runs with notes requested, and a successful response must contain exactly one appointment. No
 * match is reported through the appointment director's invalid-id error, and several matches
 * through a multiple-records error.
 */
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Exceptions;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    public class GetAppointmentImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<FindAppointmentsImpl.Parameters, FindAppointmentsResponse>
    {
        public FindAppointmentsResponse Execute(string token, FindAppointmentsImpl.Parameters request)
        {
            if (string.IsNullOrEmpty(request.SearchCriteria.Id))
            {
                MissingArgumentException.Throw("Id");
            }
            FindAppointmentsImpl impl = new FindAppointmentsImpl();
            // Replaces any return options the caller supplied, so IncludeNotes is set to true and
            // every other option keeps its default.
            request.ReturnOptions = new AppointmentReturnOptionsData() { IncludeNotes = true };
            FindAppointmentsResponse response = impl.Execute(token, request);

            if (response.ErrorCode == (int)ErrorCode.NoError)
            {
                if (response.Appointments.Count == 0)
                {
                    impl.RequestContext.Directors.AppointmentDirector.RaiseInvalidIdError(DomainId.Parse(request.SearchCriteria.Id));
                }
                else if (response.Appointments.Count > 1)
                {
                    throw new SimpleErrorCodeException(ErrorCode.MultipleRecordsMatchedNothingReturned);
                }
            }
            return response;
        }
    }
}
