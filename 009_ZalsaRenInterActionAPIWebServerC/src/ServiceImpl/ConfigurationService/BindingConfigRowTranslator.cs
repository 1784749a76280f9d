/*
 * Maps a binding configuration row to the object that applies it. ConstructTranslator picks a
 * subclass by the row's Property name, and each subclass's TranslateValue writes the row's Value
 * into the shared endpoint binding metadata. Each translator keeps its row in m_row from
 * construction until TranslateValue reads it.
 */
using System.Security.Authentication;
using ZalsaRen.InterAction.API.Data.DataSets;
using ZalsaRen.InterAction.API.Common;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Channels;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.ConfigurationService
{
    public abstract class BindingConfigRowTranslator : IMetadataTranslator
    {
        /// <summary>
        /// These are the values of a row's Property column. BindingType gets no translator in
        /// ConstructTranslator; ConfigurationImpl reads it in a separate first pass, so the other
        /// rows can check the default binding.
        /// </summary>
        public const string ConfigConnectionTypeProp = "BindingType";
        public const string ConfigSecurityModeProp = "SecurityMode";
        public const string ConfigOpenTimeoutProp = "OpenTimeout";
        public const string ConfigCloseTimeoutProp = "CloseTimeout";
        public const string ConfigReceiveTimeoutProp = "ReceiveTimeout";
        public const string ConfigSendTimeoutProp = "SendTimeout";
        public const string ConfigMaxSizeProp = "MaxReceivedMessageSize";
        public const string ConfigClientCredProp = "TransportClientCredentialType";
        public const string ConfigMsgClientCredProp = "MessageClientCredentialType";
        public const string ConfigNegotiateServiceCredProp = "NegotiateServiceCredential";

        /// <summary>
        /// The row this translator applies, set once in the constructor.
        /// </summary>
        protected Data.DataSets.BindingConfigDataSet.BindingConfigRow m_row;

        protected BindingConfigRowTranslator(Data.DataSets.BindingConfigDataSet.BindingConfigRow row)
        {
            m_row = row;
        }

        /// <summary>
        /// Each known property name yields a new translator. A name that is BindingType, unknown,
        /// or differs only in case (for example "sendtimeout") returns null, and ConfigurationImpl
        /// skips such rows.
        /// </summary>
        public static IMetadataTranslator ConstructTranslator(Data.DataSets.BindingConfigDataSet.BindingConfigRow row)
        {
            if (row.Property == ConfigSecurityModeProp)
                return new DefaultMetadataSecurityTranslator(row);
            if (row.Property == ConfigOpenTimeoutProp)
                return new DefaultMetadataOpenTimeOutTranslator(row);
            if (row.Property == ConfigCloseTimeoutProp)
                return new DefaultMetadataCloseTimeOutTranslator(row);
            if (row.Property == ConfigReceiveTimeoutProp)
                return new DefaultMetadataReceiveTimeOutTranslator(row);
            if (row.Property == ConfigSendTimeoutProp)
                return new DefaultMetadataSendTimeOutTranslator(row);
            if (row.Property == ConfigMaxSizeProp)
                return new DefaultMetadataMaxSizeTranslator(row);
            if (row.Property == ConfigClientCredProp)
                return new DefaultMetadataTransportCredentialTypeTranslator(row);
            if (row.Property == ConfigNegotiateServiceCredProp)
                return new DefaultMetadataNegotiateServiceCredentialTranslator(row);
            if (row.Property == ConfigMsgClientCredProp)
                return new DefaultMetadataMessageCredentialTypeTranslator(row);

            return null;
        }

        /// <summary>
        /// In the subclasses shown, a Value that fails to parse throws out of this call.
        /// </summary>
        public abstract void TranslateValue();
    }
}
