using System;
using System.IO;
using System.Xml.Serialization;

namespace ZalsaRen.InterAction.API.Transport
{
    /// <summary>
    /// Utilities to augment Interface DataContractSerializationService methods. Since Interface DataContractSerializationService is static,
    /// I could not inherit for new method.
    /// </summary>
    public class Utilities
    {
        /// <summary>
        /// Serializes the object into a string.
        /// </summary>
        /// <param name="data">Object to serialize.</param>
        /// <returns>String serialization of the object</returns>
        public static string SerializeObjectToString(object data)
        {
            try
            {
                if (data == null) { return string.Empty; }
                // Strings are returned unchanged rather than wrapped in an XML element.
                if (data.GetType().Name == "String") { return (string)data; }

                // XmlSerializer is built for the runtime type, not the declared object type, so
                // derived types serialize with their own members.
                XmlSerializer ser = new XmlSerializer(data.GetType());
                StringWriter stringWriter = new StringWriter();
                ser.Serialize(stringWriter, data);
                string objectBody = stringWriter.ToString();
                stringWriter.Close();

                return objectBody;
            }
            catch (Exception)
            {
                // Any serialization failure yields an empty string, the same result as null input,
                // so callers cannot tell the two apart.
                return string.Empty;
            }
        }
    }
}
