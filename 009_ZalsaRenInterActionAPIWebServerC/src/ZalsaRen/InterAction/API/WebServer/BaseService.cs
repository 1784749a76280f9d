using System;
using System.ServiceModel;
using System.ServiceModel.Channels;

using Interface.Foundation.Common;
using Interface.Foundation.Common.PerformanceMeasure;
using Interface.Foundation.Data;

using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Exceptions;
using ZalsaRen.InterAction.API.Core;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Logging;
using ZalsaRen.InterAction.API.ServiceInfrastructure.Behaviors.Authentication;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl;
using System.Runtime.Serialization;
using Level = log4net.Core.Level;

namespace ZalsaRen.InterAction.API.WebServer
{
    /// <summary>
    /// Definition of BaseService, including generics and interface-specific definitions
    /// </summary>
    public abstract class BaseService
    {
        public const string ErrorMsgToCheck = "The ConnectionString property has not been initialized.";
        public const string ErrorMsgToCheck2 = "Error getting a connection instance";
        public const string ErrorMsgToCheck3 = "A transport-level error has occurred when receiving results";

        #region generics

        /// <summary>
        /// Executes methods that require tokens and request parameters.
        /// </summary>
        /// <typeparam name="TImplClass">Implementation class. Like RequestAssignmentImpl : IServiceMethodTokenAndRequestImpl<GetRequestsRequest, GetRequestsResponse></typeparam>
        /// <typeparam name="TRequest">Request parameters. Like GetRequestsRequest</typeparam>
        /// <typeparam name="TResponse">Response Model. Like GetRequestsResponse</typeparam>
        /// <param name="webServiceName">Name of the web service.</param>
        /// <param name="request">The request.</param>
        /// <returns></returns>
        public virtual TResponse ExecuteRequestAndToken<TImplClass, TRequest, TResponse>(string webServiceName, TRequest request)
            where TImplClass : IServiceMethodTokenAndRequestImpl<TRequest, TResponse>, new()
            where TRequest : Transport.Requests.BaseRequest
            where TResponse : BaseResponse, new()
        {
            InterActionIdentity identity;

            // The session token doubles as the request ID for this path, so log entries for one
            // session share an ID.
            var token = string.Empty;
            var response = new TResponse();

            identity = BehaviorHelper.GetCurrentIdentity();
            token = identity.SessionToken;

            // The outer measure aggregates by service and implementation name, keyed to the token;
            // the nested measures time the individual steps inside it.
            PerformanceMeasure.ExecuteAndAggregate(Layer.WebAPI, string.Concat("BaseService.", webServiceName), typeof(TImplClass).Name, () =>
            {
                PerformanceMeasure.Execute("ExecuteRequestAndToken", "ExecuteRequestAndToken<TImplClass, TRequest, TResponse>(string, TRequest)", () =>
                {
                    var beginDateTime = DateTime.Now;
                    // The request ID is overwritten with the token before the try, so
                    // HandleException and the logs see the same ID.
                    request.RequestId = token;

                    try
                    {
                        ValidateExtensions();

                        CoreSession session = null;
                        // The session lookup runs inside a lambda, so the captured local is the
                        // only way the result reaches the check below.
                        PerformanceMeasure.Execute("CoreSessionCache.Instance.GetByToken", "GetByToken(string)", () => { session = CoreSessionCache.Instance.GetByToken(token); });
                        if (session != null)
                        {
                            Logger.LogRequest(webServiceName, request.RequestId, new object[] { token, request }, GetClientIPAddress(), session.UserIDAsDomainId);

                            TImplClass implObject = new TImplClass();
                            PerformanceMeasure.Execute("Execute", implObject.GetType().Name, () => { response = implObject.Execute(token, request); });
                            FinishResponseAndLogIt(response, webServiceName, request.RequestId, beginDateTime, token);
                        }
                        else
                        {
                            // Thrown instead of returned so that HandleException fills in the
                            // error text, status code and response log like any other coded error.
                            throw new SimpleErrorCodeException(ErrorCode.InvalidSessionToken);
                        }
                    }
                    catch (Exception ex)
                    {
                        HandleException(ex, response, webServiceName, request.RequestId, beginDateTime);
                    }
                });
            }, token);

            // Only provide performance data if the app has explicitly requested it
            if (BehaviorHelper.RequestPerformanceData() && PerformanceMeasure.CurrentExecuteImpl.IsValueCreated)
            {
                response.PerformanceData = PerformanceMeasure.CurrentExecuteImpl.Value.TopLevel;
            }

            return response;
        }

