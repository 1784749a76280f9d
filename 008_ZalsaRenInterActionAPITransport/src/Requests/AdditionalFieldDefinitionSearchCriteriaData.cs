using System.Collections.Generic;
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
    /// <summary>
    /// Criteria used in searching Additional Field Definitions
    /// </summary>
    [DataContract(Name = "AdditionalFieldDefinitionSearchCriteriaData", Namespace = "http://www.interaction.com/v1.0/API/Transport")]
    public class AdditionalFieldDefinitionSearchCriteriaData : TransportDataObject
    {
        #region DataMembers

        /// <summary>
        /// A unique identifier for the Additional Field Definition record.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string Id { get; set; }



        /// <summary>
        /// A collection of unique identifiers for the Additional Field Definition record.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public List<string> Ids { get; set; }

        /// <summary>
        /// The name of the Additional Field.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string Name { get; set; }

        /// <summary>
        /// FALSE value means to search for the Additional Field Definition names the value is contained in (default), otherwise it only matches in the beginning of the names.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public bool? StartsWithSearch { get; set; }

        /// <summary>
        /// If TRUE (defaults TRUE), results will include Additional Field Definitions that are globally assigned (not assigned to a specific folder).
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public bool? IncludeGlobal { get; set; }

        /// <summary>
        /// If TRUE (defaults TRUE), results will include Additional Field Definitions that are assigned to a specific folder.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public bool? IncludeFolderSpecific { get; set; }

        /// <summary>
        /// Specifies whether all user-defined custom fields should be returned. This is a system setting option. 
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public bool? IncludeAllUserCustomFields { get; set; }

        /// <summary>
        /// The identifier of the folder that the Additional Field belongs to.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string FolderId { get; set; }

        /// <summary>
        /// If TRUE (defaults FALSE), results will include Additional Field Definitions that are both active and inactive.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public bool? IncludeInactive { get; set; }
        
        /// <summary>
        /// If TRUE (defaults FALSE), results will be restricted to only dictionary type fields, otherwise, return non-dictionary type fields.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public bool? IsDictionariedField { get; set; }
        
        /// <summary>
        /// The unique identifier for a dictionary type of additional field.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string DictionariedFieldId { get; set; }
        
        #endregion
    }
}
