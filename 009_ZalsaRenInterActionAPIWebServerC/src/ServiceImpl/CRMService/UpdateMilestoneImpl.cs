/*
 * Updates a milestone. The request context is set up from the token and the request is validated.
 * The milestone is then translated into a MilestoneModel, matched against the id from the URL path
 * and handed to the milestone director. The response carries no data from the update.
 */
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Models.Milestones;
using ZalsaRen.InterAction.API.Core.Translators;
using ZalsaRen.InterAction.API.Transport.Objects.Milestones;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    public class UpdateMilestoneImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<UpdateMilestoneImpl.Parameters, UpdateMilestoneResponse>
    {
        public class Parameters : BaseRequest
        {
            public MilestoneData Milestone { get; set; }
            /// <summary>
            /// The id is provided in the URL PATH. (i.e. POST /w/milestone/{id})
            /// </summary>
            public string Id { get; set; }
        }

        public UpdateMilestoneResponse Execute(string token, Parameters request)
        {
            // send the response
            var response = new UpdateMilestoneResponse();

            // Runs before validation and before RequestContext is read for the director below.
            Initialize(token, request.RequestId);

            // validate the object
            var validator = new UpdateMilestoneTranslateValidator();
            validator.Validate(request);

            // translate the request to a milestone model
            var milestoneModel = ServerObjectTranslator.Translate(request.Milestone) as MilestoneModel;
            // Sits before the director call, so if this consistency check throws, nothing is
            // written.
            CheckIdParameterIsConsistentWithObject(request.Id, milestoneModel, "Milestone");

            // update the milestone in the database
            MilestoneDirector director = RequestContext.Directors.MilestoneDirector;
            // The model is stored only after validation, translation and the id check have all
            // passed.
            director.UpdateMilestone(milestoneModel);

            return response;
        }
    }
}
