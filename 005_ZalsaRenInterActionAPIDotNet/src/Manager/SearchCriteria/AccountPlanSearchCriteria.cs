/*
 * Adds an open/closed filter to project search criteria. The filter is stored as a Status entry in
 * the RawProjectCriteria field list, not in a field of its own, so IsOpen stays in step with
 * anything else that edits Fields.
 */
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Transport.Requests;
using System.Linq;

namespace ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria
{
	public class AccountPlanSearchCriteria : ProjectSearchCriteria
	{
		public bool? IsOpen
		{
			get
			{
				// Only the first Status entry is read. Any value other than exactly "Open" or
				// "Closed" (compared case-sensitively) reads as null.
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
				// Every set replaces any earlier status field; assigning null only clears it.
				foreach (ProjectSearchField existing in this.RawProjectCriteria.Fields.Where(p => p.DefinitionId == Common.InterActionConstants.ProjectFieldId.Status).ToList())
				{
					this.RawProjectCriteria.Fields.Remove(existing);
				}
				if (!value.HasValue)
				{
					return;
				}
				ProjectSearchField statusField = new ProjectSearchField()
				{
					DefinitionId = Common.InterActionConstants.ProjectFieldId.Status
				};
				// true is stored as "Open" and false as "Closed", the two strings the getter maps
				// back.
				statusField.Value = (value.Value) ? "Open" : "Closed";

				this.RawProjectCriteria.Fields.Add(statusField);
			}
		}
	}
}
