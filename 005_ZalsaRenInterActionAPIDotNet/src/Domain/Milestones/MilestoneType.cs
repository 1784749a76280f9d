/*
 * Describes one milestone type with a name and a description; Load fills it by matching this Id
 * against all milestone types.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;
using ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions;

namespace ZalsaRen.InterAction.API.DotNet.Domain.Milestones {
	public class MilestoneType : DomainObject {
		private string m_name;
		private string m_description;

		#region DomainObject Methods
		protected override void Load() {
			if (Connection != null) {
				// Unfiltered criteria fetch every type. The first entry whose Id equals this one
				// is copied, and no match leaves the object unchanged.
				IList<MilestoneType> opportunities = Connection.Milestones.FindMilestoneTypes(new MilestoneTypeSearchCriteria());
				MilestoneType opportunity = opportunities.FirstOrDefault(obj => obj.Id.Equals(Id));
				if (opportunity != null) {
					CopyFrom(opportunity);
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
	}
}
