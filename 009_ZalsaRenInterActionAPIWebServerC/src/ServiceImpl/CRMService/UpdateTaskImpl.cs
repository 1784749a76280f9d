using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Core.Translators;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
	/// <summary>
	/// Handles a task update with the same sequence as the other update handlers: validate,
	/// translate, check the id, then write.
	/// </summary>
	public class UpdateTaskImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<UpdateTaskImpl.Parameters, UpdateTaskResponse>
	{
        public class Parameters : BaseRequest
        {
            public TaskData Task { get; set; }
            /// <summary>
            /// The id is provided in the URL PATH. (i.e. POST /w/task/{id})
            /// </summary>
            public string Id { get; set; }
        }

        public UpdateTaskResponse Execute(string token, Parameters request)
        {
            // send the response
            var response = new UpdateTaskResponse();

            Initialize(token, request.RequestId);

            // validate the task object
            var validator = new UpdateTaskTranslateValidator();
            validator.Validate(request);

            // translate the request to a task model
            var taskModel = ServerObjectTranslator.Translate(request.Task) as TaskModel;
            // This keeps the URL path id and the body task id consistent before the database is
            // touched.
            CheckIdParameterIsConsistentWithObject(request.Id, taskModel, "Task");

            // update the task in the database
            TaskDirector iDir = RequestContext.Directors.TaskDirector;
            iDir.UpdateTask(taskModel);

            return response;
        }
    }
}
