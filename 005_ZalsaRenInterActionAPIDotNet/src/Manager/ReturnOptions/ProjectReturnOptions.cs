/*
 * Holds project query options in a RawProjectReturnOptions object created with each instance. The
 * public properties read and write its members directly, and BuildProjectReturnOptions returns
 * that field for the request. AccountPlanReturnOptions derives from it and adds nothing.
 */
using Interface.Foundation.Common;
using System.Collections.Generic;

namespace ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions
{
	public abstract class ProjectReturnOptions
	{
		internal RawProjectReturnOptions m_rawProjectReturnOptions = new RawProjectReturnOptions();

		public bool IncludeProjectTypes
		{
			get { return m_rawProjectReturnOptions.ProjectTypes; }
			set { m_rawProjectReturnOptions.ProjectTypes = value; }
		}

		public IEnumerable<DomainId> SpecifiedFieldIds
		{
			get { return m_rawProjectReturnOptions.SpecifiedFieldIds; }
			set { m_rawProjectReturnOptions.SpecifiedFieldIds = value; }
		}

		public bool IncludeAllFields
		{
			get { return m_rawProjectReturnOptions.IncludeAllFields; }
			set { m_rawProjectReturnOptions.IncludeAllFields = value; }
		}

		internal RawProjectReturnOptions BuildProjectReturnOptions()
		{
			return m_rawProjectReturnOptions;
		}
	}
}
