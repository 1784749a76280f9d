/*
 * Extends ReturnOptionsData with a switch for including the user's contact and with nested options
 * for how that contact is returned.
 */
using ZalsaRen.InterAction.API.Common.Logging;
using ZalsaRen.InterAction.API.Transport.Objects;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;


namespace ZalsaRen.InterAction.API.Transport.Requests
{
    /// <summary>
    /// Return options for user find operations.
    /// </summary>
    [DataContract(Name = "UserReturnOptionsData", Namespace = "http://www.crm-platform.example/v1.0/API/Transport")]
    public class UserReturnOptionsData : ReturnOptionsData
    {
        [DataMember(IsRequired = false, Order = 1)]
        public bool? IncludeContact { get; set; }

        /// <summary>
        /// This member has no IsRequired setting, which defaults to false, so it may also be absent
        /// and then stays null.
        /// </summary>
        [DataMember(Order = 1)]
        public ContactLimitedReturnOptionsData ContactReturnOptions { get; set; }
        /// <summary>
        /// ToString
        /// </summary>
        public override string ToString()
        {
            // Only IncludeContact is written. ContactReturnOptions and the base members are left
            // out of the text.
            var sb = new StringBuilder();
            StringBuilderTools.Append(sb, this.IncludeContact, "IncludeContact", BracketIndicator.Square);
            return sb.ToString();
        }
    }
}
