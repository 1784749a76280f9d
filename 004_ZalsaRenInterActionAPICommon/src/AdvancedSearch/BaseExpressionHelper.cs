/*
 * Base for typed expression helpers: it holds one SearchAttribute and turns a typed value into an
 * equality or inequality SearchExpression on it, while each subclass fixes the value type.
 */
using ZalsaRen.InterAction.API.Common.Enumeration;

namespace ZalsaRen.InterAction.API.Common.AdvancedSearch
{
	public abstract class BaseExpressionHelper<Value> : IExpressionHelper<Value>
	{
		protected SearchAttribute m_searchAttribute;

		/// <summary>
		/// Leaves m_searchAttribute null, so expressions built before an attribute is set carry
		/// none.
		/// </summary>
		public BaseExpressionHelper()
		{
		}

		public BaseExpressionHelper(SearchAttribute searchAttribute)
		{
			m_searchAttribute = searchAttribute;
		}
		public virtual SearchExpression IsEqualTo(Value attributeValue)
		{
			return new SearchExpression(ExpressionOperatorIndicator.IsEqualTo, m_searchAttribute, attributeValue);
		}

		public virtual SearchExpression IsNotEqualTo(Value attributeValue)
		{
			return new SearchExpression(ExpressionOperatorIndicator.IsNotEqualTo, m_searchAttribute, attributeValue);
		}

		public virtual SearchAttribute GetSearchAttribute()
		{
			return m_searchAttribute;
		}
	}
}
