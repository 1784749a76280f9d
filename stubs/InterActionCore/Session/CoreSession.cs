// Stands in for the core's session (ZalsaRen.InterAction.API.Core.CoreSession): a signed-in user with a
// token, opened by name and password against the [Users] of InterActionCore.data, for a user already
// known (Windows), or acting for another user.
using System;
using System.Linq;
using Interface.Foundation.Common;
using Interface.Foundation.Common.Session;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Data;

namespace ZalsaRen.InterAction.API.Core
{
    public class CoreSession : BaseSession
    {
        public string Token { get; private set; }

        public string AccountName { get; private set; }

        public DomainId UserIDAsDomainId { get; private set; }

        public int UserID => UserIDAsDomainId == null ? 0 : UserIDAsDomainId.SingleId;

        public int UserIDAsInt => UserID;

        public string CallerAppName { get; set; }

        public string WindowsUserName { get; set; }

        public string ClientIPAddress { get; set; }

        /// <summary>Version texts read by the version checks (RetrieveDatabaseVersionRows).</summary>
        public string DatabaseVersion { get; set; }

        public string AppServerVersion { get; set; }

        public UserModel User => Token != null ? UserModel.From(CoreDataStore.FindUser(UserIDAsDomainId)) : null;

        public override void OpenSession(string userName, string password)
        {
            UserAccount account = FindAccount(userName);
            if (account == null || account.Password != password || !account.IsActive)
            {
                HandleInvalidLogin("Invalid user name or password, or inactive account, for '" + userName + "'.");
            }
            Start(account.AccountName, account.Id);
        }

        public void OpenSessionForKnownUser(string accountName)
        {
            UserAccount account = FindAccount(accountName);
            if (account == null || !account.IsActive)
            {
                HandleInvalidLogin("No active InterAction user for account '" + accountName + "'.");
            }
            Start(account.AccountName, account.Id);
        }

        public void OpenSessionForKnownUser(DomainId userId)
        {
            UserAccount account = CoreDataStore.FindUser(userId);
            Start(account != null ? account.AccountName : userId.ToString(), userId);
        }

        /// <summary>Whether the signed-in user may act for the given user.</summary>
        public bool CanProxyFor(DomainId userId)
        {
            UserAccount self = Token != null ? CoreDataStore.FindUser(ProxyForUserId ?? UserIDAsDomainId) : null;
            return self != null && self.ActsForIds.Contains(userId);
        }

        /// <summary>The user the session was opened for while it acts for another; null otherwise.</summary>
        public DomainId ProxyForUserId { get; private set; }

        /// <summary>The session then acts as the given user.</summary>
        public void ProxyFor(DomainId userId)
        {
            if (!CanProxyFor(userId))
            {
                throw new SimpleErrorCodeException(ErrorCode.InvalidProxyTarget);
            }
            ProxyForUserId = ProxyForUserId ?? UserIDAsDomainId;
            UserIDAsDomainId = userId;
            AccountName = CoreDataStore.FindUser(userId).AccountName;
        }

        /// <summary>Reads the signed-in account again, so changes to it take effect.</summary>
        public void Prepare()
        {
            UserAccount account = CoreDataStore.FindUser(UserIDAsDomainId);
            if (account != null)
            {
                AccountName = account.AccountName;
            }
        }

        public void CloseSession()
        {
            CoreSessionCache.Instance.RemoveByToken(Token);
            Token = null;
        }

        public static void HandleInvalidLogin(string message)
        {
            throw new SimpleErrorCodeException(ErrorCode.AuthenticateInvalidLogin, new InterActionServerException(message));
        }

        public static void HandleAuthenticationError(string message)
        {
            throw new SimpleErrorCodeException(ErrorCode.AuthenticateInvalidLogin, new InterActionServerException(message));
        }

        private static UserAccount FindAccount(string accountName)
        {
            CoreDataStore.Load();
            UserAccount account;
            return accountName != null && CoreDataStore.Users.TryGetValue(accountName.ToLowerInvariant(), out account) ? account : null;
        }

        private void Start(string accountName, DomainId userId)
        {
            AccountName = accountName;
            UserIDAsDomainId = userId;
            Token = Guid.NewGuid().ToString("N");
        }
    }
}
