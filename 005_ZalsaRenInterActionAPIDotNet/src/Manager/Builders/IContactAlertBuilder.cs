using Interface.Foundation.Common;
using System.Collections.Generic;
using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    /// <summary>
    /// Contact alert builder that can take the alert's contact from a lookup.
    /// </summary>
    internal interface IContactAlertBuilder : IBuilder<ContactAlertData, ContactAlert>
    {
        ContactAlert BuildDomainObject(ContactAlertData transport, IDictionary<DomainId, Contact> contacts);
    }
}
