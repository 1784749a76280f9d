/*
 * Limits what contact data a response returns: a user or firm preference and three flag sets, each
 * carried as a string tied by EnumProperty to an enumeration and default, plus two nullable
 * include switches whose default is recorded as false through TransportProperty.
 */
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Transport.Objects;
using Enumeration = ZalsaRen.InterAction.API.Common.Enumeration;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
    [DataContract(
    Name = "ContactLimitedReturnOptionsData",
    Namespace = "http://www.interaction.example/v1.0/API/Transport")]
    public class ContactLimitedReturnOptionsData : TransportDataObject
    {
        /// <summary>
        /// The property is a string, so the serializer itself accepts any text; the enumeration
        /// type and DefaultValue are only recorded in the attribute.
        /// </summary>
        [EnumProperty(typeof(Enumeration.UserFirmPreferenceIndicator), DefaultValue = Enumeration.UserFirmPreferenceIndicator.None)]
        [DataMember(Order = 1)]
        public string UserFirmPreference { get; set; }

        [EnumProperty(typeof(Enumeration.AddressFlags), DefaultValue = Enumeration.AddressFlags.Count_NoPreferences_NotNet)]
        [DataMember(Order = 1)]
        public string AddressFlags { get; set; }

        [EnumProperty(typeof(Enumeration.PhoneFlags), DefaultValue = Enumeration.PhoneFlags.Count_NoPreferences_NotNet)]
        [DataMember(Order = 1)]
        public string PhoneFlags { get; set; }

        [EnumProperty(typeof(Enumeration.ElectronicAddressFlags), DefaultValue = Enumeration.ElectronicAddressFlags.Count_NoPreferences_NotNet)]
        [DataMember(Order = 1)]
        public string ElectronicAddressFlags { get; set; }

        /// <summary>
        /// DataMember without IsRequired leaves the member optional; a missing element reads as
        /// null, while the attribute records false as the default.
        /// </summary>
        [TransportProperty(DefaultValue = false)]
        [DataMember(Order = 1)]
        public bool? IncludeContactState { get; set; }

        [TransportProperty(DefaultValue = false)]
        [DataMember(Order = 1)]
        public bool? IncludeUserPersonFirmCompanyInfo { get; set; }
    }
}
