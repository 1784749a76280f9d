using System;
using System.Collections.Generic;
using System.Linq;

namespace ZalsaRen.InterAction.API.Common.AdvancedSearch
{
    #region StringExpressionHelper Class

    /// <summary>
    /// This is the class for providing a string expression element
    /// </summary>
    public class StringExpressionHelper : BaseExpressionHelper<string>
    {
        #region Default Constructor

        /// <summary>
        /// Initializes a new instance of the StringExpressionHelper class.
        /// </summary>
        public StringExpressionHelper()
        {
        }

        /// <summary>
        /// Every operator below wraps this attribute. The parameterless constructor leaves it to
        /// the base class.
        /// </summary>
        public StringExpressionHelper(SearchAttribute searchAttribute) 
            : base(searchAttribute)
        {
        }

        #endregion

        /// <summary>
        /// BeginsWith expression using attribute
        /// This expression returns results where the named attribute begins with the value specified.
        /// </summary>
        /// <param name="attributeValue">The data value to test</param>
        /// <returns>Search Expression</returns>
        public SearchExpression BeginsWith(string attributeValue)
        {
            // The value is passed through unchanged. Null and empty strings are not checked here.
            return new SearchExpression(ZalsaRen.InterAction.API.Common.Enumeration.ExpressionOperatorIndicator.BeginsWith, m_searchAttribute, attributeValue);
        }

        /// <summary>
        /// EndsWith expression using attribute
        /// This expression returns results where the named attribute ends with the value specified.
        /// </summary>
        /// <param name="attributeValue">The data value to test</param>
        /// <returns>Search Expression</returns>
        public SearchExpression EndsWith(string attributeValue)
        {
            return new SearchExpression(ZalsaRen.InterAction.API.Common.Enumeration.ExpressionOperatorIndicator.EndsWith, m_searchAttribute, attributeValue);
        }

        /// <summary>
        /// Like expression using attribute
        /// This expression returns results where the named attribute matches the value specified.
        /// This expression provides for wild-carding of sub portions of the attribute data.
        /// The wildcard construct provided by the Object Server should be used.(i.e. '*' or '[a-z]')
        /// </summary>
        /// <param name="attributeValue">The data value to test</param>
        /// <returns>Search Expression</returns>
        public SearchExpression Like(string attributeValue)
        {
            // Wildcard characters in the value are passed to the server as they are, with no
            // escaping.
            return new SearchExpression(ZalsaRen.InterAction.API.Common.Enumeration.ExpressionOperatorIndicator.Like, m_searchAttribute, attributeValue);
        }

        /// <summary>
        /// Contains expression using attribute
        /// This expression returns results where the named attribute contains the value specified.
        /// This expression provides for wild-carding of sub portions of the attribute data.
        /// </summary>
        /// <param name="attributeValue">The data value to test</param>
        /// <returns>Search Expression</returns>
        public SearchExpression Contains(string attributeValue)
        {
            return new SearchExpression(ZalsaRen.InterAction.API.Common.Enumeration.ExpressionOperatorIndicator.Contains, m_searchAttribute, attributeValue);
        }

        /// <summary>
        /// In expression using SearchAttribute
        /// </summary>
        /// <param name="attributeValue">The data value to test</param>
        /// <returns>Search Expression</returns>
        public SearchExpression In(List<string> attributeValue)
        {
            // The strings are boxed into a List<object>, the value type the In expression takes.
            List<object> value;
            // A null list becomes an empty list, so the expression always carries a list. For
            // example, null turns into an In with no values.
            if (attributeValue != null)
            {
                // Duplicates and null entries are kept as they are, in their original order.
                value = attributeValue.Cast<object>().ToList();
            }
            else
            {
                value = new List<object>();
            }
            return new SearchExpression(ZalsaRen.InterAction.API.Common.Enumeration.ExpressionOperatorIndicator.In, m_searchAttribute, value);

        }


    }
    #endregion
}
