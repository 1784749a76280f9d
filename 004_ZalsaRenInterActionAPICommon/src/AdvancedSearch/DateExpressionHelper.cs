using System;
using System.Linq;
using ZalsaRen.InterAction.API.Common.Enumeration;

namespace ZalsaRen.InterAction.API.Common.AdvancedSearch
{
    /// <summary>
    /// Date expression helper for constructing search expression for date values 
    /// </summary>
	public class DateExpressionHelper: BaseExpressionHelper<System.DateTime>
	{
        /// <summary>
        /// Initializes a new instance of the <see cref="DateExpressionHelper"/> class.
        /// </summary>
        public DateExpressionHelper()
            : base()
		{
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="DateExpressionHelper"/> class.
        /// </summary>
        /// <param name="searchAttribute">The search attribute.</param>
        public DateExpressionHelper(SearchAttribute searchAttribute)
            : base(searchAttribute)
		{
		}

        /// <summary>
        /// Search operation to match entities when the specified attribute is 
        /// equal to this date
        /// </summary>
        /// <param name="attributeValue">The value to compare with the attribute</param>
        /// <see cref="System.DateTime" />
        /// <returns>SearchExpression instance with searchValue</returns>
		public override SearchExpression  IsEqualTo(System.DateTime attributeValue)
		{
            // The date is stored as the string form of GlobalDate, not as a DateTime; Validate
            // later runs DateTime.TryParse on that string, so this form has to parse back or the
            // constructor throws InvalidSearchValue.
            Interface.Foundation.Common.GlobalDate date = new Interface.Foundation.Common.GlobalDate(attributeValue);
			return new SearchExpression(ExpressionOperatorIndicator.IsEqualTo, m_searchAttribute, date.ToString());
		}

        /// <summary>
        /// Search operation to match entities when the specified attribute is 
        /// not equal to this date
        /// </summary>
        /// <param name="attributeValue">The value to compare with the attribute</param>
        /// <see cref="System.DateTime" />
        /// <returns>SearchExpression instance with searchValue</returns>
        public override SearchExpression IsNotEqualTo(System.DateTime attributeValue)
		{
            // Stored as a GlobalDate string for the same reason as IsEqualTo; the value must
            // survive DateTime.TryParse in Validate.
            Interface.Foundation.Common.GlobalDate date = new Interface.Foundation.Common.GlobalDate(attributeValue);
            return new SearchExpression(ExpressionOperatorIndicator.IsNotEqualTo, m_searchAttribute, date.ToString());
		}

        /// <summary>
        /// Search operation to match entities when the persistent 
        /// attribute has a value greater than this date
        /// </summary>
        /// <param name="attributeValue">The value to compare with the attribute</param>
        /// <see cref="System.DateTime" />
        /// <returns>SearchExpression instance with searchValue</returns>
		public SearchExpression GreaterThan(System.DateTime attributeValue)
		{
            // Validate looks up a public method named after the operator on this helper type, so
            // renaming this method makes GreaterThan unsupported for date attributes.
            Interface.Foundation.Common.GlobalDate date = new Interface.Foundation.Common.GlobalDate(attributeValue);
			return new SearchExpression(ExpressionOperatorIndicator.GreaterThan, m_searchAttribute, date.ToString());
		}

        /// <summary>
        /// Search operation to match entities when the persistent 
        /// attribute has a value greater than or equal to this date
        /// </summary>
        /// <param name="attributeValue">The value to compare with the attribute</param>
        /// <see cref="System.DateTime" />
        /// <returns>SearchExpression instance with searchValue</returns>
        public SearchExpression GreaterThanOrEqualTo(System.DateTime attributeValue)
		{
            // The method name must match the GreaterThanOrEqualTo operator name, since Validate
            // finds supported operators by reflection on the name.
            Interface.Foundation.Common.GlobalDate date = new Interface.Foundation.Common.GlobalDate(attributeValue);
			return new SearchExpression(ExpressionOperatorIndicator.GreaterThanOrEqualTo, m_searchAttribute, date.ToString());
		}

        /// <summary>
        /// Search operation to match entities when the persistent 
        /// attribute has a value less than this date
        /// </summary>
        /// <param name="attributeValue">The value to compare with the attribute</param>
        /// <see cref="System.DateTime" />
        /// <returns>SearchExpression instance with searchValue</returns>
        public SearchExpression LessThan(System.DateTime attributeValue)
		{
            // The method name must match the LessThan operator name, since Validate finds
            // supported operators by reflection on the name.
            Interface.Foundation.Common.GlobalDate date = new Interface.Foundation.Common.GlobalDate(attributeValue);
			return new SearchExpression(ExpressionOperatorIndicator.LessThan, m_searchAttribute, date.ToString());
		}

        /// <summary>
        /// Search operation to match entities when the persistent 
        /// attribute has a value less than or equal to this date
        /// </summary>
        /// <param name="attributeValue">The value to compare with the attribute</param>
        /// <see cref="System.DateTime" />
        /// <returns>SearchExpression instance with searchValues</returns>
        public SearchExpression LessThanOrEqualTo(System.DateTime attributeValue)
		{
            // The method name must match the LessThanOrEqualTo operator name, since Validate finds
            // supported operators by reflection on the name.
            Interface.Foundation.Common.GlobalDate date = new Interface.Foundation.Common.GlobalDate(attributeValue);
			return new SearchExpression(ExpressionOperatorIndicator.LessThanOrEqualTo, m_searchAttribute, date.ToString());
		}

        /// <summary>
        /// Search operation to match entities when the persistent 
        /// attribute has a value in between the specified FROM AND TO Dates
        /// </summary>
        /// <param name="attributeValueFrom">The FROM value of the attribute</param>
        /// <param name="attributeValueTo">The TO value of the attribute</param>
        /// <returns>SearchExpression instance with searchValues</returns>
        /// <see cref="System.DateTime" />
        public SearchExpression Between(System.DateTime attributeValueFrom, System.DateTime attributeValueTo)
		{
            // Between needs exactly two values in From, To order; Initialize rejects any other
            // count for this operator.
            var values = new System.Collections.Generic.List<object>();

            Interface.Foundation.Common.GlobalDate dateFrom = new Interface.Foundation.Common.GlobalDate(attributeValueFrom);
            Interface.Foundation.Common.GlobalDate dateTo = new Interface.Foundation.Common.GlobalDate(attributeValueTo);

            // Only the From bound, the first value, is checked by Validate; the To bound is stored
            // without a parse check.
            values.Add(dateFrom.ToString());
            values.Add(dateTo.ToString());
            
            return new SearchExpression(ExpressionOperatorIndicator.Between, m_searchAttribute,values);
		}
	}

