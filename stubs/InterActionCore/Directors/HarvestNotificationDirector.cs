// Stands in for the core's HarvestNotificationDirector: the task notifications of the [TaskNotifications]
// section of InterActionCore.data, each collected (harvested) once, in memory.
using System.Collections.Generic;
using System.Linq;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Data;

namespace ZalsaRen.InterAction.API.Core.Directors
{
    public partial class CoreDirectors
    {
        public HarvestNotificationDirector HarvestNotificationDirector => new HarvestNotificationDirector();
    }

    public class HarvestNotificationDirector
    {
        private static readonly HashSet<int> Harvested = new HashSet<int>();

        /// <summary>
        /// Marks the notification harvested; an unknown or already harvested one throws. True (with warnings)
        /// when its recipient's account is inactive.
        /// </summary>
        public bool HarvestNotification(int notificationId)
        {
            string[] row = ReferenceData.Rows("TaskNotifications").FirstOrDefault(r => int.Parse(r[0]) == notificationId);
            lock (Harvested)
            {
                if (row == null || !Harvested.Add(notificationId))
                {
                    InputIdNotFoundInDatabaseException.Throw("notificationId", notificationId);
                }
            }
            UserAccount recipient = CoreDataStore.FindUser(int.Parse(row[1]));
            return recipient == null || !recipient.IsActive;
        }
    }
}
