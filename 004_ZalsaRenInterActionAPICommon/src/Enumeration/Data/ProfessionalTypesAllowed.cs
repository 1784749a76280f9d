// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration.Data
{
    [System.Serializable]
    public enum ProfessionalTypesAllowed
    {
        /// <summary>
        /// Indicates that the value must not have its IsProfessional property set to true.
        /// </summary>
        NonProfessional = 0,
        /// <summary>
        /// Indicates that the value must have its IsProfessional property set to true.
        /// </summary>
        ProfessionalOnly = 1,
        /// <summary>
        /// Indicates that the value may have its IsProfessional property set to either true or false.
        /// </summary>
        Any = 2,
    }
}
