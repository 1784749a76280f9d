using Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria
{
    /// <summary>
    /// Interface to describe search criteria with an id.
    /// </summary>
    public interface IBasicIdCriteria : IBasicCriteria
    {
        /// <summary>
        /// Gets or sets id related to the result.
        /// </summary>
        DomainId Id { get; set; }
    }
}
