/*
 * Specializes IBuilder for ContactData and Contact, adding a transport build that takes a
 * UserFirmScopeIndicator and a method that fills an existing ContactData instead of creating one.
 */
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    internal interface IContactBuilder : IBuilder<ContactData, Contact>
    {
        ContactData BuildTransportObject(Contact source, UserFirmScopeIndicator indicator);
        void PopulateTransportObject(ContactData target, Contact source);
    }
}
