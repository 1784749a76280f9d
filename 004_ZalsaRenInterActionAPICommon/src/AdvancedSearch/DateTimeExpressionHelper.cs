/*
 * Builds comparison expressions for a date-time attribute. Every operator wraps the given DateTime
 * in GlobalDateTime and stores that object's string form as the expression value, so the
 * expression carries text rather than a DateTime. Between is the only operator that takes two
 * values, and it passes them as a list.
 */
using System;
using System.Collections.Generic;

using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common.Exceptions;
using ZalsaRen.InterAction.API.Common.Enumeration;

namespace ZalsaRen.InterAction.API.Common.AdvancedSearch
{
    public class DateTimeExpressionHelper : BaseExpressionHelper<DateTime>
    {
        /// <summary>
        /// With the parameterless constructor, the inherited m_searchAttribute is whatever the base
        /// class's default constructor leaves.
        /// </summary>
        public DateTimeExpressionHelper()
        {
        }
        public DateTimeExpressionHelper(SearchAttribute searchAttribute)
            : base(searchAttribute)
        {
        }
        /// <summary>
        /// This overrides the base equality operator so that the value is stored in its
        /// GlobalDateTime string form rather than passed as a raw DateTime.
        /// </summary>
        public override SearchExpression IsEqualTo(DateTime attributeValue)
        {
            GlobalDateTime date = new GlobalDateTime(attributeValue);

            return new SearchExpression(ExpressionOperatorIndicator.IsEqualTo, m_searchAttribute, date.ToString());
        }
        public override SearchExpression IsNotEqualTo(DateTime attributeValue)
        {
            GlobalDateTime date = new GlobalDateTime(attributeValue);

            return new SearchExpression(ExpressionOperatorIndicator.IsNotEqualTo, m_searchAttribute, date.ToString());
        }
        public SearchExpression GreaterThan(DateTime attributeValue)
        {
            GlobalDateTime date = new GlobalDateTime(attributeValue);

            return new SearchExpression(ExpressionOperatorIndicator.GreaterThan, m_searchAttribute, date.ToString());
        }
        public SearchExpression GreaterThanOrEqualTo(DateTime attributeValue)
        {
            GlobalDateTime date = new GlobalDateTime(attributeValue);

            return new SearchExpression(ExpressionOperatorIndicator.GreaterThanOrEqualTo, m_searchAttribute, date.ToString());
        }
        public SearchExpression LessThan(DateTime attributeValue)
        {
            GlobalDateTime date = new GlobalDateTime(attributeValue);

            return new SearchExpression(ExpressionOperatorIndicator.LessThan, m_searchAttribute, date.ToString());
        }
        public SearchExpression LessThanOrEqualTo(DateTime attributeValue)
        {
            GlobalDateTime date = new GlobalDateTime(attributeValue);

            return new SearchExpression(ExpressionOperatorIndicator.LessThanOrEqualTo, m_searchAttribute, date.ToString());
        }
        /// <summary>
        /// The list holds exactly two entries, the start value first and then the end value. No
        /// check is made that the start comes before the end.
        /// </summary>
        public SearchExpression Between(DateTime attributeValueFrom, DateTime attributeValueTo)
        {
            List<object> valueList = new List<object>();
            GlobalDateTime fromDate = new GlobalDateTime(attributeValueFrom);
            GlobalDateTime toDate = new GlobalDateTime(attributeValueTo);

            valueList.Add(fromDate.ToString());
            valueList.Add(toDate.ToString());

            return new SearchExpression(ExpressionOperatorIndicator.Between, m_searchAttribute, valueList);
        }

    }
}
