using ZalsaRen.InterAction.API.Common.Enumeration;

namespace ZalsaRen.InterAction.API.Common.AdvancedSearch
{
    /// <summary>
    /// String expression helper for constructing search expression 
    /// for String values
    /// </summary>
	public class StringExpressionHelper:BaseExpressionHelper<string>
	{
        /// <summary>
        /// Initializes a new instance of the <see cref="StringExpressionHelper"/> class.
        /// </summary>
        public StringExpressionHelper()
            : base()
		{
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="StringExpressionHelper"/> class.
        /// </summary>
        /// <param name="searchAttribute">The search attribute.</param>
        public StringExpressionHelper(SearchAttribute searchAttribute)
            : base(searchAttribute)
		{
		}

        /// <summary>
        /// Search operation to match entities when the specified attribute is 
        /// equal to this string value
        /// </summary>
        /// <param name="attributeValue">The string value to compare with the attribute</param>
        /// <returns>SearchExpression instance with searchValue</returns>
        public override SearchExpression IsEqualTo(string attributeValue)
		{
			// A null value leaves no value list, so Initialize throws InvalidSearchValue for this
			// operator.
			return new SearchExpression(ExpressionOperatorIndicator.IsEqualTo, m_searchAttribute, attributeValue);
		}

        /// <summary>
        /// Search operation to match entities when the specified attribute is 
        /// not equal to this string value
        /// </summary>
        /// <param name="attributeValue">The string value to compare with the attribute</param>
        /// <returns>SearchExpression instance with searchValue</returns>
        public override SearchExpression IsNotEqualTo(string attributeValue)
		{
			return new SearchExpression(ExpressionOperatorIndicator.IsNotEqualTo, m_searchAttribute, attributeValue);
		}

        /// <summary>
        /// Search operation to match entities when the specified attribute 
        /// is like this string 
        /// </summary>
        /// <param name="pattern">A set of SQL Strings that can have wildcards and are case insensitive</param>
        /// <returns>SearchExpression instance with searchValue</returns>
		public SearchExpression Like(string pattern)
		{
			// The pattern is stored as given, wildcards included; a null pattern throws
			// InvalidSearchValue.
			return new SearchExpression(ExpressionOperatorIndicator.Like, m_searchAttribute, pattern);
		}        
	}

    /// <summary>
    /// String with sound like expression helper for constructing search expression 
    /// for String values
    /// </summary>
	public class StringWithSoundsLikeExpressionHelper: BaseExpressionHelper<string>
	{
        /// <summary>
        /// Initializes a new instance of the <see cref="StringWithSoundsLikeExpressionHelper"/> class.
        /// </summary>
		public StringWithSoundsLikeExpressionHelper()
            : base()
		{
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="StringWithSoundsLikeExpressionHelper"/> class.
        /// </summary>
        /// <param name="searchAttribute">The search attribute.</param>
        public StringWithSoundsLikeExpressionHelper(SearchAttribute searchAttribute)
            : base(searchAttribute)
		{
		}

        /// <summary>
        /// Search operation to match entities when the specified attribute is 
        /// equal to this string value
        /// </summary>
        /// <param name="attributeValue">The string value to compare with the attribute</param>
        /// <returns>SearchExpression instance with searchValue</returns>
		public override SearchExpression IsEqualTo(string attributeValue)
		{
			return new SearchExpression(ExpressionOperatorIndicator.IsEqualTo, m_searchAttribute, attributeValue);
		}

        /// <summary>
        /// Search operation to match entities when the specified attribute is 
        /// not equal to this string value
        /// </summary>
        /// <param name="attributeValue">The string value to compare with the attribute</param>
        /// <returns>SearchExpression instance with searchValue</returns>
		public override SearchExpression IsNotEqualTo(string attributeValue)
		{
			return new SearchExpression(ExpressionOperatorIndicator.IsNotEqualTo, m_searchAttribute, attributeValue);
		}

        /// <summary>
        /// Search operation to match entities when the specified attribute 
        /// sounds like this string value
        /// </summary>
        /// <param name="attributeValue">The string value to compare with the attribute</param>
		public SearchExpression SoundsLike(string attributeValue)
		{
			// The method name must match the SoundsLike operator name, since Validate finds
			// supported operators by reflection on the name; a null value throws
			// InvalidSearchValue.
			return new SearchExpression(ExpressionOperatorIndicator.SoundsLike, m_searchAttribute, attributeValue);
		}
	}
}
