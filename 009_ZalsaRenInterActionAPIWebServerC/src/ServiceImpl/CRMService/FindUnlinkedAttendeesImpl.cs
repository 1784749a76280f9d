/*
 * Looks up the unlinked attendees of one appointment. After the request is validated, the
 * appointment id is parsed into the search criteria, and the optional return options, sort order
 * and paging are converted to core models. The appointment director then runs the search, and its
 * attendee list and total count are translated into a new response. Unlike the optional parts, the
 * search criteria model is always built, and the id is parsed only after validation has run.
 */
using ZalsaRen.InterAction.API.Common.Exceptions;
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;
using ZalsaRen.InterAction.API.Core.Translators;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.ServiceInfrastructure;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    public class FindUnlinkedAttendeesImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<FindUnlinkedAttendeesImpl.Parameters, FindUnlinkedAttendeesResponse>
    {
        public class Parameters : BaseRequest
        {
            public string AppointmentId { get; set; }
            public UnlinkedAttendeeSearchCriteriaData SearchCriteria { get; set; }
            public UnlinkedAttendeeReturnOptionsData ReturnOptions { get; set; }
            public PageContextData PagingOptions { get; set; }
        }

        public FindUnlinkedAttendeesResponse Execute(string token, Parameters request)
        {
            Initialize(token, request.RequestId);

            // Runs before the criteria model is built and before the appointment id is parsed.
            new FindUnlinkedAttendeesTranslateValidator().Validate(request);

            UnlinkedAttendeeSearchCriteriaModel searchCriteria = new UnlinkedAttendeeSearchCriteriaModel(request.SearchCriteria);
            // The appointment id travels as a top-level string on the request and is placed into
            // the criteria here rather than coming from SearchCriteria.
            searchCriteria.AppointmentId = DomainId.Parse(request.AppointmentId);

            UnlinkedAttendeeReturnOptionsModel returnOptions = null;
            if (request.ReturnOptions != null)
            {
                returnOptions = new UnlinkedAttendeeReturnOptionsModel(request.ReturnOptions);
            }

            SortModel<Common.Enumeration.UnlinkedAttendeeSortFields> sortContext = null;

            // The sort order lives inside the return options, so both must be present; return
            // options without a SortContext give a null sort.
            if (request.ReturnOptions != null && request.ReturnOptions.SortContext != null)
            {
                sortContext = new SortModel<Common.Enumeration.UnlinkedAttendeeSortFields>(request.ReturnOptions.SortContext);
            }

            PagingOptionsModel paging = null;
            if (request.PagingOptions != null)
            {
                paging = new PagingOptionsModel(request.PagingOptions);
            }

            AppointmentDirector appointmentDirector = RequestContext.Directors.AppointmentDirector;
            // Paging comes before sort in this director call, while the watched-activities search
            // takes them in the opposite order.
            AppointmentDirector.FindUnlinkedAttendeesResult result = appointmentDirector.FindUnlinkedAttendees(searchCriteria, returnOptions, paging, sortContext);

            FindUnlinkedAttendeesResponse response = new FindUnlinkedAttendeesResponse();
            if (result.UnlinkedAttendees != null)
            {
                response.UnlinkedAttendees = ServerObjectTranslator.TranslateToTransportList(result.UnlinkedAttendees);
            }

            if (result.TotalCount != null)
            {
                response.TotalCount = result.TotalCount;
            }

            return response;
        }
    }
}
