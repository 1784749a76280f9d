/*
 * Abstract root for request contracts. It implements IExtensibleDataObject, so elements unknown to
 * this contract are kept on deserialization and written back out. Its ToString delegates to
 * Utilities.SerializeObjectToString for the whole object.
 */
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
  [DataContract(Name = "BaseRequest", Namespace = "http://www.crmservice.example/v1.0/API/Transport")]
  public abstract class BaseRequest : IExtensibleDataObject
  {
    #region Service Side Properties (Do Not Serialize)
    #endregion

    #region Serialized Properties
    public string RequestId { get; set; }
    #endregion

    #region Constructors

    public BaseRequest()
    {
    }

    #endregion

    #region Public Methods
    public override string ToString()
    {
      return Utilities.SerializeObjectToString(this);
    }

    #endregion

    #region IExtensibleDataObject Implementation
    /// <summary>
    /// Backing store that the serializer fills during deserialization; it is null until set.
    /// </summary>
    private ExtensionDataObject m_extensionData;

    public ExtensionDataObject ExtensionData
    {
      get { return m_extensionData; }
      set { m_extensionData = value; }
    }
    #endregion
  }
}
