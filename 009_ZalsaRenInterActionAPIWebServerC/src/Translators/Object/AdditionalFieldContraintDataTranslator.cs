using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Transport.Objects;
using Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Translators.Object
{
    /// <summary>
    ///     The translator for <see cref="AdditionalFieldStringConstraintData"/> instances.
    /// </summary>
    public class AdditionalFieldContraintDataTranslator
    {
        /// <summary>
        ///     Translates the specified data instance into its model equivalent.
        /// </summary>
        /// <param name="data">The data instance to translate.</param>
        /// <returns>The model instance.</returns>
        public AdditionalFieldStringConstraintModel TranslateToModel(AdditionalFieldStringConstraintData data)
        {
            // This is a plain field copy with no null guard on the input.
            return new AdditionalFieldStringConstraintModel()
            {
                IsMultiline = data.IsMultiline,
                MaximumLength = data.MaximumLength,
                DefaultValue = data.DefaultValue
            };
        }

        /// <summary>
        ///     Translates the specified model instance into its data equivalent.
        /// </summary>
        /// <param name="model">The model instance to translate.</param>
        /// <returns>The data instance.</returns>
        public AdditionalFieldStringConstraintData TranslateToTransport(AdditionalFieldStringConstraintModel model)
        {
            // This is a plain field copy with no null guard on the model.
            return new AdditionalFieldStringConstraintData()
            {
                IsMultiline = model.IsMultiline,
                MaximumLength = model.MaximumLength,
                DefaultValue = model.DefaultValue
            };
        }
    }
}