        private bool LoggingNameIsConsistentWithWebServiceName(Type serviceImplType, string loggingName)
        {
            var webServiceName = serviceImplType.Name;

            // A null logging name counts as consistent; otherwise the type name must start with
            // it, so "Find" matches "FindClientAnalysisStatisticsImpl" but "Client" does not.
            if (loggingName == null) return true;

            var stringIndex = webServiceName.IndexOf(loggingName);

            if (stringIndex == 0) return true;

            var logMessage = "Web Service implementation [" + serviceImplType.Name + "] is using an inconsistent logging name [" + loggingName + "]";
            Logger.LogMessage(Level.Warn, logMessage);

            return false;
        }

        /// <summary>
        /// Handle the exceptions for the request specific to the given model.
        /// </summary>
        /// <typeparam name="TResponse">Response Type</typeparam>
        /// <param name="ex">Exception</param>
        /// <param name="response">Request specific model</param>
        /// <param name="webServiceName">Name of the web service.</param>
        /// <param name="requestID">The request ID</param>
        /// <param name="beginDateTime">The begin date time.</param>
        protected void HandleException<TResponse>(Exception ex, TResponse response, string webServiceName, string requestID, DateTime beginDateTime)
            where TResponse : BaseResponse
        {
            var searchExceptionPopulated = false;

            // store inner exception as a string with the generic response
            if (ex.InnerException != null)
            {
                response.ErrorAdditionalText = ex.InnerException.ToString();
            }

            if (ex is IHasSimpleErrorText)
            {
                var errorCodeException = ex as IHasSimpleErrorText;
                response.ErrorCode = errorCodeException.ErrorCode;
                searchExceptionPopulated = true;
            }
            else if (ex is IHasErrorTextWithParameters)
            {
                var errorCodeException = ex as IHasErrorTextWithParameters;
                response.ErrorCode = errorCodeException.ErrorCode;

                // Text already present on the response is not overwritten, so the parameters are
                // only formatted in when no earlier step wrote a message.
                if (string.IsNullOrEmpty(response.ErrorText))
                {
                    var messageTemplate = ErrorCode.GetMeaning(response.ErrorCode);

                    // string.Format throws if the template references more placeholders than
                    // Parameters holds, which would escape this handler.
                    response.ErrorText = string.Format(messageTemplate, errorCodeException.Parameters);
                    if (errorCodeException.Parameters != null && errorCodeException.Parameters.Length > 0)
                    {
                        response.ErrorParameters = new string[errorCodeException.Parameters.Length];
                        for (int i = 0; i < errorCodeException.Parameters.Length; i++)
                        {
                            // Each parameter is turned into a string here, so a null element
                            // throws a NullReferenceException.
                            response.ErrorParameters[i] = errorCodeException.Parameters[i].ToString();
                        }
                    }
                }
                searchExceptionPopulated = true;
            }
            else if (ex is DataAdapterException && CheckForNetworkConnectivityExceptions(ex, response))
            {
            }
            else
            {
                //use the logger to log this
                Logger.LogException(webServiceName, requestID, ex);

                // Anything not recognised as a coded error or a database connectivity failure
                // leaves as a fault, so the caller gets no populated response and
                // FinishResponseAndLogIt is never reached for it.
                throw Logger.CreateFaultException(webServiceName, requestID, ex);
            }

            // If an error occurred, provide any valid values that would be expected
            if (ex is IHasValidValues)
            {
                IHasValidValues specificException = ex as IHasValidValues;

                string validValues = ErrorCode.CreateErrorSuggestionForValidValues(specificException.ValidValues);
                if (!string.IsNullOrEmpty(validValues))
                {
                    response.ErrorFixSuggestion = validValues;
                }
            }

            // Attach the exception to the base response 
            if (ex != null)
            {
                response.ExceptionHandled = ex;
            }

            // Only coded errors get the response finished and logged; the connectivity branch
            // returns a response with no RequestID, status code or response log.
            if (searchExceptionPopulated)
            {
                FinishResponseAndLogIt(response, webServiceName, requestID, beginDateTime);
            }
        }

