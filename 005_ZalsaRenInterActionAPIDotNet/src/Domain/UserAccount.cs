using System;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.DotNet.Domain;

namespace ZalsaRen.InterAction.API.DotNet.Domain
{
    /// <summary>
    /// Account information of user
    /// </summary>
    public class UserAccount
    {
        /// <summary>
        /// Name of user
        /// </summary>
        public String AccountName { get; set; }

        /// <summary>
        /// First name of user
        /// </summary>
        public String FirstName { get; set; }

        /// <summary>
        /// Last name of user
        /// </summary>
        public String LastName { get; set; }

        /// <summary>
        /// Client's contact ID
        /// </summary>
        public DomainId ContactId { get; set; }


        /// <summary>
        /// returns true if user's acocunt is active
        /// </summary>
        public Boolean IsActive { get; set; }


        /// <summary>
        /// returns true if user is professional user
        /// </summary>
        public Boolean IsProfessional { get; set; }

        /// <summary>
        /// returns true if user has process specific licence
        /// </summary>
        public Boolean IsProcessSpecific { get; set; }

        /// <summary>
        /// returns password associated to user
        /// </summary>
        public String Password { get; set; }

        /// <summary>
        /// returns number of times user can use password to log in after password expires
        /// </summary>
        public short GraceLogins { get; set; }
    }
}
