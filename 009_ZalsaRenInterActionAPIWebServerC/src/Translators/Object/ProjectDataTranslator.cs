using System.Collections.Generic;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Core;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Translators.Object
{
    /// <summary>
    /// Translates instances of <see cref="ProjectModel"/> to/from <see cref="ProjectData"/>.
    /// </summary>
    public class ProjectDataTranslator : AbstractDataTranslator, IModelToDataTranslator<ProjectModel, ProjectData>
    {
        #region Member Variables

        /// <summary>
        /// Request context used to reach the project type director during create and to build field
        /// translators.
        /// </summary>
        private CoreRequest m_requestContext;
        /// <summary>
        /// Project types keyed by id; FindProjectType looks only here, so it must be filled by a
        /// constructor or by TranslateForCreate before a lookup.
        /// </summary>
        private IDictionary<DomainId, ProjectTypeModel> m_projectTypes;
        /// <summary>
        /// Existing project that update translation changes in place; it is set only by the
        /// three-argument constructor.
        /// </summary>
        private ProjectModel m_originalModel;

        #endregion

        #region Constructors

        public ProjectDataTranslator(CoreRequest requestContext)
        {
            m_requestContext = requestContext;

        }
        /// <summary>
        /// A later type with a duplicate id replaces the earlier one in the lookup.
        /// </summary>
        public ProjectDataTranslator(IList<ProjectTypeModel> projectTypeModels, CoreRequest requestContext)
            : this(requestContext)
        {
            m_projectTypes = new Dictionary<DomainId, ProjectTypeModel>();
            foreach (var model in projectTypeModels)
                m_projectTypes[model.Id] = model;
        }

        public ProjectDataTranslator(ProjectModel originalModel, IList<ProjectTypeModel> projectTypeModels,
            CoreRequest requestContext)
            : this(projectTypeModels, requestContext)
        {
            m_originalModel = originalModel;
        }

        #endregion

        #region Transport methods

        /// <inheritdoc />
        public ProjectData TranslateToTransport(ProjectModel source)
        {
            // Built before the fields, and null unless the model is fully populated and defines
            // the project type field.
            var allTypesData = TranslateAllTypes(source);

            // The field translator is built with no project because it is used only for output
            // here.
            var fieldTranslator = new ProjectFieldDataTranslator(null, m_requestContext);
            var memberTranslator = new ProjectMemberDataTranslator();

            var fields = new Dictionary<DomainId, ProjectFieldData>();
            // Keyed by field definition id, so Name and ProjectType can be looked up directly
            // below; both must be present with at least one value or the lookup throws.
            foreach (var field in source.Fields)
                fields[field.Key] = fieldTranslator.TranslateToTransport(field.Value);

            ProjectData processed = new ProjectData()
            {
                Id = source.Row.Id.ToString(),

                Name = fields[InterActionConstants.ProjectFieldId.Name].Values[0],

                PrimaryType = fields[InterActionConstants.ProjectFieldId.ProjectType].Values[0],
                Types = allTypesData,

                Fields = new List<ProjectFieldData>(fields.Values)
            };

            if (source.Client != null)
                processed.Client = memberTranslator.TranslateToTransport(source.Client);

            if (source.ManagedBy != null)
                processed.ManagedBy = memberTranslator.TranslateToTransport(source.ManagedBy);

            // The module id is set only when the primary type belongs to a module.
            if (source.PrimaryType.Module != null)
                processed.ModuleId = source.PrimaryType.Module.Id.ToString();

            processed.IsFavorite = source.IsFavorite;
            processed.LastEditId = source.Row.LastEditId.ToString();
            // Change and create dates are wrapped as unspecified-kind date times before they are
            // turned into text.
            processed.LastEditDateTime = GlobalDateTime.CreateUnspecifiedDateTime(source.Row.ChangeDate).ToString();
            processed.CreateId = source.Row.CreateId.ToString();
            processed.CreateDateTime = GlobalDateTime.CreateUnspecifiedDateTime(source.Row.CreateDate).ToString();

            return processed;
        }

        /// <inheritdoc />
        public ProjectModel TranslateToModel(ProjectData source)
        {
            ProjectModel newModel;
            // A non-empty id marks an update of the original model; an empty or missing id marks a
            // create.
            if (!string.IsNullOrEmpty(source.Id))
            {
                newModel = TranslateForUpdate(source);
            }
            else
            {
                newModel = TranslateForCreate(source);
            }

            return newModel;
        }

        /// <summary>
        /// Translates the <see cref="ProjectData.Client"/> and <see cref="ProjectData.ManagedBy"/> onto the model.
        /// </summary>
        private void TranslateToModelClientAndManagedBy(ProjectModel project, ProjectData source, ActionType actionType)
        {
            // A missing client or manager clears the link on the model rather than leaving the
            // existing value.
            if (source.Client != null)
            {
                var translator = new ProjectMemberDataTranslator();
                project.Client = translator.TranslateToModel(source.Client, actionType);
            }
            else
            {
                project.Client = null;
            }

            if (source.ManagedBy != null)
            {
                var translator = new ProjectMemberDataTranslator();
                project.ManagedBy = translator.TranslateToModel(source.ManagedBy, actionType);
            }
            else
            {
                project.ManagedBy = null;
            }

        }

        #endregion

        #region Create-specific methods

        /// <summary>
        /// Translates the <paramref name="project"/> for a create operation. It finds the parent project type for the
        /// given child type and retrieves all peer project types to populate the interim state project type.
        /// </summary>
        /// <exception cref="InvalidProjectTypeIdException">Thrown when either the parent has no peers or the child type
        /// is invalid.</exception>
        /// <exception cref="MissingArgumentException">Thrown when required arguments are missing.</exception>
        /// <exception cref="InvalidArgumentException">Thrown when provided arguments are invalid.</exception>
        public ProjectModel TranslateForCreate(ProjectData project)
        {
            // The primary type must be present and parseable; its parent's children form the set
            // of types that can be looked up for this project.
            var primaryType = DomainId.Parse(project.PrimaryType.Value);
            var projectTypeDirector = m_requestContext.Directors.ProjectTypeDirector;

            var parent = projectTypeDirector.FindParentByChildId(primaryType);
            var types = projectTypeDirector.FindChildrenByParentId(parent.Id);

            return TranslateForCreate(project, types);
        }

        /// <summary>
        /// Translates the <paramref name="source"/> for a create operation. It will find and retrieve all corresponding
        /// project types provided in the transport object's associated project types. The model is properly populated
        /// with primary and all project types.
        /// </summary>
        /// <exception cref="InvalidProjectTypeIdException">Thrown when the given <paramref name="source"/> model
        /// references an invalid project type.</exception>
        /// <exception cref="MissingArgumentException">Thrown when the project name is not given.</exception>
        /// <exception cref="InvalidArgumentException">Thrown when the given module id is invalid.</exception>
        public ProjectModel TranslateForCreate(ProjectData source, IList<ProjectTypeModel> projectTypes)
        {
            // The lookup is rebuilt from the given list, replacing any types supplied to the
            // constructor.
            m_projectTypes = new Dictionary<DomainId, ProjectTypeModel>();
            foreach (ProjectTypeModel model in projectTypes)
            {
                m_projectTypes[model.Id] = model;
            }

            var primaryType = FindProjectType(source.PrimaryType.Value);
            var project = new ProjectModel(primaryType);

            DomainId definitionId;
            if (!string.IsNullOrEmpty(source.ModuleId))
            {
                // A module id that is present must parse and match the primary type's module; an
                // absent one is not checked.
                if (!DomainId.TryParse(source.ModuleId, out definitionId))
                    InvalidArgumentException.Throw("Project.ModuleId");
                else if (definitionId.SingleId != primaryType.Module.Id)
                    InvalidArgumentException.Throw("Project.ModuleId");
            }
            // The name is required on create, though it may be absent on update.
            if (source.Name == null)
                MissingArgumentException.Throw("Project.Name");

            project.Row.ProjectName = source.Name.Value;

            // Populate type data
            if (source.Types != null && source.Types.Values != null)
            {
                var types = new List<ProjectTypeModel>();
                foreach (FieldValueData typeData in source.Types.Values)
                {
                    types.Add(FindProjectType(typeData.Value));
                }
                // The primary type is always included among the populated types, even if the
                // client omits it.
                if (!types.Contains(primaryType))
                {
                    types.Add(primaryType);
                }
                project.PopulateTypes(types);
            }

            // Translate fields
            if (source.Fields != null)
            {
                var fieldTransslator = new ProjectFieldDataTranslator(project, m_requestContext);
                foreach (ProjectFieldData field in source.Fields)
                {
                    fieldTransslator.TranslateToModel(field);
                }
            }

            // Runs after fields so the client and manager links are set last.
            TranslateToModelClientAndManagedBy(project, source, ActionType.Create);
            return project;
        }

        #endregion

        #region Update-specific methods

        /// <summary>
        /// Translates the given <paramref name="source"/> to our model for an update operation. This method uses the
        /// <see cref="m_originalModel"/> provided before being translated for an update operation.
        /// </summary>
        /// <exception cref="InvalidProjectTypeIdException">Thrown when the given <paramref name="source"/> model
        /// references an invalid project type.</exception>
        /// <exception cref="InvalidArgumentException">Thrown when populating fields.</exception>
        public ProjectModel TranslateForUpdate(ProjectData source)
        {
            // The original model is modified in place; a null original model throws on the first
            // change.
            ProjectModel project = m_originalModel;

            // Name and primary type change only when their update action is Change; other values
            // leave them as they are.
            if (UpdateAction(source.Name) == UpdateActionIndicator.Change)
                project.Row.ProjectName = source.Name.Value;

            if (UpdateAction(source.PrimaryType) == UpdateActionIndicator.Change)
                project.PrimaryType = FindProjectType(source.PrimaryType.Value);

            // Translate fields
            if (source.Fields != null)
            {
                var fieldTransslator = new ProjectFieldDataTranslator(project, m_requestContext);
                foreach (ProjectFieldData field in source.Fields)
                    fieldTransslator.TranslateToModel(field);
            }

            // Apply type changes
            if (source.Types != null && source.Types.Values != null)
            {
                // Types are changed one at a time by their own action; Add skips duplicates and
                // Remove takes out the matched type. Values with any other action are ignored.
                foreach (FieldValueData typeData in source.Types.Values)
                {
                    if (UpdateAction(typeData) == UpdateActionIndicator.Add)
                    {
                        project.Types.AddUnique(FindProjectType(typeData.Value));
                    }
                    else if (UpdateAction(typeData) == UpdateActionIndicator.Remove)
                    {
                        project.Types.Remove(FindProjectType(typeData.Value));
                    }
                }
            }

            TranslateToModelClientAndManagedBy(project, source, ActionType.Update);
            return project;
        }
        #endregion

        #region Helper methods

        /// <summary>
        /// Finds the desired column, extracts the value and removes it from the collection.
        /// </summary>
        private static FieldValueData RemoveField(DomainId definitionId, 
            IDictionary<DomainId, ProjectFieldData> fields)
        {
            FieldValueData retVal = null;

            ProjectFieldData fieldData;
            // The field is removed even when it has no values, so a later lookup no longer finds
            // it; the result is null in that case.
            if (fields.TryGetValue(definitionId, out fieldData))
            {
                if (fieldData.Values.Count > 0)
                    retVal = fieldData.Values[0];

                fields.Remove(definitionId);
            }

            return retVal;
        }

        /// <summary>
        /// Finds the project type with the given string <paramref name="sid"/>.
        /// </summary>
        /// <exception cref="InvalidProjectTypeIdException">Thrown when given an invalid project type id.</exception>
        private ProjectTypeModel FindProjectType(string sid)
        {
            DomainId id;
            // A bad format and an unknown id raise the same exception type with different details.
            if (!DomainId.TryParse(sid, out id))
                throw new InvalidProjectTypeIdException("Invalid id format: " + sid);

            ProjectTypeModel model;
            if (!m_projectTypes.TryGetValue(id, out model))
                throw new InvalidProjectTypeIdException(id);

            return model;
        }

        /// <summary>
        /// Translates all project types to the transport object.
        /// </summary>
        private ProjectFieldData TranslateAllTypes(ProjectModel source)
        {
            ProjectFieldData projectFieldData = null;

            IProjectFieldDefinition definition;
            // Type data goes out only for a fully populated model, and every value shares the one
            // edit right of the type field.
            if (source.IsPopulated(ProjectModel.PopulateFlags.All) &&
                source.FieldDefinitions.TryGetValue(InterActionConstants.ProjectFieldId.ProjectType, out definition))
            {
                bool editable = source.Rights.CheckEditRight(definition).Allowed;

                List<FieldValueData> valueData = new List<FieldValueData>();
                foreach (ProjectTypeModel type in source.Types)
                {
                    valueData.Add(
                        new FieldValueData
                        {
                            IsEditable = editable,
                            DisplayValue = type.Name,
                            Value = type.Id.ToString()

                        });
                }

                projectFieldData = new ProjectFieldData
                {
                    CanAdd = editable,
                    DefinitionId = InterActionConstants.ProjectFieldId.ProjectType.ToString(),
                    Values = valueData
                };
            }

            return projectFieldData;
        }

        public static UpdateActionIndicator UpdateAction(FieldValueData fieldValue)
        {
            UpdateActionIndicator retVal = UpdateActionIndicator.None;
            if (fieldValue != null && !string.IsNullOrEmpty(fieldValue.UpdateAction))
            {
                // Parsing ignores case, unlike the ExtensibleEnum parsing in the other
                // translators; an unknown name throws.
                retVal = (UpdateActionIndicator)System.Enum.Parse(typeof(UpdateActionIndicator),
                    fieldValue.UpdateAction, true);
            }

            return retVal;
        }

        #endregion
    }
}
