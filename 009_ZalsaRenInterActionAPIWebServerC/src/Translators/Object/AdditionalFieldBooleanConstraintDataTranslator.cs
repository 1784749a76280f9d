using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Transport.Objects;
using Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Translators.Object
{
    /// <summary>
    ///     The translator for <see cref="AdditionalFieldBooleanConstraintData"/> instances.
    /// </summary>
    public class AdditionalFieldBooleanConstraintDataTranslator
    {
        /// <summary>
        ///     Translates the specified data instance into its model equivalent.
        /// </summary>
        /// <param name="data">The data instance to translate.</param>
        /// <returns>The model instance.</returns>
        public AdditionalFieldBooleanConstraintModel TranslateToModel(AdditionalFieldBooleanConstraintData data)
        {
            // The true and false display strings and the default value are copied as they are.
            return new AdditionalFieldBooleanConstraintModel()
            {
                TrueStringValue = data.TrueStringValue,
                FalseStringValue = data.FalseStringValue,
                DefaultValue = data.DefaultValue
            };
        }

        /// <summary>
        ///     Translates the specified model instance into its data equivalent.
        /// </summary>
        /// <param name="model">The model instance to translate.</param>
        /// <returns>The data instance.</returns>
        public AdditionalFieldBooleanConstraintData TranslateToTransport(AdditionalFieldBooleanConstraintModel model)
        {
            // This is a plain field copy with no null guard on the model.
            return new AdditionalFieldBooleanConstraintData()
            {
                TrueStringValue = model.TrueStringValue,
                FalseStringValue = model.FalseStringValue,
                DefaultValue = model.DefaultValue
            };
        }
    }
}
