/*
 * Describes one milestone status with a name, a description and a milestone type; Load fills it by
 * searching the full status list for this Id.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;
using ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions;

namespace ZalsaRen.InterAction.API.DotNet.Domain.Milestones {
	public class MilestoneStatus : DomainObject {
		private string m_name;
		private string m_description;
		private MilestoneType m_type;

		#region DomainObject Methods
		protected override void Load() {
			if (Connection != null) {
				// An empty criteria object returns every status, and FirstOrDefault picks the
				// first whose Id equals this one. If none matches, or Connection is null, the
				// fields are left as they are.
				IList<MilestoneStatus> statues = Connection.Milestones.FindMilestoneStatuses(new MilestoneStatusSearchCriteria());
				MilestoneStatus status = statues.FirstOrDefault(obj => obj.Id.Equals(Id));
				if (status != null) {
					CopyFrom(status);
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
