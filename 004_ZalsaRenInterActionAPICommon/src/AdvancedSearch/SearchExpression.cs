/*
 * Represents one attribute-operator-values condition of an advanced search and converts it to and
 * from a parenthesised text form. A SearchAttribute holds the field name, an optional path and a
 * data type. SearchExpression pairs it with an operator and a value list. Both constructors run
 * Initialize, which checks value counts, converts DomainId values and calls Validate, where an
 * operator is allowed only if a public method with its name exists on the type-specific helper
 * class. Parse reads text such as "(Name IsEqualTo 'Bob')" with a regular expression, turns the
 * quoted values into typed objects and feeds them to the same constructor, and ToString writes
 * that form back. Attribute names equal to TrueExpression or FalseExpression are special-cased:
 * they carry no operator text, and the SQLExpression getter builds a value itself only for them.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Reflection;
using Interface.Foundation.Data.Builders;

namespace ZalsaRen.InterAction.API.Common.AdvancedSearch
{
    /// <summary>
    /// Class represents a search attribute which contains an attribute name, attribute type and whether this 
    /// attribute is a persistent attribute or a non persistent attribute.
    /// </summary>
	public class SearchAttribute
	{
        #region Public Properties

        private Enumeration.SearchDomainTypeIndicator m_attributeDomainType;
        /// <summary>
        /// The domain type of the attribute, whether this is a PersistentAttribute or NonPersistentAttribute
        /// </summary>
        /// <see cref="ZalsaRen.InterAction.API.Common.Enumeration.SearchDomainTypeIndicator" />
        public Enumeration.SearchDomainTypeIndicator AttributeDomainType
        {
            get { return m_attributeDomainType; }
            set { m_attributeDomainType = value; }
        }

        private string m_attributeName;
        /// <summary>
        /// The name of this attribute
        /// </summary>        
        public string AttributeName
        {
            get { return m_attributeName; }
            set { m_attributeName = value; }
        }

        /// <summary>
        /// Selects which branch Validate, ConvertStringToTypeObject and the value formatting in
        /// SearchExpression.ToString take for this attribute's values.
        /// </summary>
        private Enumeration.SearchAttributeTypeIndicator m_attributeType;
        /// <summary>
        /// The data type of this attribute
        /// </summary>
        /// <see cref="ZalsaRen.InterAction.API.Common.Enumeration.SearchAttributeTypeIndicator" />
        public Enumeration.SearchAttributeTypeIndicator AttributeType
        {
            get { return m_attributeType; }
            set { m_attributeType = value; }
        }

        /// <summary>
        /// Optional prefix; when non-null, both this class's ToString and SearchExpression.ToString
        /// write it before AttributeName, joined by a dot.
        /// </summary>
        string m_AttributePath;
        /// <summary>
        /// The path of this attribute. <br />
        /// This is required to specify when searching across entity search
        /// </summary>
        public string AttributePath
        {
            get { return m_AttributePath; }
            set { m_AttributePath = value; }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>		
        /// <returns>The string value of a SearchAttribute</returns>
        public override string ToString()
        {
            // Requires AttributeName to be set. For path "Contact" and name "Email" the result is
            // "Contact.Email", and with a null path it is just "Email"; an empty path is not null,
            // so it still yields ".Email".
            if (m_AttributePath != null)
            {
                return m_AttributePath.ToString() + "." + m_attributeName.ToString();    
            }
            else
            {                
                return m_attributeName.ToString(); 
            }
        }
        #endregion
	}

    /// <summary>
    /// Class represents a search expression with a search attribute, a search operator and a list of search values.
    /// </summary>
    public class SearchExpression: ISearchExpression, ICloneable
    {
        #region Private Members
        private SearchAttribute m_searchAttribute;
        private Enumeration.ExpressionOperatorIndicator m_searchOperator;
        /// <summary>
        /// Holds the list Initialize copied from the caller, or null when no values were given; the
        /// SearchValues setter and Update replace it by reference instead.
        /// </summary>
        private List<Object> m_searchValues;
        /// <summary>
        /// Cache behind the SQLExpression property. Only the getter fills it, and only for
        /// TrueExpression/FalseExpression attributes; the setter can also assign it.
        /// </summary>
        private SQLExpression m_sqlExpression;
        /// <summary>
        /// Only stored and returned by the ParentExpression property; Clone does not carry it over
        /// to the copy.
        /// </summary>
        private ISearchExpression m_parentExpression;
        #endregion

        #region Private Methods
           
        /// <summary>
        /// Reports whether the helper type has a public method, declared on it or inherited, whose
        /// name equals the operator's enum name. For example, operator Between on
        /// DateExpressionHelper finds its Between method.
        /// </summary>
        private static bool CheckMethodExists(Type type, string methodName, Type[] types)
        {
            MethodInfo method = type.GetMethod(methodName);
            if (method == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Checks one value against the attribute's data type. Each branch picks the helper class
        /// whose method names define the allowed operators, plus a test for the value. Initialize
        /// passes only the first value of the list, so for In and Between the later values are not
        /// examined here.
        /// </summary>
        private void Validate(
            Enumeration.ExpressionOperatorIndicator searchOperator, 
            SearchAttribute searchAttribute,
            object searchValue)
        {
            bool isValueValid = false;
            bool isOperatorSupported = false;
            Type[] types = new Type[1];
            Type type = null;


            if (searchAttribute.AttributeType == Enumeration.SearchAttributeTypeIndicator.BoolType)
            {
                types[0] = typeof(bool);
                type = typeof(BoolExpressionHelper);
                isValueValid = searchValue is bool;

            }
            else if (searchAttribute.AttributeType == Enumeration.SearchAttributeTypeIndicator.DateType)
            {
                types[0] = typeof(DateTime);
                type = typeof(DateExpressionHelper);
                DateTime time;
                // Date and DateTime attributes accept any value whose ToString text
                // DateTime.TryParse can read, so DateTime objects and parseable strings both pass.
                isValueValid = searchValue != null && DateTime.TryParse(searchValue.ToString(), out time);
            }
            else if (searchAttribute.AttributeType == Enumeration.SearchAttributeTypeIndicator.DateTimeType)
            {
                types[0] = typeof(DateTime);
                type = typeof(DateTimeExpressionHelper);
                DateTime time2;
                isValueValid = searchValue != null && DateTime.TryParse(searchValue.ToString(), out time2);
            }
            else if (searchAttribute.AttributeType == Enumeration.SearchAttributeTypeIndicator.DomainId)
            {
                types[0] = typeof(Interface.Foundation.Common.DomainId);
                type = typeof(DomainIdExpressionHelper);
                Interface.Foundation.Common.DomainId id;
                // Initialize has already converted string values to DomainId objects before this
                // call, so the value reaching here is normally a DomainId whose text is parsed
                // again.
                isValueValid = searchValue != null && Interface.Foundation.Common.DomainId.TryParse(searchValue.ToString(), out id);
            }
            else if (searchAttribute.AttributeType == Enumeration.SearchAttributeTypeIndicator.DoubleType)
            {
                types[0] = typeof(double);
                type = typeof(DoubleExpressionHelper);
                isValueValid = searchValue is double;

            }
            else if (searchAttribute.AttributeType == Enumeration.SearchAttributeTypeIndicator.EnumType)
            {
                types[0] = typeof(int);
                type = typeof(EnumExpressionHelper<int>);
                // Enum values are checked as boxed int, not as the enum type. This matches
                // EnumExpressionHelper, which converts with Convert.ToInt32, and
                // ConvertStringToTypeObject, which parses enum text as int.
                isValueValid = searchValue is int;

            }
            else if (searchAttribute.AttributeType == Enumeration.SearchAttributeTypeIndicator.IntegerType)
            {
                types[0] = typeof(int);
                type = typeof(IntegerExpressionHelper);
                isValueValid = searchValue is int;

            }
            else if (searchAttribute.AttributeType == Enumeration.SearchAttributeTypeIndicator.StringType)
            {
                types[0] = typeof(string);
                type = typeof(StringExpressionHelper);
                isValueValid = searchValue is string;

            }
            else if (searchAttribute.AttributeType == Enumeration.SearchAttributeTypeIndicator.FieldType)
            {
                types[0] = typeof(Interface.Foundation.Common.DomainId);
                type = typeof(FieldExpressionHelper);
                // For FieldType, IsNull and IsNotNull pass only with no value; if a value is
                // present, isValueValid stays false and the call throws InvalidSearchValue.
                if (searchOperator == Enumeration.ExpressionOperatorIndicator.IsNull || searchOperator == Enumeration.ExpressionOperatorIndicator.IsNotNull)
                {
                    if (searchValue == null)
                    {
                        isValueValid = true;
                    }
                }
                else
                {
                    Interface.Foundation.Common.DomainId id2;
                    // Every other operator on a FieldType checks the attribute name, not the
                    // value: the name itself must parse as a DomainId, and the value's type is not
                    // tested.
                    isValueValid = Interface.Foundation.Common.DomainId.TryParse(searchAttribute.AttributeName, out id2);
                }
            }
            else if (searchAttribute.AttributeType == Enumeration.SearchAttributeTypeIndicator.StringWithSoundsLikeType)
            {
                types[0] = typeof(string);
                type = typeof(StringWithSoundsLikeExpressionHelper);
                isValueValid = searchValue is string;
            }
            // The operator check runs before the value check, so an expression that fails both
            // reports UnsupportedSearchOperation.
            isOperatorSupported = CheckMethodExists(type, searchOperator.ToString(), types);
            if (!isOperatorSupported)
            {
                throw new Exceptions.ErrorCodeWithParametersCommonException(ErrorCode.UnsupportedSearchOperation, new Object[] { searchOperator, searchAttribute });
            }
            if (!isValueValid)
            {
                throw new Exceptions.ErrorCodeWithParametersCommonException(ErrorCode.InvalidSearchValue, new Object[] { searchAttribute, searchOperator });
            }
        }


        #endregion

        #region Public Properties
        /// <summary>
        /// The search attribute defined in the advance search filter.
        /// </summary>
         /// <see cref="ZalsaRen.InterAction.API.Common.AdvancedSearch.SearchAttribute" />
        public SearchAttribute SearchAttribute
        {
            get { return m_searchAttribute; }
        }
        
        /// <summary>
        /// The operator associated with this advance search filter.
        /// </summary>
        /// <see cref="ZalsaRen.InterAction.API.Common.Enumeration.ExpressionOperatorIndicator" />
        public Enumeration.ExpressionOperatorIndicator SearchOperator
        {
            get { return m_searchOperator; }
        }

        /// <summary>
        /// The list of search values
        /// </summary>
        public List<Object> SearchValues
        {
            get { return m_searchValues; }
            // Replaces the list by reference with no count, type or DomainId checks, unlike the
            // constructors.
            set { m_searchValues = value; }
        }   
        
        /// <summary>
        /// Updates the specified search operator, search attribute and search values for this advance search filter.
        /// <br /> Only used by InterAction database queries for filtering by global lists.
        /// </summary>
        public void Update(
            Enumeration.ExpressionOperatorIndicator searchOperator,
            SearchAttribute searchAttribute,
            List<Object> searchValue)
        {
            // Swaps all three parts without running Initialize. Nothing is validated, the list is
            // kept by reference, and a previously cached SQLExpression is left as it was.
            m_searchAttribute = searchAttribute;
            m_searchOperator = searchOperator;
            m_searchValues = searchValue;
        }

        /// <summary>
        /// Sql expression for the current search attribute
        /// </summary>
        /// <see cref="Interface.Foundation.Data.Builders.SQLExpression" />
        public SQLExpression SQLExpression
        {
            get
            {
                // Built lazily and cached. For any attribute name other than TrueExpression or
                // FalseExpression (compared ignoring case) the cache stays null, so each get
                // repeats the comparisons and returns null unless the setter supplied a value.
                if (m_sqlExpression == null)
                {
                    if (m_searchAttribute != null)
                    {
                        SQLStringBuilder sb = new SQLStringBuilder(default(SQLStringType));
                        
                        if (String.Compare(m_searchAttribute.AttributeName, true_Expression, true) == 0)
                        {
                            m_sqlExpression = sb.CreateSQLTrueExpression();
                        }
                        else if (String.Compare(m_searchAttribute.AttributeName, false_Expression, true) == 0)
                        {
                            m_sqlExpression = sb.CreateSQLFalseExpression();
                        }
                    }
                    else
                    {
                        m_sqlExpression = null;
                    }
                }
                return m_sqlExpression;
            }
            set
            {
                // Lets callers, and Clone, supply the SQL expression directly; the getter then
                // returns it without rebuilding.
                m_sqlExpression = value;
            }
        }

        /// <summary>
        /// Returns a search expression parsed from the specified expression string and the specified search attributes. <br />
        /// If run into error, throws ErrorCodeCommonException with an ErrorCode.IncorrectSearchExpression. <br />                    
        /// One way to use this method is on the server side. For example, in a DomainEntityCollectionSearchService 
        /// (derived) class, its Search method passes in a serialized search expression string. On the server, this 
        /// derived Search method calls this method to construct expression based on a provided implementation of 
        /// ISearchExpressionCreator interface that is domain specific.
        /// </summary>                        
        /// <param name="expression">The string the represent an expression</param>
        /// <param name="searchAttribute">The implemented class for the search attributes</param>
        /// <see cref="ZalsaRen.InterAction.API.Common.AdvancedSearch.ISearchExpressionCreator" />
        /// <see cref="ZalsaRen.InterAction.API.Common.Exceptions.ErrorCodeCommonException" />
        /// <see cref="ZalsaRen.InterAction.API.Common.Enumeration.ErrorCode.IncorrectSearchExpression" />
        /// <returns>A SearchExpression instance</returns>        
        public static SearchExpression Parse(
            string expression, 
            ISearchExpressionCreator searchAttribute)        
        {
            bool isOK = true;
            EscapeCharHelper ech = new EscapeCharHelper();

            // Surrounding whitespace is dropped first, so null, empty and blank input all return
            // null instead of throwing.
            if (expression != null)
            {
                expression = expression.Trim();             
            }            
            if (String.IsNullOrEmpty(expression))
            {
                return null;
            }
            // Missing outer parentheses are added, so "Name IsEqualTo 'Bob'" is treated like
            // "(Name IsEqualTo 'Bob')"; the pattern needs the closing parenthesis.
            if (!expression.StartsWith("("))
            {
                expression = "(" + expression;
            }
            if (!expression.EndsWith(")"))
            {
                expression = expression + ")";
            }
            // Escape sequences are swapped for codes before matching and splitting, and each value
            // gets them back through ReplaceBackEscapedCharacters after it is unquoted.
            expression = ech.ReplaceEscapeCharWithCodes(expression);

            System.Text.RegularExpressions.Regex regexParse = new System.Text.RegularExpressions.Regex(m_regExpForParse);
            // Match is not anchored and takes the first match anywhere; when nothing matches,
            // every group value is empty and the expression is rejected below. For "(Age >= '5')"
            // the groups are Attribute "Age", WhereOp ">=" and Values "'5'".
            System.Text.RegularExpressions.Match matchResult = regexParse.Match(expression);
            string AttributeName = matchResult.Groups["Attribute"].Value.Trim();
            string wOp = matchResult.Groups["WhereOp"].Value.Trim();
            string values = matchResult.Groups["Values"].Value.Trim();
            SearchExpression searchExpression = null;
            if (AttributeName != string.Empty)
            {
                // The creator resolves the raw name, which may contain dots, into a
                // SearchAttribute. The returned attribute's name, not the raw text, decides the
                // TrueExpression/FalseExpression cases.
                SearchAttribute sa = searchAttribute.GetAttribute(AttributeName);
                if (String.Compare(sa.AttributeName, true_Expression, true) == 0)
                {
                    // The creator's TrueExpression instance is reused and updated in place with
                    // the resolved attribute, keeping its own operator and values; no new
                    // expression is built.
                    searchExpression = searchAttribute.TrueExpression;
                    searchExpression.Update(searchExpression.SearchOperator, sa, searchExpression.SearchValues);
                }
                else if (String.Compare(sa.AttributeName, false_Expression, true) == 0)
                {
                    searchExpression = searchAttribute.FalseExpression;
                    searchExpression.Update(searchExpression.SearchOperator, sa, searchExpression.SearchValues);
                }
                else if (wOp != string.Empty)
                {
                    // Both word forms such as IsEqualTo and symbol forms such as >= reach this
                    // conversion.
                    Enumeration.ExpressionOperatorIndicator opIndicator = ExpressionOperatorDecorator.Parse(wOp);
                    // && binds tighter than ||, so this rejects two cases: IsNull or IsNotNull
                    // with values, and any operator other than In, IsNull and IsNotNull without
                    // values. Only In may end up with an empty list; "(Id In)" yields an In
                    // expression with no values.
                    if ((opIndicator == Enumeration.ExpressionOperatorIndicator.IsNull || opIndicator == Enumeration.ExpressionOperatorIndicator.IsNotNull)
                        && !string.IsNullOrEmpty(values) || opIndicator != Enumeration.ExpressionOperatorIndicator.In
                            && opIndicator != Enumeration.ExpressionOperatorIndicator.IsNull
                            && opIndicator != Enumeration.ExpressionOperatorIndicator.IsNotNull
                            && string.IsNullOrEmpty(values))
                    {
                        isOK = false;
                    }
                    else
                    {
                        // StringTools.SplitQuotedStrings splits the list text. Each item is
                        // trimmed and loses one leading and one trailing quote, so "'Bob'" becomes
                        // "Bob".
                        IList<string> valueTypes = Interface.Foundation.Common.StringTools.SplitQuotedStrings(values);
                        List<string> vls = new List<string>();
                        if (!string.IsNullOrEmpty(values))
                        {
                            string s;
                            foreach (string v in valueTypes)
                            {      
                                s = v.Trim();                          
                                if(s.StartsWith("'"))
                                {
                                    s = s.Remove(0, 1);
                                }
                                if(s.EndsWith("'"))
                                {
                                    s = s.Remove(s.Length-1, 1);
                                }                                
                                vls.Add(ech.ReplaceBackEscapedCharacters(s));
                            }
                        }
                        // A value that fails to convert throws InvalidSearchValue here rather than
                        // IncorrectSearchExpression, and the constructor then applies its count
                        // checks. For example, "(Id Between '1')" fails there because Between
                        // needs exactly two values.
                        List<object> os = SearchExpression.ConvertStringToTypeObject(vls, sa, opIndicator);
                        searchExpression = new SearchExpression(opIndicator, sa, os);
                    }
                }
                else
                {
                    isOK = false;
                } 
            }
            else
            {
                isOK = false;
            }
            // Syntactic failures end here as IncorrectSearchExpression: no attribute matched, no
            // operator text, or values present or missing against what the operator allows.
            if (!isOK)
            {
                throw new Exceptions.ErrorCodeCommonException(ErrorCode.IncorrectSearchExpression);
            }

            return searchExpression;
        }

        #endregion      

        #region ToString overrides
        /// <summary>
        /// Converts to string.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Writes the form Parse reads: IsEqualTo with values ["Bob"] gives "(Name IsEqualTo
            // 'Bob')", and In with [1, 2] gives "(Id In '1','2')". The operator is written as its
            // enum name, which the word-operator branch of the parse pattern accepts.
            StringBuilder sb = new StringBuilder();
            EscapeCharHelper ech = new EscapeCharHelper();

            string attributePath = string.Empty;
            if (m_searchAttribute.AttributePath != null)
            {
                attributePath = m_searchAttribute.AttributePath.ToString() + ".";
            }
            sb.Append("(" + attributePath + m_searchAttribute.AttributeName);            
            // These names are compared case-sensitively here, while Parse and the SQLExpression
            // getter ignore case. A matching name is written without operator or values, as
            // "(TrueExpression)".
            if (String.Compare(m_searchAttribute.AttributeName, "TrueExpression") != 0
                && String.Compare(m_searchAttribute.AttributeName, "FalseExpression") != 0)
            {                
                sb.Append(" " + m_searchOperator.ToString());
                if (m_searchValues != null && m_searchValues.Count > 0)
                {
                    sb.Append(" ");
                    foreach (object obj in m_searchValues)
                    {

                        if (m_searchAttribute.AttributeType == Enumeration.SearchAttributeTypeIndicator.StringType || 
                            m_searchAttribute.AttributeType == Enumeration.SearchAttributeTypeIndicator.StringWithSoundsLikeType)
                        {
                            // Only string-typed values pass through ApplyEscapeChar before
                            // quoting; other values are written with their default ToString text.
                            sb.Append("'" + ech.ApplyEscapeChar(obj.ToString()) + "',");
                        }
                        else
                        {
                            sb.Append("'" + obj + "',");
                        }
                    }
                    // Drops the comma after the last quoted value.
                    sb.Remove(sb.Length - 1, 1);
                }
            }           
            sb.Append(")");
            return sb.ToString();
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="SearchExpression"/> class.
        /// </summary>
        /// <param name="searchOperator">The search operator.</param>
        /// <param name="searchAttribute">The search attribute.</param>
        /// <param name="searchValue">The search value.</param>
        public SearchExpression(
            Enumeration.ExpressionOperatorIndicator searchOperator,
            SearchAttribute searchAttribute,
            Object searchValue)
        {
            // A null value gives a null list, which Initialize accepts only for In, IsNull and
            // IsNotNull; any other value becomes a one-item list.
            List<object> holder = null;
            if (searchValue != null)
            {
                holder = new List<object>();
                holder.Add(searchValue);
            }
            Initialize(searchOperator, searchAttribute, holder);                
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SearchExpression"/> class.
        /// </summary>
        /// <param name="searchOperator">The search operator.</param>
        /// <param name="searchAttribute">The search attribute.</param>
        /// <param name="searchValue">The search value.</param>
        public SearchExpression(
            Enumeration.ExpressionOperatorIndicator searchOperator,
            SearchAttribute searchAttribute,
            List<Object> searchValue)
        {            
            Initialize(searchOperator, searchAttribute, searchValue);
        }
        #endregion

        #region Private Methods

        private void Initialize(
            Enumeration.ExpressionOperatorIndicator searchOperator,
            SearchAttribute searchAttribute,
            List<Object> searchValues)
        {
            // A null attribute is rejected before anything else, because ToString and
            // IsSearchValuesEmpty dereference m_searchAttribute without checks.
            if (searchAttribute == null)
            {
                throw new Exceptions.ErrorCodeWithParametersCommonException(ErrorCode.InvalidSearchAttribute, new Object[] { searchAttribute });
            }
            if ((searchValues != null) && (searchValues.Count > 0))
            {
                // More than one value is allowed only for In and Between, and Between needs
                // exactly two. IsEqualTo with 2 values, or Between with 1 or 3, throws
                // InvalidSearchValue.
                if ((((searchValues.Count > 1) && (searchOperator != Enumeration.ExpressionOperatorIndicator.In)) && (searchOperator != Enumeration.ExpressionOperatorIndicator.Between)) || ((searchOperator == Enumeration.ExpressionOperatorIndicator.Between) && (searchValues.Count != 2)))
                {
                    throw new Exceptions.ErrorCodeWithParametersCommonException(ErrorCode.InvalidSearchValue, new Object[] { searchAttribute, searchOperator });
                }

                // DomainId values may arrive as strings or as DomainId objects. Strings are
                // parsed, and anything else or an unparseable string rejects the whole list. On
                // success the caller's own list is cleared and refilled with DomainId objects, so
                // the caller sees the conversion too.
                if (searchAttribute.AttributeType == Enumeration.SearchAttributeTypeIndicator.DomainId)
                {
                    Interface.Foundation.Common.DomainId domainId;
                    List<Object> searchValues2 = new List<object>();
                    Boolean isParseable = true;
                    foreach (Object o in searchValues)
                    {
                        if (o is string)
                        {
                            isParseable = Interface.Foundation.Common.DomainId.TryParse((string)o, out domainId);
                            if (!isParseable)
                            {                                                                 
                                break;   
                            }
                            searchValues2.Add(domainId);
                        }
                        else
                        {
                            if (o is Interface.Foundation.Common.DomainId)
                            {
                                searchValues2.Add(o);
                            }
                            else
                            {
                                isParseable = false;
                                break;
                            }
                        }
                    }
                    if (isParseable)
                    {                        
                        searchValues.Clear();
                        searchValues.AddRange(searchValues2);
                    }
                    else
                    {
                        throw new Exceptions.ErrorCodeWithParametersCommonException(ErrorCode.InvalidSearchValue, new Object[] { searchAttribute, searchOperator });
                    }
                }
               
                // Validate sees only the first value, which for DomainId attributes has already
                // been converted.
                this.Validate(searchOperator, searchAttribute, searchValues[0]);
            }
            else if ((searchOperator == Enumeration.ExpressionOperatorIndicator.IsNull) 
                || (searchOperator == Enumeration.ExpressionOperatorIndicator.IsNotNull))
            {
                // With no values, IsNull and IsNotNull reach Validate with null. Of the attribute
                // types handled there, only FieldType can accept a null value, so the others
                // throw.
                this.Validate(searchOperator, searchAttribute, null);                
            }
            else if (searchOperator == Enumeration.ExpressionOperatorIndicator.In)
            {                
                // In with a null list becomes an empty list, and an empty list is kept as is.
                // Neither case reaches Validate, so the operator is not checked against the
                // attribute type.
                if (searchValues == null)
                {                    
                    searchValues = new List<object>();
                }
                else if (searchValues.Count == 0)
                {
                    //remain the same
                }
            }
            else
            {
                // Every other operator needs at least one value.
                throw new Exceptions.ErrorCodeWithParametersCommonException(ErrorCode.InvalidSearchValue, new Object[] { searchAttribute, searchOperator });                
            }

            m_searchAttribute = searchAttribute;
            m_searchOperator = searchOperator;
            if (searchValues != null)
            {
                // The stored list is a new List copied from the input, so later changes to the
                // caller's list do not reach this expression; the value objects themselves are
                // shared.
                m_searchValues = new List<object>(searchValues);                
            }
            else
            {
                m_searchValues = null;        
            }           
        }      

        /// <summary>
        /// Turns the unquoted value strings from Parse into objects of the attribute's data type
        /// and throws InvalidSearchValue on the first string that fails to parse. An empty input
        /// gives an empty list, as does an attribute type with no case here.
        /// </summary>
        private static List<object> ConvertStringToTypeObject(
            List<string> strValues,
            SearchAttribute searchAttribute,
            Enumeration.ExpressionOperatorIndicator searchOperator)
        {
            List<Object> values = new List<Object>();

            bool isConverted = false;
            switch (searchAttribute.AttributeType) { 
                case Enumeration.SearchAttributeTypeIndicator.BoolType:
                    foreach(string v in strValues){
                        bool vb;
                        // bool.TryParse accepts "true" or "false" in any letter case, with
                        // surrounding whitespace allowed.
                        isConverted = bool.TryParse(v, out vb);
                        if(!isConverted)
                        {
                            throw new Exceptions.ErrorCodeWithParametersCommonException(ErrorCode.InvalidSearchValue, new Object[] { searchAttribute, searchOperator });
                        }
                        values.Add(vb);
                    }
                    break;
                // FieldType, DomainId and the string types keep the raw text; DomainId strings are
                // converted later by Initialize.
                case Enumeration.SearchAttributeTypeIndicator.FieldType:

                case Enumeration.SearchAttributeTypeIndicator.DomainId:
                case Enumeration.SearchAttributeTypeIndicator.StringType:
                case Enumeration.SearchAttributeTypeIndicator.StringWithSoundsLikeType:
                    foreach (string v in strValues)
                    {                        
                        values.Add(v);
                    }
                    break;
                
                // DateTime attributes become GlobalDateTime objects through its own TryParse,
                // while Date attributes below go through DateTime.TryParse.
                case Enumeration.SearchAttributeTypeIndicator.DateTimeType:
                    Interface.Foundation.Common.GlobalDateTime dt = default(Interface.Foundation.Common.GlobalDateTime);
                    foreach (string v in strValues)
                    {                       
                        isConverted = Interface.Foundation.Common.GlobalDateTime.TryParse(v, out dt);
                        if (!isConverted)
                        {
                            throw new Exceptions.ErrorCodeWithParametersCommonException(ErrorCode.InvalidSearchValue, new Object[] { searchAttribute, searchOperator });
                        }
                        values.Add(dt);
                    }
                    break;
                case Enumeration.SearchAttributeTypeIndicator.DateType:
                    DateTime dtd;                    
                    foreach (string v in strValues)
                    {                        
                        isConverted = DateTime.TryParse(v, out dtd);
                        if (!isConverted)
                        {
                            throw new Exceptions.ErrorCodeWithParametersCommonException(ErrorCode.InvalidSearchValue, new Object[] { searchAttribute, searchOperator });
                        }
                        // Only the date part is kept, so any time of day in the text becomes
                        // midnight.
                        values.Add(dtd.Date);
                    }
                    break;
                case Enumeration.SearchAttributeTypeIndicator.DoubleType:
                    double vd;
                    foreach (string v in strValues)
                    {                        
                        // double.TryParse uses the current culture's number format, so the
                        // accepted decimal separator depends on the running culture.
                        isConverted = double.TryParse(v, out vd);
                        if (!isConverted)
                        {
                            throw new Exceptions.ErrorCodeWithParametersCommonException(ErrorCode.InvalidSearchValue, new Object[] { searchAttribute, searchOperator });
                        }
                        values.Add(vd);
                    }
                    break;
                case Enumeration.SearchAttributeTypeIndicator.EnumType:
                case Enumeration.SearchAttributeTypeIndicator.IntegerType:
                    int vi;
                    foreach (string v in strValues)
                    {                        
                        // Enum values must be written as their integer text, such as "3"; an enum
                        // member name fails int.TryParse and is rejected.
                        isConverted = int.TryParse(v, out vi);
                        if (!isConverted)
                        {
                            throw new Exceptions.ErrorCodeWithParametersCommonException(ErrorCode.InvalidSearchValue, new Object[] { searchAttribute, searchOperator });
                        }
                        values.Add(vi);
                    }
                    break;
            }
            return values;
        }

        #endregion

        #region "ICloneable" Implementation

        /// <summary>
        /// Returns a cloned SearchExpression from this SearchExpression with a copy of its search values list.
        /// </summary>        
        /// <returns>Cloned object</returns>
        public Object Clone()
        {
            // Going through the public constructor re-runs Initialize, so the clone's values are
            // validated again and held in a fresh list whose elements are shared with this one.
            // ParentExpression is not copied.
            SearchExpression cloned = new SearchExpression(m_searchOperator, m_searchAttribute, m_searchValues);            
            // Reading the getter here builds and caches the SQL expression on this instance for
            // TrueExpression/FalseExpression attributes before it is copied to the clone.
            cloned.SQLExpression = this.SQLExpression;
            return cloned;            
        }
        #endregion
       
        #region ISearchExpression Implementation
         /// <summary>
        /// Parent expression of this search expression instance
        /// </summary>
        public ISearchExpression ParentExpression
        {
            get { return m_parentExpression; }
            set { m_parentExpression = value; }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Determines if the search value is empty or null.
        /// </summary>
        /// <returns>Returns true if empty, false otherwise</returns>
        public bool IsSearchValuesEmpty()
        {
            // Starts as empty and turns false on any sign of content. The result is true only for
            // String or StringWithSoundsLike attributes whose list is null or holds nothing but
            // null or empty strings: ["", null] gives true, ["", "x"] gives false.
            bool isEmpty = true;

            // Should run only for the first branch of String or StringWithSoundsLikeType
            // For the rest of Attribute Types or Enumerators, do nothing
            if (this.SearchAttribute.AttributeType != Enumeration.SearchAttributeTypeIndicator.StringType && this.SearchAttribute.AttributeType != Enumeration.SearchAttributeTypeIndicator.StringWithSoundsLikeType)
            {
                isEmpty = false;
            }
            else if (this.SearchAttribute.AttributeName.Equals(true_Expression) || this.SearchAttribute.AttributeName.Equals(false_Expression))                
            {
                // TrueExpression and FalseExpression are compared case-sensitively here and never
                // count as empty.
                isEmpty = false;
            }
            else if (this.SearchValues != null)
            {                  
                if (this.SearchValues.Count > 0)
                {
                    for (int i = 0; i < SearchValues.Count; i++)
                    {
                        object o = (object)SearchValues[i];                         
                        if (o != null)
                        {
                            if (o is String)
                            {
                                if (!string.IsNullOrEmpty((String)o))
                                {
                                    isEmpty = false;
                                }                                    
                            }                              
                            else
                            {
                                // A non-null value that is not a string, such as a number, counts
                                // as content.
                                isEmpty = false;
                            }                                                                            
                        }                          
                    }
                }
                else if (this.SearchValues.Count == 0)
                {
                    // An empty list counts as not empty, unlike a null list, which leaves the
                    // result true.
                    isEmpty = false;
                }
            }
                                
            return isEmpty;
        }
        #endregion


        #region Public and internal global variables to use in Blank Search Criteria Check

        /// <summary>
        /// Special attribute names checked by Parse, the SQLExpression getter and
        /// IsSearchValuesEmpty; ToString compares against the same text written as literals.
        /// </summary>
        internal static readonly string true_Expression = "TrueExpression";
        internal static readonly string false_Expression = "FalseExpression";
        #endregion
        
        #region Regular expression string for parsing
        /// <summary>
        /// Two top-level alternatives. The first is an opening parenthesis and a TrueExpression or
        /// FalseExpression name with an optional dotted prefix. The second is an attribute followed
        /// either by a word operator with an optional space-led quoted list, or by a symbolic
        /// operator built from = ! &lt; &gt; with a required quoted list, then a closing
        /// parenthesis. Only the second needs the closing parenthesis, and its Values text stops at
        /// the first closing parenthesis or line break.
        /// </summary>
        private static string m_regExpForParse = "[ \t]*[(][ \t]*(?<Attribute>[A-Za-z.]*(TrueExpression|FalseExpression))" +
            "|(?<Attribute>[A-Za-z0-9.-]+)(([ \t]+(?<WhereOp>[A-Za-z]+)(?<Values>([ \t]+'[^)\r\n]*)?))|([ \t]*(?<WhereOp>[=!<>]+)[ \t]*(?<Values>'[^)\r\n]*)))[ \t]*[)][ \t]*";              
        #endregion
    }
}
