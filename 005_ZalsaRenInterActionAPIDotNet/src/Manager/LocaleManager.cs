using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.ServiceModel;
using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.REST.Proxy;
using ZalsaRen.InterAction.API.DotNet.Exceptions;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Transport.Responses;
using Interface.Foundation.Common.PerformanceMeasure;
using ZalsaRen.InterAction.API.DotNet.Properties;

namespace ZalsaRen.InterAction.API.DotNet.Manager
{
    /// <summary>
    /// Contains methods used to manage Locales in the Contact Manager system.
    /// </summary>
    public class LocaleManager : BaseManager
    {
        /// <overloads>
        /// Creates an instance of the LocaleManager.
        /// </overloads>
        /// <summary>
        /// Creates an instance of the LocaleManager.
        /// </summary>
        internal LocaleManager() : this(null) { }

        /// <summary>
        /// Creates an instance of the LocaleManager.
        /// </summary>
        /// <param name="connection">The Connection object that represents a specific Connection instance for a user.</param>
        internal LocaleManager(Connection connection) : base(connection) { }

        /// <summary>
        /// Returns a collection of Locale objects that match based on the given criteria. Only columns 
        /// included in the InteractionFields class will be fetched from the server.
        /// </summary> 
        /// <example>
        /// This sample retrieves all locales from the API server that have a name starting with "english". The results are sorted
        /// by name in ascending order.
        /// <code>
        /// public void SampleLocalesFind()
        ///  {
        ///    Connection conn = Connection.GetConnection(userName, password, appKey, tenant); 
        ///    
        ///    //Search criteria by default returns all locales. 
        ///    LocaleSearchCriteria searchCriteria = new LocaleSearchCriteria(conn);
        /// 
        ///    //Sort results by name.
        ///    searchCriteria.AddSortCriterion(LocaleSortFields.Name, Sort.Ascending);
        ///
        ///    //Filter results to just include those that begin with "english".
        ///    searchCriteria.AddFilterCriterion(LocaleFilterFields.Name, "english", Comparison.BeginsWith);
        ///    
        ///    //Retrieve the locales from the database.
        ///    IList&lt;Locale&gt; locales = conn.LocaleManager.FindLocales(searchCriteria);
        /// 
        ///    String localeList = "";
        ///    foreach (Locale locale in locales)
        ///    {
        ///        localeList += (localeList.Length > 0 ? ", " : "") + locale.Name;
        ///    }
        ///    Console.WriteLine("Locales: " + localeList);
        ///  }
        /// </code>
        /// </example>
        /// <param name="searchCriteria">
        /// A search criteria object with the query that should be used to retrieve the
        /// Locale objects.
        /// </param>
        /// <returns>A collection of Locale objects that match the criteria.</returns>
        /// <seealso cref="useful_classes_Criteria">Search Criteria</seealso>
        public IList<Locale> FindLocales(LocaleSearchCriteria searchCriteria)
        {
            // Starts empty, so on handled transport errors or a null Locales field the caller gets
            // an empty list, not null.
            IList<Locale> locales = new List<Locale>();
            // The try wraps the timing call, so handled exceptions escape the timed block.
            try
            {
                PerformanceMeasure.ExecuteAndAggregate(Layer.ManagerCall, "LocaleManager.FindLocales(LocaleSearchCriteria)", () =>
                {
                    // Validation runs inside the timed block, so its cost and failures are counted
                    // in this measurement.
                    ManagerArgumentValidator.ValidateArguments(searchCriteria);
                    // Create WCF proxy.
                    CRMProxy proxyClient = new CRMProxy(Connection.RESTAPIUrl);

                    // Make WCF call.
                    FindLocalesResponse apiResponse = proxyClient.FindLocales(CurrentConnection, searchCriteria.BuildTransportQueryFields());
                    // A null response is raised as CoreAPIException and is not caught by the catch
                    // blocks below.
                    if (apiResponse == null)
                    {
                        throw new CoreAPIException(Resources.APIServerNullResponse, null);
                    }
                    if (apiResponse.ErrorCode != ErrorCode.Success)
                    {
                        // Here Name is used directly, without the extra ToString found in the
                        // other managers.
                        LogClientAPIException(GetType().ToString(), new System.Diagnostics.StackFrame().GetMethod().Name, apiResponse);

                        throw new DotNetAPIException(apiResponse.ErrorCode, apiResponse.ErrorText);
                    }

                    // check for warnings.
                    CheckForSystemWarnings(apiResponse);

                    // build the collection of Locale domain objects.
                    if (apiResponse.Locales != null)
                    {
                        // A single builder instance is reused for every returned locale.
                        var builder = (CurrentConnection.BuilderFactory.GetLocaleBuilder());
                        foreach (var locale in apiResponse.Locales)
                        {
                            // Items are added in the order the server returned them, which keeps
                            // the requested sort.
                            locales.Add(builder.BuildDomainObject(locale));
                        }
                        //All these domain objects are now coming from the cache
                        locales = PrepareDomainObjects<Locale>(locales);
                    }
                });
            }
            catch (FaultException faultEx)
            {
                // There is no rethrow here, so a fault leaves the empty list in place unless
                // HandleException itself throws.
                HandleException(faultEx);
            }
            catch (SocketException socketEx)
            {
                // SocketException is caught separately because it is not a CommunicationException.
                HandleException(socketEx);
            }
            catch (CommunicationException commEx)
            {
                // Placed last because FaultException derives from CommunicationException.
                HandleException(commEx);
            }

            // The list may hold partially added locales if a builder call threw a handled
            // exception.
            return locales;
        }
    }

}
