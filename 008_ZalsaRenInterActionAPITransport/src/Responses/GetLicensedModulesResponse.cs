/*
 * Returns the licensed modules as a list, with no item count override.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    [DataContract(Namespace = REITransport.V1Namespace, Name = "GetLicensedModulesResponse")]
    public class GetLicensedModulesResponse : BaseResponse
    {
        #region Properties

        /// <summary>
        /// Modules are carried as ProjectTypeData entries, the same type FindProjectTypesResponse
        /// lists.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public List<ProjectTypeData> LicensedModules { get; set; }

        #endregion
    }
}
