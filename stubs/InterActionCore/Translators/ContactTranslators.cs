// Stands in for the core's contact overloads of ServerObjectTranslator (ZalsaRen.InterAction.API.Core.Translators):
// contact models, their phones, addresses, electronic addresses and field definitions copied into their 008
// transport classes; and its DataChangeManagementResultTranslator, which does the same for a contact change's result.
using System.Collections.Generic;
using System.Linq;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Core.Translators
{
    public static partial class ServerObjectTranslator
    {
        public static List<ContactData> TranslateToTransportList(List<ContactModel> contacts) => MapList<ContactData>(contacts);

        public static List<PhoneData> TranslateToTransportList(List<PhoneModel> phones) => MapList<PhoneData>(phones);

        public static PhoneData Translate(PhoneModel phone) => Map<PhoneData>(phone);

        public static List<AddressData> TranslateToTransportList(List<AddressModel> addresses) => MapList<AddressData>(addresses);

        public static AddressData Translate(AddressModel address) => Map<AddressData>(address);

        public static List<ElectronicAddressData> TranslateToTransportList(List<ElectronicAddressModel> addresses) => MapList<ElectronicAddressData>(addresses);

        public static ElectronicAddressData Translate(ElectronicAddressModel address) => Map<ElectronicAddressData>(address);

        public static List<DataChangeManagementResultData> TranslateToTransportList(List<DataChangeManagementResultModel> results)
        {
            var translator = new DataChangeManagementResultTranslator();
            return results.Select(translator.TranslateToTransport).ToList();
        }

        public static List<ContactAdditionalFieldDefinitionData> TranslateToTransportList(List<AdditionalFieldDefinitionModel> definitions) => MapList<ContactAdditionalFieldDefinitionData>(definitions);
    }

    public class DataChangeManagementResultTranslator
    {
        public DataChangeManagementResultData TranslateToTransport(DataChangeManagementResultModel model)
        {
            return new DataChangeManagementResultData { Result = model.ResultCode.ToString(), ContactId = model.ContactId?.ToString() };
        }
    }
}
