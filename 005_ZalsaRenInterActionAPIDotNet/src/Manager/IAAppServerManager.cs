/*
 * Runs a named AppServer method through a REST proxy and turns the reply into an
 * IAAppServerResponse. Execute validates the request, copies the method name and parameters into
 * an ExecuteIAAppServerMethodRequest, and sends it with CurrentConnection through a proxy built
 * per call. It then copies the error details, XML and timing back into the response. Only when the
 * error code is zero and the XML is non-empty does ProcessXml parse the document and overwrite
 * fields from it. FaultException, SocketException and CommunicationException go to HandleException
 * and are rethrown.
 */
using Interface.Foundation.Common.PerformanceMeasure;
using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.REST.Proxy;
using ZalsaRen.InterAction.API.Transport.Requests;
using System;
using System.Net.Sockets;
using System.ServiceModel;
using System.Xml;

namespace ZalsaRen.InterAction.API.DotNet.Manager
{
    /// <summary>
    /// The manager that supports appserver methods.
    /// </summary>
    public class IAAppServerManager : BaseManager
    {
        internal IAAppServerManager()
            : base(null)
        {
        }

        internal IAAppServerManager(Connection connection)
            : base(connection)
        {
        }

        #region Public Methods
        /// <summary>
        /// Execute the IA AppServer method passed via the request parameter and return the response.
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        /// <exception cref="ZalsaRen.InterAction.API.DotNet.Exceptions.InvalidSessionException"></exception>
        /// <exception cref="ZalsaRen.InterAction.API.DotNet.Exceptions.InvalidApiServerUrlException"></exception>
        /// <exception cref="ZalsaRen.InterAction.API.DotNet.Exceptions.UnableToConnectToApiServerException"></exception>
        public IAAppServerResponse Execute(IAAppServerRequest request)
        {
            // Assigned inside the lambda given to ExecuteAndAggregate and returned once that call
            // completes; an exception propagates instead of a value.
            IAAppServerResponse appServerResponse = null;

            PerformanceMeasure.ExecuteAndAggregate(Layer.API, "IAAppServerManager.Execute(IAAppServerRequest)", () =>
            {
                ManagerArgumentValidator.ValidateArguments(request);
                DateTime startTime;
                
                try
                {
                    startTime = DateTime.Now;

                    ExecuteIAAppServerMethodRequest executeIAAppServerMethodRequest = new ExecuteIAAppServerMethodRequest();
                    executeIAAppServerMethodRequest.MethodName = request.MethodName;
                    // Cleared so the outgoing request holds exactly the request's parameters, each
                    // copied below as a new name/value pair.
                    executeIAAppServerMethodRequest.Parameters.Clear();

                    IAAppServerMethodParameter methodParameter;
                    foreach ( var parameter in request.Parameters.Values )
                    {
                        methodParameter = new IAAppServerMethodParameter();
                        methodParameter.Name = parameter.Name;
                        methodParameter.Value = parameter.Value;
                        executeIAAppServerMethodRequest.Parameters.Add(methodParameter);
                    }

                    IAAppServerProxy proxy = CreateNewIAAppServerServiceProxy();

                    var response = proxy.ExecuteIAAppServerMethod(this.CurrentConnection, executeIAAppServerMethodRequest);

                    IAAppServerResponse returnResponse = new IAAppServerResponse();
                    returnResponse.XMLString = response.XMLResult;
                    returnResponse.ErrorCode = response.ErrorCode;
                    returnResponse.ErrorText = response.ErrorText;
                    // ResponseTime is taken as milliseconds: 1500 becomes a TimeSpan of 1.5
                    // seconds.
                    returnResponse.RESTAPIResponseTime = new TimeSpan(0, 0, 0, 0, response.ResponseTime);

                    //  We only process any of the response if it had a successful AppServer response.  We note
                    //  both errors in the API server and AppServer here.
                    if (( returnResponse.ErrorCode == 0 ) && ( returnResponse.XMLString.Length > 0 ))
                    {
                        // ProcessXml may replace ErrorCode and ErrorText with the values inside
                        // the XML, so callers see AppServer errors as well as API server errors.
                        ProcessXml(returnResponse);
                    }
                    
                    // Runs for every reply that gets this far, whatever its error code.
                    CheckForSystemWarnings(response);

                    // Covers the whole call, from building the request through the proxy call, XML
                    // parsing and the warnings check.
                    returnResponse.DotNetAPIResponseTime = DateTime.Now - startTime;
                    appServerResponse = returnResponse;
                }
                catch ( FaultException ex )
                {
                    // FaultException derives from CommunicationException, so this clause has to
                    // stay before the CommunicationException one; the bare throw keeps the
                    // original stack trace.
                    HandleException(ex);
                    throw;
                }
                catch ( SocketException ex )
                {
                    HandleException(ex);
                    throw;
                }
                catch ( CommunicationException ex )
                {
                    HandleException(ex);
                    throw;
                }
            });

            return appServerResponse;
        }
        #endregion Public Methods

