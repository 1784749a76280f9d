/*
 * Help generator for request schemas that is not implemented: every GenerateHelp call throws
 * NotSupportedException.
 */
using System;
using System.ServiceModel.Channels;

namespace ZalsaRen.InterAction.API.ServiceInfrastructure.RestToolkit.HelpGenerators
{
    class RequestSchemaGenerator : IMainHelpGenerator
    {
        public Message GenerateHelp(HelpDescription description)
        {
            throw new NotSupportedException();
        }
    }
}
