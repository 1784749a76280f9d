/*
 * Ties ContactCategoryData to ContactCategory through IBuilder and adds no members of its own.
 */
using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    internal interface IContactCategoryBuilder : IBuilder<ContactCategoryData, ContactCategory>
    {
    }
}