        /// <summary>
        /// Finish the response.
        /// </summary>
        /// <typeparam name="TResponse">Response type</typeparam>
        /// <param name="response">Response model</param>
        /// <param name="webServiceName">The web service name</param>
        /// <param name="requestID">Request ID</param>
        /// <param name="beginDateTime"></param>
        protected void FinishResponseAndLogIt<TResponse>(TResponse response, string webServiceName, string requestID, DateTime beginDateTime)
            where TResponse : BaseResponse
        {
            FinishResponseAndLogIt(response, webServiceName, requestID, beginDateTime, null);
        }

        /// <summary>
        /// Finish the response.
        /// </summary>
        /// <typeparam name="TResponse">Response type</typeparam>
        /// <param name="response">Response model</param>
        /// <param name="webServiceName">The web service name</param>
        /// <param name="requestID">Request ID</param>
        /// <param name="beginDateTime"></param>
        /// <param name="token"></param>
        protected void FinishResponseAndLogIt<TResponse>(TResponse response, string webServiceName, string requestID, DateTime beginDateTime, string token)
            where TResponse : BaseResponse
        {
            PerformanceMeasure.Execute("BaseService.FinishResponseAndLogIt", "FinishResponseAndLogIt<TResponse>(TResponse, string, string, DateTime, string)", () =>
            {
                response.RequestID = requestID;

                // Error details are only derived when no text exists, so a handler that wrote its
                // own text keeps its suggestion and contact fields empty.
                if (response.ErrorCode != ErrorCode.Success && string.IsNullOrEmpty(response.ErrorText))
                {
                    response.ErrorText = ErrorCode.GetMeaning(response.ErrorCode);
                    response.ErrorFixSuggestion = ErrorCode.GetErrorFixSuggestion(response.ErrorCode);
                    response.ErrorFixSupportContact = ErrorCode.GetSupportContact(response.ErrorCode);
                }

                // Unset codes and 200s that carry an error are both mapped from the error code;
                // any other status a handler set explicitly is kept as it is.
                if (response.HttpStatusCode == 0 || (response.HttpStatusCode == 200 && response.ErrorCode != ErrorCode.Success))
                {
                    response.HttpStatusCode = (int)ErrorCode.GetHttpCode(response.ErrorCode);
                }

                response.CalculateAndUpdateResponseTime(beginDateTime);

                /****
                 * Logging class starts to hit others and call service again for this 
                 * High concern and focus on bug 61286 because in this part it does not require logging 
                 */
                if (!webServiceName.Equals("Log"))
                {
                    // Try to get the userId from Cache
                    DomainId userId = null;
                    // The user ID is only attached when the token is still authenticated;
                    // otherwise the response is logged with a null user.
                    if (!string.IsNullOrEmpty(token) && CoreSessionCache.Instance.IsTokenAuthenticated(token))
                    {
                        var session = CoreSessionCache.Instance.GetByToken(token);
                        if (session != null)
                        {
                            userId = session.UserIDAsDomainId;
                        }
                    }

                    Logger.LogResponse(webServiceName, requestID, response, GetClientIPAddress(), userId);
                }
            });
        }
        #endregion

        #region Specific Implementation

        /// <summary>
        /// Executes methods that require request parameters only.
        /// </summary>
        /// <typeparam name="TImplClass">Implementation class. Like LogImpl : IServiceMethodRequestOnlyImpl<LogRequest, BaseResponse></typeparam>
        /// <typeparam name="TRequest">Request parameters. Like LogRequest : Request</typeparam>
        /// <typeparam name="TResponse">Response Model. Like BaseResponse : GenericResponse</typeparam>
        /// <param name="webServiceName">Name of the web service.</param>
        /// <param name="request">The request.</param>
        /// <returns></returns>
        public virtual TResponse ExecuteRequestOnly<TImplClass, TRequest, TResponse>(string webServiceName, TRequest request)
            where TImplClass : IServiceMethodRequestOnlyImpl<TRequest, TResponse>, new()
            where TRequest : Transport.Requests.BaseRequest
            where TResponse : BaseResponse, new()
        {
            var beginDateTime = DateTime.Now;
            var response = new TResponse();
            // Without a token a fresh GUID identifies the request in the logs.
            var requestId = Guid.NewGuid();
            request.RequestId = requestId.ToString();

            TImplClass implObject;

            try
            {
                ValidateExtensions();

                // With a null name the request is not logged; FinishResponseAndLogIt calls Equals
                // on it and would throw.
                if (webServiceName != null)
                {
                    Logger.LogRequest(webServiceName, request.RequestId, request);
                }

                // default(TImplClass) is null for any class, so a new instance is always created;
                // a value type would be used in its default state.
                implObject = default(TImplClass) != null ? default(TImplClass) : new TImplClass();
                response = implObject.Execute(request);

                FinishResponseAndLogIt(response, webServiceName, request.RequestId, beginDateTime);
            }
            catch (Exception ex)
            {
                HandleException(ex, response, webServiceName, request.RequestId, beginDateTime);
            }

            return response;
        }

