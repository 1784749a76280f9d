/*
 * Ties LocaleData to Locale through IBuilder and adds no members.
 */
using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    internal interface ILocaleBuilder : IBuilder<LocaleData, Locale>
    {
    }
}
