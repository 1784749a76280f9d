/*
 * Holds one issue raised against a milestone. Severity, priority and description use HandleGhost
 * on read and SetValue on write, and Milestone points back to the owning milestone.
 */
using ZalsaRen.InterAction.API.Common.Enumeration.Data;

namespace ZalsaRen.InterAction.API.DotNet.Domain.Milestones {
	public class MilestoneIssue : DomainObject {
		private MilestoneIssueSeverityIndicator m_severity;
		private MilestoneIssuePriorityIndicator m_priority;
		private string m_description;
		private Milestone m_milestone;

		#region Properties
		public MilestoneIssueSeverityIndicator Severity {
			get { 
				HandleGhost();
				return m_severity;
			}
			set { SetValue("Severity", ref m_severity, value); }
		}

		public MilestoneIssuePriorityIndicator Priority {
			get { 
				HandleGhost();
				return m_priority;
			}
			set { SetValue("Priority", ref m_priority, value); }
		}

		public string Description {
			get { 
				HandleGhost();
				return m_description;
			}
			set { SetValue("Description", ref m_description, value); }
		}

		public Milestone Milestone {
			get { 
				HandleGhost();
				return m_milestone; 
			}
			// This internal setter writes the field directly instead of calling SetValue as the
			// other setters do.
			internal set { m_milestone = value; }
		}
		#endregion
	}
}
