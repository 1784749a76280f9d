using System;

using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.DotNet.Domain.Projects;
using Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{

    /// <summary>
    /// Provides the implementation for project operations on the <see cref="ZalsaRen.InterAction.API.DotNet.Domain.Projects.Opportunity"/> object.
    /// </summary>
    internal class OpportunityBuilder : ProjectBuilder
    {
        #region IProjectBuilder Members

        /// <summary>
        /// Builds a a project object based on the data contained in the <see cref="ZalsaRen.InterAction.API.DotNet.Domain.Projects.RawProject"/> object.
        /// </summary>
        /// <typeparam name="Opportunity">
        /// Type of project to build using the project data contained in the  <see cref="ZalsaRen.InterAction.API.Transport.Objects.ProjectData"/> object. 
        /// </typeparam>
        /// <param name="projectObject">The <see cref="ZalsaRen.InterAction.API.DotNet.Domain.Projects.RawProject"/> containing the data that will be used to create the generic project.</param>
        /// <returns>The project built using the project data contained in the <see cref="ZalsaRen.InterAction.API.Transport.Objects.ProjectData"/> object
        /// which is then cast as the type if is to be; otherwise a generic project.
        /// </returns>
        public override Opportunity BuildDomainObject<Opportunity>(RawProject projectObject)
        {
            // MarkLoaded runs after the base build so that all populated fields count as loaded
            // state.
            Opportunity opportunity = base.BuildDomainObject<Opportunity>(projectObject);

            opportunity.MarkLoaded();
            return opportunity;
        }

        /// <summary>
        /// Builds a <see cref="ZalsaRen.InterAction.API.DotNet.Domain.Projects.RawProject"/> object based on the data contained in the <see cref="ZalsaRen.InterAction.API.DotNet.Domain.Projects.Project"/> object.
        /// </summary>
        /// <param name="opportunity"><see cref="ZalsaRen.InterAction.API.DotNet.Domain.Projects.Project"/> containing the data that will be used to build the project data object.</param>
        /// <returns>A <see cref="ZalsaRen.InterAction.API.DotNet.Domain.Projects.RawProject"/> object based on the data contained in the <see cref="ZalsaRen.InterAction.API.DotNet.Domain.Projects.Opportunity"/> object.</returns>
        public RawProject BuildProjectObject(Opportunity opportunity)
        {
            RawProject rawProject = base.BuildProjectObject(opportunity);
            return rawProject;
        }

        #endregion

        #region Protected Properties
        /// <summary>
        /// Gets the <see cref="Id"/> of the Module associated with the current project manager implementation.
        /// </summary>
        protected override DomainId ModuleIdForProject
        {
            // Selects the opportunity module for the shared project mapping in the base builder.
            get { return InterActionConstants.ProjectModuleId.Opportunities; }
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Create an instance of the Opportunity object
        /// </summary>
        /// <typeparam name="Opportunity">The Opportunity type</typeparam>
        /// <returns>The create Opportunity object</returns>
        protected override Opportunity CreateProject<Opportunity>()
        {
            // The type argument must have a public parameterless constructor, or creation throws
            // at run time.
            return Activator.CreateInstance<Opportunity>();
        }
        #endregion
    }
}
