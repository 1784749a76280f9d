/*
 * Sends only the field definition and role flags; unlike the other return options here, it sets no
 * sort context, query result or total count fields itself.
 */
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Common.Enumeration;

namespace ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions
{
	public class ProjectTypeReturnOptions : ReturnOptions<ProjectTypeSortFields, ProjectTypeReturnOptionsData>
	{
		public bool IncludeFieldDefinitions { get; set; }
		public bool IncludeRoles { get; set; }

		internal override ProjectTypeReturnOptionsData BuildTransportReturnFields()
		{
			return new ProjectTypeReturnOptionsData() {
				IncludeFieldDefinitions = IncludeFieldDefinitions,
				IncludeRoles = IncludeRoles
			};
		}
	}
}
