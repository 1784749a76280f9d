/*
 * Builds access-rights entries for a list of projects. The request is validated, each id string in
 * SearchCriteria.ProjectIds is parsed into a DomainId, and the project director searches by those
 * ids with paging set to All. Each project model found is then translated into one
 * MyProjectAccessRightsData. The response therefore holds one entry per project the find returns,
 * not one per id requested.
 */
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Core.Translators;
using System.Collections.Generic;
using System.Linq;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;
using ZalsaRen.InterAction.API.Core.Directors;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.ProjectService
{
    public class FindMyProjectSecurityImpl : BaseServiceImpl,
        IServiceMethodTokenAndRequestImpl<FindMyProjectSecurityImpl.Parameters, FindMyProjectSecurityResponse>
    {
        public FindMyProjectSecurityResponse Execute(
            string token,
            Parameters request)
        {
            Initialize(token, request.RequestId);

            FindMyProjectSecurityTranslateValidator validator = new FindMyProjectSecurityTranslateValidator();
            validator.Validate(request);

            ProjectSearchCriteriaModel searchCriteria = new ProjectSearchCriteriaModel();
            // Select is lazy, so each id is parsed only when the List constructor on the next line
            // enumerates it; an unparsable id fails there.
            var projectIds = request.SearchCriteria.ProjectIds.Select(projectId => DomainId.Parse(projectId));
            searchCriteria.Ids = new List<DomainId>(projectIds);

            // Only All is set on the paging options; no page size or page context is given.
            PagingOptionsModel pagingOptionsModel = new PagingOptionsModel()
            {
                All = true
            };

            ProjectDirector projectDirector = RequestContext.Directors.ProjectDirector;
            // The second argument and sortContext are both passed as null.
            ProjectDirector.FindResult projects = 
                projectDirector.FindProjects(searchCriteria, null, pagingOptionsModel, sortContext : null);

            MyProjectAccessRightsTranslator translator = new MyProjectAccessRightsTranslator();
            FindMyProjectSecurityResponse response = new FindMyProjectSecurityResponse()
            {
                MyProjectAccessRights= new List<MyProjectAccessRightsData>(projects.ProjectModels.Select(project=>translator.TranslateToTransport(project)))
            };

            return response;
        }

        public class Parameters : BaseRequest
        {
            public ProjectSecuritySearchCriteriaData SearchCriteria { get; set; }
        }
    }
}
