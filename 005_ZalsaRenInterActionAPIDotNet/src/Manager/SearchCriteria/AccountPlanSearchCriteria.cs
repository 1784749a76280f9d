using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Transport.Requests;
using System.Linq;

namespace ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria
{
	/// <summary>
	/// Keeps account plan status as a project status field in the shared Fields list, not as a
	/// property of its own.
	/// </summary>
	public class AccountPlanSearchCriteria : ProjectSearchCriteria
	{
		public bool? IsOpen
		{
			get
			{
				// Reads only the first status field; other values than "Open" or "Closed" give
				// null.
				ProjectSearchField statusField = this.RawProjectCriteria.Fields.FirstOrDefault(p => p.DefinitionId == Common.InterActionConstants.ProjectFieldId.Status);
				if (statusField != null)
				{
					if (statusField.Value == "Open")
					{
						return true;
					}
					else if (statusField.Value == "Closed")
					{
						return false;
					}
				}

				return null;
			}
			set
			{
				// Every set appends another status field without removing the earlier one, so the
				// getter keeps returning the first value. Assigning null throws, because
				// value.Value is read.
				ProjectSearchField statusField = new ProjectSearchField()
				{
					DefinitionId = Common.InterActionConstants.ProjectFieldId.Status
				};
				statusField.Value = (value.Value) ? "Open" : "Closed";

				this.RawProjectCriteria.Fields.Add(statusField);
			}
		}
	}
}
