/*
 * Sends an anonymous relationships inquiry by email. Execute initializes the request context,
 * validates the request, wraps the transport search criteria in a RelationshipSearchCriteriaModel
 * and passes it, along with the email subject, body and copy-to-self flag, to the relationship
 * director. Nothing from the director call is copied into the response, which comes back empty.
 */
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Core.Translators;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Translators.Object;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    public class SendAnonymousRelationshipsQueryImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<SendAnonymousRelationshipsQueryImpl.Parameters, SendAnonymousRelationshipInquiryResponse>
    {
        public SendAnonymousRelationshipInquiryResponse Execute(string token, Parameters parameters)
        {
            // The response is never filled in, so callers learn of success only because the call
            // returns without an exception.
            SendAnonymousRelationshipInquiryResponse response = new SendAnonymousRelationshipInquiryResponse();

            // Initialize must run before RequestContext is read below, because the director comes
            // from that context.
            Initialize(token, parameters.RequestId);
            var validator = new SendAnonymousRelationshipsQueryTranslateValidator();
            validator.Validate(parameters);

            // The director is fetched once and used for the single inquiry call.
            var relationshipDirector = RequestContext.Directors.RelationshipDirector;

            // The search criteria are converted by the model's own constructor rather than by a
            // translator object.
            var relationshipCriteria = new RelationshipSearchCriteriaModel(parameters.SearchCriteria);
            // Subject and body go through as the client sent them; a Parameters made with the
            // empty constructor has SendCopyToSelf false, so no copy is sent unless the client
            // sets it.
            relationshipDirector.SendAnonymousRelationshipsInquiry(relationshipCriteria, parameters.EmailSubject, parameters.EmailBody, parameters.SendCopyToSelf);

            return response;
        }

        /// <summary>
        /// Internal class for parameters required for the send anonymous relationships inquiry.
        /// </summary>
        public class Parameters : BaseRequest
        {
            /// <summary>
            /// Inquiry search criteria.
            /// </summary>
            public RelationshipSearchCriteriaData SearchCriteria { get; set; }

            /// <summary>
            /// Email subject.
            /// </summary>
            public string EmailSubject { get; set; }

            /// <summary>
            /// Email body.
            /// </summary>
            public string EmailBody { get; set; }

            /// <summary>
            /// Indicates whether the emails should include a copy to user.
            /// </summary>
            public bool SendCopyToSelf { get; set; }

            /// <summary>
            /// Empty constructor
            /// </summary>
            public Parameters() : base() { }
        }
    }
}
