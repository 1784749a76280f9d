/*
 * Converts a single list constraint item between transport and domain form. The definition id and
 * item id are optional strings on the wire and DomainId values in the domain. The searchable flag,
 * name and active flag are copied as they are.
 */
namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    using ZalsaRen.InterAction.API.DotNet.Domain.Fields;
    using ZalsaRen.InterAction.API.Transport.Objects;
    using DomainObjects = ZalsaRen.InterAction.API.DotNet.Domain;
    using Interface.Foundation.Common;

    internal class AdditionalFieldListItemBuilder : Builder, IBuilder<AdditionalFieldListItemData, ListConstraintItem>
    {
        public ListConstraintItem BuildDomainObject(AdditionalFieldListItemData additionalFieldListItemData)
        {
            var additionalFieldListItem = new ListConstraintItem();

            // Each id is parsed only when present, so an item arriving without an id gets no id
            // rather than a DomainId.Parse call on null.
            if (additionalFieldListItemData.AdditionalFieldDefinitionId != null)
                additionalFieldListItem.FieldDefinitionId = DomainId.Parse(additionalFieldListItemData.AdditionalFieldDefinitionId);

            if (additionalFieldListItemData.Id != null)
                additionalFieldListItem.Id = DomainId.Parse(additionalFieldListItemData.Id);

            // The flags and the name are copied without checks, so an empty or null name passes
            // through unchanged.
            additionalFieldListItem.IsSearchable = additionalFieldListItemData.IsSearchable;
            additionalFieldListItem.Name = additionalFieldListItemData.Name;
            additionalFieldListItem.IsActive = additionalFieldListItemData.IsActive;

            return additionalFieldListItem;
        }

        public AdditionalFieldListItemData BuildTransportObject(ListConstraintItem additionalFieldListItem)
        {
            var transportData = new AdditionalFieldListItemData();

            // Ids are written back with ToString only when set; otherwise the transport strings
            // stay null.
            if (additionalFieldListItem.FieldDefinitionId != null)
                transportData.AdditionalFieldDefinitionId = additionalFieldListItem.FieldDefinitionId.ToString();

            if (additionalFieldListItem.Id != null)
                transportData.Id = additionalFieldListItem.Id.ToString();

            transportData.IsSearchable = additionalFieldListItem.IsSearchable;
            transportData.Name = additionalFieldListItem.Name;
            transportData.IsActive = additionalFieldListItem.IsActive;

            return transportData;
        }
    }
}
