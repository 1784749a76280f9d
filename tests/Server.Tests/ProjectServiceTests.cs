/*
 * Exercises the project services end to end through their Impl classes, each called with a token
 * from SignIn and a Parameters object built from transport data types. Most tests write through an
 * Add or Save service and read back through the matching Find service, so each assertion checks
 * state left by an earlier call in the same test. One test instead drives
 * ProjectFieldDataTranslator directly over in-memory models, with no service call after the
 * session is opened. Every project added here uses primary type "5101", and names carry a Guid
 * wherever a test must not pick up projects left by other tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.Core;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.ProjectService;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Translators.Object;
using static Server.Tests.CoreSignIn;

namespace Server.Tests
{
    public class ProjectServiceTests
    {
        [Fact]
        public void AddedProjectIsFoundByNameWithItsField()
        {
            string token = SignIn();
            // The project is added with one custom field value under definition "5701", so the
            // later find can prove that field values are stored with the project and returned with
            // it.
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

            // The search names only the start of the project name, so a partial name is enough to
            // find it.
            var found = new FindProjectsImpl().Execute(token, new FindProjectsImpl.Parameters { SearchCriteria = new ProjectSearchCriteriaData { Name = "Harbor Bridge" } });

            // Single throws on zero or on more than one match, so the test also requires the
            // partial name to select exactly this project.
            ProjectData project = found.Projects.Single();
            Assert.Equal(added.Id, project.Id);
            // The field is picked by its definition id rather than by position, so other fields
            // returned with the project do not affect the check.
            Assert.Equal("Construction", project.Fields.Single(f => f.DefinitionId == "5701").Values.Single().Value);
        }
    
        /// <summary>
        /// Adds a project with only a name and type "5101" and returns the Id string that the
        /// service assigns, which the other tests pass to later calls.
        /// </summary>
        private static string AddProject(string token, string name)
        {
            return new AddProjectImpl().Execute(token, new AddProjectImpl.Parameters
            {
                Project = new ProjectData { Name = new FieldValueData { Value = name }, PrimaryType = new FieldValueData { Value = "5101" } }
            }).Id;
        }

        [Fact]
        public void MemberIsAddedFoundUpdatedAndRemoved()
        {
            string token = SignIn();
            string project = AddProject(token, "Member Matter " + Guid.NewGuid());
            // The contact is added through the core director, not a service Impl, so the cached
            // session behind the token is fetched and wrapped in a CoreRequest first.
            var session = CoreSessionCache.Instance.GetByToken(token);
            string contact = new CoreRequest(session).Directors.ContactDirector.AddContact(
                new ContactModel { FirstName = "Lena", LastName = "Ortiz", ContactEntityType = ContactEntityTypeIndicator.Person }, ContactHookUp.None).FirmContactId.ToString();

            Assert.True(new AddContactToProjectImpl().Execute(token, new AddContactToProjectImpl.Parameters { ProjectId = project, FirmContactId = contact, Responsibility = "Lead" }).IsSuccessful);
            // A delegate is used so that each assertion runs a fresh query and sees the membership
            // as it stands after the preceding update or removal.
            Func<List<ProjectMemberData>> members = () => new FindProjectMembersImpl().Execute(token, new FindProjectMembersImpl.Parameters { SearchCriteria = new ProjectMemberSearchCriteriaData { ProjectId = project } }).ProjectMembers;
            Assert.Equal("Lead", members().Single().ProjectResponsibility);

            // The update names the member twice, by ProjectId and ContactId on the parameters and
            // again inside ProjectMemberToUpdate, and the test keeps both the same.
            new UpdateProjectMemberImpl().Execute(token, new UpdateProjectMemberImpl.Parameters { ProjectId = project, ContactId = contact, ProjectMemberToUpdate = new ProjectMemberData { ProjectId = project, Contact = new ContactData { Id = contact }, ProjectResponsibility = "Support", IsProjectMemberActive = true } });
            Assert.Equal("Support", members().Single().ProjectResponsibility);

            new RemoveContactFromProjectImpl().Execute(token, new RemoveContactFromProjectImpl.Request { ProjectId = project, ContactId = contact });
            // After removal the project has no members at all, not an inactive one, so the
            // returned list is empty.
            Assert.Empty(members());
        }

        [Fact]
        public void RelationshipSecurityAndForecastFollowTheProjects()
        {
            string token = SignIn();
            // Guid suffixes keep both names unique, so the relationship and security lookups below
            // see only these two projects.
            string parent = AddProject(token, "Parent Matter " + Guid.NewGuid()), child = AddProject(token, "Child Matter " + Guid.NewGuid());
            var link = new ProjectRelationshipData { ProjectId = parent, RelatedProjectId = child, ProjectRelationshipType = new ProjectRelationshipTypeData { Id = "1" } };
            new AddProjectRelationshipImpl().Execute(token, new AddProjectRelationshipImpl.Parameters { ProjectRelationship = link });
            // Counts the relationships reached from the parent only; querying again after the
            // delete shows that the same link object removes what it added.
            Func<int> related = () => new FindProjectRelationshipsImpl().Execute(token, new FindProjectRelationshipsImpl.Parameters { SearchCriteria = new ProjectRelationshipSearchCriteriaData { StartingProjectId = parent } }).ProjectRelationships.Count;
            Assert.Equal(1, related());
            new DeleteProjectRelationshipImpl().Execute(token, new DeleteProjectRelationshipImpl.Parameters { ProjectRelationship = link });
            Assert.Equal(0, related());

            var grant = new ProjectSecurityData { EntityId = parent, EntityType = "Project", UserGroupingAccessor = new UserGroupingData { Type = "User", EntityId = "1002" } };
            // A grant with no ProjectAccessRights is refused with MissingArgumentException; the
            // next step fills them in, and the same object is then accepted.
            Assert.Throws<ZalsaRen.InterAction.API.Core.Exceptions.MissingArgumentException>(() => new AddProjectSecurityImpl().Execute(token, new AddProjectSecurityImpl.Parameters { ProjectSecurity = grant }));
            grant.ProjectAccessRights = new ProjectAccessRightsData { MemberAccess = new ProjectAccessRightData { IsViewAllowed = true } };
            // The Id returned by the add is the only handle the delete below needs.
            string security = new AddProjectSecurityImpl().Execute(token, new AddProjectSecurityImpl.Parameters { ProjectSecurity = grant }).Id;
            Assert.Equal(parent, new FindProjectSecurityImpl().Execute(token, new FindProjectSecurityImpl.Parameters { ProjectId = parent }).ProjectSecurityList.Single().EntityId);
            new DeleteProjectSecurityImpl().Execute(token, new DeleteProjectSecurityImpl.Parameters { Id = security });
            Assert.Empty(new FindProjectSecurityImpl().Execute(token, new FindProjectSecurityImpl.Parameters { ProjectId = parent }).ProjectSecurityList);

            // The start date is written as yyyy-MM-dd text; today's date makes the same criteria
            // usable on any day the test runs.
            var criteria = new ProjectForecastSearchCriteriaData { StartDate = DateTime.Today.ToString("yyyy-MM-dd"), RequiredUnitOfMeasure = "1", ServerProjectSearchOptions = new ProjectAdvancedSearchOptionsData() };
            new SaveMyProjectForecastSearchCriteriaImpl().Execute(token, new SaveMyProjectForecastSearchCriteriaImpl.Parameters { ProjectForecastSearchCriteria = criteria });
            // This service is called with null in place of parameters and returns the criteria
            // saved for the signed-in user, whose StartDate must match the one just saved.
            Assert.Equal(criteria.StartDate, new FindMyProjectForecastSearchCriteriaImpl().Execute(token, null).ProjectForecastSearchCriteria.StartDate);
            // The check is a lower bound of two because this test has just added two projects,
            // while other tests may add more of the same type before the forecast is read.
            Assert.True(new FindProjectForecastImpl().Execute(token, new FindProjectForecastImpl.Parameters { SearchCriteria = criteria }).ProjectForecast.ProjectForecastStages.Single(stage => stage.StageName == "Litigation").NumberOfProjects >= 2);
        }

        [Fact]
        public void UnitOfMeasureFieldReadIsTakenBackUnchanged()
        {
            // Only a CoreRequest over a fresh session is needed here; the translator works on
            // models built in memory, not on stored projects.
            var request = new CoreRequest(CoreSessionCache.Instance.GetByToken(SignIn()));
            var definition = new ProjectCustomFieldDefinitionModel { Id = 5702, Name = "Budget", DataType = ProjectFieldDataType.UnitOfMeasure };
            var project = new ProjectModel { Id = 40999 };
            // The chained assignment both registers the field in the project's Fields under the
            // definition id and keeps a reference to it, so the translator built over the project
            // and the assertion see the same object.
            var field = project.Fields[definition.Id] = new ProjectFieldModel { Definition = definition, Project = project };
            // RelatedId is set to 2 here; the assertion below checks that this value is still
            // there after the round trip.
            field.Values.Add(new ProjectFieldValueModel(definition) { Id = 1, StringValue = "1200", CreateId = 1001, LastEditId = 1001, RelatedId = 2 });
            var translator = new ProjectFieldDataTranslator(project, request);

            ProjectFieldData read = translator.TranslateToTransport(field);
            // Marking the value "Update" makes TranslateToModel apply it back onto the existing
            // model value rather than skip it.
            read.Values.Single().UpdateAction = "Update";
            translator.TranslateToModel(read);

            // The related id read through GetRelatedId must still be 2, so reading a
            // unit-of-measure field and writing it back unchanged does not lose that value.
            Assert.Equal("2", field.Values.Single().GetRelatedId().ToString());
        }

        [Fact]
        public void ReferenceDataOfTheProjectTypes()
        {
            string token = SignIn();
            // With a type filter only one constant comes back, "LIT"; the next call without any
            // criteria must still include it among all constants.
            Assert.Equal("LIT", new FindProjectConstantsImpl().Execute(token, new FindProjectConstantsImpl.Parameters { SearchCriteria = new ProjectConstantSearchCriteriaData { ProjectTypeId = "5101" } }).ProjectConstants.Single().ConstantValue);
            Assert.Contains(new FindProjectConstantsImpl().Execute(token, new FindProjectConstantsImpl.Parameters()).ProjectConstants, constant => constant.ConstantValue == "LIT");
            Assert.Contains(new FindProjectRolesImpl().Execute(token, new FindProjectRolesImpl.Parameters { SearchCriteria = new ProjectRoleSearchCriteriaData { ProjectTypeId = "5100" } }).ProjectRoles, role => role.Name == "Associate");
            // Looking up definition "5701" by Id yields the "Practice Area" definition used for
            // the field value in the first test.
            Assert.Equal("Practice Area", new FindProjectFieldDefinitionsImpl().Execute(token, new FindProjectFieldDefinitionsImpl.Parameters { SearchCriteria = new ProjectFieldDefinitionSearchCriteriaData { Id = "5701" } }).ProjectFieldDefinitions.Single().Name);
            // no module is licensed, so no type's projects may be added or viewed
            Assert.All(new FindProjectTypesImpl().Execute(token, new FindProjectTypesImpl.Parameters { SearchCriteria = new ProjectTypeSearchCriteriaData() }).ProjectTypes, t => Assert.False(t.CanAdd || t.CanView));
        }
    }
}
