/*
 * Converts between a transport type and a domain type in both directions, with a settable
 * Connection.
 */
namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    internal interface IBuilder<Transport, Domain>
    {
        Connection Connection { get; set; }

        Domain BuildDomainObject(Transport source);
        Transport BuildTransportObject(Domain source);
    }
}
