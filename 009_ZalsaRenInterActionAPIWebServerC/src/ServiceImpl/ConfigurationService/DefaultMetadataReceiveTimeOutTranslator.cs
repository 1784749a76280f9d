/*
 * Sets ReceiveTimeout on the shared WebHttpBinding defaults from the row's Value whenever
 * WebHttpBinding is the default binding. Under other bindings the row has no effect.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Description;
using ZalsaRen.InterAction.API.Common.ServiceModel;
using ZalsaRen.InterAction.API.Data.DataSets;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.ConfigurationService
{
    public class DefaultMetadataReceiveTimeOutTranslator : BindingConfigRowTranslator
    {
        public DefaultMetadataReceiveTimeOutTranslator(Data.DataSets.BindingConfigDataSet.BindingConfigRow row)
            : base(row)
        {
        }

        public override void TranslateValue()
        {
            if (Common.ServiceModel.EndpointBindingMetadata.GetInstance().DefaultBinding == Common.ServiceModel.EndpointBindingMetadata.BindingType.WebHttpBinding)
            {
                // A value such as "00:10:00" gives ten minutes. An unparsable string throws
                // FormatException.
                Common.ServiceModel.EndpointBindingMetadata.GetInstance().WebHttpBindingDefaults.ReceiveTimeout = TimeSpan.Parse(m_row.Value);
            }
        }
    }
}
