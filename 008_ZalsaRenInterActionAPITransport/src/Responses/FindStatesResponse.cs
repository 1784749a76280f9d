/*
 * Returns the list of states from a find call and reports how many came back through GetItemCount.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    [DataContract(Namespace = REITransport.V1Namespace, Name = "FindStatesResponse")]
    public class FindStatesResponse : BaseResponse
    {
        #region Properties

        [DataMember(IsRequired = false, Order = 1)]
        public List<StateData> States { get; set; }

        #endregion

        /// <summary>
        /// Null when States is absent, otherwise its Count, so an empty list reports 0 and not
        /// null.
        /// </summary>
        public override int? GetItemCount()
        {
            if (this.States == null)
            {
                return null;
            }
            else
            {
                return this.States.Count;
            }
        }
    }
}
