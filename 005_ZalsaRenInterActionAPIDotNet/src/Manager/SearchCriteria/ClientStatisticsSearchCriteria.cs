/*
 * Collects the month and year window and the activity types used to query client statistics, then
 * copies the values that are set into the transport object.
 */
using System;
using System.Collections.Generic;
using ZalsaRen.InterAction.API.DotNet.Domain.Activities;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria
{
    public class ClientStatisticsSearchCriteria : SearchCriteria<ClientStatisticsSearchCriteriaData>
    {
        public ClientStatisticsSearchCriteria()
        {
            ActivityTypesToAnalyze = new List<ActivityType>();
        }

        public int? StartMonth { get; set; }
        public int? StartYear { get; set; }
        public int? EndMonth { get; set; }
        public int? EndYear { get; set; }

        public bool RetrieveStatisticsForAllActivityTypes
        { 
            get 
            {
                // Also true if the list was replaced with null; PopulateTransportQueryFields
                // handles that case by sending an empty id list.
                return ActivityTypesToAnalyze == null || ActivityTypesToAnalyze.Count == 0;
            }
        }

        public List<ActivityType> ActivityTypesToAnalyze { get; set; }

        protected override void PopulateTransportQueryFields(ClientStatisticsSearchCriteriaData transportQueryFields)
        {
            // Makes sure ActivityTypeIds is a list even when no types are given; ids already
            // present are kept and new ones are appended.
            if (transportQueryFields.ActivityTypeIds == null)
            {
                transportQueryFields.ActivityTypeIds = new List<String>();
            }

            if (ActivityTypesToAnalyze != null)
            {
                ActivityTypesToAnalyze.ForEach(activityType =>
                {
                    // Null entries are skipped, so for types a, null and b, two ids are sent.
                    if (activityType != null)
                    {
                        transportQueryFields.ActivityTypeIds.Add(activityType.Id.ToString());
                    }
                });
            }

            // Each month and year is copied only when set, and the transport default stays
            // otherwise; StartMonth 3 with EndMonth null sends only the start month.
            if (StartMonth != null)
            {
                transportQueryFields.StartMonth = (int)StartMonth;
            }
            if (EndMonth != null)
            {
                transportQueryFields.EndMonth = (int)EndMonth;
            }
            if (StartYear != null)
            {
                transportQueryFields.StartYear = (int)StartYear;
            }
            if (EndYear != null)
            {
                transportQueryFields.EndYear = (int)EndYear;
            }
        }
    }
}
