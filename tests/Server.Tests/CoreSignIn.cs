using ZalsaRen.InterAction.API.Core;

namespace Server.Tests
{
    internal static class CoreSignIn
    {
        /// <summary>The token of a core session signed in as jsmith, cached where the service classes look it up.</summary>
        internal static string SignIn()
        {
            var session = new CoreSession();
            session.OpenSession("jsmith", "Welcome1");
            CoreSessionCache.Instance.Add(session);
            return session.Token;
        }
    }
}
