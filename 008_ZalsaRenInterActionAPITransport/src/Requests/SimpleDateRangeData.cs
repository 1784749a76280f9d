/*
 * Holds a from/to date pair as strings and renders both ends as labelled text through
 * StringBuilderTools from the Common.Logging namespace.
 */
using ZalsaRen.InterAction.API.Common.Logging;
using ZalsaRen.InterAction.API.Transport.Objects;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;


namespace ZalsaRen.InterAction.API.Transport.Requests
{
    [DataContract(Name = "SimpleDateRangeData", Namespace = "http://www.crm-platform.example/v1.0/API/Transport")]
    public class SimpleDateRangeData : TransportDataObject
    {
        [DataMember(IsRequired = false, Order = 1)]
        public string FromDate { get; set; }

        /// <summary>
        /// Dates travel as plain strings, and nothing here parses them or compares them, so a
        /// ToDate earlier than FromDate is not rejected.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string ToDate { get; set; }

        /// <summary>
        /// ToString
        /// </summary>
        public override string ToString()
        {
            var sb = new StringBuilder();
            // The labels passed are FromDateTime and ToDateTime, so the text differs from the
            // property names.
            StringBuilderTools.Append(sb, this.FromDate, "FromDateTime", BracketIndicator.Square);
            StringBuilderTools.Append(sb, this.ToDate, "ToDateTime", BracketIndicator.Square);
            return sb.ToString();
        }
    }

}
