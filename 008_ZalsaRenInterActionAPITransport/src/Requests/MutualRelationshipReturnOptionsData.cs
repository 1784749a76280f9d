/*
 * Adds one nullable switch, IncludeContact, to ReturnOptionsData under its own contract namespace;
 * it is null when not sent.
 */
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
    [DataContract(
        Name = "MutualRelationshipReturnOptionsData",
        Namespace = "http://www.interaction.example/v1.1/API/Transport")]
    public class MutualRelationshipReturnOptionsData : ReturnOptionsData
    {
        [DataMember(Order = 1)]
        public bool? IncludeContact { get; set; }
    }
}
