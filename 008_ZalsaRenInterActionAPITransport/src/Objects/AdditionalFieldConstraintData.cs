/*
 * Declares the empty abstract base from which each typed constraint class shown here derives; it
 * adds no members to TransportDataObject.
 */
#region Using Directives

using System.Runtime.Serialization;

using ZalsaRen.InterAction.API.Common;

#endregion

namespace ZalsaRen.InterAction.API.Transport.Objects
{
    [DataContract(Namespace = Constants.NamespaceTransport, Name = "AdditionalFieldConstraintData")]
    public abstract class AdditionalFieldConstraintData : TransportDataObject
    {
    }
}
