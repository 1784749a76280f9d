// Stands in for the core's ServerObjectTranslator overloads of log entries and analysis statistics (see ServerObjectTranslator.cs).
using System.Collections.Generic;
using ZalsaRen.InterAction.API.Core.Logging;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Core.Translators
{
    public static partial class ServerObjectTranslator
    {
        public static List<ClientAnalysisStatisticsData> TranslateToTransportList(IEnumerable<ClientAnalysisStatisticsModel> models) => MapList<ClientAnalysisStatisticsData>(models);
        public static LogEntryModel TranslateToModel(LogEntryData data) => Map<LogEntryModel>(data);
    }
}