        #region Private Methods
        /// <summary>
        /// Loads the XML, reads header fields from the root through GetFieldValue, then reads
        /// counts and result nodes from the first results element, returning early where a node is
        /// absent.
        /// </summary>
        private void ProcessXml(IAAppServerResponse response)
        {
            DateTime startTime;

            startTime = DateTime.Now;
            XmlDocument xmlDoc = new XmlDocument();
            response.XMLDocument = xmlDoc;
            // LoadXml throws XmlException on malformed text, a type not caught in Execute, so it
            // propagates directly.
            response.XMLDocument.LoadXml(response.XMLString);
            // Recorded here so the parse time survives an early return; it is overwritten at the
            // end with a time that includes field extraction.
            response.XMLDocumentBuildResponseTime = DateTime.Now - startTime;

            XmlNode node = xmlDoc.DocumentElement;
            if( node == null)
            {
                return;
            }

            response.AppServerMethodName = IAAppServerResponse.GetFieldValue(node, "methodname");
            // Int32.Parse and TimeSpan.Parse throw FormatException on text they cannot parse.
            response.ErrorCode = Int32.Parse(IAAppServerResponse.GetFieldValue(node, "errorCode"));
            response.ErrorText = IAAppServerResponse.GetFieldValue(node, "errorText");
            response.AppServerResponseTime = TimeSpan.Parse(IAAppServerResponse.GetFieldValue(node, "processingTime"));

            var resultsNode = xmlDoc.DocumentElement.GetElementsByTagName("results");
            if (resultsNode == null)
            {
                return;
            }

            node = resultsNode.Item(0);
            if (node == null)
            {
                // With no results element, Item(0) yields null, leaving ResultCode, the counts and
                // ResultsNodeList unset.
                return;
            }

            response.ResultCode = Int32.Parse(IAAppServerResponse.GetFieldValue(node, "resultCode"));
            response.ResultText = IAAppServerResponse.GetFieldValue(node, "resultText");
            int resultCountValue;
            // A missing or non-numeric resultCount falls back on ResultCode: code 0 gives a count
            // of 1, any other code gives 0.
            if( !Int32.TryParse(IAAppServerResponse.GetFieldValue(node, "resultCount"), out resultCountValue) )
            {
                if( response.ResultCode == 0)
                {
                    resultCountValue = 1;
                }
                else
                {
                    resultCountValue = 0;
                }
            }
            response.ResultCount = resultCountValue;

            int totalResultCountValue;
            // Same fallback: with resultCode 0 and no totalResultCount, TotalResultCount becomes
            // 1.
            if (!Int32.TryParse(IAAppServerResponse.GetFieldValue(node, "totalResultCount"), out totalResultCountValue))
            {
                if (response.ResultCode == 0)
                {
                    totalResultCountValue = 1;
                }
                else
                {
                    totalResultCountValue = 0;
                }
            }
            response.TotalResultCount = totalResultCountValue;

            // The XPath is absolute, so it is evaluated from the document root rather than from
            // node, gathering result elements under every results element of a methodResponse
            // root.
            response.ResultsNodeList = node.SelectNodes("/methodResponse/results/result");
            response.XMLDocumentBuildResponseTime = DateTime.Now - startTime;
        }

        private IAAppServerProxy CreateNewIAAppServerServiceProxy()
        {
            try
            {
                // An empty or missing URL falls back to the proxy's parameterless constructor;
                // otherwise the URL is passed in.
                string apiMetadataUrl = Connection.RESTAPIUrl;
                if (string.IsNullOrEmpty(apiMetadataUrl))
                {
                    return new IAAppServerProxy();
                }
                return new IAAppServerProxy(apiMetadataUrl);
            }
            catch (FaultException ex)
            {
                HandleException(ex);
                throw;
            }
            catch (SocketException ex)
            {
                HandleException(ex);
                throw;
            }
            catch (CommunicationException ex)
            {
                HandleException(ex);
                throw;
            }
        }

            #endregion Private Methods
        }
}
