using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Transport.Objects;
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
    /// <summary>
    /// TransportDataObject representing a contact that is to be associated with the given user.
    /// </summary>
    [DataContract(Name = "UserAccountData", Namespace = Constants.ContractNamespaceV12)]
    public class UserAccountData : TransportDataObject
    {
        /// <summary>
        /// Optional. Creates a professional user (someone with a matter center) if set to true.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public bool? IsProfessional { get; set; }

        /// <summary>
        /// Optional. Users account can not be deleted, but rather deactivated, so this flag lets the server know whether
        /// to activate or deactivate.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public bool? IsActiveAccount { get; set; }

        /// <summary>
        /// Required. First name of the user.
        /// </summary>
        [DataMember(IsRequired = true, Order = 1)]
        public string FirstName { get; set; }

        /// <summary>
        /// Required. Last name of the user.
        /// </summary>
        [DataMember(IsRequired = true, Order = 1)]
        public string LastName { get; set; }

        /// <summary>
        /// Required. Login name for the user.
        /// </summary>
        [DataMember(IsRequired = true, Order = 1)]
        public string AccountName { get; set; }

        /// <summary>
        ///  Required. The user will be able to use this password to log into InterAction.
        /// </summary>
        [DataMember(IsRequired = true, Order = 1)]
        public string Password { get; set; }

        /// <summary>
        /// Optional. Allow administrator to supply the contactId to be associated with the user account. 
        /// If not set, new contact will be created as well.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string ContactId { get; set; }

        /// <summary>
        /// Optional. set number of Grace Logins users. Set it to zero if user doesn't need to change password after expire.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public short GraceLogins { get; set; }

        /// <summary>
        /// Required. Indicates if the Windows application should be available to the given user.
        /// </summary>
        [DataMember(IsRequired = true, Order = 1)]
        public bool? HasAccessToWindowsClient { get; set; }
    }
}
