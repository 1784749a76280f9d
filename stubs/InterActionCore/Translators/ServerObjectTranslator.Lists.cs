// Stands in for the core's ServerObjectTranslator (ZalsaRen.InterAction.API.Core.Translators): the list forms
// of the user and contact translations that the activity and appointment searches call.
using System.Collections.Generic;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Core.Translators
{
    public static partial class ServerObjectTranslator
    {
        public static List<UserData> Translate(List<UserModel> models) => TranslateToTransportList(models);

        public static List<ContactData> Translate(List<ContactModel> models) => TranslateToTransportList(models);
    }
}
