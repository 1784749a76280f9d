using System;

namespace ZalsaRen.InterAction.API.DotNet.Domain
{
    /// <summary>
    /// Represents the creation and modification information such as who created 
    /// or modified and when they modified.
    /// </summary>
    public class ModificationInfo
    {
        /// <summary>
        /// The user who created or modified
        /// </summary>
        public User User { get; internal set; }

        /// <summary>
        /// The date and time when created or modified
        /// </summary>
        public DateTime? DateTime { get; internal set; }

        /// <summary>
        /// Construct our string
        /// </summary>
        /// <returns>A string like: [datetime] + [user]</returns>
        public override string ToString()
        {
            // Starts empty, so if neither the date nor the user is set the result is an empty
            // string, never null.
            String dateTimeVal = String.Empty;

            if (DateTime.HasValue)
            {
                // The trailing space separates the date from the user name. It is also left in
                // place when User is null.
                dateTimeVal = DateTime.ToString() + " ";
            }

            if (this.User != null)
            {
                dateTimeVal += this.User.ToString();
            }

            return dateTimeVal;
        }
    }
}
