using Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.DotNet.Domain
{
    /// <summary>
    /// The interface to describe a domain object with an id.
    /// </summary>
    public interface IBasicObject
    {
        /// <summary>
        /// Gets or sets unique identifier for the object.
        /// </summary>
        DomainId Id { get; set; }
    }
}