    /// <summary>
    /// DomainId expression helper for constructing search expression for DomainId values
    /// </summary>
	public class DomainIdExpressionHelper: BaseExpressionHelper<Interface.Foundation.Common.DomainId>
	{

        /// <summary>
        /// Initializes a new instance of the <see cref="DomainIdExpressionHelper"/> class.
        /// </summary>
        public DomainIdExpressionHelper()
            : base()
		{
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="DomainIdExpressionHelper"/> class.
        /// </summary>
        /// <param name="searchAttribute">The search attribute.</param>
        public DomainIdExpressionHelper(SearchAttribute searchAttribute)
            : base(searchAttribute)
		{
		}

        /// <summary>
        /// Search operation to match entities when the specified attribute is 
        /// equal to this DomainId
        /// </summary>
        /// <param name="attributeValue">The value to compare with the attribute</param>
        /// <see cref="Interface.Foundation.Common.DomainId" />
        /// <returns>SearchExpression instance with searchValue</returns>
        public override SearchExpression IsEqualTo(Interface.Foundation.Common.DomainId attributeValue)
		{
			// Initialize turns this string back into a DomainId, so the id's string form has to
			// pass DomainId.TryParse.
			return new SearchExpression(ExpressionOperatorIndicator.IsEqualTo, m_searchAttribute, attributeValue.ToString());
		}

        /// <summary>
        /// Search operation to match entities when the specified attribute is 
        /// not equal to this DomainId
        /// </summary>
        /// <param name="attributeValue">The value to compare with the attribute</param>
        /// <see cref="Interface.Foundation.Common.DomainId" />
        /// <returns>SearchExpression instance with searchValue</returns>
        public override SearchExpression IsNotEqualTo(Interface.Foundation.Common.DomainId attributeValue)
		{
			return new SearchExpression(ExpressionOperatorIndicator.IsNotEqualTo, m_searchAttribute, attributeValue.ToString());
		}

        /// <summary>
        /// Search operation to match entities when the specified attribute is 
        /// in this list of entity ids
        /// </summary>
        /// <param name="attributeValue">The value to compare with the attribute</param>
        /// <see cref="Interface.Foundation.Common.DomainId" />
        /// <returns>SearchExpression instance with searchValues object list</returns>
        public SearchExpression In(System.Collections.Generic.List<Interface.Foundation.Common.DomainId> attributeValue)
		{
            // A null or empty input list leaves this null; Initialize then treats In with no
            // values as valid and stores an empty list.
            System.Collections.Generic.List<object> searchValues = null;
            if (attributeValue != null && attributeValue.Count > 0)
            {
                searchValues = new System.Collections.Generic.List<object>();
                foreach (Interface.Foundation.Common.DomainId domainId in attributeValue)
                {
                    // Ids go in as strings; Initialize parses each back into a DomainId and throws
                    // InvalidSearchValue at the first one that does not parse.
                    searchValues.Add(domainId.ToString());
                }                
            }

			return new SearchExpression(ExpressionOperatorIndicator.In, m_searchAttribute, searchValues);
		}

	}

