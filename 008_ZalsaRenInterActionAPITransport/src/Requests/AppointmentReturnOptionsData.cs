using System;
using System.Runtime.Serialization;
using System.Text;
using ZalsaRen.InterAction.API.Common.Logging;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
    /// <summary>
    /// The available options for the resultant return set of Appointments.
    /// </summary>
    [DataContract(Name = "AppointmentReturnOptionsData", Namespace = "http://www.interaction.com/v1.0/API/Transport")]
    public class AppointmentReturnOptionsData : ReturnOptionsData
    {
        /// <summary>
        /// To return the Appointments' Notes or not; where TRUE means to include them.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public Boolean? IncludeNotes { get; set; }

        /// <summary>
        /// To return the Appointment's Originator Contact data or not; where TRUE means to include them.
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
            // A fresh builder per call keeps ToString free of shared state, so the summary can be
            // built from any thread that logs this object.
            var sb = new StringBuilder();

            // IncludeNotes is nullable, so the summary has to tell "not set" apart from an
            // explicit FALSE. The label string is typed by hand and must be updated if the
            // property is renamed.
            StringBuilderTools.Append(sb, IncludeNotes, "IncludeNotes", BracketIndicator.Square);

            // The result is meant as a readable log summary, not a serialized form of the
            // contract.
            return sb.ToString();
        }

        #endregion object method overrides
    }
}
