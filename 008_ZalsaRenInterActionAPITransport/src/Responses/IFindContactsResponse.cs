using System.Xml.Serialization;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    /// <summary>
    /// Defines property for a Contacts Search Response
    /// </summary>
    public interface IFindContactsResponse
    {
        /// <summary>
        /// List of minimal detail Contacts matching criteria passed in request object.
        /// </summary>
        List<ContactData> Contacts { get; set; }
    }

    /// <summary>
    /// Extends properties for a Standard Contacts Search Response
    /// </summary>
    public interface IFindContactsStandardResponse: IFindContactsResponse
    {
        /// <summary>
        /// List of Developer-defined fields for Person contacts and their possible values.
        /// </summary>
        List<ContactAdditionalFieldDefinitionData> AdditionalFieldDefinitions { get; set; }
    }
}
