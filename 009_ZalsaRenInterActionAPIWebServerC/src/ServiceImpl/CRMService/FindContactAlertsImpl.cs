/*
 * Searches contact alerts through the contact alert controller and converts each returned alert
 * model into its transport shape, including nested activities, an appointment and a companion
 * contact list. Execute first checks the requested sort fields, then passes criteria, return
 * options and paging unchanged to the controller. Paging state and the total count are copied
 * straight from the result. Alerts and contacts are filled only when the result carries them.
 */
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Translators.Object;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;
using ZalsaRen.InterAction.API.Core.Controllers;
using System.Linq;
using System.Collections.Generic;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Core.Translators;
using ZalsaRen.InterAction.API.Common.Enumeration;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    public class FindContactAlertsImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<
        FindContactAlertsImpl.Parameters, FindContactAlertsResponse>
    {
        public class Parameters : BaseRequest
        {
            public ContactAlertSearchCriteriaData Criteria { get; set; }
            public ContactAlertReturnOptionsData ReturnOptions { get; set; }
            public PageContextData PageContext { get; set; }
        }

        /// <summary>
        /// Execute a search known as issuegroup FindContactAlerts.
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public FindContactAlertsResponse Execute(string token, Parameters request)
        {
            Initialize(token, request.RequestId);

            // The sort context is optional; it is checked against the ContactAlertSortFields set
            // only when both ReturnOptions and its SortContext are present.
            if (request.ReturnOptions != null && request.ReturnOptions.SortContext != null)
            {
                var sortValidator = new SimpleTranslateValidator();
                sortValidator.ValidateSortContext<ContactAlertSortFields>(request.ReturnOptions.SortContext);
            }

            // invoke controller
            var controller = RequestContext.Controllers.GetContactAlertController();
            var result = controller.FindContactAlerts(request.Criteria, request.ReturnOptions, request.PageContext);

            // convert to response data
            FindContactAlertsResponse response = new FindContactAlertsResponse
            {
                HasNextPage = result.HasAnotherPage,
                TotalCount = result.TotalCount
            };

            // When the result holds no alert list, the response's ContactAlerts and Contacts both
            // stay unset, even if the result does carry contacts.
            if (result.ContactAlerts != null)
            {
                // One translator of each kind is created per request and reused for every alert in
                // the loop.
                ActivityTranslator activityTranslator = new ActivityTranslator();
                AppointmentTranslator appointmentTranslator = new AppointmentTranslator();

                // Capacity is preset to the alert count because exactly one transport item is
                // added per model.
                response.ContactAlerts = new List<ContactAlertData>(result.ContactAlerts.Count);
                foreach (ContactAlertModel model in result.ContactAlerts)
                {
                    // Ids and timestamps become strings through ToString; a null ContactIds on the
                    // model gives a null list here rather than an empty one.
                    ContactAlertData data = new ContactAlertData
                    {
                        ActivityTypeGroupId = model.ActivityTypeGroupId.ToString(),
                        ContactIds = model.ContactIds?.Select(cid => cid.ToString()).ToList(),
                        DateTime = model.DateTime.ToString(),
                        CreateDateTime = model.CreateDateTime.ToString(),
                        CreateId = model.CreateId.ToString()
                    };

                    // Child activities and the child appointment are optional; each is translated
                    // only when present and otherwise stays unset on the data object.
                    if (model.ChildActivities != null)
                    {
                        data.ChildActivities = model.ChildActivities.Select(activity => activityTranslator.TranslateToTransport(activity)).ToList();
                    }

                    if (model.ChildAppointment != null)
                    {
                        data.ChildAppointment = appointmentTranslator.TranslateToTransport(model.ChildAppointment);
                    }

                    response.ContactAlerts.Add(data);
                }

                // Process the complementing contact list if the contacts are available.
                if (result.Contacts != null)
                {
                    response.Contacts = ServerObjectTranslator.TranslateToTransportList(result.Contacts);
                }
            }

            return response;
        }
    }
}
