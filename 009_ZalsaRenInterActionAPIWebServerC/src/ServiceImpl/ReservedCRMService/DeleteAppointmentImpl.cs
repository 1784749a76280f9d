using System.Linq;
using ZalsaRen.InterAction.API.Core;
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Core.Translators;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;
using Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.ReservedCRMService
{
    /// <summary>
    /// Service Impl for the DeleteAppointment service.
    /// </summary>
    public class DeleteAppointmentImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<DeleteAppointmentImpl.Parameters, DeleteAppointmentResponse>
    {
        /// <summary>
        /// Executes the service implementation logic using the
        /// parameters parsed in from the uri and from the
        /// request body (stream/file).
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public DeleteAppointmentResponse Execute(
            string token,
            Parameters request)
        {
            // Deletes one appointment by id and answers with 200 OK.
            var response = new DeleteAppointmentResponse();

            Initialize(token, request.RequestId);

            var deleteAppointmentValidator = new DeleteAppointmentTranslateValidator();
            // Validation runs before DomainId.Parse, so Parse gets only a checked AppointmentId.
            deleteAppointmentValidator.Validate(request);

            var appointmentId = DomainId.Parse(request.AppointmentId);

            var director = this.RequestContext.Directors.AppointmentDirector;

            // The status is assigned only after the delete call completes.
            director.DeleteAppointment(appointmentId);

            response.HttpStatusCode = (int)System.Net.HttpStatusCode.OK;
            return response;
        }

        /// <summary>
        /// Contains the parameters from the request for this
        /// service. Contains those parameters that come from
        /// the uri as well as those that come from the request
        /// body (stream/file).
        /// </summary>
        public class Parameters : BaseRequest
        {
            public string AppointmentId
            {
                get;
                set;
            }
        }
    }
}
