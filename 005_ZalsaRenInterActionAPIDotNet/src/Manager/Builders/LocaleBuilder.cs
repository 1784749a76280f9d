/*
 * Converts locales between the domain Locale and the LocaleData transport object in both
 * directions. A null input yields an empty object rather than null. The Id is converted only when
 * present: it is parsed on the way in and formatted with ToString on the way out.
 */
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    internal class LocaleBuilder : Builder, ILocaleBuilder
    {
        #region Implementation of IBuilder

        public Locale BuildDomainObject(LocaleData localeData)
        {
            var result = new Locale();

            if (localeData != null)
            {
                if (localeData.Id != null)
                {
                    result.Id = DomainId.Parse(localeData.Id);
                }
                // Name and Code are assigned between MarkLoading and MarkLoaded, which bracket the
                // loading of this instance from transport data.
                result.MarkLoading();
                result.Name = localeData.Name;
                result.Code = localeData.Code;
                result.MarkLoaded();
            }

            return result;
        }

        public LocaleData BuildTransportObject(Locale source)
        {
            var result = new LocaleData();

            if (source != null)
            {
                if (source.Id != null)
                {
                    result.Id = source.Id.ToString();
                }
                result.Code = source.Code;
                result.Name = source.Name;
            }

            return result;
        }

        #endregion Implementation of IBuilder
    }
}
