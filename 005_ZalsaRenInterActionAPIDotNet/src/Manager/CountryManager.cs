using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.DotNet.Enumeration;
using ZalsaRen.InterAction.API.DotNet.Exceptions;
using ZalsaRen.InterAction.API.DotNet.Manager;
using ZalsaRen.InterAction.API.DotNet.Manager.Builders;
using ZalsaRen.InterAction.API.DotNet.Manager.Cache;
using ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.REST.Proxy;
using ZalsaRen.InterAction.API.Transport;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Responses;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Channels;
using Interface.Foundation.Common;
using Interface.Foundation.Common.PerformanceMeasure;


namespace ZalsaRen.InterAction.API.DotNet.Manager
{
    ///<summary>
    ///Performs searching and retrieving Country records from the InterAction database.
    ///
    ///<example> The code below shows a FindCountries operation and gets a list of <see cref="Country"/> objects
    ///based on searchCriteria.
    ///<code>
    ///<![CDATA[
    ///con = new Connection();
    ///con.Open(UserName, Password, null); 
    ///
    ///CountryManager countryManager = con.CountryManager;
    ///
    /////Use our CountryManager to find countries
    ///CountrySearchCriteria sc = new CountrySearchCriteria();
    ///sc.DisplayName = "*United*" ;
    ///IList<Country> countries = countryManager.FindCountries(sc);
    ///
    ///foreach(Country c in countries)
    ///{
    ///    Console.WriteLine("Country Id = {0}, Display name = {1}, Abbreviated name = {2}",
    ///       c.Id, c.DisplayName, c.AbbreviatedName);
    ///}
    ///
    ///]]>
    ///</code>
    ///</example>
    ///
    ///</summary>
    public class CountryManager : BaseManager
    {
        #region Constructor
        /// <summary>
        /// The parameterless form chains to the connection constructor with null, so a manager
        /// built this way has no connection until one is supplied elsewhere.
        /// </summary>
        internal CountryManager() : this(null) { }

        /// <summary> This constructor is matched with the BaseManager constructors of the same
        /// signature and simply passes the connection argument up to the parent class.
        /// Instantiate the manager from the Connection object if you are getting to a manager
        /// via the Connection object.
        /// It is marked internal so there is no risk of accidentally using it to create a manager.
        /// 
        /// </summary>
        internal CountryManager(Connection connection) : base(connection) { }
        #endregion

        #region public methods

        ///
        ///<summary>
        ///Gets a <see cref="Country"/> using the countryId.
        ///Gets all properties for the Country.
        ///</summary>
        ///
        public Country GetCountry(DomainId countryId)
        {
            Country country = null;
            // The search runs inside the lambda and writes to the captured local, which is why
            // country is declared outside and returned after the measurement completes.
            PerformanceMeasure.ExecuteAndAggregate(
                Layer.Logic,
                "CountryManager.GetCountry(DomainId)",
                () =>
                {
                    // A null countryId throws DotNetNullManagerMethodParameter here, before any
                    // proxy is created or any request is sent.
                    ManagerArgumentValidator.ValidateArguments(countryId);
                    try
                    {
                        IList<Country> countries;
                        CRMProxy proxy = new CRMProxy(Connection.RESTAPIUrl);
                        // The id goes to the service as its string form, and the response uses the
                        // same list shape as a search, so a single lookup still arrives as a list.
                        FindCountriesResponse response = proxy.GetCountry(CurrentConnection, countryId.ToString());

                        if (response.ErrorCode != ErrorCode.Success)
                        {
                            // The failing response is logged with this manager's type and method
                            // name before the exception is thrown, so the log keeps the server's
                            // error details.
                            LogClientAPIException(this.GetType().ToString(), new System.Diagnostics.StackFrame().GetMethod().Name.ToString(), response);
                            throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                        }

                        //Check before PopulateCountriesFromTranportList(), as this method will strip the warning off
                        CheckForSystemWarnings(response);

                        //Create a list of Country objects
                        countries = PopulateCountriesFromTranportList(response.Countries);

                        //Get the first country we find
                        if (countries != null && countries.Count > 0)
                        {
                            // Only the first country is kept; if the service returns more than
                            // one, the rest are dropped.
                            country = countries[0];
                        }
                        else
                        {
                            // An empty or missing result yields null rather than an exception, so
                            // callers must check the return value.
                            country = null;
                        }

                    }
                    catch (FaultException fe)
                    {
                        // HandleException runs first and then the original exception is rethrown
                        // unchanged, so callers still see the FaultException.
                        HandleException(fe);
                        throw;
                    }
                    catch (System.Net.Sockets.SocketException se)
                    {
                        HandleException(se);
                        // A SocketException is caught separately because it does not derive from
                        // CommunicationException, so the last catch would not see it.
                        throw;
                    }
                    catch (CommunicationException ce)
                    {
                        HandleException(ce);
                        // FaultException derives from CommunicationException, so the
                        // FaultException catch must stay above this one or it will never run.
                        throw;
                    }
                });
            return country;
        }

        #region FindCountries Variations

