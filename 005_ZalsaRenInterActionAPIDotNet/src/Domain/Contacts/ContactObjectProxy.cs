/*
 * Defines a Contact subtype that also implements IObjectProxy and adds no members of its own.
 */
using ZalsaRen.InterAction.API.DotNet.Domain.PhonesAndAddresses;

namespace ZalsaRen.InterAction.API.DotNet.Domain.Contacts
{
    internal class ContactObjectProxy : Contact, IObjectProxy
    {
        public ContactObjectProxy() : base()
        { }
    }
}
