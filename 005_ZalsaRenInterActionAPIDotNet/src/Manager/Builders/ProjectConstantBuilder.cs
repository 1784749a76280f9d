/*
 * Converts a ProjectConstantData transport record into a ProjectConstant domain object. String ids
 * are parsed into DomainId values only when present, while the labels and constant value are
 * copied across unchanged. Creation and last-edit audit details are assembled by the inherited
 * BuildModificationInfo helper from id and timestamp pairs.
 */
using ZalsaRen.InterAction.API.DotNet.Domain.Projects;
using InterActionData = ZalsaRen.InterAction.API.Common.Enumeration.Data;
using InterfaceFoundationDomain = Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    /// <summary>
    /// Deals with the create of Project Constants objects from the passed in data.
    /// </summary>
    internal partial class ProjectConstantBuilder : Builder, IProjectConstantBuilder
    {
        #region Build methods

        /// <summary>
        /// Creates a Project Constant domain objects from the specified data.
        /// </summary>
        /// <param name="projectConstantData"></param>
        /// <returns></returns>
        public ProjectConstant BuildDomainObject(ProjectConstantData projectConstantData)
        {
            ProjectConstant projectConstant = new ProjectConstant();

            // A null or empty Id leaves the domain Id at its default rather than passing an empty
            // string to DomainId.Parse. ProjectTypeId below uses the same guard.
            if (!string.IsNullOrEmpty(projectConstantData.Id))
            {
                projectConstant.Id = InterfaceFoundationDomain.DomainId.Parse(projectConstantData.Id);
            }
            if (!string.IsNullOrEmpty(projectConstantData.ProjectTypeId))
            {
                projectConstant.ProjectTypeId = InterfaceFoundationDomain.DomainId.Parse(projectConstantData.ProjectTypeId);
            }

            // Labels and value are copied as-is, so a null in the data stays null on the domain
            // object.
            projectConstant.AdministratorLabel = projectConstantData.AdministratorLabel;
            projectConstant.ConstantLabel = projectConstantData.ConstantLabel;
            projectConstant.ConstantValue = projectConstantData.ConstantValue;
            // Each audit entry pairs a user id with a timestamp: CreateId with CreateDateTime, and
            // LastEditId with LastEditDateTime.
            projectConstant.Created = BuildModificationInfo(projectConstantData.CreateId, projectConstantData.CreateDateTime);
            projectConstant.LastModified = BuildModificationInfo(projectConstantData.LastEditId, projectConstantData.LastEditDateTime);

            return projectConstant;
        }

        #endregion
    }
}
