/*
 * Describes which parts of each contact to return: address, phone and electronic-address flag
 * enums, contact state, firm or company info, and a firm preference, all sent to the transport as
 * strings or booleans.
 */
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Common.Enumeration;

namespace ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions
{
	public class ContactLimitedReturnOptions : ReturnOptions<ContactSortFields, ContactLimitedReturnOptionsData>
	{
		public ContactLimitedReturnOptions()
		{
            // Each flag enum starts at None, so a new instance asks for no address, phone or
            // electronic-address details until the caller sets them.
            AddressFlags = AddressFlags.None;
            PhoneFlags = Common.Enumeration.PhoneFlags.None;
            ElectronicAddressFlags = ElectronicAddressFlags.None;
            IncludeUserPersonFirmCompanyInfo = false;
		}
        public AddressFlags AddressFlags { get; set; }
        public PhoneFlags PhoneFlags { get; set; }
        public ElectronicAddressFlags ElectronicAddressFlags { get; set; }
        public bool IncludeContactState { get; set; }
        public bool IncludeUserPersonFirmCompanyInfo { get; set; }
        public UserFirmPreferenceIndicator UserFirmPreference { get; set; }

		internal override ContactLimitedReturnOptionsData BuildTransportReturnFields()
        {
            // Enums are sent as their ToString names; UserFirmPreference is never null, so an
            // unset one sends the name of its default value. No sort levels are included here.
            return new ContactLimitedReturnOptionsData()
            {
                AddressFlags = GetValueAsString(AddressFlags),
                PhoneFlags = GetValueAsString(PhoneFlags),
                ElectronicAddressFlags = GetValueAsString(ElectronicAddressFlags),
                IncludeContactState = IncludeContactState,
                IncludeUserPersonFirmCompanyInfo = IncludeUserPersonFirmCompanyInfo,
                UserFirmPreference = UserFirmPreference.ToString()
            };
		}
	}
}
