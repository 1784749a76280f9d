/*
 * Extends the contact lookup chain with nested address, phone and electronic-address creators.
 * TryGetAttribute first asks the additional-fields base class. If that misses, it checks whether
 * the lower-cased name starts with one of the three sub-prefixes, bare or after the module name. A
 * match is handed whole to the matching nested creator's Parse, which can throw on its own.
 */
using System;

using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Exceptions;
using ZalsaRen.InterAction.API.Common.Enumeration;

namespace ZalsaRen.InterAction.API.Common.AdvancedSearch
{
    public class ContactSearchExpressionWithAdditionalFieldsAndAPEsCreator : ContactSearchExpressionWithAdditionalFieldsCreatorBase
    {
        public ContactSearchExpressionWithAdditionalFieldsAndAPEsCreator()
        {
        }

        public ContactSearchExpressionWithAdditionalFieldsAndAPEsCreator(string Module) : base(Module) { }

        /// <summary>
        /// Prefixes are tested on lower-cased copies of both strings, so matching ignores case. For
        /// example, "Contact.Phone.Number" becomes "contact.phone.number", which starts with
        /// "contact.phone.", so Phone.Parse receives the original "Contact.Phone.Number".
        /// </summary>
        protected override SearchAttribute TryGetAttribute(string AttributeName)
        {
            SearchAttribute returnValue = base.TryGetAttribute(AttributeName);

            if (returnValue == null)
            {
                string loweredAttributeName = AttributeName.ToLower();
                string loweredModuleName = m_module.ToLower();

                if (loweredAttributeName.StartsWith("address.") || loweredAttributeName.StartsWith(loweredModuleName + ".address."))
                {
                    returnValue = Address.Parse(AttributeName);
                }
                else if (loweredAttributeName.StartsWith("phone.") || loweredAttributeName.StartsWith(loweredModuleName + ".phone."))
                {
                    returnValue = Phone.Parse(AttributeName);
                }
                else if (loweredAttributeName.StartsWith("electronicaddress.") || loweredAttributeName.StartsWith(loweredModuleName + ".electronicaddress."))
                {
                    returnValue = ElectronicAddress.Parse(AttributeName);
                }
            }

            return returnValue;
        }

        /// <summary>
        /// This behaves like the base Parse, but calls the TryGetAttribute override so that the
        /// sub-prefix names are included.
        /// </summary>
        public override SearchAttribute Parse(string AttributeName)
        {
            SearchAttribute returnValue = TryGetAttribute(AttributeName);

            if (returnValue == null)
            {
                throw new ErrorCodeWithParametersCommonException(ErrorCode.InvalidSearchAttribute, AttributeName);
            }

            return returnValue;
        }

        /// <summary>
        /// Every read creates a new creator rooted at m_module + ".Address". Phone and
        /// ElectronicAddress below follow the same pattern.
        /// </summary>
        public AddressSearchExpressionCreatorBase Address
        {
            get { return new AddressSearchExpressionCreatorBase(m_module + ".Address"); }
        }

        public PhoneSearchExpressionCreatorBase Phone
        {
            get { return new PhoneSearchExpressionCreatorBase(m_module + ".Phone"); }
        }

        public ElectronicAddressSearchExpressionCreatorBase ElectronicAddress
        {
            get { return new ElectronicAddressSearchExpressionCreatorBase(m_module + ".ElectronicAddress"); }
        }
    }
}
