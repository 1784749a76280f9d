/*
 * Exposes a UserContactHelper instance through a single read-only property.
 */
namespace ZalsaRen.InterAction.API.DotNet.Domain.Contacts
{
    internal interface IUserContactHelper
    {
        UserContactHelper UserContactHelper { get; }
    }
}
