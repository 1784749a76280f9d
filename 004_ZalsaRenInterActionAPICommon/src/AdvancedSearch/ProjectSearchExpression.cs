/*
 * Declares three creators derived from ProjectSearchExpressionCreator. Each hides Parse with a
 * static method that returns null for any name and overrides GetAttribute to call that static
 * Parse. Attribute lookup through any of them therefore yields null rather than a descriptor or an
 * exception.
 */
using ZalsaRen.InterAction.API.Common.Exceptions;
using ZalsaRen.InterAction.API.Common.Enumeration;

namespace ZalsaRen.InterAction.API.Common.AdvancedSearch
{
	#region EngagementSearchExpressionCreator Class
	public class EngagementSearchExpressionCreator : ProjectSearchExpressionCreator
	{
		public static new SearchAttribute Parse(string AttributeName)
		{
			return null;
		}
		/// <summary>
		/// Inside the class, the unqualified Parse binds to the static hiding method, not to the
		/// inherited one.
		/// </summary>
		public override SearchAttribute GetAttribute(string AttributeName)
		{
			return Parse(AttributeName);
		}
	}
	#endregion

	#region OpportunitySearchExpressionCreator Class
	public class OpportunitySearchExpressionCreator : ProjectSearchExpressionCreator
	{
		public static new SearchAttribute Parse(string AttributeName)
		{
			return null;
		}
		public override SearchAttribute GetAttribute(string AttributeName)
		{
			return Parse(AttributeName);
		}
	}
	#endregion

	#region MatterSearchExpressionCreator Class
	public class MatterSearchExpressionCreator : ProjectSearchExpressionCreator
	{
		public static new SearchAttribute Parse(string AttributeName)
		{
			return null;
		}
		public override SearchAttribute GetAttribute(string AttributeName)
		{
			return Parse(AttributeName);
		}
	}
	#endregion

}
