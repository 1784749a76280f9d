/*
 * Describes one milestone subtype with a name, a plural name, a description and its parent
 * milestone type. Load fills these by matching this Id against all subtypes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;
using ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions;

namespace ZalsaRen.InterAction.API.DotNet.Domain.Milestones {
	public class MilestoneSubType : DomainObject {
		private string m_name;
		private string m_description;
		private MilestoneType m_milestoneType;
		private string m_pluralName;

		#region DomainObject Methods
		protected override void Load() {
			if (Connection != null) {
				// The subtype list is fetched unfiltered and searched in memory. For example,
				// among Ids 5, 6 and 7, an object with Id 6 copies the second entry. An Id missing
				// from the list means null, so nothing is copied.
				IList<MilestoneSubType> opportunities = Connection.Milestones.FindMilestoneSubTypes(new MilestoneSubTypeSearchCriteria());
				MilestoneSubType opportunity = opportunities.FirstOrDefault(obj => obj.Id.Equals(Id));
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

		public string PluralName {
			get { 
				HandleGhost();
				return m_pluralName; 
			}
			set { SetValue("PluralName", ref m_pluralName, value); }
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
				return m_milestoneType; 
			}
			set { SetValue("MilestoneType", ref m_milestoneType, value); }
		}
	}
}
