using System.Runtime.Serialization;
using System.Text;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Logging;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
    /// <summary>
    /// Data contract object for transporting project item portions to return from query
    /// </summary>
    [DataContract(Name = "ReturnOptionsData", Namespace = Constants.ContractNamespace)]
    public abstract class ReturnOptionsData : TransportDataObject
    {
        /// <summary>
        /// Flag to determine if the total number of results are returned
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        [TransportProperty(DefaultValue = false)]
        public bool? IncludeTotalCount { get; set; }

        /// <summary>
        /// Flag to determine if results portion of the query should be returned
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        [TransportProperty(DefaultValue = true)]
        public bool? IncludeQueryResults { get; set; }

        /// <summary>
        /// Sorting of the results
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public SortContextData SortContext { get; set; }


        #region override

        /// <summary>
        /// This overrides the base serializer-based text form with a compact list of name and value
        /// pairs. Members added by subclasses do not appear here unless the subclass overrides this
        /// method again.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(IncludeTotalCount, "IncludeTotalCount", BracketIndicator.DoubleQuote);
            sb.Append(IncludeQueryResults, "IncludeQueryResults", BracketIndicator.DoubleQuote);
            // SortContext is appended without quotes because it is a nested object with its own
            // text form.
            sb.Append(SortContext, "SortContext", BracketIndicator.None);
            return sb.ToString();
        }
        #endregion

    }
}
