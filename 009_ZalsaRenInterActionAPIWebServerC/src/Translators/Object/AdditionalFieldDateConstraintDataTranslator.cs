using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Transport.Objects;
using Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Translators.Object
{
    /// <summary>
    ///     The translator for <see cref="AdditionalFieldDateConstraintData"/> instances.
    /// </summary>
    public class AdditionalFieldDateConstraintDataTranslator
    {
        /// <summary>
        ///     Translates the specified data instance into its model equivalent.
        /// </summary>
        /// <param name="data">The data instance to translate.</param>
        /// <returns>The model instance.</returns>
        public AdditionalFieldDateConstraintModel TranslateToModel(AdditionalFieldDateConstraintData data)
        {
            // Every field present is parsed, so an unknown DefaultValueType or a badly formed date makes
            // the whole translation throw.
            return new AdditionalFieldDateConstraintModel()
            {
                DefaultValueType = ExtensibleEnum<DateDefaultType>.Parse(data.DefaultValueType),
                DefaultDate = data.DefaultDate == null ? null : GlobalDate.Parse(data.DefaultDate),
                DefaultRelativeDays = data.DefaultRelativeDays,
                DefaultValue = data.DefaultValue == null ? null : GlobalDate.Parse(data.DefaultValue)
            };
        }

        /// <summary>
        ///     Translates the specified model instance into its data equivalent.
        /// </summary>
        /// <param name="model">The model instance to translate.</param>
        /// <returns>The data instance.</returns>
        public AdditionalFieldDateConstraintData TranslateToTransport(AdditionalFieldDateConstraintModel model)
        {
            var result = new AdditionalFieldDateConstraintData();
            // DefaultValueType is converted with no null check, so the model must always carry
            // one.
            result.DefaultValueType = model.DefaultValueType.ToString();
            result.DefaultRelativeDays = model.DefaultRelativeDays;
            // The dates are sent only when present, so the transport fields stay null otherwise.
            if (model.DefaultDate != null)
            {
                result.DefaultDate = model.DefaultDate.ToString();
            }
            if (model.DefaultValue != null)
            {
                result.DefaultValue = model.DefaultValue.ToString();
            }
            return result;
        }
    }
}
