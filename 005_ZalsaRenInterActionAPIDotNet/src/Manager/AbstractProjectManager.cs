using System.Collections.Generic;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.DotNet.Domain.Projects;
using ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;

namespace ZalsaRen.InterAction.API.DotNet.Manager
{
    /// <summary>
    /// Base class for managers of project-based modules.
    /// </summary>
    public abstract class AbstractProjectManager : BaseManager
    {
        internal AbstractProjectManager(Connection connection)
            : base(connection)
        {
        }

        private bool? m_isLicensed;

        /// <summary>
        /// Indicates whether Project-based services are licensed.
        /// </summary>
        public bool IsLicensed
        {
            get
            {
                // The result is computed once per manager instance and cached, so later changes to
                // licensing on the server are not seen until a new manager is created.
                if (!m_isLicensed.HasValue)
                {
                    // This calls the server on first access; any exception thrown here leaves the
                    // cache unset, so the next read tries again.
                    IList<ProjectType> projectTypes = CurrentConnection.Projects.GetLicensedModules();
                    IList<DomainId> moduleIdList = new List<DomainId>();

                    // An empty list of licensed modules leaves every manager type unlicensed.
                    foreach (ProjectType projectType in projectTypes)
                    {
                        moduleIdList.Add(projectType.Id);
                    }

                    // Check ModuleId corresponding this instance  with all the available ModuleId.
                    if (this is MatterManager && moduleIdList.Contains(InterActionConstants.ProjectModuleId.Matters))
                    {
                        m_isLicensed = true;
                    }
                    else if (this is OpportunityManager && moduleIdList.Contains(InterActionConstants.ProjectModuleId.Opportunities))
                    {
                        m_isLicensed = true;
                    }
                    else if (this is EngagementManager && moduleIdList.Contains(InterActionConstants.ProjectModuleId.Engagements))
                    {
                        m_isLicensed = true;
                    }
                    else if (this is AccountPlanManager && moduleIdList.Contains(InterActionConstants.ProjectModuleId.StrategicAccountManagement))
                    {
                        m_isLicensed = true;
                    }
                    else
                    {
                        // False is cached as well, so an unlicensed result is not queried again
                        // for this instance.
                        m_isLicensed = false;
                    }
                }

                // The HasValue check cannot fail here because both branches above assign a value.
                return m_isLicensed.HasValue && m_isLicensed.Value;
            }
        }

        /// <summary>
        /// Finds a list of access permissions based on a matching project ID.
        /// </summary>
        public IList<ProjectSecurity> FindProjectSecurity(DomainId projectId)
        {
            return CurrentConnection.Projects.FindProjectSecurity(projectId);
        }

        /// <summary>
        /// Gets an access permission by ID.
        /// </summary>
        public ProjectSecurity GetProjectSecurityById(DomainId projectSecurityId)
        {
            return CurrentConnection.Projects.GetProjectSecurity(projectSecurityId);
        }

        /// <summary>
        /// Adds a new access permission to a selected project.   The ProjectSecurity's ProjectId property must be set to the ID of the corresponding project.
        /// </summary>
        public DomainId AddProjectSecurity(ProjectSecurity projectSecurity)
        {
            return CurrentConnection.Projects.AddProjectSecurity(projectSecurity);
        }

        /// <summary>
        /// Updates an existing access permission. 
        /// </summary>
        public void UpdateProjectSecurity(DomainId projectSecurityId, ProjectSecurity projectSecurity)
        {
            CurrentConnection.Projects.UpdateProjectSecurity(projectSecurityId, projectSecurity);
        }

        /// <summary>
        /// Deletes an existing access permission.
        /// </summary>
        public void DeleteProjectSecurity(DomainId projectSecurityId)
        {
            CurrentConnection.Projects.DeleteProjectSecurity(projectSecurityId);
        }

        /// <summary>
        /// Search project relationship based on specified criteria
        /// </summary>
        /// <param name="searchCriteria">
        /// A property that is used to filter out results. 
        /// This represents search specification for Project relationship.
        /// This cannot be null.
        /// </param>
        /// <param name="returnOptions">
        /// A property that tells the manager how to optimize the data that is returned. 
        /// This includes options of what you want to retrieve.
        /// If null, default options are used.
        /// </param>
        /// <param name="pageContext">
        ///  A property that is used to provide paginating search result based on the pageSize, pagenNumber and Total returned.
        /// </param>
        /// <returns>
        /// The Collection of found project relationships
        /// </returns>
        public IList<ProjectRelationship> FindProjectRelationships(ProjectRelationshipSearchCriteria searchCriteria, ProjectRelationshipReturnOptions returnOptions, PageContext pageContext)
        {
            // A null returnOptions is replaced with default options so the server call always
            // receives an object; searchCriteria and pageContext are passed on unchanged.
            if (returnOptions == null)
            {
                returnOptions = new ProjectRelationshipReturnOptions();
            }

            IList<ProjectRelationship> projectRelationships = this.CurrentConnection.Projects.FindProjectRelationships(searchCriteria, returnOptions, pageContext);
            return projectRelationships;
        }

        /// <summary>
        /// Adds a new project relationship.
        /// Please note to set ProjectAId and ProjectBId of project relationship to add
        /// </summary>
        /// <param name="projectRelationshipToAdd">
        /// The project relation to add to the database. This cannot be null.
        /// </param>
        public void AddProjectRelationship(ProjectRelationship projectRelationshipToAdd)
        {
            this.CurrentConnection.Projects.AddProjectRelationship(projectRelationshipToAdd);
        }

        /// <summary>
        /// Deletes a Project relationship.
        /// The ProjectRelationship with ProjectAId and ProjectBId set of project relationship to add
        /// </summary>
        public void DeleteProjectRelationship(ProjectRelationship projectRelationship)
        {
            CurrentConnection.Projects.DeleteProjectRelationship(projectRelationship);
        }

        /// <summary>
        /// Finds a list of project constants that match configurable criteria
        /// </summary>
        /// <param name="projectConstantSearchCriteria">
        /// A property that is used to filter results. 
        /// This represents search criteria for project constant.
        /// </param>
        /// <returns>List of ProjectConstants</returns>
        internal IList<ProjectConstant> FindProjectConstants(ProjectConstantSearchCriteria projectConstantSearchCriteria)
        {
            return CurrentConnection.Projects.FindProjectConstants(projectConstantSearchCriteria);
        }

        /// <summary>
        /// Checks whether the ModuleId property of the raw project is equal to expected value
        /// </summary>
        /// <param name="rawProject">
        /// Raw project to check for
        /// </param>
        /// <param name="moduleIdRequired">
        /// Project module id for which the raw project will be checked
        /// </param>
        /// <returns>True/False</returns>
        internal bool IsValidModuleId(RawProject rawProject, DomainId moduleIdRequired)
        {
            // Compares with the == operator on DomainId; a null rawProject throws here.
            return (rawProject.ModuleId == moduleIdRequired);
        }
    }
}
