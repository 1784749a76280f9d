using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.Sockets;
using System.ServiceModel;
using Interface.Foundation.Common;
using Interface.Foundation.Common.PerformanceMeasure;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.DotNet.Domain.UnitsOfMeasure;
using ZalsaRen.InterAction.API.DotNet.Exceptions;
using ZalsaRen.InterAction.API.DotNet.Manager.Builders;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;
using ZalsaRen.InterAction.API.REST.Proxy;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;

namespace ZalsaRen.InterAction.API.DotNet.Manager
{
    /// <summary>
    /// Exposes Unit of Measure operations allowing finding unit of measure.
    /// </summary>
    public class UnitOfMeasureManager : BaseManager
    {
        /// <summary>
        /// Internal constructor for the UnitOfMeasureManager
        /// </summary>
        internal UnitOfMeasureManager()
            : this(null)
        {
        }

        /// <summary>
        /// Internal constructor for the UnitOfMeasureManager
        /// </summary>
        /// <param name="connection">the connection  to use</param>
        internal UnitOfMeasureManager(Connection connection)
            : base(connection)
        {
        }

        /// <summary>
        /// This method allows you to find Units of measure based on the unit of measure search criteria
        /// </summary>
        ///  <param name="unitOfMeasureSearchCriteria">The unit of measure search criteria <see cref="UnitOfMeasureSearchCriteria"/></param>
        /// <returns> list of units of measure <see cref="UnitOfMeasure"/></returns>
        public IList<UnitOfMeasure> FindUnitsOfMeasure(UnitOfMeasureSearchCriteria unitOfMeasureSearchCriteria)
        {
            // Arguments are validated before any cache or server work, so a null or invalid
            // criteria object never reaches the cache lookup or the proxy call.
            ManagerArgumentValidator.ValidateArguments(unitOfMeasureSearchCriteria);

            IList<UnitOfMeasure> unitOfMeasures;
            // Simple queries are answered from the per-process unit of measure cache, which is
            // filled by FindUnitsOfMeasureServer on this connection's manager; other queries
            // always go to the server.
            if (unitOfMeasureSearchCriteria.IsSimpleQuery())
            {
                unitOfMeasures = CacheFactory.GetUnitOfMeasureCache().FindDomainObjects(unitOfMeasureSearchCriteria,
                    CurrentConnection, CurrentConnection.UnitsOfMeasure.FindUnitsOfMeasureServer);
            }
            else
            {
                unitOfMeasures = FindUnitsOfMeasureServer(unitOfMeasureSearchCriteria);
            }
            // Both branches pass through PrepareDomainObjects, so the server branch is prepared
            // twice, once inside FindUnitsOfMeasureServer and once here.
            return PrepareDomainObjects<UnitOfMeasure>(unitOfMeasures);
        }

        /// <summary>
        /// Retrieve a single <see cref="UnitOfMeasure"/> object by <see cref="DomainId"/>.
        /// </summary>
        /// <param name="unitOfMeasureId">A unit of measure's <see cref="DomainId"/>.</param>
        /// <returns>A <see cref="UnitOfMeasure"/>, or <c>null</c> if the supplied key could not be found</returns>
        public UnitOfMeasure GetUnitOfMeasure(DomainId unitOfMeasureId)
        {
            UnitOfMeasureSearchCriteria unitOfMeasureSearchCriteria = new UnitOfMeasureSearchCriteria
            { Id = unitOfMeasureId };

            // An Id lookup returns at most the first match; an empty result gives null rather than
            // an exception.
            return FindUnitsOfMeasure(unitOfMeasureSearchCriteria).FirstOrDefault();
        }


        /// <summary>
        /// This method calls the API to find Units of measure based on the unit of measure search criteria
        /// </summary>
        /// <returns>List of Units of measure</returns>
        internal IList<UnitOfMeasure> FindUnitsOfMeasureServer(UnitOfMeasureSearchCriteria unitOfMeasureSearchCriteria)
        {
            try
            {
                var proxy = new CRMProxy(Connection.RESTAPIUrl);

                FindUnitsOfMeasureResponse unitOfMeasureResult = proxy.FindUnitsOfMeasure(CurrentConnection, unitOfMeasureSearchCriteria.BuildTransportQueryFields());

                // Any error code other than Success is logged with this type and method name, then
                // raised as a DotNetAPIException carrying the server's code and text.
                if (unitOfMeasureResult.ErrorCode != ErrorCode.Success)
                {
                    LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name.ToString(), unitOfMeasureResult);
                    throw new DotNetAPIException(unitOfMeasureResult.ErrorCode, unitOfMeasureResult.ErrorText);
                }

                // Warnings are checked only after the error check, so a failed call never reports
                // warnings.
                CheckForSystemWarnings(unitOfMeasureResult);

                IList<UnitOfMeasure> list = PrepareDomainObjects<UnitOfMeasure>(BuildUomDomainObjects(unitOfMeasureResult.UnitsOfMeasure));

                return list;

            }
            catch (FaultException e)
            {
                HandleException(e);
                throw;
            }
            catch (SocketException es)
            {
                HandleException(es);
                throw;
            }
            catch (CommunicationException ce)
            {
                HandleException(ce);
                throw;
            }
        }

        /// <summary>
        /// Method used to build Uom from transport object
        /// </summary>
        /// <param name="uoms">The Transport objects</param>
        /// <returns>The Uom domain objects</returns>
        private IList<UnitOfMeasure> BuildUomDomainObjects(List<UnitOfMeasureData> uoms)
        {
            IList<UnitOfMeasure> result = new List<UnitOfMeasure>();
            UnitOfMeasureBuilder builder = CurrentConnection.BuilderFactory.GetUnitOfMeasureBuilder();

            // A null list from the response would throw here; an empty list yields an empty
            // result.
            foreach (UnitOfMeasureData uom in uoms)
            {
                result.Add(builder.BuildDomainObject(uom));
            }
            return result;
        }
    }
}
