/*
 * Returns a list of user defaults, without paging or a total count, and reports their number
 * through GetItemCount.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    [DataContract(Namespace = REITransport.V1Namespace, Name = "FindUserDefaultsResponse")]
    public class FindUserDefaultsResponse : BaseResponse
    {
        #region Properties

        [DataMember(IsRequired = false, Order = 1)]
        public List<UserDefaultData> UserDefaults { get; set; }

        #endregion

        /// <summary>
        /// A missing UserDefaults list gives null and an empty one gives 0, so the two cases stay
        /// distinct.
        /// </summary>
        public override int? GetItemCount()
        {
            if (this.UserDefaults == null)
            {
                return null;
            }
            else
            {
                return this.UserDefaults.Count;
            }
        }
    }
}
