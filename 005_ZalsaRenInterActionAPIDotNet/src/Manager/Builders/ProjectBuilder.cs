/*
 * Holds the project logic shared by the module-specific builders, plus the static entry points
 * that pick among them. Reading goes from ProjectData through a RawProject to a Matter,
 * Opportunity, Engagement or AccountPlan. The builder is chosen by module id or, failing that, by
 * asking the server which module owns the primary type. Writing goes back from a typed project
 * through a RawProject to ProjectData. Subclasses supply the project instance and the module id
 * stamped on every ProjectType they build.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.DotNet.Domain.Fields;
using ZalsaRen.InterAction.API.DotNet.Domain.Projects;
using ZalsaRen.InterAction.API.DotNet.Domain.Projects.AccountPlans;
using ZalsaRen.InterAction.API.DotNet.Exceptions;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common;
using Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
	internal abstract class ProjectBuilder : Builder
	{
		/// <summary>
		/// Subclasses return a new project of the requested type, already tied to their connection,
		/// for BuildDomainObject to fill.
		/// </summary>
		protected abstract T CreateProject<T>() where T : Project, new();
		protected abstract DomainId ModuleIdForProject { get; }

		internal static Project BuildAppropriateProject(RawProject project, Connection currentConnection)
		{
			// Without a readable primary type no module can be determined, so only a proxy
			// carrying the id is returned.
			if (project.PrimaryType == null || project.PrimaryType.GetValueAsString() == null)
				return new ProjectObjectProxy() { Id = project.Id };

			if (project.ModuleId != null)
			{
				if (project.ModuleId.Equals(InterActionConstants.ProjectModuleId.StrategicAccountManagement))
				{
					var accountPlanBuilder = currentConnection.BuilderFactory.GetAccountPlanBuilder();
					return accountPlanBuilder.BuildDomainObject<AccountPlan>(project);
				}
				if (project.ModuleId.Equals(InterActionConstants.ProjectModuleId.Matters))
				{
					var matterBuilder = currentConnection.BuilderFactory.GetMatterBuilder();
					return matterBuilder.BuildDomainObject<Matter>(project);
				}
				if (project.ModuleId.Equals(InterActionConstants.ProjectModuleId.Opportunities))
				{
					var opportunityBuilder = currentConnection.BuilderFactory.GetOpportunityBuilder();
					return opportunityBuilder.BuildDomainObject<Opportunity>(project);
				}
				if (project.ModuleId.Equals(InterActionConstants.ProjectModuleId.Engagements))
				{
					var engagementBuilder = currentConnection.BuilderFactory.GetEngagementBuilder();
					return engagementBuilder.BuildDomainObject<Engagement>(project);
				}
			}

			// With no module id, or one that matches none of the four, each builder in turn asks
			// the server whether the primary type belongs to its module. The order is account
			// plan, matter, opportunity, engagement, and the first match wins. Each check is a
			// server round trip, and null comes back when none matches.
			ProjectBuilder projectBuilder = currentConnection.BuilderFactory.GetAccountPlanBuilder();
			if (projectBuilder.QueryServerProjectTypeModuleMatches(project))
				return projectBuilder.BuildDomainObject<AccountPlan>(project);
			projectBuilder = currentConnection.BuilderFactory.GetMatterBuilder();
			if (projectBuilder.QueryServerProjectTypeModuleMatches(project))
				return projectBuilder.BuildDomainObject<Matter>(project);
			projectBuilder = currentConnection.BuilderFactory.GetOpportunityBuilder();
			if (projectBuilder.QueryServerProjectTypeModuleMatches(project))
				return projectBuilder.BuildDomainObject<Opportunity>(project);
			projectBuilder = currentConnection.BuilderFactory.GetEngagementBuilder();
			if (projectBuilder.QueryServerProjectTypeModuleMatches(project))
				return projectBuilder.BuildDomainObject<Engagement>(project);

			return null;
		}

		internal static Project BuildAppropriateProject(ProjectData projectData, Connection currentConnection, List<ProjectFieldDefinition> projectFieldDefinitions)
		{
		    RawProjectBuilder rawProjectBuilder =  null;
            // Supplied field definitions go to the raw builder; without them the factory's default
            // raw builder is used.
            if (projectFieldDefinitions != null)
                rawProjectBuilder = currentConnection.BuilderFactory.GetRawProjectBuilder(projectFieldDefinitions);
            else
                rawProjectBuilder = currentConnection.BuilderFactory.GetRawProjectBuilder();
            
		    RawProject rawProject = rawProjectBuilder.BuildDomainObject(projectData);

			return BuildAppropriateProject(rawProject, currentConnection);
		}

		internal static RawProject BuildRawProject(Project project, Connection currentConnection)
		{
			// The checks run in sequence without else, so a later match overrides an earlier one;
			// a project of none of these types yields null.
			ProjectBuilder builder = null;
			if (project is Matter)
			{
				builder = currentConnection.BuilderFactory.GetMatterBuilder();
			}
			if (project is Opportunity)
			{
				builder = currentConnection.BuilderFactory.GetOpportunityBuilder();
			}
			if (project is Engagement)
			{
				builder = currentConnection.BuilderFactory.GetEngagementBuilder();
			}
			if (project is AccountPlan)
			{
				builder = currentConnection.BuilderFactory.GetAccountPlanBuilder();
			}

			if (builder != null)
			{
				RawProject rawProject = builder.BuildProjectObject(project);
				return rawProject;
			}
			return null;
		}

		internal static ProjectData BuildAppropriateProjectData(Project project, Connection currentConnection)
		{
			RawProject rawProject = BuildRawProject(project, currentConnection);
			// A null raw project, returned for an unsupported project type, is passed on as null.
			if (rawProject != null)
			{
				RawProjectBuilder projectBuilder = currentConnection.BuilderFactory.GetRawProjectBuilder();
				return projectBuilder.BuildTransportObject(rawProject);
			}
			return null;
		}

		public virtual T BuildDomainObject<T>(RawProject rawProject) where T : Project, new()
		{
			// The adapter wraps the raw project and the connection and stays attached to the
			// domain project.
			ProjectAdapter projectAdapter = new ProjectAdapter(rawProject, Connection);
			var project = CreateProject<T>();
			project.Id = rawProject.Id;
			project.MarkLoading();
			project.ProjectAdapter = projectAdapter;

			project.Client = rawProject.Client;
			project.ManagedBy = rawProject.ManagedBy;
			project.IsFavorite = rawProject.IsFavorite;

			// Fresh ModificationInfo objects receive the date and user, so the domain project does
			// not hold the raw project's info objects; both raw infos must be non-null here.
			project.LastModified = new ModificationInfo();
			project.LastModified.DateTime = rawProject.LastModified.DateTime;
			project.LastModified.User = rawProject.LastModified.User;
			project.Created = new ModificationInfo();
			project.Created.DateTime = rawProject.Created.DateTime;
			project.Created.User = rawProject.Created.User;
			// Types are copied only when at least one value exists; the cast expects ProjectTypes
			// to be a DomainObjectList so its inner list can be filled directly.
			if (rawProject.Types != null && rawProject.Types.Values != null && rawProject.Types.Values.Count > 0)
			{
				this.BuildTypesDomainObjects(rawProject.Types, ((DomainObjectList<ProjectType>)project.ProjectTypes).InternalList);
			}
			if (rawProject.PrimaryType != null)
			{
				project.PrimaryProjectType = BuildProjectType(rawProject.PrimaryType);
			}
			project.MarkLoaded();
			return project;
		}

		/// <summary>
		/// The primary type is matched by list id against the values of the project's type field
		/// from the adapter. When that field has no values, a value is built from the primary type
		/// itself; when it has values but none matches, DotNetAPIException is thrown.
		/// </summary>
		private FieldValue BuildRawPrimaryProjectType(Project project)
		{
			var projectType = project.ProjectAdapter.GetField(InterActionConstants.ProjectFieldId.ProjectType);
			FieldValue valueToReturn;
			if (projectType.Values.Count > 0)
			{
				foreach (FieldValue value in projectType.Values)
				{
					if (value.ListValue.Id.Equals(project.PrimaryProjectType.Id))
					{
						valueToReturn = value;
						return valueToReturn;
					}
				}
			}
			else
				return new FieldValue(null) { GenericValue = project.PrimaryProjectType.Id.ToString(), DisplayValue = project.PrimaryProjectType.Name, IsEditable = project.PrimaryProjectType.IsEditable.GetValueOrDefault(), PendingAction = project.PrimaryProjectType.PendingAction};
			throw new DotNetAPIException(ErrorCode.DotNetCouldNotLocatePrimaryTypeWhenBuildingProject);
		}

		public virtual RawProject BuildProjectObject(Project project)
		{
			var newProject = new RawProject();
			newProject.Id = project.Id;
			newProject.MarkLoading();
			newProject.Name = project.Name;
			newProject.Fields = new DomainObjectList<ProjectField>();

			foreach (var projectField in project.Fields.Values)
			{
				newProject.Fields.Add(projectField);
			}

			// The definition of the project-type field is fetched from the server for this
			// project's module. FirstOrDefault leaves it null if none is found, and it is then
			// attached to every raw type value.
			var projectTypeDef = Connection.Projects.FindProjectFieldDefinitions(new ProjectFieldDefinitionSearchCriteria() { Id = InterActionConstants.ProjectFieldId.ProjectType, TypeId = project.ModuleId }, project.ModuleId).FirstOrDefault();

			newProject.PrimaryType = BuildRawProjectType(project.PrimaryProjectType, projectTypeDef);

			newProject.Types = new ProjectField();
			newProject.Types.Definition = projectTypeDef;
			var rawTypes = BuildRawProjectTypes(project.ProjectTypes, projectTypeDef);
			foreach (var projectField in ((DomainObjectList<FieldValue>)rawTypes).InternalList)
			{
				((DomainObjectList<FieldValue>)newProject.Types.Values).InternalList.Add(projectField);
			}

			newProject.PendingAction = project.PendingAction;

			newProject.Client = project.Client;
			newProject.ManagedBy = project.ManagedBy;

			newProject.MarkLoaded();

			return newProject;
		}

		/// <summary>
		/// Appends one ProjectType per field value to the given list; a null field adds nothing.
		/// </summary>
		internal void BuildTypesDomainObjects(ProjectField Types, IList<ProjectType> projectTypes)
		{
			if (Types != null)
			{
				foreach (var value in Types.Values)
				{
					projectTypes.Add(BuildProjectType(value));
				}
			}
		}

		internal ProjectType BuildProjectType(FieldValue projectFieldValue)
		{
			var projectType = new ProjectType();
            // ModuleId is set before the null check, so a null value still yields a ProjectType
            // tagged with this builder's module, but with no id or name.
            projectType.ModuleId = ModuleIdForProject;
            if (projectFieldValue != null)
			{
				projectType.Id = projectFieldValue.ListValue.Id;
				projectType.MarkLoading();
				projectType.Name = projectFieldValue.DisplayValue;
				projectType.IsEditable = projectFieldValue.IsEditable;
				projectType.MarkLoaded();
			}
			return projectType;
		}

		private bool QueryServerProjectTypeModuleMatches(RawProject projectObject)
		{
            var projectTypeSearchCriteria = new ProjectTypeSearchCriteria() { ModuleId = ModuleIdForProject };
            var projectTypes = this.Connection.Projects.FindProjectTypes(projectTypeSearchCriteria, ModuleIdForProject);
            // The raw primary type is read as text and converted to an int for each candidate. For
            // example, a value of "42" matches the module's type whose SingleId is 42, while text
            // that is not a number makes Convert.ToInt32 throw FormatException.
            var matchingType = projectTypes.FirstOrDefault(delegate(ProjectType projectType) { return projectType.Id.SingleId == Convert.ToInt32(projectObject.PrimaryType.GetValueAsString()); });
		    return (matchingType != null);   
		}

		private IList<FieldValue> BuildRawProjectTypes(IList<ProjectType> Types, ProjectFieldDefinition definition)
		{
			// A null type list yields an empty value list rather than null.
			var types = new DomainObjectList<FieldValue>();
			if (Types != null)
			{
				foreach (var value in ((DomainObjectList<ProjectType>)Types).InternalList)
				{
					types.InternalList.Add(BuildRawProjectType(value, definition));
				}
			}
			return types;
		}

		private FieldValue BuildRawProjectType(ProjectType Type, ProjectFieldDefinition definition)
		{
			// Every value carries the shared field definition, even when the type is null and the
			// value stays empty.
			var projectField = new FieldValue(definition);
			if (Type != null)
			{
				var projectListConstraint = new ListConstraintItem();
				projectListConstraint.Name = Type.Name;
				projectListConstraint.Id = Type.Id;
				projectField.ListValue = projectListConstraint;
				projectField.DisplayValue = Type.Name;
				projectField.IsEditable = Type.IsEditable.GetValueOrDefault();
				projectField.PendingAction = Type.PendingAction;
				// Newly added types get an empty ModificationInfo as their creation info.
				if (projectField.PendingAction == UpdateActionIndicator.Added)
					projectField.Created = new ModificationInfo();
			}
			return projectField;
		}
	}
}
