using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Logging;
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Core.Translators;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using System.Collections.Generic;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.ProjectService
{
    /// <summary>
    /// Applies changed fields to an existing project and saves the change as a comparison between
    /// the old and new states.
    /// </summary>
    public class UpdateProjectImpl : BaseServiceImpl,
    IServiceMethodTokenAndRequestImpl<UpdateProjectImpl.Parameters, UpdateProjectResponse>
    {
        public UpdateProjectResponse Execute(string token, Parameters request)
        {
            Initialize(token, request.RequestId);

            var projectTypeDirector = RequestContext.Directors.ProjectTypeDirector;

            var projectDirector = RequestContext.Directors.ProjectDirector;

            //get original project we do not need fields to compare project type
            var originalId = ParseIdArgument(request.Project.Id, "Id");

            // Types are always loaded because the primary type is read below to find its parent
            // type.
            ProjectReturnOptionsModel returnOptions = new ProjectReturnOptionsModel
            {
                Types = true
            };

            // Each definition id is parsed so that a malformed id fails the request before any
            // lookup happens.
            if (request.Project.Fields != null)
            {
                // VA-483 Only retrieve the definitions list for specified fields to be updated.
                returnOptions.SpecifiedFieldList = new List<Interface.Foundation.Common.DomainId>();
                foreach (ProjectFieldData projectField in request.Project.Fields)
                {
                    var id = ParseIdArgument(projectField.DefinitionId, "DefinitionId");
                    returnOptions.SpecifiedFieldList.Add(id);
                }
            }

            var originalProject = projectDirector.FindProjectById(originalId, returnOptions);
            // A clone is taken before translation so that the director receives the pre-update
            // state to compare against.
            var oldProject = (ProjectModel)originalProject.Clone();
            // The sibling types under the primary type's parent are passed to the translator
            // together with the original project.
            var primaryParent = projectTypeDirector.FindParentByChildId(originalProject.PrimaryType.Id);
            var children = projectTypeDirector.FindChildrenByParentId(primaryParent.Id);

            //translate project data with parent, data and relationships
            ProjectTranslator translator = new ProjectTranslator(originalProject, children);
            var project = translator.TranslateToModel(RequestContext, request.Project);

            //check id wasn't changed
            CheckIdParameterIsConsistentWithObject(request.Id, project, "Project");

            // This code location is significant. We cannot validate required relationships until we have this additional project data. If we do it inside the project translator,
            // we end up venturing into project directors and creating objects that are not fully populated and run into race conditions/problems.
            projectDirector.Update(oldProject, project);

            return new UpdateProjectResponse();
        }

        public class Parameters : BaseRequest
        {
            /// <summary>
            /// Project that contains all changes to save.
            /// </summary>
            public ProjectData Project { get; set; }

            /// <summary>
            /// Must be same as in project data if specified.
            /// </summary>
            public string Id { get; set; }
        }
    }
}
