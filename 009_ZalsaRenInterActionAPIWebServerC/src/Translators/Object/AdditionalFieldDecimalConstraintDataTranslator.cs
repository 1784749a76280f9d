using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Transport.Objects;
using Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Translators.Object
{
    /// <summary>
    ///     The translator for <see cref="AdditionalFieldDecimalConstraintData"/> instances.
    /// </summary>
    public class AdditionalFieldDecimalConstraintDataTranslator
    {
        /// <summary>
        ///     Translates the specified data instance into its model equivalent.
        /// </summary>
        /// <param name="data">The data instance to translate.</param>
        /// <returns>The model instance.</returns>
        public AdditionalFieldDecimalConstraintModel TranslateToModel(AdditionalFieldDecimalConstraintData data)
        {
            // Precision and the range are copied without checking them against each other.
            return new AdditionalFieldDecimalConstraintModel()
            {
                MinimumValue = data.MinimumValue,
                MaximumValue = data.MaximumValue,
                Precision = data.Precision,
                DisplayMask = data.DisplayMask,
                DefaultValue = data.DefaultValue
            };
        }

        /// <summary>
        ///     Translates the specified model instance into its data equivalent.
        /// </summary>
        /// <param name="model">The model instance to translate.</param>
        /// <returns>The data instance.</returns>
        public AdditionalFieldDecimalConstraintData TranslateToTransport(AdditionalFieldDecimalConstraintModel model)
        {
            // This is a plain field copy with no null guard on the model.
            return new AdditionalFieldDecimalConstraintData()
            {
                MinimumValue = model.MinimumValue,
                MaximumValue = model.MaximumValue,
                Precision = model.Precision,
                DisplayMask = model.DisplayMask,
                DefaultValue = model.DefaultValue
            };
        }
    }
}
