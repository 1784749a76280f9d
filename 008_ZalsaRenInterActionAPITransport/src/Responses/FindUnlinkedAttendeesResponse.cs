/*
 * Returns unlinked attendees with an optional total count, and reports how many attendees this
 * response holds through GetItemCount.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    [DataContract(Namespace = REITransport.V1Namespace, Name = "FindUnlinkedAttendeesResponse")]
    public class FindUnlinkedAttendeesResponse : BaseResponse
    {
        #region Properties
        [DataMember(IsRequired = false, Order = 1)]
        public List<UnlinkedAttendeeData> UnlinkedAttendees { get; set; }

        /// <summary>
        /// Nullable and filled independently of the list, so a missing total stays null.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public int? TotalCount { get; set; }

        #endregion

        /// <summary>
        /// Null when UnlinkedAttendees is absent, otherwise its length, so an empty list reports 0.
        /// </summary>
        public override int? GetItemCount()
        {
            if (this.UnlinkedAttendees == null)
            {
                return null;
            }
            else
            {
                return this.UnlinkedAttendees.Count;
            }
        }
    }
}
