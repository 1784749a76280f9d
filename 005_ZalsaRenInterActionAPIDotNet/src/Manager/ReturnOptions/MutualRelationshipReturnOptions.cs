/*
 * Maps one optional flag to transport data; when IncludeContact is null, the transport object
 * keeps its own default for that field. No sorting or paging applies.
 */
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Common.Enumeration;

namespace ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions
{
	public class MutualRelationshipReturnOptions
	{
		public bool? IncludeContact { get; set; }

		internal MutualRelationshipReturnOptionsData BuildTransportReturnFields()
		{
			if (IncludeContact != null)
			{
				return new MutualRelationshipReturnOptionsData() { IncludeContact = IncludeContact.Value };
			}
			else
			{
				return new MutualRelationshipReturnOptionsData();
			}
		}
	}
}
