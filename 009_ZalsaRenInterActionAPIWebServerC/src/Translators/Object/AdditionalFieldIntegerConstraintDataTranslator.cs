using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Transport.Objects;
using Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Translators.Object
{
    /// <summary>
    ///     The translator for <see cref="AdditionalFieldIntegerConstraintData"/> instances.
    /// </summary>
    public class AdditionalFieldIntegerConstraintDataTranslator
    {
        /// <summary>
        ///     Translates the specified data instance into its model equivalent.
        /// </summary>
        /// <param name="data">The data instance to translate.</param>
        /// <returns>The model instance.</returns>
        public AdditionalFieldIntegerConstraintModel TranslateToModel(AdditionalFieldIntegerConstraintData data)
        {
            // Minimum, maximum and default are copied without checking that they are in range or
            // in order.
            return new AdditionalFieldIntegerConstraintModel()
            {
                MinimumValue = data.MinimumValue,
                MaximumValue = data.MaximumValue,
                DisplayMask = data.DisplayMask,
                DefaultValue = data.DefaultValue
            };
        }

        /// <summary>
        ///     Translates the specified model instance into its data equivalent.
        /// </summary>
        /// <param name="model">The model instance to translate.</param>
        /// <returns>The data instance.</returns>
        public AdditionalFieldIntegerConstraintData TranslateToTransport(AdditionalFieldIntegerConstraintModel model)
        {
            // This is a plain field copy with no null guard on the model.
            return new AdditionalFieldIntegerConstraintData()
            {
                MinimumValue = model.MinimumValue,
                MaximumValue = model.MaximumValue,
                DisplayMask = model.DisplayMask,
                DefaultValue = model.DefaultValue
            };
        }
    }
}
