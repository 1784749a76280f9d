/*
 * Converts a list field constraint, made of an optional default item id and a list of items,
 * between transport and domain form. The default id is parsed from a string or written back as
 * one. Each item is converted by an AdditionalFieldListItemBuilder taken from the connection's
 * builder factory, or created directly when there is no connection.
 */
namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    using System.Collections.Generic;
    using ZalsaRen.InterAction.API.Transport.Objects;
    using ZalsaRen.InterAction.API.DotNet.Domain.Fields;
    using DomainObjects = ZalsaRen.InterAction.API.DotNet.Domain;
    using Interface.Foundation.Common;

    internal class AdditionalFieldListConstraintBuilder : Builder, IBuilder<AdditionalFieldListConstraintData, ListConstraint>
    {
        public ListConstraint BuildDomainObject(AdditionalFieldListConstraintData additionalFieldListConstraintData)
        {
            var additionalFieldListConstraint = new ListConstraint();

            // A null DefaultValueId leaves the domain default unset instead of being passed to
            // DomainId.Parse.
            if (additionalFieldListConstraintData.DefaultValueId != null)
                additionalFieldListConstraint.DefaultValueId = DomainId.Parse(additionalFieldListConstraintData.DefaultValueId);

            // Values is replaced by a new list filled in transport order. ListItems must not be
            // null, or the foreach throws.
            additionalFieldListConstraint.Values = new List<ListConstraintItem>();
            foreach (AdditionalFieldListItemData listItem in additionalFieldListConstraintData.ListItems)
                additionalFieldListConstraint.Values.Add(CreateAdditionalFieldListItemBuilder().BuildDomainObject(listItem));

            return additionalFieldListConstraint;
        }

        public AdditionalFieldListConstraintData BuildTransportObject(ListConstraint additionalFieldListConstraint)
        {
            var transportData = new AdditionalFieldListConstraintData();

            if (additionalFieldListConstraint.DefaultValueId != null)
                transportData.DefaultValueId = additionalFieldListConstraint.DefaultValueId.ToString();

            // ListItems is rebuilt in the order of Values, which likewise must not be null.
            transportData.ListItems = new List<AdditionalFieldListItemData>();
            foreach (ListConstraintItem listItem in additionalFieldListConstraint.Values)
                transportData.ListItems.Add(CreateAdditionalFieldListItemBuilder().BuildTransportObject(listItem));

            return transportData;
        }

        /// <summary>
        /// When Connection is set, the item builder comes from its BuilderFactory; otherwise a new
        /// one is made. Both loops request a builder once per item.
        /// </summary>
        private AdditionalFieldListItemBuilder CreateAdditionalFieldListItemBuilder()
        {
            if (this.Connection != null)
                return this.Connection.BuilderFactory.GetAdditionalFieldListItemBuilder();

            return new AdditionalFieldListItemBuilder();
        }
    }
}
