using System;
using System.Linq;
using System.Xml;

namespace ZalsaRen.InterAction.API.DotNet.Domain
{
    /// <summary>
    /// Container for the response information from the IApiAppServer.
    /// </summary>
    /// <remarks>
    /// Never instanciate this neither the API consumer or by API developers.
    /// This is returned by a Connection when a query is successful.
    /// </remarks>
    public class IAAppServerResponse
    {
        string m_XmlResult = null;
        string m_ErrorText = null;
        int m_ErrorCode = 0;
        XmlDocument m_XmlDocument = null;
        XmlNodeList m_ResultsNodeList = null;
        string m_AppServerRequestId = null;
        string m_ResultText = null;
        string m_AppServerMethodName = null;
        int m_ResultCode = 0;
        int m_ResultCount = 0;
        int m_TotalResultCount = 0;

        private TimeSpan m_APIClientResponseTime = TimeSpan.Zero; // Time spent in API from request to result
        private TimeSpan m_APIServerResponseTime = TimeSpan.Zero; // Time spent to communicate with the REST API
        private TimeSpan m_AppServerResponseTime = TimeSpan.Zero; // Time spent to execute the App Server request
        private TimeSpan m_XmlDocumentBuildResponseTime = TimeSpan.Zero; // Time spent to build Xml Document from app server response

        /// <summary>
        /// Gets and sets XML response string.
        /// </summary>
        public string XMLString
        {
            get { return m_XmlResult; }
            set { m_XmlResult = value; }
        }

        /// <summary>
        /// Gets and sets XML response XMLDocument.
        /// </summary>
        public XmlDocument XMLDocument
        {
            get { return m_XmlDocument; }
            set { m_XmlDocument = value; }
        }

        /// <summary>
        /// Gets and sets error code.
        /// </summary>
        public int ErrorCode
        {
            get { return this.m_ErrorCode; }
            set { this.m_ErrorCode = value; }
        }

        /// <summary>
        /// Gets and sets error text.
        /// </summary>
        public string ErrorText
        {
            get { return m_ErrorText; }
            set { m_ErrorText = value; }
        }

        /// <summary>
        /// Gets and sets name of AppServerMethod called.
        /// </summary>
        public string AppServerMethodName
        {
            get { return m_AppServerMethodName; }
            set { m_AppServerMethodName = value; }
        }

        /// <summary>
        /// Gets and sets time taken by the API to initiate the request and return the result.
        /// </summary>
        public TimeSpan DotNetAPIResponseTime
        {
            get { return m_APIClientResponseTime; }
            set { m_APIClientResponseTime = value; }
        }

        /// <summary>
        /// Gets and sets time taken by the Inter@ction REST API to initiate the request and return the result.
        /// </summary>
        public TimeSpan RESTAPIResponseTime
        {
            get { return m_APIServerResponseTime; }
            set { m_APIServerResponseTime = value; }
        }

        /// <summary>
        /// Gets and sets time taken by the backend AppServer to initiate the request and return the result.
        /// </summary>
        public TimeSpan AppServerResponseTime
        {
            get { return m_AppServerResponseTime; }
            set { m_AppServerResponseTime = value; }
        }

        /// <summary>
        /// Gets and sets time taken by the building of the XML Document from the XML Result.
        /// </summary>
        public TimeSpan XMLDocumentBuildResponseTime
        {
            get { return m_XmlDocumentBuildResponseTime; }
            set { m_XmlDocumentBuildResponseTime = value; }
        }

        /// <summary>
        /// Gets and sets request id of app server.
        /// </summary>
        public string AppServerRequestId
        {
            get { return m_AppServerRequestId; }
            set { m_AppServerRequestId = value; }
        }

        /// <summary>
        /// Gets and sets the ResultText.
        /// </summary>
        public string ResultText
        {
            get { return m_ResultText; }
            set { m_ResultText = value; }
        }

        /// <summary>
        /// Gets and sets the ResultCode.
        /// </summary>
        public int ResultCode
        {
            get { return m_ResultCode; }
            set { m_ResultCode = value; }
        }

        /// <summary>
        /// Gets and sets the ResultCount.
        /// </summary>
        public int ResultCount
        {
            get { return m_ResultCount; }
            set { m_ResultCount = value; }
        }

