/*
 * Adds a milestone: the request is validated, its milestone data is translated into a
 * MilestoneModel, the milestone director adds that model, and the response returns the model's id
 * with HTTP 201 Created.
 */
using ZalsaRen.InterAction.API.Core;
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Core.Models.Milestones;
using ZalsaRen.InterAction.API.Core.Translators;
using ZalsaRen.InterAction.API.Transport.Objects.Milestones;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    public class AddMilestoneImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<AddMilestoneImpl.Parameters, AddMilestoneResponse>
    {
        public AddMilestoneResponse Execute(string token, Parameters request)
        {
            var response = new AddMilestoneResponse();

            // Runs with the token and request id before RequestContext is read for the director.
            Initialize(token, request.RequestId);

            var addMilestoneValidator = new AddMilestoneTranslateValidator();
            addMilestoneValidator.Validate(request);

            MilestoneModel milestoneModel = ServerObjectTranslator.Translate(request.Milestone);

            var director = RequestContext.Directors.MilestoneDirector;

            director.AddMilestone(milestoneModel);

            //Set the return value for MilestoneID
            response.MilestoneId = milestoneModel.Id.ToString();
            response.HttpStatusCode = (int)System.Net.HttpStatusCode.Created;
            return response;
        }
        public class Parameters : BaseRequest
        {
            public MilestoneData Milestone
            {
                get;
                set;
            }
        }
    }
}
