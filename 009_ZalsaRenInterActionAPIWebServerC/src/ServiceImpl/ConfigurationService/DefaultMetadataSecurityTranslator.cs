/*
 * Sets the security mode of the shared WebHttpBinding defaults from the row's Value when the
 * default binding is WebHttpBinding. It accepts the mode's name with exact casing first and falls
 * back to a case-insensitive match.
 */
using ZalsaRen.InterAction.API.Common.ServiceModel;
using ZalsaRen.InterAction.API.Data.DataSets;
using System;
using System.ServiceModel;
using System.ServiceModel.Description;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.ConfigurationService
{
    public class DefaultMetadataSecurityTranslator : BindingConfigRowTranslator
    {
        public DefaultMetadataSecurityTranslator(Data.DataSets.BindingConfigDataSet.BindingConfigRow row)
            : base(row)
        {
        }

        public override void TranslateValue()
        {
            if (Common.ServiceModel.EndpointBindingMetadata.GetInstance().DefaultBinding == Common.ServiceModel.EndpointBindingMetadata.BindingType.WebHttpBinding)
            {
                // Enum.IsDefined matches names exactly, so "Transport" takes this branch.
                // "transport" fails the check and is parsed ignoring case below, which also yields
                // Transport. A name that matches no mode in any casing throws ArgumentException.
                if (Enum.IsDefined(typeof(WebHttpSecurityMode), m_row.Value))
                {
                    Common.ServiceModel.EndpointBindingMetadata.GetInstance().WebHttpBindingDefaults.Security.Mode = (WebHttpSecurityMode)Enum.Parse(typeof(WebHttpSecurityMode), m_row.Value);
                }
                else
                {
                    Common.ServiceModel.EndpointBindingMetadata.GetInstance().WebHttpBindingDefaults.Security.Mode = (WebHttpSecurityMode)Enum.Parse(typeof(WebHttpSecurityMode), m_row.Value, true);
                }
            }
        }
    }
}
