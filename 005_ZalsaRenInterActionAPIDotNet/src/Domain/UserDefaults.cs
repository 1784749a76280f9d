using Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.DotNet.Domain
{
    /// <summary>
    /// Holds one named user default with its value for a user. Both the name and the value are kept
    /// as plain strings.
    /// </summary>
    public class UserDefaults : DomainObject
    {
        /// <summary>
        /// Gets/Sets the user id
        /// </summary>
        public DomainId UserId
        {
            get;
            set;
        }

        /// <summary>
        /// Gets/Sets the user default id
        /// </summary>
        public DomainId UserDefaultId
        {
            get;
            set;
        }

        /// <summary>
        /// Gets/Sets the user default name
        /// </summary>
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Gets/Sets the user default value
        /// </summary>
        public string Value
        {
            get;
            set;
        }

        /// <summary>
        /// Overridden ToString
        /// </summary>
        /// <returns>User default name</returns>
        public override string ToString()
        {
            // Returns null when Name is not set.
            return Name;
        }
    }
}
