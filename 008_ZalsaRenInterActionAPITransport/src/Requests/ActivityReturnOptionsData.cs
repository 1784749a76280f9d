using System;
using System.Runtime.Serialization;
using System.Text;
using ZalsaRen.InterAction.API.Common.Logging;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
    /// <summary>
    /// The available options for the resultant return set of Activities.
    /// </summary>
    [DataContract(Name = "ActivityReturnOptionsData", Namespace = "http://www.interaction.com/v1.0/API/Transport")]
    public class ActivityReturnOptionsData : ReturnOptionsData
    {
        /// <summary>
        /// To return the Activity Notes or not; where TRUE means to include them.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public Boolean? IncludeNotes { get; set; }

        /// <summary>
        /// To return the Activity's Originator Contact data or not; where TRUE means to include them.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public Boolean? IncludeOriginatorContact { get; set; }

        /// <summary>
        /// Contact limited data return options.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public ContactLimitedReturnOptionsData OriginatorContactReturnOptions { get; set; }

        #region object method overrides

        /// <summary>
        /// Returns a formatted string of the class' properties.
        /// </summary>
        /// <returns>A formatted string of the class' properties.</returns>
        public override String ToString()
        {
            // The builder is local to the call, so repeated or concurrent ToString calls do not
            // interfere with one another.
            var sb = new StringBuilder();

            // IncludeNotes is a nullable Boolean, so an unset value stays distinct from an
            // explicit FALSE in the logged text. The "IncludeNotes" label is a literal and does
            // not follow renames.
            StringBuilderTools.Append(sb, IncludeNotes, "IncludeNotes", BracketIndicator.Square);

            // The returned text is a log summary of the options, not a serialized copy of the
            // request.
            return sb.ToString();
        }

        #endregion object method overrides
    }
}
