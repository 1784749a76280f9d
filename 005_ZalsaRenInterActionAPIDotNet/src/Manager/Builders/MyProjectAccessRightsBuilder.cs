/*
 * Converts project access rights between transport and domain shapes through a set of overloaded
 * BuildDomainObject and BuildTransportObject methods. The compile-time type of each argument
 * selects the overload. The top-level domain conversion parses the project id and hands the nested
 * rights object down, which in turn hands each single right to the smallest overload. The reverse
 * direction starts one level lower, because the MyProjectAccessRights conversion throws, and its
 * methods turn null input into null output.
 */
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.DotNet.Domain.Projects;
using ZalsaRen.InterAction.API.Transport.Objects;
using System;
using System.Collections.Generic;
using System.Linq;
using ZalsaRen.InterAction.API.DotNet.Manager.Builders;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    /// <summary>
    /// Builds MyProjectAccessRights transport objects from the MyProjectAccessRights domain objects, and vice versa.
    /// </summary>
    internal class MyProjectAccessRightsBuilder :
        Builder,
        IBuilder<MyProjectAccessRightsData, MyProjectAccessRights>,
        IBuilder<ProjectAccessRightsData, ProjectAccessRights>,
        IBuilder<ProjectAccessRightData, ProjectAccessRight>
    {
        #region IBuilder<MyProjectAccessRightsData, MyProjectAccessRights> Members

        #region public virtual MyProjectAccessRights BuildDomainObject(MyProjectAccessRightsData source)

        /// <summary>
        /// Converts the MyProjectAccessRightsData transport object to its corresponding MyProjectAccessRights domain object.
        /// </summary>
        /// <param name="myProjectAccessRightsData">The transport object to convert.</param>
        /// <returns>The transport object as an MyProjectAccessRights domain object.</returns>
        public virtual MyProjectAccessRights BuildDomainObject(MyProjectAccessRightsData myProjectAccessRightsData)
        {
            MyProjectAccessRights myProjectAccessRights = new MyProjectAccessRights();

            // Parse receives the project id string unchecked, so a null or badly formed ProjectId
            // fails here before any rights are built.
            myProjectAccessRights.Id = DomainId.Parse(myProjectAccessRightsData.ProjectId);
            // The argument's type is ProjectAccessRightsData, so this calls the overload below
            // rather than recursing into this method.
            myProjectAccessRights.ProjectAccessRights = BuildDomainObject(myProjectAccessRightsData.ProjectAccessRights);

            return myProjectAccessRights;
        }

        #region public ProjectAccessRights BuildDomainObject(ProjectAccessRightsData source)

        /// <summary>
        /// Every named right and the SecurityGroupAccess list must be non-null, because each is
        /// read here or in the single-right overload without a check.
        /// </summary>
        public ProjectAccessRights BuildDomainObject(ProjectAccessRightsData projectAccessRightsData)
        {
            ProjectAccessRights projectAccessRights = new ProjectAccessRights();

            // Each of these six calls resolves to the ProjectAccessRightData overload and yields a
            // separate ProjectAccessRight holding only the two flags.
            projectAccessRights.ActivityAccess = BuildDomainObject(projectAccessRightsData.ActivityAccess);
            projectAccessRights.DeleteAccess = BuildDomainObject(projectAccessRightsData.DeleteAccess);
            projectAccessRights.MemberAccess = BuildDomainObject(projectAccessRightsData.MemberAccess);
            projectAccessRights.OwnMemberAccess = BuildDomainObject(projectAccessRightsData.OwnMemberAccess);
            projectAccessRights.ProjectSecurityAccess = BuildDomainObject(projectAccessRightsData.ProjectSecurityAccess);
            projectAccessRights.WebPartAccess = BuildDomainObject(projectAccessRightsData.WebPartAccess);

            // A new list is always created, so a transport object with an empty
            // SecurityGroupAccess gives an empty domain list, not null.
            projectAccessRights.SecurityGroupAccess = new List<ProjectAccessRight>();
            // Entries are appended in source order, so the domain list keeps the transport list's
            // positions.
            foreach (ProjectAccessRightData projectAccessRightData in projectAccessRightsData.SecurityGroupAccess)
            {
                projectAccessRights.SecurityGroupAccess.Add(BuildDomainObject(projectAccessRightData));
            }

            return projectAccessRights;
        }

        #endregion

        #region public ProjectAccessRight BuildDomainObject(ProjectAccessRightData source)

        public ProjectAccessRight BuildDomainObject(ProjectAccessRightData projectAccessRightData)
        {
            // Only IsEditAllowed and IsViewAllowed are copied; the result carries no id and no
            // link back to its parent.
            ProjectAccessRight projectAccessRight = new ProjectAccessRight();

            projectAccessRight.IsEditAllowed = projectAccessRightData.IsEditAllowed;
            projectAccessRight.IsViewAllowed = projectAccessRightData.IsViewAllowed;

            return projectAccessRight;
        }

        #endregion

        #endregion

        #region public MyProjectAccessRightsData BuildTransportObject(MyProjectAccessRights source)

        /// <summary>
        /// Not supported for MyProjectAccessRights domain objects.
        /// </summary>
        /// <param name="source">The domain object to transform.</param>
        /// <returns>Never returns.</returns>
        public virtual MyProjectAccessRightsData BuildTransportObject(MyProjectAccessRights source)
        {
            // Callers that need a transport object must start from the ProjectAccessRights
            // overload, because this one always throws.
            throw new NotImplementedException();
        }

        #region public ProjectAccessRightsData BuildTransportObject(ProjectAccessRights source)
        /// <summary>
        /// Converts the given ProjectAccessRights domain object into its corresponding transport object.
        /// </summary>
        /// <param name="source">The domain object to transform.</param>
        /// <returns>The domain object as a ProjectAccessRightsData transport object.</returns>
        public ProjectAccessRightsData BuildTransportObject(ProjectAccessRights source)
        {
            // Unlike the domain direction, a null right on the source passes through as null,
            // because the single-right overload maps null to null.
            ProjectAccessRightsData myProjectAccessRightsData = new ProjectAccessRightsData();

            myProjectAccessRightsData.ActivityAccess = BuildTransportObject(source.ActivityAccess);
            myProjectAccessRightsData.DeleteAccess = BuildTransportObject(source.DeleteAccess);
            myProjectAccessRightsData.MemberAccess = BuildTransportObject(source.MemberAccess);
            myProjectAccessRightsData.OwnMemberAccess = BuildTransportObject(source.OwnMemberAccess);
            myProjectAccessRightsData.ProjectSecurityAccess = BuildTransportObject(source.ProjectSecurityAccess);
            // SecurityGroupAccess has the type List<ProjectAccessRight>, so this line calls the
            // list overload, while the other six lines call the single-right overload.
            myProjectAccessRightsData.SecurityGroupAccess = BuildTransportObject(source.SecurityGroupAccess);
            myProjectAccessRightsData.WebPartAccess = BuildTransportObject(source.WebPartAccess);

            return myProjectAccessRightsData;
        }

        #endregion

        #region public ProjectAccessRightData BuildTransportObject(ProjectAccessRight source)

        public ProjectAccessRightData BuildTransportObject(ProjectAccessRight source)
        {
            // A null right returns null rather than a data object whose flags are both false.
            if (source == null)
                return null;

            ProjectAccessRightData projectAccessRightData = new ProjectAccessRightData();

            projectAccessRightData.IsEditAllowed = source.IsEditAllowed;
            projectAccessRightData.IsViewAllowed = source.IsViewAllowed;

            return projectAccessRightData;
        }

        #endregion

        #region public List<ProjectAccessRightData> BuildTransportObject(List<ProjectAccessRight> source)

        public List<ProjectAccessRightData> BuildTransportObject(List<ProjectAccessRight> source)
        {
            // A null list returns null, but an empty list reaches the loop and returns a new empty
            // list.
            if (source == null)
                return null;

            List<ProjectAccessRightData> projectAccessRightDataList = new List<ProjectAccessRightData>();

            if (source != null)
            {
                foreach (ProjectAccessRight projectAccessRight in source)
                {
                    // Each element goes through the single-right overload, so a null entry keeps
                    // its place as null; for example, the list [right, null] becomes [data, null].
                    projectAccessRightDataList.Add(BuildTransportObject(projectAccessRight));
                }
            }

            return projectAccessRightDataList;
        }

        #endregion

        #endregion

        #endregion
    }
}
