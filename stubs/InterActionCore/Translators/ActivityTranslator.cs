// Stands in for the core's ActivityTranslator and AppointmentTranslator (ZalsaRen.InterAction.API.Core.Translators):
// an activity or appointment model as its 008 transport object.
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Core.Translators
{
    public class ActivityTranslator
    {
        public ActivityData TranslateToTransport(ActivityModel model) => ServerObjectTranslator.Map<ActivityData>(model);
    }

    public class AppointmentTranslator
    {
        public AppointmentData TranslateToTransport(AppointmentModel model) => ServerObjectTranslator.Map<AppointmentData>(model);
    }
}
