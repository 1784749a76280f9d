/*
 * Converts additional field values between core models and transport objects in both directions.
 * PopulateTransport and PopulateModel fill a destination object that the caller supplies. They
 * copy the definition id and build a fresh value list, handing each list entry to
 * TranslateToTransport or TranslateToModel, which create one new object per value. Identifiers
 * cross the boundary as strings. Outbound, they are written with ToString only when set; inbound,
 * they are parsed with DomainId.Parse only when the string is non-empty. The audit fields and
 * IsEditable travel only from model to transport, because the inbound path never reads them.
 */
using System.Collections.Generic;

using Interface.Foundation.Common;

using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Translators.Object
{
    /// <summary>
    /// Holds no state, so one instance can be reused. The contact and project translators derive
    /// from it and call PopulateTransport or PopulateModel before adding their own identifiers.
    /// </summary>
    public class AdditionalFieldDataTranslator
    {
        /// <summary>
        /// Populate a transport data object
        /// </summary>
        /// <param name="model">Source</param>
        /// <param name="data">Destination</param>
        public void PopulateTransport(AdditionalFieldModel model, AdditionalFieldData data)
        {
            //// DefinitionId => DefinitionId
            if (model.DefinitionId != null)
            {
                // When the model has no definition id, the destination's DefinitionId is not
                // touched, so a value already on the passed-in object stays.
                data.DefinitionId = model.DefinitionId.ToString();
            }

            //// Values => Values
            if (model.Values != null)
            {
                // A null model list leaves data.Values as it was, while an empty list produces an
                // empty transport list, so absence and emptiness stay distinguishable. Any list
                // already on data is replaced, not appended to.
                data.Values = new List<FieldValueData>();
                foreach (AdditionalFieldValueModel additionalFieldValueModel in model.Values)
                {
                    // Entries are translated one by one in source order: a model list of three
                    // values yields three FieldValueData objects at the same positions.
                    FieldValueData fieldValue = TranslateToTransport(additionalFieldValueModel);
                    data.Values.Add(fieldValue);
                }
            }
        }

        /// <summary>
        /// Populate a model object
        /// </summary>
        /// <param name="data">Additional Field data</param>
        /// <param name="model">Destination</param>
        public void PopulateModel(AdditionalFieldData data, AdditionalFieldModel model)
        {
            //// DefinitionId => DefinitionId
            if (!string.IsNullOrEmpty(data.DefinitionId))
            {
                // Null and empty strings are treated alike and skip parsing, leaving
                // model.DefinitionId unchanged.
                model.DefinitionId = DomainId.Parse(data.DefinitionId);
            }

            //// Values => Values
            if (data.Values != null)
            {
                model.Values = new List<AdditionalFieldValueModel>();
                foreach (FieldValueData fieldValue in data.Values)
                {
                    AdditionalFieldValueModel additionalFieldValueModel = TranslateToModel(fieldValue);
                    model.Values.Add(additionalFieldValueModel);
                }
            }
        }

        /// <summary>
        /// Translate the model to a corresponding object in transport
        /// </summary>
        /// <param name="model">Source</param>
        /// <returns>Destination</returns>
        public FieldValueData TranslateToTransport(AdditionalFieldValueModel model)
        {
            // Value, DisplayValue, SecondaryValue and RelatedData are copied as they are, while
            // identifier and timestamp fields are stringified only when non-null. An unset
            // identifier or timestamp therefore stays null in the transport object.
            FieldValueData data = new FieldValueData();

            //// Id => Id
            if (model.Id != null)
            {
                data.Id = model.Id.ToString();
            }

            //// Value => Value
            data.Value = model.Value;

            //// DisplayValue => DisplayValue
            data.DisplayValue = model.DisplayValue;

            //// SecondaryValue => SecondaryValue
            data.SecondaryValue = model.SecondaryValue;

            //// RelatedData => RelatedData
            data.RelatedData = model.RelatedData;

            //// CreateId => CreateId
            if (model.CreateId != null)
            {
                // CreateId, LastEditId and the two timestamps are written here but never read by
                // TranslateToModel, so a round trip through both methods drops them.
                data.CreateId = model.CreateId.ToString();
            }

            //// LastEditId => LastEditId
            if (model.LastEditId != null)
            {
                data.LastEditId = model.LastEditId.ToString();
            }

            //// CreateDateTime => CreateDateTime
            if (model.CreateDateTime != null)
            {
                data.CreateDateTime = model.CreateDateTime.ToString();
            }

            //// LastEditDateTime => LastEditDateTime
            if (model.LastEditDateTime != null)
            {
                data.LastEditDateTime = model.LastEditDateTime.ToString();
            }

            //// ExternalSystemId => ExternalSystemId
            if (model.ExternalSystemId != null)
            {
                data.ExternalSystemId = model.ExternalSystemId.ToString();
            }

            //// ExternalMultiValueSystemId => ExternalMultiValueSystemId
            if (model.ExternalMultiValueSystemId != null)
            {
                data.ExternalMultiValueSystemId = model.ExternalMultiValueSystemId.ToString();
            }

            //// ExternalSystemSourceId => ExternalSystemSourceId
            if (model.ExternalSystemSourceId != null)
            {
                data.ExternalSystemSourceId = model.ExternalSystemSourceId.ToString();
            }

            //// IsExternalSystemManaged => IsExternalSystemManaged
            data.IsExternalSystemManaged = model.IsExternalSystemManaged;

            //// IsEditable => IsEditable
            data.IsEditable = model.IsEditable;

            //// UpdateAction => UpdateAction
            data.UpdateAction = model.UpdateAction.ToString(); ;

            return data;
        }

        /// <summary>
        /// Translate the transport data to a corresponding object in model
        /// </summary>
        /// <param name="data">Source</param>
        /// <returns>Destination</returns>
        public AdditionalFieldValueModel TranslateToModel(FieldValueData data)
        {
            // Starts from a new model, so any field not assigned below keeps the model type's
            // default, including UpdateAction when the transport string is empty.
            AdditionalFieldValueModel model = new AdditionalFieldValueModel();

            //// Id => Id
            if (!string.IsNullOrEmpty(data.Id))
            {
                model.Id = DomainId.Parse(data.Id);
            }

            //// Value => Value
            model.Value = data.Value;

            //// DisplayValue => DisplayValue
            model.DisplayValue = data.DisplayValue;

            //// SecondaryValue => SecondaryValue
            model.SecondaryValue = data.SecondaryValue;

            //// RelatedData => RelatedData
            model.RelatedData = data.RelatedData;

            //// ExternalSystemId => ExternalSystemId
            if (!string.IsNullOrEmpty(data.ExternalSystemId))
            {
                // Each external identifier is parsed independently; an empty string for one leaves
                // only that property unset.
                model.ExternalSystemId = DomainId.Parse(data.ExternalSystemId);
            }

            //// ExternalMultiValueSystemId => ExternalMultiValueSystemId
            if (!string.IsNullOrEmpty(data.ExternalMultiValueSystemId))
            {
                model.ExternalMultiValueSystemId = DomainId.Parse(data.ExternalMultiValueSystemId);
            }

            //// ExternalSystemSourceId => ExternalSystemSourceId
            if (!string.IsNullOrEmpty(data.ExternalSystemSourceId))
            {
                model.ExternalSystemSourceId = DomainId.Parse(data.ExternalSystemSourceId);
            }

            //// IsExternalSystemManaged => IsExternalSystemManaged
            model.IsExternalSystemManaged = data.IsExternalSystemManaged;

            //// UpdateAction => UpdateAction
            if (!string.IsNullOrEmpty(data.UpdateAction))
            {
                // Unlike AdditionalFieldDefinitionDataTranslator.PopulateModel, no None default is
                // assigned here when the string is empty.
                model.UpdateAction = ExtensibleEnum<UpdateActionIndicator>.Parse(data.UpdateAction);
            }

            return model;
        }
    }
}
