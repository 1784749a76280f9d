/*
 * Converts project roles between ProjectRoleModel and ProjectRoleData, one at a time or as lists.
 * Each list method calls its single-item method for every element and keeps the input order.
 */
using System.Collections.Generic;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Translators.Object
{
    public class ProjectRoleDataTranslator : AbstractDataTranslator, IModelToDataTranslator<ProjectRoleModel, ProjectRoleData>
    {
        /// <summary>
        ///     Method that converts a TransportObject to a client/workflow
        /// </summary>
        public ProjectRoleModel TranslateToModel(ProjectRoleData role)
        {
            ProjectRoleModel modelProjRole = new ProjectRoleModel();
            // Id is parsed with no null or empty check, unlike the optional ids in the other
            // translators.
            modelProjRole.Id = DomainId.Parse(role.Id);
            modelProjRole.Name = role.Name;
            // A missing DisplayOrder becomes 0. IsUniqueForProject and IsKey are sent by
            // TranslateToTransport but are not read back here.
            modelProjRole.DisplayOrder = role.DisplayOrder.GetValueOrDefault();
            modelProjRole.PluralName = role.PluralName;
            modelProjRole.CanRemoveAllContacts = role.CanRemoveAllContacts;

            return modelProjRole;

        } //end TranslateToModel

        /// <summary>
        ///     Method that converts a client/workflow to a TransportObject
        /// </summary>
        public ProjectRoleData TranslateToTransport(ProjectRoleModel model)
        {
            return new ProjectRoleData()
                       {
                           Id = model.Id.ToString(),
                           Name = model.Name, 
                           DisplayOrder = model.DisplayOrder,
                           PluralName = model.PluralName,
                           IsUniqueForProject = model.IsUniqueForProject,
                           IsKey = model.IsKey,
                           CanRemoveAllContacts = model.CanRemoveAllContacts
                       };

        } //end TranslateToTransport

        /// <summary>
        /// modelList must be non-null, since it is enumerated directly.
        /// </summary>
        public List<ProjectRoleData> TranslateToTransportList(IList<ProjectRoleModel> modelList)
        {
            List<ProjectRoleData> TransportObjList = new List<ProjectRoleData>();

            foreach (ProjectRoleModel role in modelList)
            {
                ProjectRoleData RoleData = TranslateToTransport(role);
                TransportObjList.Add(RoleData);
            }
            return TransportObjList;
        }

        public List<ProjectRoleModel> TranslateToModelList(IList<ProjectRoleData> typeList)
        {
            var modelList = new List<ProjectRoleModel>();

            // A null list yields an empty list rather than null.
            if (typeList != null)
            {
                foreach (var typeData in typeList)
                {
                    var model = TranslateToModel(typeData);
                    modelList.Add(model);
                }
            }
            return modelList;
        }

    }
}
