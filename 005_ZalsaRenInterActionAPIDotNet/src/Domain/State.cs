using System.ServiceModel.Description;
using ZalsaRen.InterAction.API.DotNet.Exceptions;
using Interface.Foundation.Common;


namespace ZalsaRen.InterAction.API.DotNet.Domain
{
    /// <summary>
	/// A <see cref="State"/> is a single element of a larger object within the InterAction foundation
	/// class library.
	/// </summary>
    public class State : DomainObject, IBasicActiveObject, IBasicObject      
	{
        #region Public Properties


		/// <summary>
        /// The unique identifier for the country of this state.
		/// </summary>
        public DomainId CountryId { get; set; }

        /// <summary>
        /// The name for this state.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The abbreviated name for this state.
        /// </summary>
        public string Abbreviation { get; set; }

        /// <summary>
        /// A flag indicating that this state is active.
        /// </summary>
        public bool IsActive { get; set; }

        #endregion

        #region Interface Implementations

        /// <summary>
        /// Shows the state name, which may be null.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }



        #endregion

    }

}
