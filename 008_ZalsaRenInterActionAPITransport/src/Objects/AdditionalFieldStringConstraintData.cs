/*
 * Defines the constraint payload for a text additional field, carried in
 * AdditionalFieldDefinitionData.StringConstraint.
 */
#region Using Directives

using System.Runtime.Serialization;

using ZalsaRen.InterAction.API.Common;

#endregion

namespace ZalsaRen.InterAction.API.Transport.Objects
{
    [DataContract(Namespace = Constants.NamespaceTransport, Name = "AdditionalFieldStringConstraintData")]
    public class AdditionalFieldStringConstraintData : AdditionalFieldConstraintData
    {
        [DataMember(Order = 1)]
        public bool IsMultiline { get; set; }

        /// <summary>
        /// Nullable, so an absent limit stays null rather than 0; IsMultiline is a plain bool that
        /// reads false when absent.
        /// </summary>
        [DataMember(Order = 1)]
        public int? MaximumLength { get; set; }

        [DataMember(Order = 1)]
        public string DefaultValue { get; set; }
    }
}
