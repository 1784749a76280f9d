/*
 * Sets NegotiateServiceCredential in the message security of the shared WebHttpBinding defaults
 * from the row's Value, only when WebHttpBinding is the default binding. Otherwise it does
 * nothing.
 */
using ZalsaRen.InterAction.API.Common.ServiceModel;
using ZalsaRen.InterAction.API.Data.DataSets;
using System;
using System.ServiceModel;
using System.ServiceModel.Description;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.ConfigurationService
{
    public class DefaultMetadataNegotiateServiceCredentialTranslator : BindingConfigRowTranslator
    {
        public DefaultMetadataNegotiateServiceCredentialTranslator(Data.DataSets.BindingConfigDataSet.BindingConfigRow row)
            : base(row)            
        {
        }

        public override void TranslateValue()
        {
            if (Common.ServiceModel.EndpointBindingMetadata.GetInstance().DefaultBinding == Common.ServiceModel.EndpointBindingMetadata.BindingType.WebHttpBinding)
            {
                // Boolean.Parse accepts "true" or "false" in any case, with surrounding whitespace
                // allowed. A value such as "1" or "yes" throws FormatException.
                Common.ServiceModel.EndpointBindingMetadata.GetInstance().WebHttpBindingDefaults.Security.Message.NegotiateServiceCredential = Boolean.Parse(m_row.Value);
            }
        }
    }
}
