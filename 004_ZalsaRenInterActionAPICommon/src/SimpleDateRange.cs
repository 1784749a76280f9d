/*
 * Stores an optional start and end date; either may be null, but when both are set the start must
 * not be after the end. Both setters check the new value against the other bound and throw
 * ArgumentException on a breach. The two-value and single-date constructors drop the time of day
 * first.
 */
using System;


namespace ZalsaRen.InterAction.API.Common
{
	public class SimpleDateRange
	{
		private DateTime? m_fromDate;
		private DateTime? m_toDate;

		/// <summary>
		/// Example: 14:00 and 09:00 on the same day both become midnight of that day, so the range
		/// is valid. FromDate is set while ToDate is still null, so only the ToDate assignment can
		/// throw.
		/// </summary>
		public SimpleDateRange(DateTime? fromDate, DateTime? toDate)
		{
			if (fromDate.HasValue)
			{
				FromDate = new DateTime?(fromDate.Value.Date);
			}
			else
			{
				FromDate = null;
			}

			if (toDate.HasValue)
			{
				ToDate = new DateTime?(toDate.Value.Date);
			}
			else
			{
				ToDate = null;
			}
		}

		public SimpleDateRange(DateTime date)
		{
			FromDate = new DateTime?(date.Date);
			ToDate = new DateTime?(date.Date);
		}

		public SimpleDateRange()
		{

		}

		public DateTime? FromDate
		{
			get
			{
				return m_fromDate;
			}
			set
			{
				if (!IsValidRange(value, m_toDate))
				{
					throw new ArgumentException("FromDate must be less than or equal to ToDate");
				}
				m_fromDate = value;
			}
		}

		public DateTime? ToDate
		{
			get
			{
				return m_toDate;
			}
			set
			{
				if (!IsValidRange(m_fromDate, value))
				{
					throw new ArgumentException("ToDate must be greater than or equal to FromDate");
				}
				m_toDate = value;
			}
		}


		private bool IsValidRange(DateTime? fromDate, DateTime? toDate)
		{
			if (!fromDate.HasValue || !toDate.HasValue)
			{
				return true;
			}
			else
			{
                return (fromDate <= toDate);
			}
		}
	}
}
