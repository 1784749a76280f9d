/*
 * Base for the transport contracts: through IExtensibleDataObject it keeps XML elements it could
 * not map across a data-contract round trip, and its ToString serializes the whole object through
 * Utilities.
 */
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Logging;

namespace ZalsaRen.InterAction.API.Transport.Objects
{
    [DataContract(Name = "TransportDataObject", Namespace = Constants.ContractNamespace)]
    public abstract class TransportDataObject : IExtensibleDataObject
    {
        /// <summary>
        /// Holds the unmapped elements read during deserialization so the serializer can write them
        /// back out when the object is sent on.
        /// </summary>
        private ExtensionDataObject m_extensionData;

        #region Overridden Methods

        public override string ToString()
        {
            return Utilities.SerializeObjectToString(this);
        }

        #endregion

        #region Public Properties

        public ExtensionDataObject ExtensionData
        {
            get
            {
                return m_extensionData;
            }
            set
            {
                m_extensionData = value;
            }
        }

        #endregion
    }
}
