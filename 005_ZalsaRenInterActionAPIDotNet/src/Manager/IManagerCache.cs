using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;

namespace ZalsaRen.InterAction.API.DotNet.Manager
{
    /// <summary>
    /// The interface to define a client cache lookup behavior.
    /// </summary>
    public interface IManagerCache
    {
        /// <summary>
        /// Check if the criteria is suitable for a cache lookup.
        /// </summary>
        /// <param name="critieria"></param>
        /// <returns></returns>
        bool IsSimpleQuery(IBasicIdCriteria critieria);
    }
}
