/*
 * Handles an add-activity call. After Initialize, a validator checks the request, the activity
 * data is converted into a core model for an Add action, and the optional contact id strings are
 * parsed into DomainId values. The activity director stores the model together with those ids, and
 * the id it returns becomes the response's ActivityId, with status 201.
 */
using ZalsaRen.InterAction.API.Transport;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Core.Controllers;
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Translators;
using ZalsaRen.InterAction.API.Data.Enumeration;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;
using System.Collections.Generic;
using System.Linq;
using ZalsaRen.InterAction.API.Core.Models;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    public class AddActivityImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<AddActivityImpl.Parameters, AddActivityResponse>
    {
        /// <summary>
        /// Request body for Execute: Activity is converted into the core model, and ContactIds are
        /// parsed one by one into DomainId values.
        /// </summary>
        public class Parameters : BaseRequest
        {
            /// <summary>
            /// Activity object data that is being passed in.
            /// </summary>
            public ActivityData Activity { get; set; }

            /// <summary>
            /// List of the contact ids that are currently available.
            /// </summary>
            public List<string> ContactIds { get; set; }
        }

        /// <summary>
        /// Executes Activity
        /// </summary>
        /// <param name="token"></param>
        /// <param name="request"></param>
        /// <returns></returns>
        public AddActivityResponse Execute(string token, Parameters request)
        {
            var response = new AddActivityResponse();

            // Runs before the validator and before RequestContext is read for the director.
            Initialize(token, request.RequestId);

            var translateValidator = new AddActivityTranslateValidator();
            translateValidator.Validate(request);

            // Translate the object
            var activityModel = ServerObjectTranslator.Translate(request.Activity, ActionType.Add);
            var contactIds = new List<Interface.Foundation.Common.DomainId>();
            // A null ContactIds leaves the empty list in place, so the director always receives a
            // list. For example, ["a","b"] gives two DomainId values in the same order.
            if (request.ContactIds != null) contactIds = request.ContactIds.Select(id => { return Interface.Foundation.Common.DomainId.Parse(id); }).ToList();
            ActivityDirector activityDirector = RequestContext.Directors.ActivityDirector;


            // The director's returned id is converted to a string. Status 201 is set only once
            // AddActivity has returned without throwing.
            response.ActivityId = activityDirector.AddActivity(activityModel, contactIds).ToString();
            response.HttpStatusCode = 201; // Created

            return response;
        }
    }
}