    /// <summary>
    /// Double expression helper for constructing search expression 
    /// for double numeric values
    /// </summary>
    public class DoubleExpressionHelper : BaseExpressionHelper<System.Double>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DoubleExpressionHelper"/> class.
        /// </summary>
        public DoubleExpressionHelper() : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DoubleExpressionHelper"/> class.
        /// </summary>
        /// <param name="searchAttribute">The search attribute.</param>
        public DoubleExpressionHelper(SearchAttribute searchAttribute) : base(searchAttribute)
        {
        }    
        
        /// <summary>
        /// Search operation to match entities when the persistent 
        /// attribute has a value greater than this numeric value
        /// </summary>
        /// <param name="attributeValue">The numeric value to compare with the attribute</param>
        /// <see cref="System.Double" />
        /// <returns>SearchExpression instance with searchValue</returns>        
        public SearchExpression GreaterThan(System.Double attributeValue)
        {
            // The value is boxed as a double; Validate accepts a double attribute only when the
            // value is a double, so an int here would be rejected.
            return new SearchExpression(ExpressionOperatorIndicator.GreaterThan, m_searchAttribute, attributeValue);
        }

        /// <summary>
        /// Search operation to match entities when the persistent 
        /// attribute has a value less than this numeric value
        /// </summary>
        /// <param name="attributeValue">The numeric value to compare with the attribute</param>
        /// <see cref="System.Double" />
        /// <returns>>SearchExpression instance with searchValue</returns>
        public SearchExpression LessThan(System.Double attributeValue)
        {
            // The method name must match the LessThan operator name, since Validate finds
            // supported operators by reflection on the name.
            return new SearchExpression(ExpressionOperatorIndicator.LessThan, m_searchAttribute, attributeValue);
        }
    }

