using System;
using System.Collections.Generic;
using ZalsaRen.InterAction.API.DotNet.Domain.Activities;
using Interface.Foundation;
using ZalsaRen.InterAction.API.DotNet.Exceptions;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common;

namespace ZalsaRen.InterAction.API.DotNet.Domain.Projects.AccountPlans
{
	/// <summary>
	/// An account plan is a project whose dates and stage are kept through the project adapter.
	/// </summary>
	public class AccountPlan : Project
	{
	    public override DomainId ModuleId
        {
            get
            {
                // Fixed module id, so every account plan belongs to the strategic account
                // management module.
                return InterActionConstants.ProjectModuleId.StrategicAccountManagement;
            }
        }


        /// <summary>
        /// Display (and generated) AP Number.
        /// </summary>
        public string AccountPlanNumber
        {
            // The plan number is kept in the project's generic project number field.
            get { return ProjectAdapter.GetFieldValue(InterActionConstants.ProjectFieldId.ProjectNumber); }
            set { ProjectAdapter.SetFieldValue(InterActionConstants.ProjectFieldId.ProjectNumber, value); }
        }


        /// <summary>
        /// Gets the planning cycle for this account plan based on its open and close dates. If the user
        /// cannot view the open date, this property returns null; if the open date is not set, an exception is thrown.
        /// </summary>
        /// <returns>the cycle for this account, 'perpetual' when the close date is not set.</returns>
        public PlanningCycle PlanningCycle
        {
            get
            {
                // If the user doesn't have permissions to view the fields, we can't caculcate their cycle
                if (!Fields[InterActionConstants.ProjectFieldId.OpenDate].CanView)
                {
                    // Returns null, not the perpetual cycle, when the open date cannot be viewed,
                    // so null means unknown rather than evergreen.
                    return null;
                }

                if (OpenDate == null)
                {
                    throw new DotNetAPIException(
                        ErrorCode.AccountPlanMustHaveOpenDate,
                        ErrorCode.GetMeaning(ErrorCode.AccountPlanMustHaveOpenDate));
                        
                }

                if (EstimatedCloseDate == null)
                {
                    // A plan with no close date is treated as perpetual.
                    return PlanningCycle.Perpetual;
                }

                // Looks up the cycle containing the open date using the plan's connection; a date
                // before the cycle start in its year belongs to the previous year's cycle.
                PlanningCycle cycle = PlanningCycle.GetInstance(OpenDate.Value.Year, Connection);
                if (OpenDate.Value.Year == cycle.Start.GetValueOrDefault().Year && OpenDate.Value < cycle.Start.GetValueOrDefault())
                {
                    cycle = PlanningCycle.GetInstance(OpenDate.Value.Year - 1, Connection);
                }

                // Checks the adapter's stage before reading Stage, because the Stage getter reads
                // SingleId on it and would fail on null.
                if (ProjectAdapter.Stage == null)
                {
                    return cycle;
                }

                // Only an active plan whose close date differs from the cycle end gets a custom
                // cycle; every other stage keeps the standard yearly cycle.
                if (Stage != StageValue.Active)
                {
                    return cycle;
                }

                if (EstimatedCloseDate.Equals(cycle.End) == true)
                {
                    return cycle;
                }

                // Builds a cycle from the plan's own dates, for a plan closed before its cycle
                // ends.
                PlanningCycle split = PlanningCycle.GetInstance(OpenDate, EstimatedCloseDate);

                return split;
            }
        }


		/// <summary>
		/// Indictates whether this account plan is evergreen.
		/// </summary>
		/// <returns>True if the account plan is evergreen, otherwise false.</returns>
		public bool IsPerpetual()
		{
            // PlanningCycle is evaluated twice, and each read can throw when the open date is
            // missing; when the open date cannot be viewed, the result is false.
            return (PlanningCycle == null) ? false : PlanningCycle.Equals(PlanningCycle.Perpetual);
		}


        /// <summary>
        /// Initializes the account plan according to the specified planning cycle.
        /// </summary>
        /// <param name="cycle">The cycle to initialize the account plan to.</param>
        public void Initialize(PlanningCycle cycle)
        {
            if (cycle.Equals(PlanningCycle.Perpetual))
            {
                // A perpetual plan opens today and has no close date.
                ProjectAdapter.OpenDate = DateTime.Today;
                ProjectAdapter.EstimatedCloseDateTime = (DateTime?)null;
            }
            else
            {
                ProjectAdapter.OpenDate = cycle.Start;
                ProjectAdapter.EstimatedCloseDateTime = cycle.End;
            }
        }


        /// <summary>
        /// Initializes the account plan according to the year in which the current date falls.
        /// </summary>
        /// <param name="connection">The current database connection.</param>
        public void Initialize(Connection connection)
        {
            // Sets the connection only when none is set yet; the cycle lookup below always uses
            // the argument.
            if (Connection == null)
            {
                Connection = connection;
            }

            PlanningCycle cycle = PlanningCycle.GetInstance(DateTime.Today.Year, connection);
            ProjectAdapter.OpenDate = cycle.Start;
            ProjectAdapter.EstimatedCloseDateTime = cycle.End;
        }

