// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration
{
    public enum NomenclatureType
    {
        Undefined = 0,
        /// <summary>
        /// Folder Classes are the top level indicators such as CompanyListClass and PersonListClass.
        /// </summary>
        FolderClass = 1,
        /// <summary>
        /// Application defaults allow the system administrator to define default values which
        /// cannot be overridden by users, or which may simply be initial values users can take or modify
        /// themselves. This NomenclatureType would not be appropriate for what application defaults means for
        /// other APIs but means what it means for the InterAction user interface.
        /// </summary>
        ApplicationDefault = 2,
        /// <summary>
        /// Project Roles indicate the roles available for each project type.
        /// </summary>
        ProjectRoleType = 3,
        /// <summary>
        /// Project Constants are additional criteria that the system administrator can define for projects.
        /// </summary>
        ProjectConstant = 4,
        /// <summary>
        /// Project Modules are used as another criterion for projects with the eventual objective of easing project
        /// creation by allowing a template project to be used that contains all the default settings appropriate
        /// for a given module.
        /// </summary>
        ProjectModule = 5,
        /// <summary>
        /// Project Custom Definitions are additional fields the system administrator can define for all projects
        /// or for projects belonging to a particular Project Type.
        /// </summary>
        ProjectCustomDef = 6,
        CONSTANT = ProjectConstant,
        Constants = ProjectConstant,
        MODULE = ProjectModule,
        Module = ProjectModule,
        ProjectRole = ProjectRoleType,
        ROLETYPE = ProjectRoleType,
        Role = ProjectRoleType,
    }
}
