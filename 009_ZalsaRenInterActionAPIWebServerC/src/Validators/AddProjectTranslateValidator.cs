namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
    using ZalsaRen.InterAction.API.Core.Exceptions;
    using ZalsaRen.InterAction.API.Transport.Objects;
    using static ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.ProjectService.AddProjectImpl;

    /// <summary>
    /// Validation rules for AddProject.
    /// </summary>
    public class AddProjectTranslateValidator : BaseTranslateValidator
    {
        /// <summary>
        /// Validate request parameters against rules.
        /// </summary>
        /// <param name="parameters">Request to validate.</param>
        public void Validate(Parameters parameters)
        {
            // Check the parameter
            if (parameters.Project == null)
            {
                // The project is checked before PrimaryType is read, so each missing level gets
                // its own error.
                MissingArgumentException.Throw("Project");
            }

            ProjectData project = parameters.Project;
            if (project.PrimaryType == null)
            {
                // Without a primary type the project type id below could not be read.
                MissingArgumentException.Throw("Project.PrimaryType");
            }

            // Validate Project type
            this.ValidateDomainIdArgument(project.PrimaryType.Value, "Project.PrimaryType.Value", Interface.Foundation.Common.DomainId.IdType.Backoffice);
        }
    }
}
