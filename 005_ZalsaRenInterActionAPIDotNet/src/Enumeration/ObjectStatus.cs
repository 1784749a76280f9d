using System.Linq;

namespace ZalsaRen.InterAction.API.DotNet.Enumeration
{
    /// <summary>
    /// The enumeration values for describing DomainObject object's status
    /// </summary>
    public enum ObjectStatus
    {
        /// <summary>
        /// New domain object not based on loaded from server.
        /// </summary>
        New,

        /// <summary>
        /// Ghost domain object from server like how it is loaded from server,
        /// but this type of domains objects are always read-only as in ghost state.
        /// </summary>
        Ghost,

        /// <summary>
        /// The domain object is during the loading process.
        /// </summary>
        Loading,

        /// <summary>
        /// The domain object is loaded from server.
        /// </summary>
        Loaded
    }
}
