/*
 * Returns the modules the caller is licensed for. After initializing with the token and request
 * id, it asks the project type director for licensed modules and translates each one with a
 * project type translator into the response list.
 */
using System.Linq;

using ZalsaRen.InterAction.API.Core.Translators;
using ZalsaRen.InterAction.API.Transport.Responses;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.ProjectService
{
    public class GetLicensedModulesImpl : BaseServiceImpl,
    IServiceMethodTokenOnlyImpl<GetLicensedModulesResponse>
    {
        public GetLicensedModulesResponse Execute(string token, string requestId)
        {
            Initialize(token, requestId);
            GetLicensedModulesResponse response = new GetLicensedModulesResponse();
            ProjectTypeTranslator translator = new ProjectTypeTranslator();
            response.LicensedModules = RequestContext.Directors.ProjectTypeDirector.GetLicensedModules().Select(projectType => translator.TranslateToTransport(projectType)).ToList();
            return response;
        }
    }
}
