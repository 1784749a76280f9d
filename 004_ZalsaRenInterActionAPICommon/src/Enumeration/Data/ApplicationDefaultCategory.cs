// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration.Data
{
    [System.Serializable]
    public enum ApplicationDefaultCategory
    {
        /// <summary>
        /// All other application defaults, those that do not fit into the Permission,
        /// ActivityType, or Nomenclature categories.
        /// </summary>
        Other = 0,
        /// <summary>
        /// Nomenclature categories are other lookup type constant lists the user may have
        /// the ability to choose from, such as Project Roles.
        /// </summary>
        Nomenclature = 1,
        /// <summary>
        /// Any setting that is a security setup for documentManagement or Global Administration
        /// permission.
        /// </summary>
        Permission = 2,
        /// <summary>
        /// Any application default that is part of an activity type, such as appointment subject, or
        /// hyperlink location.
        /// </summary>
        ActivityType = 3,
        /// <summary>
        /// Whether company profile information can be obtained and viewed for this firm.
        /// </summary>
        CompanyProfileSubscription = 4,
        DictionariedAdditionalField = 5,
    }
}
