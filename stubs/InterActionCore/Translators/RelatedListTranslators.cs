// Stands in for the core's ServerObjectTranslator, the lists of users, contacts and relationships that a
// milestone search returns beside its milestones.
using System.Collections.Generic;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Core.Translators
{
    public static partial class ServerObjectTranslator
    {
        public static List<UserData> Translate(List<UserModel> users) => TranslateToTransportList(users);

        public static List<ContactData> Translate(List<ContactModel> contacts) => TranslateToTransportList(contacts);

        public static List<RelationshipData> Translate(List<RelationshipModel> relationships) => MapList<RelationshipData>(relationships);
    }
}