    /// <summary>
    /// Enumeration expression helper for constructing search expression 
    /// for enumeration values
    /// </summary>
	public class EnumExpressionHelper<T>: BaseExpressionHelper<T>
        where T: struct
	{
        /// <summary>
        /// Initializes a new instance of the <see cref="EnumExpressionHelper&lt;T&gt;"/> class.
        /// </summary>
        public EnumExpressionHelper() : base()
		{
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="EnumExpressionHelper&lt;T&gt;"/> class.
        /// </summary>
        /// <param name="searchAttribute">The search attribute.</param>
        public EnumExpressionHelper(SearchAttribute searchAttribute) : base(searchAttribute)
		{
		}

        /// <summary>
        /// Search operation to match entities when the specified attribute is 
        /// equal to this enumeration value
        /// </summary>
        /// <param name="attributeValue">The enumeration value to compare with the attribute</param>
        /// <typeparam name="T">Type of enumeration</typeparam> 
        /// <returns>SearchExpression instance with searchValue</returns>
        public override SearchExpression IsEqualTo(T attributeValue)
		{
			// The struct constraint also admits non-enum types, so the enum check has to happen at
			// run time.
			if (!typeof(T).IsEnum)
			{
				throw new System.ArgumentException("T must be an enumerated type");
			}
 
            // Stored as an int because Validate accepts an enum attribute only when the value is
            // an int; an enum value whose underlying number is beyond the int range makes
            // Convert.ToInt32 throw an OverflowException.
            return new SearchExpression(ExpressionOperatorIndicator.IsEqualTo, m_searchAttribute, Convert.ToInt32(attributeValue));
		} 

        /// <summary>
        /// Search operation to match entities when the specified attribute is 
        /// not equal to this enumeration value
        /// </summary>
        /// <param name="attributeValue">The enumeration value to compare with the attribute</param>
        /// <typeparam name="T">Type of enumeration</typeparam> 
        /// <returns>SearchExpression instance with searchValue</returns>
        public override SearchExpression IsNotEqualTo(T attributeValue)
		{
			// Same run-time enum check as IsEqualTo, because the struct constraint cannot express
			// it.
			if (!typeof(T).IsEnum)
			{
				throw new System.ArgumentException("T must be an enumerated type");
			}
                           
            // Stored as an int, as Validate for enum attributes expects.
            return new SearchExpression(ExpressionOperatorIndicator.IsNotEqualTo, m_searchAttribute, Convert.ToInt32(attributeValue));
		}          
	}

    /// <summary>
    /// Integer expression helper for constructing search expression 
    /// for integer numeric values
    /// </summary>
	public class IntegerExpressionHelper: BaseExpressionHelper<System.Int32>
	{
        /// <summary>
        /// Initializes a new instance of the <see cref="IntegerExpressionHelper"/> class.
        /// </summary>
        public IntegerExpressionHelper() : base()
		{
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="IntegerExpressionHelper"/> class.
        /// </summary>
        /// <param name="searchAttribute">The search attribute.</param>
        public IntegerExpressionHelper(SearchAttribute searchAttribute) : base(searchAttribute)
		{
		}        

        /// <summary>
        /// Search operation to match entities when the persistent 
        /// attribute has a value greater than this numeric value
        /// </summary>
        /// <param name="attributeValue">The numeric value to compare with the attribute</param>
        /// <see cref="System.Int32" />
        /// <returns>SearchExpression instance with searchValue</returns>        
        public SearchExpression GreaterThan(System.Int32 attributeValue)
        {
            // Validate accepts an integer attribute only when the value is boxed as an int.
            return new SearchExpression(ExpressionOperatorIndicator.GreaterThan, m_searchAttribute, attributeValue);
        }
        
        /// <summary>
        /// Search operation to match entities when the persistent 
        /// attribute has a value less than this numeric value
        /// </summary>
        /// <param name="attributeValue">The numeric value to compare with the attribute</param>
        /// <see cref="System.Int32" />
        /// <returns>SearchExpression instance with searchValue</returns>
		public SearchExpression LessThan(System.Int32 attributeValue)
		{                       
            // The method name must match the LessThan operator name, since Validate finds
            // supported operators by reflection on the name.
            return new SearchExpression(ExpressionOperatorIndicator.LessThan, m_searchAttribute, attributeValue);
        }

        /// <summary>
        /// Search operation to match entities when the persistent 
        /// attribute value  is in the list  
        /// </summary>
        /// <param name="attributeValue">The list of numeric value to compare with the attribute</param>
        /// <see cref="System.Int32" />
        /// <returns>SearchExpression instance with searchValues</returns>
        public SearchExpression In(System.Collections.Generic.List<System.Int32> attributeValue)
		{
            // A null list makes Cast throw an ArgumentNullException; an empty list is stored as an
            // empty In expression.
            var searchValues = attributeValue.Cast<Object>().ToList();
            
            // Each element stays an int; Validate checks only the first element.
            return new SearchExpression(ExpressionOperatorIndicator.In, m_searchAttribute, searchValues);
        }        
	}

}
