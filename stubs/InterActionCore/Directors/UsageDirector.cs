// Stands in for the core's UsageDirector: usage log entries of client applications, kept in memory by batch
// (the batch id the client sends, or a new one).
using System;
using System.Collections.Generic;
using System.Linq;
using ZalsaRen.InterAction.API.Core.Models;

namespace ZalsaRen.InterAction.API.Core.Directors
{
    public partial class CoreDirectors
    {
        public UsageDirector UsageDirector => new UsageDirector(m_Request);
    }

    public class UsageDirector
    {
        private static readonly object m_Lock = new object();
        private static readonly Dictionary<Guid, List<UsageLogModel>> m_Batches = new Dictionary<Guid, List<UsageLogModel>>();

        private readonly CoreRequest m_Request;

        public UsageDirector(CoreRequest request)
        {
            m_Request = request;
        }

        /// <summary>Adds the entries to the batch and returns its id; an empty id starts a new batch.</summary>
        public Guid AddUsageLogEntries(List<UsageLogModel> entries, Guid batchId)
        {
            if (batchId == Guid.Empty)
            {
                batchId = Guid.NewGuid();
            }
            lock (m_Lock)
            {
                List<UsageLogModel> batch;
                if (!m_Batches.TryGetValue(batchId, out batch))
                {
                    m_Batches[batchId] = batch = new List<UsageLogModel>();
                }
                batch.AddRange(entries);
            }
            return batchId;
        }
    }
}
