// Stands in for the core's UserDefaultDirector and ClientAnalysisStatisticsDirector (ZalsaRen.InterAction.API.Core.Directors), with their state in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Data;

namespace ZalsaRen.InterAction.API.Core.Directors
{
    public partial class CoreDirectors
    {
        public ClientAnalysisStatisticsDirector ClientAnalysisStatisticsDirector => new ClientAnalysisStatisticsDirector(m_Request);
    }




    /// <summary>
    /// Client analysis statistics: per firm contact and month, the activities and relationships counted
    /// when InitializeStatistics ran over the activity and relationship stores.
    /// </summary>
    public class ClientAnalysisStatisticsDirector
    {
        internal static readonly List<ClientAnalysisStatisticsModel> Statistics = new List<ClientAnalysisStatisticsModel>();

        public ClientAnalysisStatisticsDirector(CoreRequest request)
        {
        }

        public void InitializeStatistics()
        {
            lock (Statistics)
            {
                Statistics.Clear();
                // Dated contact events (contact id, date, is relationship): each contact of an activity on the
                // activity's date, and each relationship on the day it was made.
                var events = ActivityDirector.Activities.All()
                    .SelectMany(a => a.Contacts, (a, c) => Tuple.Create(c.ContactId, a.ActivityDateTime ?? GlobalDateTime.Parse(a.CreateDateTime).DateTime, false))
                    .Concat(RelationshipDirector.Relationships.All().Select(r => Tuple.Create(r.ContactId, DateTime.Parse(r.CreateDateTime), true)))
                    .ToList();
                foreach (var month in events.GroupBy(e => new { e.Item1, e.Item2.Year, e.Item2.Month }))
                {
                    var activities = month.Where(e => !e.Item3).ToList();
                    var relationships = month.Where(e => e.Item3).ToList();
                    Statistics.Add(new ClientAnalysisStatisticsModel
                    {
                        ListingId = month.Key.Item1,
                        Year = month.Key.Year,
                        Month = month.Key.Month,
                        ActivityCount = activities.Count,
                        LastActivityDate = activities.Count > 0 ? activities.Max(e => e.Item2) : (DateTime?)null,
                        RelationshipCount = relationships.Count,
                        LastRelationshipDate = relationships.Count > 0 ? relationships.Max(e => e.Item2) : (DateTime?)null
                    });
                }
            }
        }

        public List<ClientAnalysisStatisticsModel> RetrieveClientAnalysisStatistics(ClientAnalysisStatisticsSearchCriteriaModel searchCriteria)
        {
            int start = searchCriteria.StartYear * 12 + searchCriteria.StartMonth;
            int end = searchCriteria.EndYear * 12 + searchCriteria.EndMonth;
            lock (Statistics)
            {
                return Statistics.Where(s => s.Year * 12 + s.Month >= start && s.Year * 12 + s.Month <= end).ToList();
            }
        }

        public void PurgeClientStatistics(GlobalDateTime deleteBefore)
        {
            DateTime before = deleteBefore.DateTime;
            lock (Statistics)
            {
                Statistics.RemoveAll(s => new DateTime(s.Year, s.Month, 1) < new DateTime(before.Year, before.Month, 1));
            }
        }
    }
}
