/*
 * Project search criteria that keep no state of their own. Each public property reads and writes a
 * matching member of the RawProjectSearchCriteria created in the constructor.
 * BuildProjectSearchCriteria returns that same object. Subclasses such as
 * AccountPlanSearchCriteria add filters by editing its Fields list.
 */
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Transport.Requests;
using System.Collections.Generic;

namespace ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria
{
	public class ProjectSearchCriteria
	{
		/// <summary>
		/// Protected, so instances come only through derived classes. Fields starts as an empty
		/// list so that getters and subclass code can query it without a null check.
		/// </summary>
		protected ProjectSearchCriteria()
		{
			this.RawProjectCriteria = new RawProjectSearchCriteria();
			this.RawProjectCriteria.Fields = new List<ProjectSearchField>();
		}

		/// <summary>
		/// For internal use only. Exposes underlying <see cref="RawProjectSearchCriteria"/> for encapsulation purposes.
		/// </summary>
		protected RawProjectSearchCriteria RawProjectCriteria { get; set; }

		public DomainId Id
		{
			get { return this.RawProjectCriteria.ProjectId; }
			set { this.RawProjectCriteria.ProjectId = value; }
		}

		public string Name
		{
			get { return this.RawProjectCriteria.Name; }
			set { this.RawProjectCriteria.Name = value; }
		}

		public bool? IsFrequentlyUsed
		{
			get { return this.RawProjectCriteria.IsFrequentlyUsed; }
			set { this.RawProjectCriteria.IsFrequentlyUsed = value; }
		}

		public string ProjectNumber
		{
			get { return this.RawProjectCriteria.ProjectNumber; }
			set { this.RawProjectCriteria.ProjectNumber = value; }
		}

		public DomainId PrimaryProjectTypeId
		{
			get { return this.RawProjectCriteria.PrimaryProjectTypeId; }
			set { this.RawProjectCriteria.PrimaryProjectTypeId = value; }
		}

		public bool? StartsWithSearch
		{
			get { return this.RawProjectCriteria.StartsWithSearch; }
			set { this.RawProjectCriteria.StartsWithSearch = value; }
		}

		public DomainId ProjectTypeId
		{
			get { return this.RawProjectCriteria.ProjectTypeId; }
			set { this.RawProjectCriteria.ProjectTypeId = value; }
		}

		public DomainId ContactId
		{
			get { return this.RawProjectCriteria.ContactId; }
			set { this.RawProjectCriteria.ContactId = value; }
		}

		public DomainId ContactProjectRoleId
		{
			get { return this.RawProjectCriteria.ContactProjectRoleId; }
			set { this.RawProjectCriteria.ContactProjectRoleId = value; }
		}

		public List<ProjectSearchField> Fields
		{
			get { return this.RawProjectCriteria.Fields; }
			// Assigning Fields replaces the list held by the raw criteria. Keep it non-null,
			// because subclass lookups such as AccountPlanSearchCriteria.IsOpen query it directly.
			set { this.RawProjectCriteria.Fields = value; }
		}

		internal virtual RawProjectSearchCriteria BuildProjectSearchCriteria()
		{
			// Returns the live object, not a snapshot, so later property changes on this instance
			// still show in what was returned.
			return this.RawProjectCriteria;
		}
	}
}
