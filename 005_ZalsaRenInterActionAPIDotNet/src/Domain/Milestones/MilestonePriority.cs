/*
 * Describes one milestone priority with a name, a description and the milestone type it belongs
 * to; Load fills it from the full list of priorities.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;
using ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions;

namespace ZalsaRen.InterAction.API.DotNet.Domain.Milestones {
	public class MilestonePriority : DomainObject {
		private string m_name;
		private string m_description;
		private MilestoneType m_type;

		#region DomainObject Methods
		protected override void Load() {
			if (Connection != null) {
				// The criteria carry no filters, so the whole list is fetched and the match is
				// found in memory. For example, with priorities of Ids 1, 2 and 3 and this Id 2,
				// the second one is copied; with Id 4, FirstOrDefault yields null and nothing
				// changes.
				IList<MilestonePriority> priorities = Connection.Milestones.FindMilestonePriorities(new MilestonePrioritySearchCriteria());
				MilestonePriority priority = priorities.FirstOrDefault(obj => obj.Id.Equals(Id));
				if (priority != null) {
					CopyFrom(priority);
				}
			}
		}
		#endregion

		public string Name {
			get { 
				HandleGhost();
				return m_name; 
			}
			set { SetValue("Name", ref m_name, value); }
		}

		public string Description {
			get { 
				HandleGhost();
				return m_description; 
			}
			set { SetValue("Description", ref m_description, value); }
		}

		public MilestoneType MilestoneType {
			get { 
				HandleGhost();
				return m_type; 
			}
			set { SetValue("MilestoneType", ref m_type, value); }
		}
	}
}
