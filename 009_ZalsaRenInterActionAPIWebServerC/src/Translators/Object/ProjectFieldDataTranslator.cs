/*
 * Moves project field values between ProjectFieldModel and ProjectFieldData in both directions.
 * Outgoing, each model value becomes a FieldValueData, and the project's edit right for the field
 * becomes CanAdd. Incoming, TranslateToModel finds or creates the field on the target project and
 * dispatches on the definition type to the master or custom path. Both paths end in
 * TranslateTransportToModel, which writes the value text, the secondary value and, for
 * unit-of-measure fields, a unit id found through the request's directors. Incoming translation
 * needs the two-argument constructor and changes the target project in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Core;
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Core.Translators;
using ZalsaRen.InterAction.API.Data.DataSets;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using static ZalsaRen.InterAction.API.Data.DataSets.ProjectCustomFieldValueDataSet;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Translators.Object
{
    public class ProjectFieldDataTranslator : AbstractDataTranslator, IModelToDataTranslator<ProjectFieldModel, ProjectFieldData>
    {
        /// <summary>
        /// Supplies the directors used to look up units of measure when an incoming value carries a
        /// unit id.
        /// </summary>
        private CoreRequest m_requestContext;
        /// <summary>
        /// Receives all incoming values; a new project gains fields in its Fields map, and its Row
        /// decides whether it counts as new.
        /// </summary>
        private ProjectModel m_targetModel;
        public ProjectFieldDataTranslator(ProjectModel targetModel, CoreRequest requestContext)
        {
            m_requestContext = requestContext;
            m_targetModel = targetModel;
        }
        /// <summary>
        /// Leaves both fields unset; TranslateToTransport reads neither of them, but
        /// TranslateToModel needs the target project.
        /// </summary>
        public ProjectFieldDataTranslator()
        {
        }

        public ProjectFieldData TranslateToTransport(ProjectFieldModel source)
        {
            List<FieldValueData> fieldValues = new List<FieldValueData>();

            foreach (var value in source.Values)
            {
                // RelatedData always holds the related id as a string; for a unit-of-measure field
                // that is the unit's id, which TranslateToModel takes back.
                string relatedData = value.GetRelatedId().ToString();
                // Id stays null when the model value has no id, and the audit fields are sent as
                // their ToString text.
                FieldValueData fieldValue = new FieldValueData
                {
                    Id = value.Id != null ? value.Id.ToString(): null,
                    IsEditable = value.EditRight.Allowed,
                    Value = value.StringValue,
                    SecondaryValue = value.SecondaryValue,
                    RelatedData = relatedData,
                    DisplayValue = value.DisplayValue,
                    CreateDateTime = value.CreateDateTime.ToString(),
                    CreateId = value.CreateId.ToString(),
                    LastEditDateTime = value.LastEditDateTime.ToString(),
                    LastEditId = value.LastEditId.ToString()
                };
                fieldValues.Add(fieldValue);
            }

            // CanAdd comes from the project's edit right for the whole field definition, while
            // each value's IsEditable above comes from that value's own edit right.
            bool isEditable = source.Project.Rights.CheckEditRight(source.Definition).Allowed;
            {
                ProjectFieldData fieldSummary = new ProjectFieldData
                {
                    CanAdd = isEditable,
                    DefinitionId = source.Definition.Id.ToString(),
                    Values = fieldValues
                };

                return fieldSummary;
            }


        }

        /// <summary>
        /// Applies one transport field to m_targetModel and always returns null, so the result is
        /// the change made to the project. A missing field is created only when the project is new
        /// and has a definition with that id in its FieldDefinitions. On an existing project, or
        /// with an unknown definition, a missing field is skipped without error.
        /// </summary>
        public ProjectFieldModel TranslateToModel(ProjectFieldData source)
        {
            DomainId definitionId = DomainId.Parse(source.DefinitionId);
            ProjectFieldModel fieldToUpdate = null;

            if ((!m_targetModel.Fields.TryGetValue(definitionId, out fieldToUpdate)) &&
                    (IsProjectNew()) &&
                    (m_targetModel.FieldDefinitions.TryGetValue(definitionId, out IProjectFieldDefinition projectFieldDefiniton)))
            {
                fieldToUpdate = new ProjectFieldModel
                {
                    Definition = projectFieldDefiniton,
                    Project = m_targetModel
                };
                // Registers the new field under its definition id, so a later lookup for the same
                // definition finds it instead of creating a second one.
                m_targetModel.Fields[definitionId] = fieldToUpdate;
            }

            if ((object)fieldToUpdate != null)
            {
                // A definition of any other type falls through and leaves the field unchanged.
                switch (fieldToUpdate.Definition)
                {
                    case ProjectMasterFieldDefinitionModel masterDef:
                        {
                            TranslateMasterFieldValue(source, fieldToUpdate);
                        }
                        break;
                    case ProjectCustomFieldDefinitionModel customDef:
                        {
                            TranslateCustomFieldValues(source, fieldToUpdate);
                     
                        }
                        break;
                }
            }
            return null;
        }

        /// <summary>
        /// Multi-value fields follow each value's action. Add creates a value, Update overwrites
        /// the value with the matching id, and Delete removes it; an id with no match is skipped.
        /// Single-value fields read only the first transport value and act only on Update,
        /// overwriting the field's one value or creating it if absent. On a new project the action
        /// is ignored: every value is added, or the single value is written.
        /// </summary>
        private void TranslateCustomFieldValues(ProjectFieldData source, ProjectFieldModel targetField)
        {
            // All values created in this call get their rows in this one table.
            ProjectCustomFieldValueDataTable newValueTable = new ProjectCustomFieldValueDataTable();
            // Drops that named constraint from the new table, so the rows added below are not
            // checked against it.
            newValueTable.Constraints.Remove("Constraint_ProjCustomId");
            ProjectCustomFieldDefinitionModel customDefinition = (ProjectCustomFieldDefinitionModel)targetField.Definition;
            if (customDefinition.IsMultiValue)
            {
                foreach (FieldValueData transportFieldValue in source.Values)
                {
                    UpdateActionIndicator updateAction = ProjectTranslator.UpdateAction(transportFieldValue);
                    if (this.IsProjectNew() || updateAction == UpdateActionIndicator.Add )
                    {
                        ProjectCustomFieldValue modelFieldValue = this.CreateCustomFieldValue(newValueTable, customDefinition);
                        this.TranslateTransportToModel(transportFieldValue, modelFieldValue);
                        targetField.Values.Add(modelFieldValue);
                    }
                    else if (updateAction == UpdateActionIndicator.Update)
                    {
                        IProjectFieldValue modelFieldValue = this.FindModelFieldValue(transportFieldValue, targetField);
                        if (modelFieldValue != null)
                        {
                            this.TranslateTransportToModel(transportFieldValue, modelFieldValue);
                        }
                    }
                    else if (updateAction == UpdateActionIndicator.Delete)
                    {
                        IProjectFieldValue modelFieldValue = this.FindModelFieldValue(transportFieldValue, targetField);
                        if (modelFieldValue != null)
                        {
                            targetField.Values.Remove(modelFieldValue);
                        }
                    }
                }
            }
            else
            {
                // Values after the first are ignored for a single-value field, and an empty list
                // changes nothing.
                FieldValueData transportFieldValue = source.Values.FirstOrDefault();
                if(transportFieldValue != null)
                {
                    UpdateActionIndicator updateAction = ProjectTranslator.UpdateAction(transportFieldValue);
                    // On an existing project, Add, Delete and any other action are ignored for a
                    // single-value field.
                    if (this.IsProjectNew() || updateAction == UpdateActionIndicator.Update)
                    {
                        IProjectFieldValue modelFieldValue = targetField.Values.FirstOrDefault();
                        if (modelFieldValue == null)
                        {
                            modelFieldValue = this.CreateCustomFieldValue(newValueTable, customDefinition);
                            targetField.Values.Populate(modelFieldValue);
                        }

                        this.TranslateTransportToModel(transportFieldValue, modelFieldValue);
                    }
                }
            }
        }

        /// <summary>
        /// Adds a blank row to the shared table and wraps it as a value tied to the given
        /// definition and the target project.
        /// </summary>
        private ProjectCustomFieldValue CreateCustomFieldValue(
                ProjectCustomFieldValueDataTable newValueTable,
                ProjectCustomFieldDefinitionModel customDefinition)
        {
            ProjectCustomFieldValueRow newValue = newValueTable.NewProjectCustomFieldValueRow();
            newValueTable.AddProjectCustomFieldValueRow(newValue);
            // Leaves the new row in the Unchanged state rather than Added before it is wrapped.
            newValue.AcceptChanges();
            return new ProjectCustomFieldValue(customDefinition, this.m_targetModel, newValue);
        }

        /// <summary>
        /// Returns the field's value whose id equals the parsed transport id, or null when none
        /// matches.
        /// </summary>
        private IProjectFieldValue FindModelFieldValue(
                FieldValueData transportFieldValue,
                ProjectFieldModel targetField)
        {
            DomainId transportFieldValueId = DomainId.Parse(transportFieldValue.Id);
            IProjectFieldValue modelFieldValue = targetField.Values.FirstOrDefault(val => val.Id == transportFieldValueId);
            return modelFieldValue;
        }

        /// <summary>
        /// Every applied transport value is written into the master field's first existing value.
        /// On an existing project only Update, Add and Delete are applied, so DEFAULT values are
        /// skipped. When two values are applied, the second overwrites the first.
        /// </summary>
        private void TranslateMasterFieldValue(ProjectFieldData source, ProjectFieldModel modelField)
        {
            ProjectMasterFieldDefinitionModel definition = (ProjectMasterFieldDefinitionModel)modelField.Definition;
            foreach (FieldValueData transportFieldValue in source.Values)
            {
                if(IsProjectNew() ||
                   (ProjectTranslator.UpdateAction(transportFieldValue) == UpdateActionIndicator.Update) || 
                   (ProjectTranslator.UpdateAction(transportFieldValue) == UpdateActionIndicator.Add) || 
                   (ProjectTranslator.UpdateAction(transportFieldValue) == UpdateActionIndicator.Delete))
                {
                    IProjectFieldValue fieldValue = modelField.Values.FirstOrDefault();
                    TranslateTransportToModel(transportFieldValue, fieldValue);
                }
            }
          
        }

        /// <summary>
        /// StringValue is always overwritten, even with null. SecondaryValue is written only when
        /// the definition uses a secondary field. RelatedData is read only when it is present and
        /// the field is a unit of measure; for any other data type it is ignored.
        /// </summary>
        private void TranslateTransportToModel(FieldValueData transportFieldValue,
                                              IProjectFieldValue fieldValue)
        {
            fieldValue.StringValue = transportFieldValue.Value;
            if (fieldValue.FieldDefinition.UsesSecondaryField)
            {
                fieldValue.SecondaryValue = transportFieldValue.SecondaryValue;
            }

            if (transportFieldValue.RelatedData != null)
            {
                switch (fieldValue.FieldDefinition.DataType)
                {
                    case Common.Enumeration.ProjectFieldDataType.UNIT_OF_MEASURE:
                        {
                            // The search includes inactive units, so an inactive unit's id is
                            // still accepted. The match compares each unit id's string form with
                            // RelatedData.
                            UnitOfMeasureDirector director = m_requestContext.Directors.UnitOfMeasureDirector;
                            // On input RelatedData is the unit's id, as on output.
                            // An unknown id throws, and the value's related id is not changed.
                            DomainId uomInstanceId = director.FindUnitsOfMeasure(new UnitOfMeasureSearchCriteriaModel(new UnitOfMeasureSearchCriteriaData { IncludeInactive = true })).FirstOrDefault(unit => unit.Id.ToString() == transportFieldValue.RelatedData)?.Id;
                            if (uomInstanceId == null)
                            {
                                InvalidArgumentException.Throw("Could not find appopriate unit of measure based on Id.");
                            }
                            fieldValue.SetRelatedId(uomInstanceId);
                        }
                        break;
                }
            }
            
        
        }

        /// <summary>
        /// A project counts as new while its data row has no id.
        /// </summary>
        private bool IsProjectNew()
        {
            return m_targetModel.Row.IsIdNull();
        }

    }
}
