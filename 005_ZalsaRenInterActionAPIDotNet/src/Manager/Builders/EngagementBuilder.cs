using System;

using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.DotNet.Domain.Projects;
using Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{

    /// <summary>
    /// Provides the implementation for project operations on the <see cref="ZalsaRen.InterAction.API.DotNet.Domain.Projects.Engagement"/> object.
    /// </summary>
    internal class EngagementBuilder : ProjectBuilder
    {
        #region IProjectBuilder Members

        /// <summary>
        /// Builds a a project object based on the data contained in the <see cref="ZalsaRen.InterAction.API.DotNet.Domain.Projects.RawProject"/> object.
        /// </summary>
        /// <typeparam name="Engagement">
        /// Type of project to build using the project data contained in the  <see cref="ZalsaRen.InterAction.API.Transport.Objects.ProjectData"/> object. 
        /// </typeparam>
        /// <param name="projectObject">The <see cref="ZalsaRen.InterAction.API.DotNet.Domain.Projects.RawProject"/> containing the data that will be used to create the generic project.</param>
        /// <returns>
        /// The project built using the project data contained in the <see cref="ZalsaRen.InterAction.API.Transport.Objects.ProjectData"/> object
        /// which is then cast as the type if is to be; otherwise a generic project.
        /// </returns>
        public override Engagement BuildDomainObject<Engagement>(RawProject projectObject)
        {
            // The base builder fills the project; MarkLoaded runs here so that all loading,
            // including the base steps, finishes before any change is tracked.
            Engagement engagement = base.BuildDomainObject<Engagement>(projectObject);

            engagement.MarkLoaded();
            return engagement;
        }

        /// <summary>
        /// Builds a <see cref="ZalsaRen.InterAction.API.DotNet.Domain.Projects.RawProject"/> object based on the data contained in the <see cref="ZalsaRen.InterAction.API.DotNet.Domain.Projects.Project"/> object.
        /// </summary>
        /// <param name="engagement"><see cref="ZalsaRen.InterAction.API.DotNet.Domain.Projects.Project"/> containing the data that will be used to build the project data object.</param>
        /// <returns>A <see cref="ZalsaRen.InterAction.API.DotNet.Domain.Projects.RawProject"/> object based on the data contained in the <see cref="ZalsaRen.InterAction.API.DotNet.Domain.Projects.Engagement"/> object.</returns>
        public RawProject BuildProjectObject(Engagement engagement)
        {
            RawProject rawProject = base.BuildProjectObject(engagement);           
            return rawProject;
        }

        #endregion

        #region Protected Properties
        /// <summary>
        /// Gets the <see cref="Id"/> of the Module associated with the current project manager implementation.
        /// </summary>
        protected override DomainId ModuleIdForProject
        {
            // This module id sets which project module the base builder reads and writes for
            // engagements.
            get { return InterActionConstants.ProjectModuleId.Engagements; }
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Create an instance of the engagement object
        /// </summary>
        /// <typeparam name="Engagement">The engagement type</typeparam>
        /// <returns>The create engagement object</returns>
        protected override Engagement CreateProject<Engagement>()
        {
            // This needs a public parameterless constructor on the type argument.
            return Activator.CreateInstance<Engagement>();
        }
        #endregion
    }
}
