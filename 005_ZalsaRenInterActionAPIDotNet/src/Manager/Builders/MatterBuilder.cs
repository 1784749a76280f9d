using System;

using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.DotNet.Domain.Projects;
using Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{

    /// <summary>
    /// Provides the implementation for project operations on the <see cref="Matter"/> object.
    /// </summary>
    internal class MatterBuilder : ProjectBuilder
    {
        #region IProjectBuilder Members

        /// <summary>
        /// Builds a a project object based on the data contained in the <see cref="ZalsaRen.InterAction.API.DotNet.Domain.Projects.RawProject"/> object.
        /// </summary>
        /// <typeparam name="Matter">
        /// Type of project to build using the project data contained in the  <see cref="ZalsaRen.InterAction.API.Transport.Objects.ProjectData"/> object. 
        /// </typeparam>
        /// <param name="projectObject">The <see cref="ZalsaRen.InterAction.API.DotNet.Domain.Projects.RawProject"/> containing the data that will be used to create the generic project.</param>
        /// <returns>
        /// The project built using the project data contained in the  <see cref="ZalsaRen.InterAction.API.Transport.Objects.ProjectData"/> object
        /// which is then cast as the type if is to be; otherwise a generic project.
        /// </returns>
        public override Matter BuildDomainObject<Matter>(RawProject projectObject)
        {
            // MarkLoaded runs after the base build so that all populated fields count as loaded
            // state.
            Matter matter = base.BuildDomainObject<Matter>(projectObject);

            matter.MarkLoaded();
            return matter;
        }

        /// <summary>
        /// Builds a <see cref="ZalsaRen.InterAction.API.DotNet.Domain.Projects.RawProject"/> object based on the data contained in the <see cref="ZalsaRen.InterAction.API.DotNet.Domain.Projects.Project"/> object.
        /// </summary>
        /// <param name="matter"><see cref="ZalsaRen.InterAction.API.DotNet.Domain.Projects.Project"/> containing the data that will be used to build the project data object.</param>
        /// <returns>A <see cref="ZalsaRen.InterAction.API.DotNet.Domain.Projects.RawProject"/> object based on the data contained in the <see cref="ZalsaRen.InterAction.API.DotNet.Domain.Projects.Matter"/> object.</returns>
        public RawProject BuildProjectObject(Matter matter)
        {
            RawProject rawProject = base.BuildProjectObject(matter);
            return rawProject;
        }

        #endregion

        #region Protected Properties
        /// <summary>
        /// Gets the <see cref="Id"/> of the Module associated with the current project manager implementation.
        /// </summary>
        protected override DomainId ModuleIdForProject
        {
            // Selects the matter module for the shared project mapping in the base builder.
            get { return InterActionConstants.ProjectModuleId.Matters; }
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Create an instance of the matter object
        /// </summary>
        /// <typeparam name="Matter">The matter type</typeparam>
        /// <returns>The created matter object</returns>
        protected override Matter CreateProject<Matter>()
        {
            // The type argument must have a public parameterless constructor, or creation throws
            // at run time.
            return Activator.CreateInstance<Matter>();
        }
        #endregion
    }
}
