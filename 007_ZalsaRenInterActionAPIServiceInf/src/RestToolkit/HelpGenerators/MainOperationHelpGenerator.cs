/*
 * An operation-level generator whose template name and formatting both throw
 * NotImplementedException. GenerateHelp on it therefore fails on reading HelpTemplate, before any
 * resource is loaded.
 */
using System;
using ZalsaRen.InterAction.API.ServiceInfrastructure.Behaviors;
using System.ServiceModel.Description;
using System.ServiceModel.Web;
using System.ServiceModel.Channels;
using System.Xml.Schema;
using ZalsaRen.InterAction.API.ServiceInfrastructure.Provider;

namespace ZalsaRen.InterAction.API.ServiceInfrastructure.RestToolkit.HelpGenerators
{
    class MainOperationHelpGenerator : BaseMainHelpGenerator
    {

        public MainOperationHelpGenerator(ServiceEndpoint endpoint)
            : base(endpoint)
        {
        }

        #region IMainHelpGenerator Members

        protected override string HelpTemplate
        {
            get { throw new NotImplementedException(); }
        }

        protected override string FormatResponse(string responseText, HelpDescription helpDescription)
        {
            throw new NotImplementedException();
        }

        #endregion
    }

}
