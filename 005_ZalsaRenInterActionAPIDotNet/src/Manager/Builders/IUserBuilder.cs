using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    /// <summary>
    /// User builder; also builds the account sent when a user is added.
    /// </summary>
    internal interface IUserBuilder : IBuilder<UserData, User>
    {
        UserAccountData BuildTransportObject(UserAccount source);
    }
}
