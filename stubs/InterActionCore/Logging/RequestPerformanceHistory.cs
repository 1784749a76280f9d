// Stands in for the core's per-request performance history (CoreRequest.PerformanceHistory): writes the
// timing tree of the current call (group report) and the totals per operation (task report) to the log.
using System.Linq;
using Interface.Foundation.Common.PerformanceMeasure;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;

namespace ZalsaRen.InterAction.API.Core.Logging
{
    public class RequestPerformanceHistory
    {
        private readonly CoreRequest m_Request;

        public RequestPerformanceHistory(CoreRequest request)
        {
            m_Request = request;
        }

        public void LogGroupReport()
        {
            LinkedMethod top = PerformanceMeasure.CurrentExecuteImpl.Value.TopLevel;
            if (top != null)
            {
                Write("GroupReport", PerformanceMeasure.ToString(top, new OutputTextFormatter()));
            }
        }

        public void LogTaskReport()
        {
            Write("TaskReport", string.Join("; ", PerformanceStatistics.StatisticsData.Select(s => s.Name + " x" + s.Count + " " + s.TotalTime.TotalMilliseconds + " ms")));
        }

        private void Write(string method, string text)
        {
            Logger.LogMessage(new LogEntryModel
            {
                Level = LogLevel.Performance,
                Category = InterActionConstants.LogCategory.Performance,
                ApplicationId = InterActionConstants.ApplicationId.RESTAPI,
                ClassName = "RequestPerformanceHistory",
                MethodName = method,
                GroupId = m_Request.RequestId,
                LogMessage = text
            });
        }
    }
}
