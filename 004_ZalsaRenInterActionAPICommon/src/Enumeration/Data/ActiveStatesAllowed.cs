// AUTO-GENERATED FILE - DO NOT EDIT
namespace ZalsaRen.InterAction.API.Common.Enumeration.Data
{
    [System.Serializable]
    public enum ActiveStatesAllowed
    {
        /// <summary>
        /// Indicates that the value must have its IsActive property set to false.
        /// </summary>
        Inactive = 0,
        /// <summary>
        /// Indicates that the value must have its IsActive property set to true.
        /// </summary>
        Active = 1,
        /// <summary>
        /// Indicates that the value may have its IsActive property set to either true or false.
        /// </summary>
        Any = 2,
    }
}
