using ZalsaRen.InterAction.API.DotNet.Exceptions;

namespace ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions
{
    /// <summary>
    /// Child class for project returnoption used for <see cref="Domain.Projects.MatterProject"/>.
    /// </summary>
    public class MatterReturnOptions : ProjectReturnOptions
    {
        /// <summary>
        /// Adds nothing to the project base, so a separate type stays available for matter
        /// projects.
        /// </summary>
        public MatterReturnOptions ()
        : base()
        {
        }
    }
}
