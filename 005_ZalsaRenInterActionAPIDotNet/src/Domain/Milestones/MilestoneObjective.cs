/*
 * Holds one objective of a milestone: its target value and actual value stored as strings, a value
 * data type, a type, a description, and a link back to the owning milestone.
 */
using System;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;

namespace ZalsaRen.InterAction.API.DotNet.Domain.Milestones {
	public class MilestoneObjective : DomainObject {
		/// <summary>
		/// Both actual and target values are plain strings, whatever ValueDataType says; no
		/// conversion happens in this class.
		/// </summary>
		private string m_actualValue;
		private string m_targetValue;
		private Milestone m_milestone;
		private string m_description;
		private MilestoneObjectiveValueDataType m_valueDataType;
		private MilestoneObjectiveType m_type;

		public string ActualValue {
			get { 
				HandleGhost();
				return m_actualValue; 
			}
			set { SetValue("ActualValue", ref m_actualValue, value); }
		}

		public string TargetValue {
			get { 
				HandleGhost();
				return m_targetValue; 
			}
			set { SetValue("TargetValue", ref m_targetValue, value); }
		}

		public Milestone Milestone {
			get { 
				HandleGhost();
				return m_milestone; 
			}
			// This internal setter assigns the field without SetValue, unlike every public setter
			// here.
			internal set { m_milestone = value; }
		}

		public string Description {
			get { 
				HandleGhost();
				return m_description; 
			}
			set { SetValue("Description", ref m_description, value); }
		}

		public MilestoneObjectiveValueDataType ValueDataType {
			get { 
				HandleGhost();
				return m_valueDataType; 
			}
			set { SetValue("ValueDataType", ref m_valueDataType, value); }
		}

		public MilestoneObjectiveType Type {
			get { 
				HandleGhost();
				return m_type; 
			}
			set { SetValue("Type", ref m_type, value); }
		}
	}
}
