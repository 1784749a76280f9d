/*
 * Converts a core activity-contact model into its transport form. Identifiers, states, the entity
 * type and the added-to-activity timestamp become strings, and the nested contact is converted by
 * a ContactDataTranslator. TranslateToTransport creates an empty data object and fills it through
 * PopulateTransport, which callers can also use to fill an object they already hold. The list
 * helper inherited from AbstractDataTranslator casts this instance to the translator interface and
 * calls TranslateToTransport once per item.
 */
using System;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Transport.Objects;
using Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Translators.Object
{
    /// <summary>
    ///     Translates between ActivityContactInformationData and ActivityContactInformationModel.
    /// </summary>
    /// <seealso cref="AbstractDataTranslator" />
    /// <seealso cref="IModelToDataTranslator{ZalsaRen.InterAction.API.Core.Models.ActivityContactInformationModel, ZalsaRen.InterAction.API.Transport.Objects.ActivityContactInformationData}" />
    public class ActivityContactInformationDataTranslator : AbstractDataTranslator,
                                                            IModelToDataTranslator<ActivityContactInformationModel,
                                                                ActivityContactInformationData>
    {
        /// <summary>
        ///     Translates to data.
        /// </summary>
        /// <param name="activityContactModel">The activity contact information model to translate.</param>
        /// <returns>The activity contact information data.</returns>
        public ActivityContactInformationData TranslateToTransport(
            ActivityContactInformationModel activityContactModel)
        {
            // A fresh object is created for each call, so PopulateTransport only ever writes into
            // an empty target on this path.
            var activityContactData = new ActivityContactInformationData();
            PopulateTransport(activityContactModel, activityContactData);
            return activityContactData;
        }

        /// <summary>
        ///     Populates the Transport model.
        /// </summary>
        /// <param name="activityContactModel">The model.</param>
        /// <param name="activityContactData">The transport entity.</param>
        public void PopulateTransport(ActivityContactInformationModel activityContactModel,
                                             ActivityContactInformationData activityContactData)
        {
            // Optional values are guarded before ToString, so a null on the model leaves the
            // matching string unset instead of throwing NullReferenceException.
            if (activityContactModel.CompanyContactState != null)
            {
                activityContactData.CompanyContactState = activityContactModel.CompanyContactState.ToString();
            }
            if (activityContactModel.CompanyId != null)
            {
                activityContactData.CompanyId = activityContactModel.CompanyId.ToString();
            }
            // Plain strings such as the company name are copied as they are, nulls included.
            activityContactData.CompanyName = activityContactModel.CompanyName;
            if (activityContactModel.Contact != null)
            {
                // A new ContactDataTranslator converts the nested contact; a null contact leaves
                // Contact unset.
                activityContactData.Contact = new ContactDataTranslator().TranslateToTransport(activityContactModel.Contact);
            }
            if (activityContactModel.ContactId != null)
            {
                activityContactData.ContactId = activityContactModel.ContactId.ToString();
            }			
            if (activityContactModel.ContactState != null)
            {
                activityContactData.ContactState = activityContactModel.ContactState.ToString();
            }
            if (activityContactModel.ContactAddedToActivityDateTime != null)
            {
                // The timestamp text is whatever the value's own ToString produces, so its format
                // follows that type and the current culture rules it applies.
                activityContactData.ContactAddedToActivityDateTime =
                    activityContactModel.ContactAddedToActivityDateTime.ToString();
            }
            activityContactData.DisplayName = activityContactModel.DisplayName;
            // Unlike the guarded fields, the entity type is always written, converted without a
            // null check.
            activityContactData.ContactEntityType = activityContactModel.ContactEntityType.ToString();
            // The primary email is copied unchanged.
            activityContactData.PrimaryEmail = activityContactModel.PrimaryEmail;
        }
    }
}
