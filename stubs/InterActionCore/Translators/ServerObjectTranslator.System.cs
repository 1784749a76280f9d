// Stands in for the core's ServerObjectTranslator overloads of users, groups, user defaults, log entries and analysis statistics (see ServerObjectTranslator.cs).
using System.Collections.Generic;
using ZalsaRen.InterAction.API.Core.Logging;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Core.Translators
{
    public static partial class ServerObjectTranslator
    {
        public static UserData Translate(UserModel model) => Map<UserData>(model);
        public static List<UserData> TranslateToTransportList(IEnumerable<UserModel> models) => MapList<UserData>(models);
        public static List<GroupData> TranslateToTransportList(IEnumerable<GroupModel> models) => MapList<GroupData>(models);
        public static List<UserDefaultData> TranslateToTransportList(IEnumerable<UserDefaultModel> models) => MapList<UserDefaultData>(models);
        public static List<ClientAnalysisStatisticsData> TranslateToTransportList(IEnumerable<ClientAnalysisStatisticsModel> models) => MapList<ClientAnalysisStatisticsData>(models);
        public static LogEntryModel TranslateToModel(LogEntryData data) => Map<LogEntryModel>(data);
    }
}
