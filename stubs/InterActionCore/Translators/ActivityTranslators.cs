// Stands in for the core's activity, appointment and unlinked-attendee translation (ServerObjectTranslator,
// UnlinkedAttendeeTranslator): 008 data to the model for an add or update, and models back to transport objects.
using System.Collections.Generic;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Core.Translators
{
    public static partial class ServerObjectTranslator
    {
        /// <summary>An add takes no id from the data; an update keeps it.</summary>
        public static ActivityModel Translate(ActivityData data, ActionType action)
        {
            ActivityModel model = Map<ActivityModel>(data);
            model.Id = action == ActionType.Add ? null : model.Id;
            return model;
        }

        public static AppointmentModel Translate(AppointmentData data, ActionType action)
        {
            AppointmentModel model = Map<AppointmentModel>(data);
            model.Id = action == ActionType.Add ? null : model.Id;
            return model;
        }

        public static ActivityData TranslateToTransport(ActivityModel model) => Map<ActivityData>(model);

        public static List<ActivityData> Translate(List<ActivityModel> models) => MapList<ActivityData>(models);

        public static List<AppointmentData> Translate(List<AppointmentModel> models) => MapList<AppointmentData>(models);

        public static List<UnlinkedAttendeeData> TranslateToTransportList(List<UnlinkedAttendeeModel> models) => MapList<UnlinkedAttendeeData>(models);
    }

    /// <summary>Unlinked attendee data to the model of an attendee of the given appointment.</summary>
    public class UnlinkedAttendeeTranslator
    {
        private readonly string m_AppointmentId;

        public UnlinkedAttendeeTranslator()
        {
        }

        public UnlinkedAttendeeTranslator(string appointmentId)
        {
            m_AppointmentId = appointmentId;
        }

        /// <summary>An add takes no id from the data; an update keeps it.</summary>
        public UnlinkedAttendeeModel TranslateToModel(UnlinkedAttendeeData data, ActionType action)
        {
            UnlinkedAttendeeModel model = ServerObjectTranslator.Map<UnlinkedAttendeeModel>(data);
            model.Id = action == ActionType.Add ? null : model.Id;
            model.AppointmentId = string.IsNullOrEmpty(m_AppointmentId) ? null : DomainId.Parse(m_AppointmentId);
            return model;
        }
    }
}
