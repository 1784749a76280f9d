using ZalsaRen.InterAction.API.DotNet.Exceptions;

namespace ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions
{
    /// <summary>
    /// Child class for project returnoption used for <see cref="Domain.Projects.EngagementProject"/>.
    /// </summary>
    public class EngagementReturnOptions : ProjectReturnOptions
    {
        /// <summary>
        /// Adds nothing to the project base, so a separate type stays available for engagement
        /// projects.
        /// </summary>
        public EngagementReturnOptions ()
        : base()
        {
        }
    }
}
