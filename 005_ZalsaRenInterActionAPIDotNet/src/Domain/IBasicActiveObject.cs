using Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.DotNet.Domain
{
    /// <summary>
    /// The interface to describe basic behaviors of a active domain object.
    /// </summary>
    public interface IBasicActiveObject : IBasicObject
    {
        #region Public Properties
        /// <summary>
        /// Gets or sets active status of the object.
        /// </summary>
        bool IsActive { get; set; }
        #endregion Public Properties

    }
}
