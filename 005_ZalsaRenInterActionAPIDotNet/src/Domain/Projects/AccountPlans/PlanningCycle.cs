namespace ZalsaRen.InterAction.API.DotNet.Domain.Projects.AccountPlans
{
    using System;
    using ZalsaRen.InterAction.API.Common;

    /// <summary>
    /// A cycle spans a whole number of years from a seed date read from application defaults, or is
    /// the perpetual cycle with no dates.
    /// </summary>
    public class PlanningCycle
    {
        private PlanningCycle()
        {
        }

        // Start date of the cycle. Can be null.
        public DateTime? Start { get; private set; }

        // End date of the cycle, calculated from the seed date and duration. Can be null.
        public DateTime? End { get; private set; }

        // The single perpetual cycle, which has neither a start nor an end.
        public static PlanningCycle Perpetual = new PlanningCycle { Start = null, End = null };

        /// <summary>
        /// Get the cycle containing the given year, calculated from the application defaults.
        /// </summary>
        /// <param name="targetYear">This is the target year we're looking for.</param>
        /// <param name="connection">Connection</param>
        /// <returns>The cycle for the given year.</returns>
        public static PlanningCycle GetInstance(int targetYear, Connection connection)
        {
            PlanningCycle cycle = new PlanningCycle();
            var cycleSeedDate = GetDefaultCycleSeedDate(connection);
            var yearsBetweenCycles = GetDefaultCycleDurationYears(connection);

            // Steps forward from the seed by whole cycles. With seed March 2010, 3-year cycles and
            // target 2017, the start moves to March 2016 and the end is the last day of February
            // 2019. Targets before the seed year never step, so they return the seed cycle.
            while (targetYear - cycleSeedDate.Year >= yearsBetweenCycles)
            {
                cycleSeedDate = cycleSeedDate.AddYears(yearsBetweenCycles);
            }
            cycle.Start = cycleSeedDate;
            DateTime endOfThisCycle = cycleSeedDate.AddYears(yearsBetweenCycles);
            TimeSpan oneDay = new TimeSpan(1, 0, 0, 0);
            // The end is inclusive, so it is the day before the next cycle begins.
            endOfThisCycle = endOfThisCycle.Subtract(oneDay); // subtract one day by convention.
            cycle.End = endOfThisCycle;

            return cycle;
        }

        internal static PlanningCycle GetInstance(DateTime? start, DateTime? end)
        {
            PlanningCycle instance = new PlanningCycle();
            instance.Start = start;
            instance.End = end;         // End is not a persistent value; calculated everytime.

            return instance;
        }

        public static int GetDefaultCycleDurationYears(Connection connection)
        {
            var yearsBetweenCycles = connection.ApplicationDefaults
                                               .GetApplicationDefault(InterActionConstants.ApplicationDefaultId.PlanningCycleDuration)
                                               .Value;
            // Int32.Parse throws if the stored default is not a whole number; a value of zero or
            // less would make the loop above never end.
            return Int32.Parse(yearsBetweenCycles);
        }

        private static DateTime GetDefaultCycleSeedDate(Connection connection)
        {
            var year = connection.ApplicationDefaults
                                 .GetApplicationDefault(InterActionConstants.ApplicationDefaultId.PlanningCycleSeedYear)
                                 .Value;
            var month = connection.ApplicationDefaults
                                  .GetApplicationDefault(InterActionConstants.ApplicationDefaultId.PlanningCycleStartMonth)
                                  .Value;
            // Cycles always start on the first day of the configured month; an out-of-range month
            // or year throws.
            DateTime cycleSeedDate = new DateTime(Int32.Parse(year), Int32.Parse(month), 1);

            return cycleSeedDate;
        }

        /// <summary>
        /// Unlike the other theoretically equatable domain objects, this type really requires a value equality comparison
        /// method override. There's only one perpetual singleton instance, but everything else should be compared by value.
        /// </summary>
        /// <param name="obj">obj</param>
        /// <returns>true if they're equal, false if they're not</returns>
        public override bool Equals(object obj)
        {
            if (obj != null && obj is PlanningCycle)
            {
                // Two cycles with no dates are equal, which makes any undated instance equal to
                // Perpetual.
                if (this.Start == null && ((PlanningCycle)obj).Start == null && this.End == null && ((PlanningCycle)obj).End == null)
                {
                    return true;
                }

                // Cycles with only one date set are never equal to anything, not even themselves.
                if (this.Start != null && this.End != null && this.Start.Equals(((PlanningCycle)obj).Start) && this.End.Equals(((PlanningCycle)obj).End))
                {
                    return true;
                }

                return false;
            }
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            // Cycles with both dates hash by value to match Equals; other cycles fall back to
            // reference hashing.
            if (this.Start != null && this.End != null)
            {
                return Start.GetHashCode() ^ End.GetHashCode();
            }
            return base.GetHashCode();
        }
    }
}
