/*
 * Abstract base that pairs a sort field type with a transport type and leaves building the
 * transport object to each subclass.
 */
using System;
using System.Collections.Generic;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions
{
	public abstract class ReturnOptions<SortFieldEnum, TransportType> where TransportType : TransportDataObject
	{
		protected PageContext m_pageContext;
		protected SortContext<SortFieldEnum> m_sortContext;

		internal abstract TransportType BuildTransportReturnFields();

		protected string GetValueAsString(object value)
		{
			if (value == null)
			{
				return null;
			}

			return value.ToString();
		}

		protected SortContextData BuildSortingInfo()
		{
			SortContextData sortContext = null;

			// Reading SortContext creates it if it is missing. Zero levels return null rather than
			// an empty list, while two levels give two entries in the same order, with direction
			// and field sent as names.
			if (SortContext.SortLevels.Count > 0)
			{
				sortContext = new SortContextData();
				sortContext.SortLevels = new List<SortLevelData>();

				foreach (var level in SortContext.SortLevels)
				{
					sortContext.SortLevels.Add(new SortLevelData()
					{
						SortDirection = level.SortDirection.ToString(),
						SortExpression = level.SortField.ToString()
					});
				}
			}

			return sortContext;
		}

		public SortContext<SortFieldEnum> SortContext
		{
			get
			{
				// Assigning null through the setter is undone here, because the next read makes a
				// new empty context.
				if (m_sortContext == null) {
					m_sortContext = new SortContext<SortFieldEnum>();
				}

				return m_sortContext;
			}
			set { m_sortContext = value; }
		}

		public override String ToString()
        {
			return BuildTransportReturnFields().ToString();
        }
	}
}
