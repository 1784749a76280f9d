/*
 * Produces JSON example documents for transport objects. The requested name is resolved to a type
 * in the transport assembly. PopulateExampleObject builds an instance by recursion, filling each
 * public property from its IaHelp sample or a generated value, and DataContractJsonSerializer
 * writes it as JSON. Leaf values come from a fixed per-type table.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using ZalsaRen.InterAction.API.ServiceInfrastructure.Behaviors;
using System.ServiceModel.Description;
using System.Xml;
using System.ServiceModel.Web;
using System.ServiceModel.Channels;
using System.Xml.Schema;
using System.IO;
using ZalsaRen.InterAction.API.ServiceInfrastructure.Provider;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Transport;
using ZalsaRen.InterAction.API.Transport.HelpGeneration;
using System.ServiceModel;
using ZalsaRen.InterAction.API.Core;
using System.Runtime.Serialization.Json;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Transport.Responses;

namespace ZalsaRen.InterAction.API.ServiceInfrastructure.RestToolkit.HelpGenerators
{
    class MainObjectHelpGenerator : BaseMainHelpGenerator
    {
        /// <summary>
        /// Fixed sample values per type. String maps to null, so string properties stay null unless
        /// an IaHelp attribute supplies a sample.
        /// </summary>
        private Dictionary<Type, DefaultValueGenerator> defaultValues = new Dictionary<Type, DefaultValueGenerator>();

        public MainObjectHelpGenerator(ServiceEndpoint endpoint)
            : base(endpoint)
        {
            defaultValues.Add(typeof(string), () => { return null; });
            defaultValues.Add(typeof(int), () => { return 1024; });
            defaultValues.Add(typeof(uint), () => { return 2212U; });
            defaultValues.Add(typeof(Double), () => { return 10.24; });
            defaultValues.Add(typeof(DateTime), () => { return new DateTime(2009, 10, 24, 10, 24, 1);});
            defaultValues.Add(typeof(DateTime?), () => { return new DateTime(2009, 10, 24, 10, 24, 1); });
            defaultValues.Add(typeof(int?), () => { return 1123; });
            defaultValues.Add(typeof(bool), () => { return true; });
            defaultValues.Add(typeof(bool?), () => { return false; });
            defaultValues.Add(typeof(decimal), () => { return 0.24102M; });
            defaultValues.Add(typeof(decimal?), () => { return 0.24102M; });
            defaultValues.Add(typeof(uint?), () => { return 2212U; });
        }

        #region IMainHelpGenerator Members

        private delegate object DefaultValueGenerator();

        protected override string HelpTemplate
        {
            get { return "ZalsaRen.InterAction.API.ServiceInfrastructure.RestToolkit.HelpTemplates.ObjectHelp.ObjectExample.txt"; }
        }

        /// <summary>
        /// The loaded template text is not used; the output is the generated JSON alone. Only
        /// example requests are served, and any other request throws NotImplementedException.
        /// </summary>
        protected override string FormatResponse(string responseText, HelpDescription helpDescription)
        {
            string outputString;
            if (helpDescription.ExampleRequested == true)
            {
               outputString = GenerateExample(helpDescription);
            }
            else
            {
                throw new NotImplementedException();
            }
            return outputString;
        }

        private string GenerateExample(HelpDescription helpDescription)
        {
            // Object names use '|' where a type name has '.', so "A|B|Item" becomes "A.B.Item",
            // looked up in BaseResponse's assembly. An unknown name gives a null type, and the
            // serializer constructor then throws.
            var objToGenerateExampleType = typeof(BaseResponse).Assembly.GetType(helpDescription.ObjectName.ReplaceAll("|", "."));
            object objExample = PopulateExampleObject(objToGenerateExampleType);
            DataContractJsonSerializer serializer = new DataContractJsonSerializer(objToGenerateExampleType);
            MemoryStream ms = new MemoryStream();            
            serializer.WriteObject(ms, objExample);
            // The stream is rewound so the reader starts at the serialized JSON instead of at its
            // end.
            ms.Position = 0;
            StreamReader sr = new StreamReader(ms);
            string output = sr.ReadToEnd();

            return output;
        }

        /// <summary>
        /// Branch order matters. The table wins first, interfaces become null, transport-assembly
        /// types are built property by property, and nullables recurse on their underlying type.
        /// Any other generic type becomes a List of its first type argument holding two generated
        /// items, and everything else is null. So List&lt;int&gt; gives [1024, 1024], while long?
        /// ends as null.
        /// </summary>
        private object PopulateExampleObject(Type objToGenerateExampleType)
        {
            object objExample;

            if (defaultValues.ContainsKey(objToGenerateExampleType))
            {
                objExample = defaultValues[objToGenerateExampleType]();
            }
            else if (objToGenerateExampleType.IsInterface == true)
            {
                objExample = null;
            }
            else if (objToGenerateExampleType.Assembly == typeof(BaseResponse).Assembly)
            {
                objExample = CreateInstanceOf(objToGenerateExampleType);

                // Only public instance properties are filled. An IaHelp sample is used when
                // exactly one such attribute is declared directly on the property and its
                // SampleValue is non-null.
                PropertyInfo[] props = objToGenerateExampleType.GetProperties(BindingFlags.Instance | BindingFlags.Public);

                foreach (PropertyInfo prop in props)
                {
                    var iaHelpAttr = prop.GetCustomAttributes(typeof(IaHelpAttribute), false);
                    object value = null;
                    if (iaHelpAttr.Length == 1 && ((IaHelpAttribute)iaHelpAttr[0]).SampleValue != null)
                    {
                        value = ((IaHelpAttribute)iaHelpAttr[0]).SampleValue;
                    }
                    else
                    {
                        value = PopulateExampleObject(prop.PropertyType);
                    }
                    objExample.SetPropertyValue(prop.Name, value);
                }
            }
            else if (Nullable.GetUnderlyingType(objToGenerateExampleType) != null)
            {
                objExample = PopulateExampleObject(Nullable.GetUnderlyingType(objToGenerateExampleType));
            }
            else if(objToGenerateExampleType.IsGenericType == true)
            {
                Type genericParam = objToGenerateExampleType.GetGenericArguments()[0];
                Type genericType = typeof(List<>).MakeGenericType(new Type[] { genericParam });
                objExample = CreateInstanceOf(genericType);
                for (int count = 2; count > 0; count--)
                {
                    var exampleObject = PopulateExampleObject(genericParam);
                    objExample.InvokeMethod("Add", new Type[] { genericParam }, exampleObject);
                }
            }
            else
            {
                objExample = null;
            }
            return objExample;

        }

        /// <summary>
        /// Requires a public parameterless constructor; any activation failure is replaced by an
        /// Exception naming the type.
        /// </summary>
        private object CreateInstanceOf(Type typeOfObject)
        {
            try
            {

                return Activator.CreateInstance(typeOfObject);
            }
            catch (Exception)
            {
                throw new Exception("unable to find constructor for " + typeOfObject.Name);
            }

        }
        #endregion
    }



    /// <summary>
    /// Carries the help text's UTF-8 bytes as base64 inside a Binary element, the shape the raw web
    /// format turns back into plain body bytes. Passing true marks the body buffered, so it can be
    /// written more than once.
    /// </summary>
    class HelpBodyWriter : BodyWriter
    {
        byte[] messageBytes;

        public HelpBodyWriter(string message)
            : base(true)
        {
            this.messageBytes = System.Text.Encoding.UTF8.GetBytes(message);
        }

        protected override void OnWriteBodyContents(XmlDictionaryWriter writer)
        {
            writer.WriteStartElement("Binary");
            writer.WriteBase64(messageBytes, 0, messageBytes.Length);        
            writer.WriteEndElement();
        }

    }

}
