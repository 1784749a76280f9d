/*
 * Converts contact relationships between RelationshipModel and RelationshipData. Outgoing, each id
 * is sent as its string form and the update action is reset to DEFAULT. Incoming, optional ids are
 * parsed only when supplied, and the update action is read only for update requests. A zero
 * OriginatedBy is replaced with the REST API application id.
 */
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Common;


namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Translators.Object
{
    public class RelationshipDataTranslator : AbstractDataTranslator, IModelToDataTranslator<RelationshipModel, RelationshipData>
    {
        /// <summary>
        /// Method that converts a model to a Transport Object
        /// </summary>
        public RelationshipData TranslateToTransport(RelationshipModel model)
        {
            RelationshipData transportObj = new RelationshipData();
            transportObj.Id = model.Id.ToString();
            transportObj.ContactId = model.ContactId.ToString();
            transportObj.RelatedContactId = model.RelatedContactId.ToString();
            transportObj.RelationshipTypeId = model.RelationshipTypeId.ToString();
            transportObj.ConverseRelationshipId = model.ConverseRelationshipId.ToString();
            transportObj.OriginatedBy = model.OriginatedBy;
            transportObj.IsPrivate = model.IsPrivate;
            transportObj.IsFormer = model.IsFormer;
            transportObj.StrengthLevelId = model.StrengthLevelId.ToString();
            transportObj.CalculatedStrength = model.CalculatedStrength;

            // CalculatedStrengthLevelId is the only id checked for null on the way out; when it is
            // null the transport field stays unset.
            if (model.CalculatedStrengthLevelId != null)
            {
                transportObj.CalculatedStrengthLevelId = model.CalculatedStrengthLevelId.ToString();
            }

            transportObj.Description = model.Description;
            transportObj.ExternalSystemId1 = model.ExternalSystemId1.ToString();
            transportObj.ExternalSystemId2 = model.ExternalSystemId2.ToString();
            transportObj.ExternalSystemSourceId = model.ExternalSystemSourceId.ToString();
            transportObj.IsExternalSystemManaged = model.IsExternalSystemManaged;
            transportObj.CreateDateTime = model.CreateDateTime.ToString();
            transportObj.CreateId = model.CreateId.ToString();
            transportObj.LastEditDateTime = model.LastEditDateTime.ToString();
            transportObj.LastEditId = model.LastEditId.ToString();
            // The outgoing action is DEFAULT whatever the model holds, so it is never copied from
            // the model.
            transportObj.UpdateAction = UpdateActionIndicator.DEFAULT.ToString();

            return transportObj;

        }

        /// <summary>
        /// Method that converts a Transport Object to a Model
        /// </summary>

        public RelationshipModel TranslateToModel(RelationshipData data, ActionType actionContext)
        {
            RelationshipModel modelObj = new RelationshipModel();

            // For any actionContext other than UPDATE, the model's UpdateAction is not set here.
            // Within UPDATE, an empty string gives DEFAULT, and any other text goes through
            // ExtensibleEnum parsing.
            if (actionContext == ActionType.UPDATE)
            {
                if (string.IsNullOrEmpty(data.UpdateAction))
                    modelObj.UpdateAction = UpdateActionIndicator.DEFAULT;
                else
                    modelObj.UpdateAction = ExtensibleEnum<UpdateActionIndicator>.Parse(data.UpdateAction);
            }

            // Id is skipped only when null. RelatedContactId, ConverseRelationshipId and the two
            // strength level ids are skipped when null or empty.
            if (data.Id != null)
            {
                modelObj.Id = DomainId.Parse(data.Id);
            }
            if (!string.IsNullOrEmpty(data.RelatedContactId))
            {
                modelObj.RelatedContactId = DomainId.Parse(data.RelatedContactId);
            }
            // ContactId and RelationshipTypeId are parsed with no check, unlike the optional ids
            // around them.
            modelObj.ContactId = DomainId.Parse(data.ContactId);
            modelObj.RelationshipTypeId = DomainId.Parse(data.RelationshipTypeId);
            if (!string.IsNullOrEmpty(data.ConverseRelationshipId))
            {
                modelObj.ConverseRelationshipId = DomainId.Parse(data.ConverseRelationshipId);
            }
            modelObj.OriginatedBy = data.OriginatedBy;
            // For example, an OriginatedBy of 0 in the request becomes the REST API's application
            // id, while a non-zero value such as 5 is kept as is.
            if (modelObj.OriginatedBy == 0)
            {
                modelObj.OriginatedBy = InterActionConstants.ApplicationId.RESTAPI.SingleId;
            }
            modelObj.IsPrivate = data.IsPrivate;
            modelObj.IsFormer = data.IsFormer;
            modelObj.CalculatedStrength = data.CalculatedStrength;
            
            if (!string.IsNullOrEmpty(data.StrengthLevelId))
            {
                modelObj.StrengthLevelId = DomainId.Parse(data.StrengthLevelId);
            }
            if (!string.IsNullOrEmpty(data.CalculatedStrengthLevelId))
            {
                modelObj.CalculatedStrengthLevelId = DomainId.Parse(data.CalculatedStrengthLevelId);
            }

            modelObj.Description = data.Description;
            // The external ids are skipped only when null, so an empty string is still passed to
            // DomainId.Parse.
            if (data.ExternalSystemId1 != null)
            {
                modelObj.ExternalSystemId1 = DomainId.Parse(data.ExternalSystemId1);
            }
            if (data.ExternalSystemId2 != null)
            {
                modelObj.ExternalSystemId2 = DomainId.Parse(data.ExternalSystemId2);
            }
            if (data.ExternalSystemSourceId != null)
            {
                modelObj.ExternalSystemSourceId = DomainId.Parse(data.ExternalSystemSourceId);
            }
            modelObj.IsExternalSystemManaged = data.IsExternalSystemManaged;
            

            return modelObj;

        }

    }
}
