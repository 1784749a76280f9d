/*
 * Expression helper whose compared values are restricted to bool.
 */
namespace ZalsaRen.InterAction.API.Common.AdvancedSearch
{
	public class BoolExpressionHelper : BaseExpressionHelper<bool>
	{
		public BoolExpressionHelper()
		{
		}

		public BoolExpressionHelper(SearchAttribute searchAttribute) : base(searchAttribute)
		{
		}
	}
}
