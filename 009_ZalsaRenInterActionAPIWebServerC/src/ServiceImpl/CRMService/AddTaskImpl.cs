/*
 * Adds a task in the same order as the other add handlers: validate the request, translate its
 * task data into a TaskModel, pass it to the task director, and answer 201 Created with the
 * model's id.
 */
using ZalsaRen.InterAction.API.Core;
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Core.Translators;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    public class AddTaskImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<AddTaskImpl.Parameters, AddTaskResponse>
    {
        public AddTaskResponse Execute(string token, Parameters request)
        {
            var response = new AddTaskResponse();

            Initialize(token, request.RequestId);

            var addTaskValidator = new AddTaskTranslateValidator();
            addTaskValidator.Validate(request);

            // Translation happens only after Validate has been called on the whole request.
            TaskModel taskModel = ServerObjectTranslator.Translate(request.Task);

            var director = RequestContext.Directors.TaskDirector;

            director.AddTask(taskModel);

            //Set the return value for TaskID
            response.TaskId = taskModel.Id.ToString();
            response.HttpStatusCode = (int)System.Net.HttpStatusCode.Created;
            return response;
        }
        public class Parameters : BaseRequest
        {
            public TaskData Task
            {
                get;
                set;
            }
        }
    }
}
