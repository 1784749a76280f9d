using System;
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Objects
{
    /// <summary>
    /// Language data
    /// </summary>
    [DataContract(Name = "LanguageData", Namespace = "http://www.interaction.com/v1.0/API/Transport")]
    public class LanguageData : TransportDataObject
    {
        #region DataMembers

        /// <summary>
        /// Language ID
        /// </summary>
        [DataMember(Order = 1)]
        public String Id { get; set; }

        /// <summary>
        /// ISO Language Codes
        /// </summary>
        [DataMember(Order = 1)]
        public String ISOCode { get; set; }

        /// <summary>
        /// Language Name from the language national /local vendor
        /// </summary>
        [DataMember(Order = 1)]
        public String LocalName { get; set; }

        /// <summary>
        /// English name standard (Abbreviated or Full) for the language.
        /// </summary>
        [DataMember(Order = 1)]
        public String EnglishName { get; set; }

        /// <summary>
        /// Flag to indicate if the language is active
        /// </summary>
        [DataMember(Order = 1)]
        public Boolean IsActive { get; set; }

        /// <summary>
        /// Update method being use for the language :(AddUpdate=1, Delete=2)
        /// </summary>
        [DataMember(Order = 1)]
        public String UpdateAction { get; set; }
        #endregion
    }
}
