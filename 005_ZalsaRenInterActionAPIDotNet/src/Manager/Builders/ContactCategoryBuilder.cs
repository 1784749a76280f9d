/*
 * Maps contact categories between transport and domain form, copying only the Id and Name.
 */
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
	internal class ContactCategoryBuilder : Builder, IContactCategoryBuilder
	{
		/// <remarks/>
		public ContactCategory BuildDomainObject(ContactCategoryData transport)
		{
			return new ContactCategory
				       {
					       Id = DomainId.Parse(transport.Id),
					       Name = (transport.Name)
				       };
		}

		/// <remarks/>
		public ContactCategoryData BuildTransportObject(ContactCategory domainObject)
		{
			// A null domain Id becomes a null transport Id, while BuildDomainObject parses the
			// transport Id without a null check.
			return new ContactCategoryData
				       {
					       Id = (domainObject.Id != null ? domainObject.Id.ToString() : null),
					       Name = domainObject.Name
				       };
		}
	}
}
