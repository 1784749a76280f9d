using System.Linq;
using Xunit;
using ZalsaRen.InterAction.API.Core;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.ProjectService;

namespace Server.Tests
{
    public class ProjectServiceTests
    {
        private static string SignIn()
        {
            var session = new CoreSession();
            session.OpenSession("jsmith", "Welcome1");
            CoreSessionCache.Instance.Add(session);
            return session.Token;
        }

        [Fact]
        public void AddedProjectIsFoundByNameWithItsField()
        {
            string token = SignIn();
            var added = new AddProjectImpl().Execute(token, new AddProjectImpl.Parameters
            {
                Project = new ProjectData
                {
                    Name = new FieldValueData { Value = "Harbor Bridge Arbitration" },
                    PrimaryType = new FieldValueData { Value = "5101" },
                    Fields = new System.Collections.Generic.List<ProjectFieldData>
                    {
                        new ProjectFieldData { DefinitionId = "5701", Values = new System.Collections.Generic.List<FieldValueData> { new FieldValueData { Value = "Construction" } } }
                    }
                }
            });

            var found = new FindProjectsImpl().Execute(token, new FindProjectsImpl.Parameters { SearchCriteria = new ProjectSearchCriteriaData { Name = "Harbor Bridge" } });

            ProjectData project = found.Projects.Single();
            Assert.Equal(added.Id, project.Id);
            Assert.Equal("Construction", project.Fields.Single(f => f.DefinitionId == "5701").Values.Single().Value);
        }
    }
}
