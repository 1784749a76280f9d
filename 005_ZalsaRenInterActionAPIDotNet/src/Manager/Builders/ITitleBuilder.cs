/*
 * Ties TitleData to Domain.Contacts.Title through IBuilder and adds no members.
 */
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    internal interface ITitleBuilder : IBuilder<TitleData, Domain.Contacts.Title>
    {
    }
}