        /// <summary>
        /// Gets the client IP address of the current client
        /// </summary>
        public string GetClientIPAddress()
        {
            string ipAddress = string.Empty;
            try
            {
                // Outside a WCF operation, or without a remote endpoint property, this throws and
                // an empty address is returned after the error is logged.
                var endpoint = OperationContext.Current.IncomingMessageProperties[RemoteEndpointMessageProperty.Name] as RemoteEndpointMessageProperty;
                ipAddress = endpoint.Address;
            }
            catch (Exception exc)
            {

                var logEntry = new LogEntryModel
                {
                    //set the log level
                    Level = LogLevel.Error,
                    //set the log action
                    Action = LogAction.CodedException,
                    //set the applicationId
                    ApplicationId = InterActionConstants.ApplicationId.RESTAPI,
                    //set the exception message 
                    LogMessage = exc.Message,
                    //set the stack trace
                    StackTrace = exc.StackTrace,
                    //set the class name
                    ClassName = "BaseService",
                    //set the method name
                    MethodName = "GetClientIPAddress"
                };

                var log = new IALog();
                log.Log(logEntry);
            }


            return ipAddress;
        }

        /// <summary>
        /// Executes methods that require tokens only.
        /// </summary>
        /// <typeparam name="TImplClass">Implementation class. Like CreateRequestAssignmentsImpl : IServiceMethodTokenOnlyImpl<CreateRequestAssignmentsResponse></typeparam>
        /// <typeparam name="TResponse">Response Model. Like CreateRequestAssignmentsResponse</typeparam>
        /// <param name="webServiceName">Name of the web service.</param>
        /// <returns></returns>
        public virtual TResponse ExecuteTokenOnly<TImplClass, TResponse>(string webServiceName)
                where TImplClass : IServiceMethodTokenOnlyImpl<TResponse>, new()
                where TResponse : BaseResponse, new()
        {
            var identity = BehaviorHelper.GetCurrentIdentity();
            var token = identity.SessionToken;

            var beginDateTime = DateTime.Now;
            var response = new TResponse();
            string requestID = token;

            try
            {
                ValidateExtensions();

                // Unlike the token-and-request path, the token is checked by ValidateToken, and
                // its failure goes through HandleException.
                CoreSessionCache.Instance.ValidateToken(token);
                Logger.LogRequest(webServiceName, requestID, token);

                TImplClass implObject = (default(TImplClass) != null) ? default(TImplClass) : new TImplClass();
                response = implObject.Execute(token, requestID);

                FinishResponseAndLogIt(response, webServiceName, requestID, beginDateTime, token);
            }
            catch (Exception ex)
            {
                HandleException(ex, response, webServiceName, requestID, beginDateTime);
            }

            return response;
        }

        /// <summary>
        /// Executes methods that do not require tokens or request parameters.
        /// </summary>
        /// <typeparam name="TImplClass">Implementation class. Like AddNoteImpl : IServiceMethodNoParametersImpl<BaseResponse></typeparam>
        /// <typeparam name="TResponse">Response Model. Like BaseResponse : GenericResponse</typeparam>
        /// <param name="webServiceName">Name of the web service.</param>
        /// <returns></returns>
        public virtual TResponse ExecuteNoParameters<TImplClass, TResponse>(string webServiceName)
                where TImplClass : IServiceMethodNoParametersImpl<TResponse>, new()
                where TResponse : BaseResponse, new()
        {
            var beginDateTime = DateTime.Now;
            var response = new TResponse();
            string requestID = Guid.NewGuid().ToString();

            TImplClass implObject;

            try
            {
                ValidateExtensions();
                Logger.LogRequest(webServiceName, requestID);

                implObject = (default(TImplClass) != null) ? default(TImplClass) : new TImplClass();
                response = implObject.Execute();

                FinishResponseAndLogIt(response, webServiceName, requestID, beginDateTime);
            }
            catch (Exception ex)
            {
                HandleException(ex, response, webServiceName, requestID, beginDateTime);
            }

            return response;
        }

