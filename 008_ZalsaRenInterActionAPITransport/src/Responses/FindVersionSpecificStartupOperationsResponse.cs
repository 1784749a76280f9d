/*
 * Returns the version-specific startup operations found, with no paging or total count, and
 * reports their number through GetItemCount.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    [DataContract(Namespace = REITransport.V1Namespace, Name = "FindVersionSpecificStartupOperationsResponse")]
    public class FindVersionSpecificStartupOperationsResponse : BaseResponse
    {
        #region Properties

        [DataMember(IsRequired = false, Order = 1)]
        public List<VersionSpecificStartupOperationData> VersionSpecificStartupOperations { get; set; }
        #endregion

        /// <summary>
        /// Same null-or-count rule as the other Find responses: no list gives null, and an empty
        /// list gives 0.
        /// </summary>
        public override int? GetItemCount() {
            if (this.VersionSpecificStartupOperations == null) {
                return null;
            } else {
                return this.VersionSpecificStartupOperations.Count;
            }
        }
    }
}