        /// <summary>
        /// Gets and sets the TotalResultCount.
        /// </summary>
        public int TotalResultCount
        {
            get { return m_TotalResultCount; }
            set { m_TotalResultCount = value; }
        }

        /// <summary>
        /// Gets and sets XmlNodeList.
        /// </summary>
        public XmlNodeList ResultsNodeList
        {
            get { return m_ResultsNodeList; }
            set { m_ResultsNodeList = value; }
        }

        /// <summary>
        /// Gets the values of the specified field in the results.
        /// </summary>
        /// <param name="aNode">The XmlNode containing field and/or value to search for.</param>
        /// <param name="target">The string name of the field.</param>
        /// <returns>The string name of the value.  Will return null if the value is not found.</returns>
        public static string GetFieldValue(XmlNode aNode, string target)
        {
            // Holds the node whose Value is returned. Only the field-element pass leaves it set
            // after the loop, because the attribute and child-name passes return at once.
            XmlNode result = null;

            // A null node or a null name gives null rather than an exception, so callers can pass
            // an optional node without checking it first.
            if (aNode == null || target == null)
            {
                return null;
            }



            // First, check if the target exists as an attribute
            XmlAttributeCollection aAttributes = aNode.Attributes;

            // Attributes is null for node kinds that carry no attributes, such as text nodes, so
            // the attribute pass is skipped for them.
            if (aAttributes != null)
            {
                int attrCount = aAttributes.Count;
                for (int i = 0; i < attrCount; i++)
                {
                    XmlNode attrNode = aAttributes.Item(i);
                    // Names match case-insensitively, so "ID" finds an attribute called "id". An
                    // attribute match wins over any child element with the same name.
                    if (attrNode.Name.Equals(target, StringComparison.InvariantCultureIgnoreCase))
                    {
                        result = attrNode;
                            return result.Value;
                    }
                }
            }


            XmlNodeList aChildNodeList = aNode.ChildNodes;
            int childCount = aChildNodeList.Count;
            for (int j = 0; j < childCount; j++)
            {
                XmlNode currNode = aChildNodeList.Item(j);
                // If any child slot comes back null, the whole lookup ends with null and later
                // children are not searched.
                if (currNode == null)
                {
                    return null;
                }


                // 		    Second, check if the target exists as a childnode and return the given value.
                if (currNode.Name.Equals(target, StringComparison.InvariantCultureIgnoreCase))
                {
                    // The value is read from the first child, usually the text node. For
                    // <Name>abc</Name> it returns "abc", while <Name/> returns null.
                    XmlNode targetNode = currNode.FirstChild;
                    if (targetNode == null)
                    {
                        return null;
                    }

                    

                    result = targetNode;
                        return result.Value;
                }

                //              lastly, check to see if this is a field set with  <field name=""><Value></value></field> 

                if (currNode.Name.Equals("field", StringComparison.InvariantCultureIgnoreCase))
                {
                    // A <field> element without attributes ends the whole search with null instead
                    // of moving on to the next child.
                    XmlAttributeCollection targetAttributes = currNode.Attributes;
                    if (targetAttributes == null)
                    {
                        return null;
                    }

                    int targAttrCount = targetAttributes.Count;
                    for (int k = 0; k < targAttrCount; k++)
                    {
                        XmlNode currTargAttrNode = targetAttributes.Item(k);
                        if (currTargAttrNode.Name.Equals("name", StringComparison.InvariantCultureIgnoreCase))
                        {
                            // This matches a shape like <field name="Status">Open</field>. Asked
                            // for "status", it returns "Open".
                            if (currTargAttrNode.Value.Equals(target, StringComparison.InvariantCultureIgnoreCase))
                            {
                                XmlNode valueNode = currNode.FirstChild;
                                if (valueNode == null)
                                {
                                    return null;
                                }

                                result = valueNode;
                                // The break leaves only the attribute loop. Later children are
                                // still checked, so a later direct child element named target
                                // returns first, and a later <field> with the same name replaces
                                // this one.
                                break;
                            }
                        }
                    }
                }
            }

            if (result != null)
            {
                return result.Value;
            }

            return null;
        }
    }
}
