using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Transport.Objects;
using Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Translators.Object
{
    /// <summary>
    ///     The translator for <see cref="AdditionalFieldUserConstraintData"/> instances.
    /// </summary>
    public class AdditionalFieldUserConstraintDataTranslator
    {
        /// <summary>
        ///     Translates the specified data instance into its model equivalent.
        /// </summary>
        /// <param name="data">The data instance to translate.</param>
        /// <returns>The model instance.</returns>
        public AdditionalFieldUserConstraintModel TranslateToModel(AdditionalFieldUserConstraintData data)
        {
            var result = new AdditionalFieldUserConstraintModel();
            // Both allowed-set values are required and must be parseable; a bad value throws.
            result.ActiveStatesAllowed = ExtensibleEnum<ActiveStatesAllowed>.Parse(data.ActiveStatesAllowed);
            result.ProfessionalTypesAllowed = ExtensibleEnum<ProfessionalTypesAllowed>.Parse(data.ProfessionalTypesAllowed);
            // An empty default leaves the model with no default user.
            if (!string.IsNullOrEmpty(data.DefaultValue))
            {
                result.DefaultValue = DomainId.Parse(data.DefaultValue);
            }
            return result;
        }

        /// <summary>
        ///     Translates the specified model instance into its data equivalent.
        /// </summary>
        /// <param name="model">The model instance to translate.</param>
        /// <returns>The data instance.</returns>
        public AdditionalFieldUserConstraintData TranslateToTransport(AdditionalFieldUserConstraintModel model)
        {
            var result = new AdditionalFieldUserConstraintData();
            // Both enums are converted with no null check, so the model must set them.
            result.ActiveStatesAllowed = model.ActiveStatesAllowed.ToString();
            result.ProfessionalTypesAllowed = model.ProfessionalTypesAllowed.ToString();
            if (model.DefaultValue != null)
            {
                result.DefaultValue = model.DefaultValue.ToString();
            }
            return result;
        }
    }
}
