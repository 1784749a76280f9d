/*
 * Maps additional field definitions between transport and core models, delegating each of the
 * seven typed constraints to its own constraint translator. PopulateModel and PopulateTransport
 * fill a destination supplied by the caller rather than returning a new object. Inbound, nullable
 * flags are collapsed with GetValueOrDefault, UpdateAction falls back to None, and DataType is
 * parsed without an emptiness check. Outbound, Id, DataType and UpdateAction are stringified
 * unconditionally, while audit fields and DictionariedFieldId are written only when set. Those
 * audit fields, DictionariedFieldId and IsSystem are never read back on the inbound path.
 */
using Interface.Foundation.Common;

using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Translators.Object
{
    /// <summary>
    /// Translates Additional Field Definition's data into model and vice versa.
    /// </summary>
    public class AdditionalFieldDefinitionDataTranslator : AbstractDataTranslator
    {
        /// <summary>
        /// Populate a model object
        /// </summary>
        /// <param name="data">Source</param>
        /// <param name="model">Destination</param>
        public void PopulateModel(AdditionalFieldDefinitionData data, AdditionalFieldDefinitionModel model)
        {
            //// Id  => Id
            if (!string.IsNullOrEmpty(data.Id))
            {
                // Id is optional on the way in: null or empty leaves model.Id untouched. DataType,
                // a few lines below, is parsed with no such check, so the transport object must
                // carry it.
                model.Id = DomainId.Parse(data.Id);
            }

            //// Name => Name
            model.Name = data.Name;

            //// Description => Description
            model.Description = data.Description;

            //// DataType => DataType
            model.DataType = ExtensibleEnum<DataType>.Parse(data.DataType);

            //// IsActive => IsActive
            model.IsActive = data.IsActive.GetValueOrDefault();

            //// IsMultiValue => IsMultiValue
            model.IsMultiValue = data.IsMultiValue.GetValueOrDefault();

            //// IsMultiValueUnique => IsMultiValueUnique
            model.IsMultiValueUnique = data.IsMultiValueUnique;

            //// UsesSecondaryField => UsesSecondaryField
            model.UsesSecondaryField = data.UsesSecondaryField.GetValueOrDefault();

            //// SecondaryFieldName => SecondaryFieldName
            model.SecondaryFieldName = data.SecondaryFieldName;

            //// UpdateAction => UpdateAction
            if (string.IsNullOrEmpty(data.UpdateAction))
            {
                // An absent UpdateAction becomes None rather than staying at the model default.
                // The flags above behave in a similar way: a null IsActive, IsMultiValue or
                // UsesSecondaryField becomes false through GetValueOrDefault, so a request
                // omitting IsActive yields an inactive definition.
                model.UpdateAction = UpdateActionIndicator.None;
            }
            else
            {
                // Otherwise the string is parsed as an UpdateActionIndicator, and
                // PopulateTransport writes the model value back with ToString.
                model.UpdateAction = ExtensibleEnum<UpdateActionIndicator>.Parse(data.UpdateAction);
            }

            //// BooleanConstraint => BooleanConstraint
            if (data.BooleanConstraint != null)
            {
                // Each constraint is translated only when present, and a null one leaves the
                // model's constraint property as it was. A fresh translator is created per
                // constraint and discarded after use.
                AdditionalFieldBooleanConstraintDataTranslator translator = new AdditionalFieldBooleanConstraintDataTranslator();
                model.BooleanConstraint = translator.TranslateToModel(data.BooleanConstraint);
            }

            //// DateConstraint => DateConstraint
            if (data.DateConstraint != null)
            {
                AdditionalFieldDateConstraintDataTranslator translator = new AdditionalFieldDateConstraintDataTranslator();
                model.DateConstraint = translator.TranslateToModel(data.DateConstraint);
            }

            //// IntegerConstraint => IntegerConstraint
            if (data.IntegerConstraint != null)
            {
                AdditionalFieldIntegerConstraintDataTranslator translator = new AdditionalFieldIntegerConstraintDataTranslator();
                model.IntegerConstraint = translator.TranslateToModel(data.IntegerConstraint);
            }

            //// DecimalConstraint => DecimalConstraint
            if (data.DecimalConstraint != null)
            {
                // Integer and decimal constraints use separate translators, so changing one
                // numeric mapping does not affect the other.
                AdditionalFieldDecimalConstraintDataTranslator translator = new AdditionalFieldDecimalConstraintDataTranslator();
                model.DecimalConstraint = translator.TranslateToModel(data.DecimalConstraint);
            }

            //// UserConstraint => UserConstraint
            if (data.UserConstraint != null)
            {
                // The user constraint path has the same shape, so adding another constraint kind
                // needs a matching block here and in PopulateTransport.
                AdditionalFieldUserConstraintDataTranslator translator = new AdditionalFieldUserConstraintDataTranslator();
                model.UserConstraint = translator.TranslateToModel(data.UserConstraint);
            }

            //// ListConstraint => ListConstraint
            if (data.ListConstraint != null)
            {
                AdditionalFieldListConstraintDataTranslator translator = new AdditionalFieldListConstraintDataTranslator();
                model.ListConstraint = translator.TranslateToModel(data.ListConstraint);
            }

            //// StringConstraint => StringConstraint
            if (data.StringConstraint != null)
            {
                // No constraint is checked against DataType here, so a definition of any type can
                // carry any combination of the seven.
                AdditionalFieldStringConstraintDataTranslator translator = new AdditionalFieldStringConstraintDataTranslator();
                model.StringConstraint = translator.TranslateToModel(data.StringConstraint);
            }
        }

        /// <summary>
        /// Populate a transport data object
        /// </summary>
        /// <param name="model">Source</param>
        /// <param name="data">Destination</param>
        public void PopulateTransport(AdditionalFieldDefinitionModel model, AdditionalFieldDefinitionData data)
        {
            //// Id => Id
            data.Id = model.Id.ToString();

            //// Name => Name
            data.Name = model.Name;

            //// Description => Description
            data.Description = model.Description;

            //// DataType => DataType
            data.DataType = model.DataType.ToString();

            //// IsActive => IsActive
            data.IsActive = model.IsActive;

            //// IsMultiValue => IsMultiValue
            data.IsMultiValue = model.IsMultiValue;

            //// IsMultiValueUnique => IsMultiValueUnique
            data.IsMultiValueUnique = model.IsMultiValueUnique;

            //// UsesSecondaryField => UsesSecondaryField
            data.UsesSecondaryField = model.UsesSecondaryField;

            //// SecondaryFieldName => SecondaryFieldName
            data.SecondaryFieldName = model.SecondaryFieldName;

            //// UpdateAction => UpdateAction
            data.UpdateAction = model.UpdateAction.ToString();

            //// CreateDateTime => CreateDateTime
            if (model.CreateDateTime != null)
            {
                // Audit timestamps and ids are copied outward only when the model has them,
                // leaving the transport string null otherwise. PopulateModel has no matching step,
                // so client-sent values for these fields do not reach the model.
                data.CreateDateTime = model.CreateDateTime.ToString();
            }

            //// CreateId => CreateId
            if (model.CreateId != null)
            {
                data.CreateId = model.CreateId.ToString();
            }

            //// LastEditDateTime => LastEditDateTime
            if (model.LastEditDateTime != null)
            {
                data.LastEditDateTime = model.LastEditDateTime.ToString();
            }

            //// LastEditId  => LastEditId
            if (model.LastEditId != null)
            {
                data.LastEditId = model.LastEditId.ToString();
            }

            //// DictionariedFieldId => DictionariedFieldId
            if (model.DictionariedFieldId != null)
            {
                // DictionariedFieldId, like the audit fields, appears only on this outbound path
                // and is skipped when null.
                data.DictionariedFieldId = model.DictionariedFieldId.ToString();
            }

            //// BooleanConstraint => BooleanConstraint
            if (model.BooleanConstraint != null)
            {
                // Outbound constraint mapping mirrors PopulateModel: the same seven translators
                // and the same null skip, with each result coming from TranslateToTransport.
                AdditionalFieldBooleanConstraintDataTranslator translator = new AdditionalFieldBooleanConstraintDataTranslator();
                data.BooleanConstraint = translator.TranslateToTransport(model.BooleanConstraint);
            }

            //// DateConstraint => DateConstraint
            if (model.DateConstraint != null)
            {
                AdditionalFieldDateConstraintDataTranslator translator = new AdditionalFieldDateConstraintDataTranslator();
                data.DateConstraint = translator.TranslateToTransport(model.DateConstraint);
            }

            //// IntegerConstraint => IntegerConstraint
            if (model.IntegerConstraint != null)
            {
                AdditionalFieldIntegerConstraintDataTranslator translator = new AdditionalFieldIntegerConstraintDataTranslator();
                data.IntegerConstraint = translator.TranslateToTransport(model.IntegerConstraint);
            }

            //// DecimalConstraint => DecimalConstraint
            if (model.DecimalConstraint != null)
            {
                AdditionalFieldDecimalConstraintDataTranslator translator = new AdditionalFieldDecimalConstraintDataTranslator();
                data.DecimalConstraint = translator.TranslateToTransport(model.DecimalConstraint);
            }

            //// UserConstraint => UserConstraint
            if (model.UserConstraint != null)
            {
                AdditionalFieldUserConstraintDataTranslator translator = new AdditionalFieldUserConstraintDataTranslator();
                // The order of these blocks has no effect on the result, since each one writes a
                // different property of data.
                data.UserConstraint = translator.TranslateToTransport(model.UserConstraint);
            }

            //// ListConstraint => ListConstraint
            if (model.ListConstraint != null)
            {
                AdditionalFieldListConstraintDataTranslator translator = new AdditionalFieldListConstraintDataTranslator();
                data.ListConstraint = translator.TranslateToTransport(model.ListConstraint);
            }

            //// StringConstraint => StringConstraint
            if (model.StringConstraint != null)
            {
                AdditionalFieldStringConstraintDataTranslator translator = new AdditionalFieldStringConstraintDataTranslator();
                // IsSystem is copied last and only in this direction, so a value sent by a client
                // never reaches the model through PopulateModel.
                data.StringConstraint = translator.TranslateToTransport(model.StringConstraint);
            }

            //// IsSystem => IsSystem
            data.IsSystem = model.IsSystem;
        }
    }
}
