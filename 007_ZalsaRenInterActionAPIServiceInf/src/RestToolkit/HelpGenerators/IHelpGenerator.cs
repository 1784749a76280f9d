/*
 * Two help-rendering contracts take the same HelpDescription: one renders it to a string, the
 * other to a complete WCF Message.
 */
using System.ServiceModel.Channels;

namespace ZalsaRen.InterAction.API.ServiceInfrastructure.RestToolkit.HelpGenerators
{
    internal interface IHelpGenerator
    {
        string GenerateHelp(HelpDescription description);
    }

    internal interface IMainHelpGenerator
    {
        Message GenerateHelp(HelpDescription description);
    }
}
