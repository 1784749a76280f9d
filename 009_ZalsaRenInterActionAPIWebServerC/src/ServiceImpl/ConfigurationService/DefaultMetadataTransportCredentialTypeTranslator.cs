/*
 * Sets the transport client credential type on the shared WebHttpBinding defaults from the row's
 * Value when the default binding is WebHttpBinding. Otherwise the row changes nothing.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Description;
using ZalsaRen.InterAction.API.Common.ServiceModel;
using ZalsaRen.InterAction.API.Data.DataSets;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.ConfigurationService
{
    public class DefaultMetadataTransportCredentialTypeTranslator : BindingConfigRowTranslator
    {
        public DefaultMetadataTransportCredentialTypeTranslator(Data.DataSets.BindingConfigDataSet.BindingConfigRow row)
            : base(row)
        {
        }

        public override void TranslateValue()
        {
            if (Common.ServiceModel.EndpointBindingMetadata.GetInstance().DefaultBinding == Common.ServiceModel.EndpointBindingMetadata.BindingType.WebHttpBinding)
            {
                // Enum.Parse is case-sensitive here, so "Windows" works while "windows" throws
                // ArgumentException, which ConfigurationImpl reports as an invalid value.
                Common.ServiceModel.EndpointBindingMetadata.GetInstance().WebHttpBindingDefaults.Security.Transport.ClientCredentialType = (HttpClientCredentialType)Enum.Parse(typeof(HttpClientCredentialType), m_row.Value);
            }
        }
    }
}
