using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Transport.Objects;
using System;
using System.Runtime.Serialization;
using System.Xml.XPath;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
    /// <summary>
    /// Data contract object for transporting project item portions to return from query
    /// </summary>
    [DataContract(Name = "ProjectSummaryReturnOptions", Namespace = Constants.ContractNamespace)]
    public class ProjectSummaryReturnOptionsData : ReturnOptionsData
    {
        /// <summary>
        /// This is a bit set, so values combine. For example, Opportunities | Matters = 3.
        /// </summary>
        [DataMember(Order = 1)]
        public IncludeFlags IncludeFlagsValue { get; set; }

        /// <summary>
        /// Plugin include flag. 
        /// </summary>
        [Flags]
        public enum IncludeFlags
        {
            Opportunities = 1 << 0,
            Matters = 1 << 1,
            Engagements = 1 << 2,
            WonOpportunities = 1 << 3, //This flag will be used for only project detail and project type summary API calls.
            /// <summary>
            /// All sets the low 16 bits, which is 65535. It covers these four flags and any added
            /// later below bit 16.
            /// </summary>
            All = (1 << 16) - 1,
        }
    }
}