        #endregion

        /// <summary>
        /// Provides a virtual method for implementations to implement validation that would
        /// be done on an extension product.
        /// </summary>
        protected virtual void ValidateExtensions()
        {
        }

        /// <summary>
        /// Fault detail for connectivity failures, carrying only the numeric error code.
        /// </summary>
        [DataContract]
        public class ServerFault
        {
            public ServerFault(int errorCode)
            {
                this.ErrorCode = errorCode;
            }

            [DataMember]
            public int ErrorCode { get; set; }
        }

        /// <summary>
        /// This logic exists in IA.Net, and it calls for the removal of all network exceptions from our logs.
        /// Returns true if response was populated, false if not.
        /// </summary>
        /// <param name="exc"></param>
        /// <param name="response"></param>
        /// <returns>True if response was populated, false if not.</returns>
        protected bool CheckForNetworkConnectivityExceptions(Exception exc, BaseResponse response)
        {
            if (exc.InnerException != null)
            {
                // Only the outer message of the transport error is tested, but an inner exception
                // must still exist for any of the three matches.
                if (exc.Message.StartsWith(ErrorMsgToCheck3) ||
                    exc.InnerException.Message.Equals(ErrorMsgToCheck, StringComparison.InvariantCultureIgnoreCase) ||
                    exc.InnerException.Message.StartsWith(ErrorMsgToCheck2, StringComparison.InvariantCultureIgnoreCase))
                {
                    IALog.WriteExceptionToEventLog(new LogEntryModel { LogMessage = ErrorCode.GetMeaning(ErrorCode.UnableToConnectToDb) }, exc);

                    // Without a response object the failure can only be reported as a fault
                    // carrying the database error code.
                    if (response != null)
                    {
                        response.ErrorCode = ErrorCode.UnableToConnectToDb;
                        response.ErrorText = ErrorCode.GetMeaning(response.ErrorCode);
                        response.ErrorFixSuggestion = ErrorCode.GetErrorFixSuggestion(response.ErrorCode);
                        response.ErrorFixSupportContact = ErrorCode.GetSupportContact(response.ErrorCode);
                        return true;
                    }

                    throw new FaultException<ServerFault>(new ServerFault(ErrorCode.UnableToConnectToDb), ErrorCode.GetMeaning(ErrorCode.UnableToConnectToDb));
                }
            }

            return false;
        }

        /// <summary>
        /// This method will add error details to message like ErrorText, ErrorFixSuggestion, ErrorFixSupportContact, and HttpStatusCode.
        /// The bulk of this logic is located in the methods called in this method to discourage code duplication.
        /// </summary>
        /// <typeparam name="T">Type</typeparam>
        /// <param name="response">The response.</param>
        /// <param name="parameters">Parameters for the error-text message.</param>
        /// <returns></returns>
        protected T AddErrorDetails<T>(T response, params object[] parameters) where T : BaseResponse
        {
            // Success responses are returned untouched; on error the text is always rebuilt with
            // the given parameters, replacing any earlier text.
            if (response.ErrorCode != ErrorCode.Success)
            {
                response.ErrorText = ErrorCode.GetMeaning(response.ErrorCode, parameters);

                response.ErrorFixSuggestion = ErrorCode.GetErrorFixSuggestion(response.ErrorCode);
                response.ErrorFixSupportContact = ErrorCode.GetSupportContact(response.ErrorCode);

                if (response.HttpStatusCode == 0 || (response.HttpStatusCode == 200 && response.ErrorCode != ErrorCode.Success))
                {
                    response.HttpStatusCode = (int)ErrorCode.GetHttpCode(response.ErrorCode);
                }
            }

            return response;
        }
    }
}