        /// <summary>
        /// Initializes the account plan according to the specified year.
        /// <remarks>A specified year of 0000 will create an evergreen account plan.</remarks>
        /// </summary>
        /// <param name="targetYear">The year in which the account plan will be created</param>
        /// <param name="connection">The current database connection.</param>
        public void Initialize(int targetYear, Connection connection)
        {
            if (Connection == null)
            {
                Connection = connection;
            }

            // Per the remark above, a year of 0 is meant to give the evergreen cycle; what it
            // returns depends on PlanningCycle.GetInstance.
            PlanningCycle cycle = PlanningCycle.GetInstance(targetYear, connection);
            ProjectAdapter.OpenDate = cycle.Start;
            ProjectAdapter.EstimatedCloseDateTime = cycle.End;
        }        
        
        /// <summary>
        /// Initializes the account plan according to the specified year.
        /// </summary>
        /// <param name="openDateTime">A DateTime object containing an open date.</param>
        /// <param name="connection">The current database connection.</param>
        public void Initialize(DateTime openDateTime, Connection connection)
        {
            if (Connection == null)
            {
                Connection = connection;
            }

            PlanningCycle cycle = PlanningCycle.GetInstance(openDateTime.Year, connection);

            // If the date falls in the cycle's start year but before the cycle starts, it belongs
            // to the previous cycle. For example, with cycles starting 1 Jul, an open date of 15
            // Mar 2020 uses the cycle for 2019.
            if (openDateTime.Year == cycle.Start.GetValueOrDefault().Year && openDateTime < cycle.Start.GetValueOrDefault())
            {
                cycle = PlanningCycle.GetInstance(openDateTime.Year - 1, connection);
            }

            // The open date is the given date and is not moved to the cycle start; only the close
            // date comes from the cycle.
            ProjectAdapter.OpenDate = openDateTime;
            ProjectAdapter.EstimatedCloseDateTime = cycle.End;
        }


        /// <summary>
        /// The Account Plan project open date. Set the value using the property initializers.
        /// </summary>
        public DateTime? OpenDate
        {
            get { return ProjectAdapter.OpenDate; }
        }

        /// <summary>
		/// The Account Plan project estimated close date.  Set the value using the property initializers.
		/// </summary>
        /// <exception cref="ArgumentNullException">Value must not be null.</exception>
        /// <exception cref="ArgumentException">Close date cannot be set to a date later than allowed by the planning cycle.</exception>
        public DateTime? EstimatedCloseDate
        {
			get { return ProjectAdapter.EstimatedCloseDateTime; }

            set
            {
                if (value == null) 
                { 
                    throw new ArgumentNullException();
                }

                // A perpetual or uninitialized plan has no close date to limit the new one, so it
                // cannot be set here.
                if (ProjectAdapter.EstimatedCloseDateTime == null)
                {
                    throw new ApplicationException("Account plan is not initialized.");
                }

                DateTime writeValue = value.Value;

                // Only the date part is compared, so the close date can be moved earlier or kept
                // on the same day, never later. For example, a current close of 31 Dec rejects 1
                // Jan but accepts 31 Dec at a later time.
                if (writeValue.Date > EstimatedCloseDate.Value.Date)
                {
                    throw new ArgumentException("Close date cannot be set to a date later than allowed by the planning cycle.");
                }

                ProjectAdapter.EstimatedCloseDateTime = writeValue;
            }
        }

		/// <summary>
		/// Lifecycle stage of the account plan.
		/// </summary>
        public StageValue Stage
		{
            // Throws when the adapter holds no stage; check ProjectAdapter.Stage first, as
            // PlanningCycle does.
            get { return (StageValue)Enum.ToObject(typeof(StageValue), ProjectAdapter.Stage.SingleId); }
			set 
            {
                // The enum values are used as stage ids, so they must match the stored stage ids.
                int newId = (int)value;
                ProjectAdapter.Stage = new DomainId(newId);
                // Setting the stage also sets the status: Active means Open and every other stage
                // means Closed.
                if (value == StageValue.Active)
                {
                    this.Status = "Open";
                }
                else
                {
                    this.Status = "Closed";
                }
            }
		}

        public bool IsOpen
        {
            // Compares against the exact status string set by the Stage setter, so the comparison
            // is case sensitive.
            get { return Status == "Open"; }
        }

        #region Nested Types
        /// <summary>
        /// Account plan stage values, used to indicate the lifecycle stage.
        /// </summary>
        public enum StageValue
        {
            /// <summary>
            /// Values jump from 0 to 9; they are ids and are not consecutive positions.
            /// </summary>
            RestrictedStage = 0,
            Planning = 9,
            Active = 10,
            Closing = 11,
            Reference = 12
        }
        #endregion
    }
}
