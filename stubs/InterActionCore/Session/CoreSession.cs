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

        public DomainId ProxyForUserId { get; private set; }

        public UserModel User => Token != null ? new UserModel { Id = UserIDAsDomainId, AccountName = AccountName } : null;

        public override void OpenSession(string userName, string password)
        {
            Tuple<DomainId, string> account = FindAccount(userName);
            if (account == null || account.Item2 != password)
            {
                HandleInvalidLogin("Invalid user name or password for '" + userName + "'.");
            }
            Start(userName, account.Item1);
        }

        public void OpenSessionForKnownUser(string accountName)
        {
            Tuple<DomainId, string> account = FindAccount(accountName);
            if (account == null)
            {
                HandleInvalidLogin("No InterAction user for account '" + accountName + "'.");
            }
            Start(accountName, account.Item1);
        }

        public void OpenSessionForKnownUser(DomainId userId)
        {
            CoreDataStore.Load();
            var account = CoreDataStore.Users.FirstOrDefault(u => u.Value.Item1 == userId);
            Start(account.Key ?? userId.ToString(), userId);
        }

        public bool CanProxyFor(DomainId userId)
        {
            return Token != null && CoreDataStore.Users.Values.Any(u => u.Item1 == userId);
        }

        /// <summary>The session then acts as the given user.</summary>
        public void ProxyFor(DomainId userId)
        {
            if (!CanProxyFor(userId))
            {
                throw new SimpleErrorCodeException(ErrorCode.InvalidProxyTarget);
            }
            ProxyForUserId = UserIDAsDomainId;
            UserIDAsDomainId = userId;
            AccountName = CoreDataStore.Users.First(u => u.Value.Item1 == userId).Key;
        }

        /// <summary>Reads the signed-in account again, so changes to it take effect.</summary>
        public void Prepare()
        {
            var account = CoreDataStore.Users.FirstOrDefault(u => u.Value.Item1 == UserIDAsDomainId);
            if (account.Key != null)
            {
                AccountName = account.Key;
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

        private static Tuple<DomainId, string> FindAccount(string accountName)
        {
            CoreDataStore.Load();
            Tuple<DomainId, string> account;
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