        ///<summary>
        /// Performs a query based on criteria passed in.
        /// Builds <see cref="Country"/> objects from result.  Returns all the properties related 
        /// to the country, including list of States/Provinces
        ///</summary>
        ///<returns>List of <see cref="Country"/></returns>
        public IList<Country> FindCountries(CountrySearchCriteria criteria)
        {
            IList<Country> countries = null;
            PerformanceMeasure.ExecuteAndAggregate(
                Layer.Logic,
                "CountryManager.FindCountries(CountrySearchCriteria)",
                () =>
                {
                    ManagerArgumentValidator.ValidateArguments(criteria);
                    // Only simple queries go through the country cache; on a miss the cache calls
                    // FindCountriesServer with states included. All other queries bypass the cache
                    // and use default return options.
                    if (criteria.IsSimpleQuery())
                    {
                        // The delegate is bound to the connection's own Countries manager, not to
                        // this instance, so a cache miss always queries through CurrentConnection.
                        countries = CacheFactory.GetCountryCache().FindDomainObjects(criteria, CurrentConnection, new ServerMethod<Country, CountrySearchCriteria>(CurrentConnection.Countries.FindCountriesServer));
                    }
                    else
                    {
                        countries = FindCountriesServer(criteria, new CountryReturnOptions());
                    }
                    // PrepareDomainObjects runs on both the cached and the server results, so
                    // every caller receives objects prepared the same way.
                    countries = PrepareDomainObjects<Country>(countries);
                });
            return countries;
        }

        /// <summary>
        /// Performs a query based on criteria and returnOptions.
        /// Builds <see cref="Country"/> objects from result.
        ///</summary>
        ///<param name="returnOptions"> Options to return pieces of </param>
        ///<returns>List of <see cref="Country"/></returns>
        public IList<Country> FindCountries(CountrySearchCriteria criteria, CountryReturnOptions returnOptions)
        {
            IList<Country> countries = null;
            PerformanceMeasure.ExecuteAndAggregate(
                Layer.Logic,
                "CountryManager.FindCountries(CountrySearchCriteria, CountryReturnOptions)",
                () =>
                {
                    // Both arguments must be non-null; a null returnOptions throws before any
                    // server call.
                    ManagerArgumentValidator.ValidateArguments(criteria, returnOptions);
                    // Do not get the country from the cache.
                    countries = FindCountriesServer(criteria, returnOptions);
                    // The cache is always skipped here because cached entries are built with fixed
                    // return options and would not reflect the caller's choices.
                    countries = PrepareDomainObjects<Country>(countries);
                });
            return countries;
        }
        #endregion

        #endregion

        #region internal methods

        /// <summary>
        /// This is the uncached path that does the work for every country lookup. It throws
        /// DotNetAPIException when the ErrorCode is not Success, and the communication exceptions
        /// are handled here and then rethrown.
        /// </summary>
        internal IList<Country> FindCountriesServer(CountrySearchCriteria criteria, CountryReturnOptions returnOptions)
        {
            try
            {
                IList<Country> countries = null;
                // Execute is used here instead of ExecuteAndAggregate; the public callers already
                // wrap this call in an aggregating measurement.
                PerformanceMeasure.Execute(
                   Layer.Logic,
                  "CountryManager.FindCountriesServer(CountrySearchCriteria, CountryReturnOptions)",
                  () =>
                  {
                      CRMProxy proxy = new CRMProxy(Connection.RESTAPIUrl);
                      FindCountriesResponse response = proxy.FindCountries(CurrentConnection, criteria.BuildTransportQueryFields(), returnOptions.BuildTransportReturnFields());

                      if (response.ErrorCode != ErrorCode.Success)
                      {
                          //Log response("text/xml") and throw exception
                          LogClientAPIException(this.GetType().ToString(), new System.Diagnostics.StackFrame().GetMethod().Name.ToString(), response);
                          throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                      }

                      //Check before PopulateCountriesFromTranportList(), as this method will strip the warning off.
                      //System warnings don't result in a on-success ErrorCode being returned.
                      //Therefore, we check them and throw the exception accordingly.
                      CheckForSystemWarnings(response);

                      //Create a list of Country objects
                      countries = PopulateCountriesFromTranportList(response.Countries);

                  });
                return countries;
            }
            catch (FaultException fe)
            {
                HandleException(fe);
                throw;
            }
            catch (System.Net.Sockets.SocketException se)
            {
                HandleException(se);
                throw;
            }
            catch (CommunicationException ce)
            {
                HandleException(ce);
                throw;
            }
        }

        internal IList<Country> FindCountriesServer(CountrySearchCriteria criteria)
        {
            IList<Country> countries = null;
            PerformanceMeasure.Execute(
                Layer.Logic,
                "CountryManager.FindCountriesServer(CountrySearchCriteria)",
                () =>
                {
                    // This overload matches the ServerMethod delegate used by the cache, and it
                    // always asks for states, so cached countries always carry their states.
                    countries = FindCountriesServer(criteria, new CountryReturnOptions() { IncludeStates = true });
                });
            return countries;
        }

        #endregion

        #region private  methods

        //Take a list of transport.Objects.Country and create a list of dotNet.Domain.Country with it
        protected IList<Country> PopulateCountriesFromTranportList(List<CountryData> transportCountryList)
        {
            // Any null transport list makes the foreach throw NullReferenceException. An empty
            // list returns an empty list, never null.
            IList<Country> countries = new List<Country>();

            PerformanceMeasure.Execute(
                Layer.Logic,
                "CountryManager.PopulateCountriesFromTranportList(PopulateCountriesFromTranportList(List<Transport.Objects.CountryData>)",
                () =>
                {
                    CountryBuilder cb = CreateCountryBuilder();
                    Country currentCountry = null;
                    foreach (CountryData transportCountry in transportCountryList)
                    {
                        currentCountry = cb.BuildDomainObject(transportCountry);
                        countries.Add(currentCountry);
                    }

                    // Objects are prepared here and then again by the public Find methods, so
                    // PrepareDomainObjects sees the same objects twice on that path.
                    countries = PrepareDomainObjects<Country>(countries);
                });

            return countries;
        }

        private CountryBuilder CreateCountryBuilder()
        {
            return CurrentConnection.BuilderFactory.GetCountryBuilder();
        }
        #endregion
    }
}
