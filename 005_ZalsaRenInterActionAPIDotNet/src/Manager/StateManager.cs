/*
 * Retrieves State domain objects, either through a list search or by a single id. FindStates
 * validates the criteria and, for a query IsSimpleQuery accepts, asks the state cache, handing it
 * the server lookup as a delegate; any other query goes straight to FindStatesServer. GetState
 * first asks the cache by id and falls back to a direct REST call when that returns nothing.
 * Server calls check the response's error code, log and throw DotNetAPIException on failure, check
 * for system warnings, then convert transport StateData into domain objects through a
 * StateBuilder. Fault, socket and communication exceptions go to HandleException and are rethrown.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.Sockets;
using System.ServiceModel;

using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.DotNet.Exceptions;
using ZalsaRen.InterAction.API.DotNet.Manager.Builders;
using ZalsaRen.InterAction.API.DotNet.Manager.Cache;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;
using ZalsaRen.InterAction.API.REST.Proxy;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Responses;

namespace ZalsaRen.InterAction.API.DotNet.Manager
{
    public class StateManager : BaseManager
    {
        /// <summary>
        /// Chains to the connection constructor with null.
        /// </summary>
        internal StateManager() : this(null) { }

        internal StateManager(Connection connection)
            : base(connection)
        {
        }

        public IList<State> FindStates(StateSearchCriteria searchCriteria)
        {
            // Validation runs before IsSimpleQuery reads the criteria.
            ManagerArgumentValidator.ValidateArguments(searchCriteria);

            IList<State> states;

            // Determine if this is a "Simple Query" (cacheable)
            if (searchCriteria.IsSimpleQuery())
            {
                // The delegate is bound to the States manager of the current connection, not
                // necessarily this instance, and lets the cache reach the server when it needs to.
                states = CacheFactory.GetStateCache().FindDomainObjects(searchCriteria, this.CurrentConnection, new ServerMethod<State, StateSearchCriteria>(this.CurrentConnection.States.FindStatesServer));
            }
            else
            {
                states = this.FindStatesServer(searchCriteria);
            }

            return this.PrepareDomainObjects(states);

        }

        public State GetState(Interface.Foundation.Common.DomainId stateId)
        {
            try
            {
                IList<State> states;
                // A criteria object with only Id set, handed to the same state cache that
                // FindStates uses for simple queries.
                StateSearchCriteria searchCriteria = new StateSearchCriteria();
                searchCriteria.Id = stateId;


                states = CacheFactory.GetStateCache().FindDomainObjects(searchCriteria, this.CurrentConnection, new ServerMethod<State, StateSearchCriteria>(this.CurrentConnection.States.FindStatesServer));

                states = this.PrepareDomainObjects(states);
                // Only an empty cache result leads to the direct REST lookup by id string.
                if (states.Count == 0 )
                {
                    CRMProxy service = new CRMProxy(Connection.RESTAPIUrl);
                    FindStatesResponse response = service.GetState(CurrentConnection, stateId.ToString());
                    if (response.ErrorCode != ErrorCode.Success)
                    {
                        this.LogClientAPIException(this.GetType().ToString(), new StackFrame().GetMethod().Name.ToString(), response);
                        throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                    }
                    this.CheckForSystemWarnings(response);
                    states = PopulateStatesFromTranportList(response.States);
                }
                // Needs at least one state; if the fallback also returns none, indexing an empty
                // list throws ArgumentOutOfRangeException.
                return states[0];
            }
            catch (FaultException fe)
            {
                this.HandleException(fe);
                throw;
            }
            catch (SocketException sex)
            {
                this.HandleException(sex);
                throw;
            }
            catch (CommunicationException cex)
            {
                this.HandleException(cex);
                throw;
            }
        }

        internal IList<State> FindStatesServer(StateSearchCriteria searchCriteria)
        {
            try
            {
                IList<State> states;
                CRMProxy service = new CRMProxy(Connection.RESTAPIUrl);
                // The criteria's PopulateTransportQueryFields override shapes the transport query
                // sent here.
                FindStatesResponse response = service.FindStates(CurrentConnection, searchCriteria.BuildTransportQueryFields());
                // Any code other than Success is logged with this type and method name, then
                // surfaced as DotNetAPIException carrying the server's code and text.
                if (response.ErrorCode != ErrorCode.Success)
                {
                    this.LogClientAPIException(this.GetType().ToString(), new StackFrame().GetMethod().Name.ToString(), response);
                    throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                }
                // Warnings are checked only after the error code shows success.
                this.CheckForSystemWarnings(response);
                states = PopulateStatesFromTranportList(response.States);
                return states;
            }
            catch (FaultException fe)
            {
                this.HandleException(fe);
                throw;
            }
            catch (SocketException sex)
            {
                this.HandleException(sex);
                throw;
            }
            catch (CommunicationException cex)
            {
                this.HandleException(cex);
                throw;
            }
        }

        protected IList<State> PopulateStatesFromTranportList(List<StateData> transportStateList)
        {
            IList<State> states = new List<State>();

            // The builder comes from the connection's BuilderFactory.
            StateBuilder builder = this.CreateStateBuilder();

            // Builds one domain State per transport entry, in the order the server returned them.
            foreach (StateData transportState in transportStateList)
            {
                State domainState = builder.BuildDomainObject(transportState);
                states.Add(domainState);
            }

            // The built list goes through PrepareDomainObjects before it is returned to either
            // caller.
            return this.PrepareDomainObjects(states);
        }

        private StateBuilder CreateStateBuilder()
        {
            return this.CurrentConnection.BuilderFactory.GetStateBuilder();
        }
    }
}
