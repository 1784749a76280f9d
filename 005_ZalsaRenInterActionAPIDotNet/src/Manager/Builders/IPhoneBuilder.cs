/*
 * Specializes IBuilder for PhoneData and Phone, adding a transport build that also receives a
 * Contact.
 */
using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;
using ZalsaRen.InterAction.API.DotNet.Domain.PhonesAndAddresses;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    internal interface IPhoneBuilder : IBuilder<PhoneData, Phone>
    {
        PhoneData BuildTransportObject(Phone source, Contact contact);
    }
}
