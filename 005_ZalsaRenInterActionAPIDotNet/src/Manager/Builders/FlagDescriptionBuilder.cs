/*
 * Converts flag descriptions between the transport object, which carries the flag indicator as a
 * string, and the domain object, which holds it as a parsed ExtensibleEnum value, copying
 * Description unchanged in both directions.
 */
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.DotNet.Domain.ContactLists;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    class FlagDescriptionBuilder : Builder, IFlagDescriptionBuilder
    {
        public FlagDescription BuildDomainObject(FlagDescriptionData source)
        {
            return new FlagDescription()
            {
                Description = source.Description,
                FlagIndicator = ExtensibleEnum<Common.Enumeration.Data.FlagIndicator>.Parse(source.FlagIndicator)
            };
        }

        public FlagDescriptionData BuildTransportObject(FlagDescription source)
        {
            return new FlagDescriptionData()
            {
                Description = source.Description,
                FlagIndicator = source.FlagIndicator.ToString()
            };
        }
    }
}
