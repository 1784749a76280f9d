/*
 * Converts project relationship types between the ProjectRelationshipTypeData transport form and
 * the ProjectRelationshipType domain form. In both directions only the Id and Name are carried.
 * The Id is parsed into a DomainId on the way in and turned back into a string on the way out.
 */
using InterfaceFoundationDomain = Interface.Foundation.Common;
using ZalsaRen.InterAction.API.DotNet.Domain.Projects;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    internal class ProjectRelationshipTypeBuilder : Builder, IProjectRelationshipTypeBuilder
    {

        #region IBuilder<Domain.Projects.ProjectRelationshipType,Transport.ProjectRelationshipTypeData> Members

        public ProjectRelationshipType BuildDomainObject(ProjectRelationshipTypeData projectRelationshipTypeData)
        {
            // A null record maps to null instead of producing an empty object.
            if (projectRelationshipTypeData == null)
            {
                return null;
            }

            ProjectRelationshipType projectRelationshipType = new ProjectRelationshipType();

            // The Id is parsed without an emptiness check, unlike the guarded parses in other
            // builders.
            projectRelationshipType.Id = InterfaceFoundationDomain.DomainId.Parse(projectRelationshipTypeData.Id);
            projectRelationshipType.Name = projectRelationshipTypeData.Name;

            return projectRelationshipType;
        }

        public ProjectRelationshipTypeData BuildTransportObject(ProjectRelationshipType source)
        {
            // Inverse of BuildDomainObject: the Id goes back to its string form and Name is copied
            // unchanged.
            return new ProjectRelationshipTypeData() { 
                Id = source.Id.ToString(),
                Name = source.Name
            };
        }

        #endregion
    }
}
