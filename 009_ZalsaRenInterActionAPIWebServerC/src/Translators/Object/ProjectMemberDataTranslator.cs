/*
 * Maps a project member between ProjectMemberModel and ProjectMemberData. The nested contact is
 * handed to ContactDataTranslator and the role list to ProjectRoleDataTranslator. The transport Id
 * carries the member's FirmContactId in both directions.
 */
using System.Diagnostics.CodeAnalysis;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Translators.Object
{
    [ExcludeFromCodeCoverage]
    public class ProjectMemberDataTranslator : AbstractDataTranslator, IModelToDataTranslator<ProjectMemberModel, ProjectMemberData>
    {
        /// <summary>
        ///     Method that converts a TransportObject to a client/workflow
        /// </summary>
        public ProjectMemberModel TranslateToModel(ProjectMemberData projContactData, ActionType actionContext)
        {
            // The model always gets a ContactModel, which stays blank when the transport has no
            // contact; actionContext is only passed on to the contact translator.
            ProjectMemberModel modelProjTeamMember = new ProjectMemberModel();

            modelProjTeamMember.Contact = new ContactModel();

            if (projContactData.Contact != null)
            {
                var translator = new ContactDataTranslator();
                translator.PopulateModel(projContactData.Contact, modelProjTeamMember.Contact, actionContext);
            }

            // A null or empty ProjectId leaves the model's ProjectId unset instead of being
            // parsed.
            if (!string.IsNullOrEmpty(projContactData.ProjectId))
            {
                modelProjTeamMember.ProjectId = DomainId.Parse(projContactData.ProjectId);
            }
            modelProjTeamMember.ProjectName = projContactData.ProjectName;
            modelProjTeamMember.ProjectResponsibility = projContactData.ProjectResponsibility;
            modelProjTeamMember.IsProjectMemberActive = projContactData.IsProjectMemberActive;

            var projTranslator = new ProjectRoleDataTranslator();
            // A missing role list becomes an empty list, because TranslateToModelList returns an
            // empty list for null.
            modelProjTeamMember.ProjectRoleTypes = projTranslator.TranslateToModelList(projContactData.ProjectRoles);

            // Only a null Id leaves FirmContactId unset; an empty string is still passed to
            // DomainId.Parse.
            if(projContactData.Id != null)
                modelProjTeamMember.FirmContactId = DomainId.Parse(projContactData.Id);

            return modelProjTeamMember;
        }

        /// <summary>
        ///     Method that converts a client/workflow to a TransportObject
        /// </summary>
        public ProjectMemberData TranslateToTransport(ProjectMemberModel model)
        {
            ProjectMemberData modelProjTeamMember = new ProjectMemberData();

            // Outgoing, Contact stays null when the model has no contact, whereas the incoming
            // direction always creates one.
            if (model.Contact != null)
            {
                modelProjTeamMember.Contact = new ContactData();
                var translator = new ContactDataTranslator();
                translator.PopulateTransport(model.Contact, modelProjTeamMember.Contact);
            }

            if (model.ProjectId != null)
            {
                modelProjTeamMember.ProjectId = model.ProjectId.ToString();
            }

            modelProjTeamMember.ProjectName = model.ProjectName;
            modelProjTeamMember.ProjectResponsibility = model.ProjectResponsibility;
            modelProjTeamMember.IsProjectMemberActive = model.IsProjectMemberActive;
            // DisplayName is only sent out; TranslateToModel does not read it back.
            modelProjTeamMember.DisplayName = model.DisplayName;

            var projTranslator = new ProjectRoleDataTranslator();
            modelProjTeamMember.ProjectRoles = projTranslator.TranslateToTransportList<ProjectRoleModel, ProjectRoleData>(model.ProjectRoleTypes);

            modelProjTeamMember.Id = model.FirmContactId.ToString();

            return modelProjTeamMember;
        }
    }
}
