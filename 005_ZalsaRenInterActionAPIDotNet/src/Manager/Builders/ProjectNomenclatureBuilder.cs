/*
 * Turns NomenclatureData into the ProjectNomenclature subclass that matches its nomenclature type.
 * The type string is parsed first, and CreateAppropriateProjectNomenclature uses it to pick the
 * subclass. The shared fields are then copied onto that object. Finally an InternalCacheId is
 * built from the numeric id, plus the project type id when one is present.
 */
using System;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.DotNet.Domain;
using InterfaceFoundationDomain = Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    internal partial class ProjectNomenclatureBuilder : Builder, IBuilder<NomenclatureData, ProjectNomenclature>
    {
        #region IBuilder<ProjectNomenclature,NomenclatureData> Members

        /// <summary>
        /// Creates the Project Nomenclature Domain object from the supplied Transport object.
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public ProjectNomenclature BuildDomainObject(NomenclatureData source)
        {
            // Enum.Parse is called with ignoreCase set to true, so "projectrole" and "ProjectRole"
            // both match. A name that is not in the enum throws an ArgumentException.
            NomenclatureType nomenclatureType = (NomenclatureType)System.Enum.Parse(typeof(NomenclatureType), source.NomenclatureType, true);

            // The object's subclass depends on the parsed type, following the switch in
            // CreateAppropriateProjectNomenclature.
            ProjectNomenclature projectNomenclature = CreateAppropriateProjectNomenclature(nomenclatureType);
            projectNomenclature.NomenclatureType = nomenclatureType;

            // Unlike ProjectTypeId, Id is parsed without a null or empty check.
            projectNomenclature.Id = InterfaceFoundationDomain.DomainId.Parse(source.Id);
            projectNomenclature.IndefiniteArticle = source.IndefiniteArticle;
            projectNomenclature.PluralValue = source.PluralValue;
            projectNomenclature.Value = source.Value;

            if (source.ProjectTypeId != null)
            {
                projectNomenclature.ProjectTypeId = InterfaceFoundationDomain.DomainId.Parse(source.ProjectTypeId);
                // The cache key combines both ids, so one nomenclature id under different project
                // types gets distinct keys. For example, Id "12" with ProjectTypeId "3" gives
                // DomainId(12, 3). Convert.ToInt32 needs each ToString() result to be a plain
                // integer.
                projectNomenclature.InternalCacheId = new InterfaceFoundationDomain.DomainId(Convert.ToInt32(projectNomenclature.Id.ToString()) , Convert.ToInt32(projectNomenclature.ProjectTypeId.ToString()));
            }
            else
            {
                // With no project type, the key holds only the id, so Id "12" gives DomainId(12).
                projectNomenclature.InternalCacheId = new InterfaceFoundationDomain.DomainId(Convert.ToInt32(projectNomenclature.Id.ToString()));
            }
            return projectNomenclature;
        }

        #endregion

        /// <summary>
        /// Given the NomenclatureType, create the appropriate DomainApi.ProjectNomenclature child object.
        /// </summary>
        /// <param name="nomenclatureType"></param>
        /// <returns></returns>
        public ProjectNomenclature CreateAppropriateProjectNomenclature(NomenclatureType nomenclatureType)
        {
            // Used a switch is used here as it is the quickest (from a processing standpoint) to use.
            switch (nomenclatureType)
            {
                // Each handled nomenclature type maps to its own ProjectNomenclature subclass.
                case NomenclatureType.ProjectRole:
                    return new ProjectNomenclatureRoleType();
                case NomenclatureType.ProjectConstant:
                    return new ProjectNomenclatureConstants();
                case NomenclatureType.ProjectModule:
                    return new ProjectNomenclatureModule();
                // Every other type value produces null.
                default:
                    return null;
            }
        }
    }
}
