/*
 * Defines the constraint payload for a user additional field, carried in
 * AdditionalFieldDefinitionData.UserConstraint.
 */
#region Using Directives

using System.Runtime.Serialization;

using ZalsaRen.InterAction.API.Common;

#endregion

namespace ZalsaRen.InterAction.API.Transport.Objects
{
    [DataContract(Namespace = Constants.NamespaceTransport, Name = "AdditionalFieldUserConstraintData")]
    public class AdditionalFieldUserConstraintData : AdditionalFieldConstraintData
    {
        /// <summary>
        /// Both allow-lists travel as single strings; this class neither splits nor checks them.
        /// </summary>
        [DataMember(Order = 1)]
        public string ActiveStatesAllowed { get; set; }

        [DataMember(Order = 1)]
        public string ProfessionalTypesAllowed { get; set; }

        [DataMember(Order = 1)]
        public string DefaultValue { get; set; }
    }
}
