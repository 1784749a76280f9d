using Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria
{
    /// <summary>
    /// Interface to describe search criteria for an object with id and active state criteria.
    /// </summary>
    public interface IBasicActiveCriteria : IBasicIdCriteria
    {
        /// <summary>
        /// Gets or sets a nullable boolean value to specify including inactive rows or not.
        /// Null or false will not include inactive rows and True will include them.
        /// </summary>
        bool? IncludeInactive { get; set; }
    }
}
