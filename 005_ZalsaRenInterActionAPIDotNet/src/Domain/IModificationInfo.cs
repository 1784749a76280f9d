/*
 * Exposes the creation and last-modification ModificationInfo values as read-only properties.
 */
namespace ZalsaRen.InterAction.API.DotNet.Domain
{
    internal interface IModificationInfo
    {
        ModificationInfo Created { get; }
        ModificationInfo LastModified { get; }
    }
}
