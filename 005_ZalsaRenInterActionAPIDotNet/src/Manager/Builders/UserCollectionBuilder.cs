/*
 * Builds a UserCollection domain object from a ContactCollectionData transport object. It copies
 * the contact management system fields and the additional field names, parses the default
 * visibility indicator by enum name, and turns each per-field visibility record into a
 * FieldVisibilityItem.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.DotNet.Domain.ContactLists;
using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Common;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    internal class UserCollectionBuilder : Builder, IBuilder<ContactCollectionData, UserCollection>
    {
    

        #region IBuilder<ContactCollectionData,UserCollection> Members

        public UserCollection BuildDomainObject(ContactCollectionData source)
        {
            UserCollection destination = new UserCollection()
            {
                Id = DomainId.Parse(source.Id),
                Owner = new User() { Id = DomainId.Parse(source.UserId) },
                ContactManagementSystemAccountName = source.ContactManagementSystemAccountName,
                ContactManagementSystemCollectionId = source.ContactManagementSystemCollectionId,
                ContactManagementSystemCollectionSourceId = source.ContactManagementSystemCollectionSourceId,
                ContactManagementSystemServerName = source.ContactManagementSystemServerName,
                DefaultContactVisibilityIndicator = (ContactVisibilityIndicator) Enum.Parse(typeof(ContactVisibilityIndicator), source.DefaultContactVisibilityIndicator),
                DefaultRecieveFirmContactUpdates = source.DefaultReceiveFirmContactUpdates,
                DefaultUserFieldVisibility = new List<FieldVisibilityItem>(),
                AdditionalField1Name = source.AdditionalField1Name,
                AdditionalField2Name = source.AdditionalField2Name,
                AdditionalField3Name = source.AdditionalField3Name,
                AdditionalField4Name = source.AdditionalField4Name,
                

            };

            
            // The source list must not be null; an empty list leaves DefaultUserFieldVisibility
            // empty.
            foreach (UserContactFieldVisibilityData item in source.DefaultUserFieldVisibility)
            {
                // ItemIdentifier is the numeric value of the UserContactVisibleField member named
                // by ContactField, and ItemName keeps that name. Visible is true only when
                // VisibilityIndicator matches the Visible member's name exactly; any other text,
                // including a difference in case, gives false.
                destination.DefaultUserFieldVisibility.Add(new FieldVisibilityItem() { ItemIdentifier = Convert.ToInt32(Enum.Parse(typeof(UserContactVisibleField), item.ContactField)), ItemName = item.ContactField, Visible = item.VisibilityIndicator == FieldVisibilityIndicator.Visible.ToString() ? true : false });
            }

            return destination;
        }

        public ContactCollectionData BuildTransportObject(UserCollection source)
        {


            throw new NotImplementedException();



        }

        #endregion
    }
}
