using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.DotNet.Exceptions;
using ZalsaRen.InterAction.API.DotNet.Manager.Builders;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;
using System.Collections.Generic;
using System.Net.Sockets;
using System.ServiceModel;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.REST.Proxy;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.DotNet.Manager.Cache;
using Interface.Foundation.Common.PerformanceMeasure;

namespace ZalsaRen.InterAction.API.DotNet.Manager
{
    /// <summary>
    /// Represents API GroupManger object.
    /// Responsible for finding Groups by different filter criterias.
    /// </summary>
    public class GroupManager : BaseManager
    {
        /// <summary>
        /// Instantiates GroupManager object
        /// </summary>
        /// <param name="connection">Specifies connection to NetClient API web service</param>
        public GroupManager(Connection connection)
            : base(connection)
        {
            // no implementation
        }

        /// <summary>
        /// Returns a list of Groups that meet the search criteria.
        /// </summary>
        /// <param name="criteria">Search criteria</param>
        /// <returns>List of matched Groups</returns>
        public IList<Group> FindGroups(GroupSearchCriteria criteria)
        {
            // Assigned inside the measured delegate, so it stays null unless the delegate runs to
            // completion.
            IList<Group> groups = null;

            PerformanceMeasure.ExecuteAndAggregate(Layer.DotNetManager, "GroupManager.FindGroups(GroupSearchCriteria)", delegate 
            {
                //For a Group simple query do something different on caching
                if (criteria.IsSimpleQuery())
                {
                    // Data requested for a simple criteria. See if cache has that data.
                    // Otherwise populate the cache with the results of connection.Groups.FindGroupsServer(criteria)
                    groups = CacheFactory.GetGroupCache().FindDomainObjects(criteria, CurrentConnection, new ServerMethod<Group, GroupSearchCriteria>(CurrentConnection.Groups.FindGroupsServer));
                }
                else
                {
                    // Data requested is not for a simple criteria. So call the old server implementation the old way instead
                    // This bypasses the caching.
                    groups = FindGroupsServer(criteria);
                }
            });

            return groups;
        }

        /// <summary>
        /// Returns a list of Groups that meet the search criteria.
        /// </summary>
        /// <param name="criteria">Search criteria</param>
        /// <returns>List of matched Groups</returns>
        internal IList<Group> FindGroupsServer(GroupSearchCriteria criteria)
        {
            try
            {
                GroupSearchCriteriaData myCriteria = criteria.BuildTransportQueryFields();
                var systemProxy = new SystemProxy(Connection.RESTAPIUrl);
                var response = systemProxy.FindGroups(CurrentConnection, myCriteria);

                // A failed response is logged and thrown before warnings are checked or any Group
                // is built, so callers never get a partial list.
                if (response.ErrorCode != ErrorCode.Success)
                {
                    // The StackFrame resolves to this method's name, which is logged with the
                    // response.
                    LogClientAPIException(GetType().ToString(), new System.Diagnostics.StackFrame().GetMethod().Name.ToString(), response);
                    throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                }

                CheckForSystemWarnings(response);

                IGroupBuilder groupBuilder = new GroupBuilder();
                IList<Group> domainObjects = BuildGroupDomainObjects(response.Groups, groupBuilder);

                return PrepareDomainObjects(domainObjects);
            }
            catch (FaultException faultException)
            {
                // FaultException derives from CommunicationException, so this catch must stay
                // above the CommunicationException one, or the compiler rejects the later clause
                // as unreachable.
                HandleException(faultException);
                // A bare throw rethrows with the original stack trace once HandleException has
                // run.
                throw;
            }
            catch (SocketException soketException)
            {
                HandleException(soketException);
                throw;
            }
            catch (CommunicationException communicationException)
            {
                HandleException(communicationException);
                throw;
            }
        }

        /// <summary>
        /// Returns a list of Groups the caller belongs to.
        /// </summary>
        /// <returns>List of matched Groups</returns>
        public IList<Group> FindMyGroups()
        {
            IList<Group> groups = null;

            PerformanceMeasure.ExecuteAndAggregate(Layer.DotNetManager, "GroupManager.FindMyGroups()", delegate
            {
                GroupSearchCriteria criteria = new GroupSearchCriteria();

                // When acting for another user, the proxy user's groups are returned instead of
                // the signed-in user's.
                if (CurrentConnection.IsActingAsProxy)
                {
                    criteria.UserId = CurrentConnection.CurrentProxyUser.Id;
                }
                else
                {
                    criteria.UserId = CurrentConnection.UserId;
                }
                
                // Goes through FindGroups, so a criteria with only UserId set may be served from
                // the cache if it counts as a simple query.
                groups = FindGroups(criteria);
            });

            return groups; ;
        }

        #region Internal Methods

        private IList<Group> BuildGroupDomainObjects(IList<GroupData> groupDataList, IGroupBuilder groupBuilder)
        {
            IList<Group> domainObjects = new List<Group>();

            // An empty list gives an empty result, and a null one throws here.
            foreach (GroupData groupData in groupDataList)
            {
                domainObjects.Add(groupBuilder.BuildDomainObject(groupData));
            }

            return domainObjects;
        }

        #endregion

    }
}
