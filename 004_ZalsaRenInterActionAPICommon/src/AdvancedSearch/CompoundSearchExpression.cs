/*
 * Represents a binary tree of search expressions joined by AND or OR, and parses infix strings
 * into such trees. Each node keeps a left and a right child plus a logical operator. Every
 * constructor and child setter points the child's ParentExpression back at the node. Parse swaps
 * each simple sub-expression for a numbered placeholder, tokenizes what remains and converts it to
 * postfix with a stack. It then folds the postfix list into nodes through
 * CompoundSearchExpressionCreator, parsing leaves with SearchExpression.Parse.
 */
using ZalsaRen.InterAction.API.Common.Exceptions;
using ZalsaRen.InterAction.API.Common.Enumeration;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace ZalsaRen.InterAction.API.Common.AdvancedSearch
{
	public class CompoundSearchExpression : ISearchExpression, ICloneable
	{
		#region Private variables
		
		private ISearchExpression m_leftExpression;
		private ISearchExpression m_rightExpression;
		private LogicalOperatorIndicator m_logicalOperator;
        private ISearchExpression m_parentExpression;
        /// <summary>
        /// Matches leaf expressions of two kinds. The first is a dotted name ending in
        /// TrueExpression or FalseExpression. The second is a parenthesised (name wordoperator),
        /// (name wordoperator 'value') or (name symbol 'value'), where the value may hold no ')' or
        /// line break. The Expression group captures the text that Parse swaps for a placeholder.
        /// </summary>
        private static string m_regExpForParse = @"[ \t]*(?<Expression>[A-Za-z.]+(TrueExpression|FalseExpression))|" +
                                                  "(?<Expression>[(][ \t]*[A-Za-z0-9.-]+(([ \t]+[A-Za-z]+([ \t]*|([ \t]+'[^)\r\n]*[ \t]*)?))" +
                                                  "|([ \t]*[=!<>]+[ \t]*'[^)\r\n]+[ \t]*))[)])[ \t]*"; 

        #endregion

		#region Constructors

		/// <summary>
		/// Leaves both children null and the operator at its default, so ToString returns an empty
		/// string until LeftExpression is set.
		/// </summary>
		internal CompoundSearchExpression()
		{
		}

		/// <summary>
		/// Single-child node: ToString prints the child alone, and the operator is never used.
		/// </summary>
		public CompoundSearchExpression(ISearchExpression expression)
		{
			m_leftExpression = expression;
            if (m_leftExpression != null)
            {
                m_leftExpression.ParentExpression = this;
            }
		}

		public CompoundSearchExpression(ISearchExpression leftExpression,
			LogicalOperatorIndicator logicalOperator,
			ISearchExpression rightExpression)
		{
			m_leftExpression = leftExpression;
			m_logicalOperator = logicalOperator;
			m_rightExpression = rightExpression;

			if (leftExpression != null)
			{
				leftExpression.ParentExpression = this;
			}

			if (rightExpression != null)
			{
				rightExpression.ParentExpression = this;
			}
		}

		#endregion

		#region Private methods
		internal bool Validate()
		{
			return false;
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Only a node with both children gets parentheses and an operator, printed by its enum
		/// name; with no left child the result is empty even if a right child is set.
		/// </summary>
		public override string ToString()
		{
			StringBuilder buffer = new StringBuilder();
			if (m_leftExpression != null)
			{
				// This is a compound expression
				if (m_rightExpression != null)
				{
					buffer.Append("( ");
					buffer.Append(m_leftExpression.ToString());

					LogicalOperatorIndicator logicalOperator = m_logicalOperator;
					buffer.Append(" ");
					buffer.Append(logicalOperator);
					buffer.Append(" ");

					buffer.Append(m_rightExpression.ToString());
					buffer.Append(" )");
				}
				else
				{
					buffer.Append(m_leftExpression.ToString());
				}
			}

			return buffer.ToString();
		}

		#endregion

		#region Public properties

		public ISearchExpression LeftExpression
		{
			get
			{
				return m_leftExpression;
			}
			// Assigning a child points its ParentExpression at this node; the link on the child
			// being replaced is left as it was.
			set
			{
				m_leftExpression = value;
                if (m_leftExpression != null)
                {
                    m_leftExpression.ParentExpression = this;
                }
			}
		}

		public ISearchExpression RightExpression
		{
			get
			{
				return m_rightExpression;
			}
			set
			{
				m_rightExpression = value;
                if (m_rightExpression != null)
                {
                    m_rightExpression.ParentExpression = this;
                }
			}
		}

		public LogicalOperatorIndicator LogicalOperator
		{
			get
			{
				return m_logicalOperator;
			}
			set
			{
				m_logicalOperator = value;
			}
		}

		#endregion

		/// <summary>
		/// Parse the expression string to create a ISearchExpression object.
		/// The string expression should contain a valid Infix notated string.
		/// 
		/// ex.
		/// ((a.b.c = 'abc') OR (d.e.f = '45' AND g.h.i >= '1/1/2596')) AND m.b.n LIKE 'a'
		/// 
		/// A valid Infix notation expression should contain braces for the variables and operands.
		/// Expressions within braces with separated by Operators can be represented without braces.
		/// </summary>
		/// <param name="expression">Expression string to be parsed in Infix Notation.</param>
		/// <returns>Search Expression.</returns>
		public static ISearchExpression Parse(string expression, ISearchExpressionCreator searchAttribute)
		{
			EscapeCharHelper escapeCharHelper = new EscapeCharHelper();
			if (expression != null)
			{
				expression = expression.Trim();
			}

			if (string.IsNullOrEmpty(expression))
			{
				return null;
			}

			// Wrapping in parentheses makes the final ')' flush every operator still on the stack
			// during postfix conversion. It also lets a bare expression such as a.b = 'x' match
			// the pattern as (a.b = 'x').
			expression = "(" + expression + ")";
			// Escape handling runs before matching, so the pattern sees the helper's replacement
			// codes rather than the raw escape sequences.
			expression = escapeCharHelper.ReplaceEscapeCharWithCodes(expression);
			Regex regularExpression = new Regex(m_regExpForParse);
			
			MatchCollection matches = regularExpression.Matches(expression);
			
			string strExpression = expression;

			int i = 1;
			Dictionary<string, string> dicExpressions = new Dictionary<string, string>();
			foreach (Match match in matches)
			{
				string value = match.Groups["Expression"].Value.ToString();
				// string.Replace swaps every occurrence, so identical sub-expressions all become
				// the first placeholder; later numbers for the same text stay in the dictionary
				// unused.
				strExpression = strExpression.Replace(value, "<EXP"+i.ToString()+">");
				dicExpressions.Add("<EXP" + i.ToString() + ">" , value);
				i++;
			}
           
            // evaluate string. Converting into postfix 
            List<string> lstOperations = new List<string>();
			StringBuilder builder = new StringBuilder();
			// Upper-casing happens after substitution, so leaf text kept in the dictionary keeps
			// its case, while AND and OR are recognised in any case.
			strExpression = strExpression.ToUpper();

			//removing unwanted spaces
			for (int counter = 0; counter < strExpression.Length; counter++)
			{
				char character = strExpression[counter];
				// After substitution only parentheses, AND, OR, placeholders and whitespace may
				// remain; any other character means part of the input matched no leaf pattern, and
				// IncorrectSearchExpression is raised.
				if (character == '(' || character == ')')
				{
					lstOperations.Add(character.ToString());
				}
				else if (character == 'A' && counter + 2 < strExpression.Length && strExpression[counter + 1] == 'N' && strExpression[counter + 2] == 'D')
				{
					lstOperations.Add("AND");
					counter += 2;
				}
				else if (character == 'O' && counter + 1 < strExpression.Length && strExpression[counter + 1] == 'R')
				{
					lstOperations.Add("OR");
					counter++;
				}
				else if (character == '<')
				{
					builder = new StringBuilder();
					// Copies from '<' through '>' to rebuild the placeholder token; if no '>' is
					// found, the expression is rejected.
					for (; counter < strExpression.Length && character != '>'; counter++, character = strExpression[counter])
					{
						builder.Append(character);
					}

					if (character == '>')
					{
						builder.Append(character);
						lstOperations.Add(builder.ToString());
					}
					else
					{
						throw new ErrorCodeCommonException(ErrorCode.IncorrectSearchExpression);
					}
				}
				else if (character != ' ' && character != '\t' && character != '\r' && character != '\n')
				{
					throw new ErrorCodeCommonException(ErrorCode.IncorrectSearchExpression);
				}
			}

			Stack<string> stack = new Stack<string>();
			List<string> lstAdvancedOperations = new List<string>();
			// converting to AdvancedSearch Parser understanble list with postfix conversion.
			for (int counter = 0; counter < lstOperations.Count; counter++)
			{
				string operatorString = lstOperations[counter];
				// Operators are pushed without any precedence check and are only popped at ')', so
				// within one pair of parentheses the rightmost operator applies first. For
				// example, (A AND B OR C) gives postfix A B C OR AND, meaning A AND (B OR C).
				if (operatorString == "(" || operatorString == "AND"  || operatorString == "OR")
				{
					stack.Push(operatorString);
				}
				else if (operatorString.StartsWith("<EXP"))
				{
					if (dicExpressions.ContainsKey(operatorString))
					{
						lstAdvancedOperations.Add(dicExpressions[operatorString]);
					}
					else
					{
						throw new ErrorCodeCommonException(ErrorCode.IncorrectSearchExpression);
					}
				}
				else if (operatorString == ")")
				{
					while (stack.Count != 0)
					{
						if (stack.Peek() == "(")
						{
							break;
						}
						lstAdvancedOperations.Add(stack.Pop());
					}

					// A ')' with no matching '(' left on the stack means the parentheses are
					// unbalanced.
					if (stack.Count != 0 && stack.Peek() == "(")
					{
						stack.Pop();
					}
					else
					{
						throw new ErrorCodeCommonException(ErrorCode.IncorrectSearchExpression);
					}
				}
				else if (operatorString != "")
				{
					throw new ErrorCodeCommonException(ErrorCode.IncorrectSearchExpression);
				}
			}

			Stack<ISearchExpression> stackExpression = new Stack<ISearchExpression>();
			CompoundSearchExpressionCreator compoundExpressionCreator = new CompoundSearchExpressionCreator();
			// Generating an output
			ISearchExpression searchExpression = null;
			ISearchExpression rightSearchExpression = null;
			ISearchExpression leftSearchExpression = null;
			
			foreach (string operatorString in lstAdvancedOperations)
			{
				if (operatorString == "AND" || operatorString == "OR")
				{
					// Example: (<EXP1> AND <EXP2>) becomes postfix e1 e2 AND. The right operand is
					// popped first, so the left and right order of the source text is preserved.
					if (stackExpression.Count >= 2)
					{
						rightSearchExpression = stackExpression.Pop();
						leftSearchExpression = stackExpression.Pop();

						if (operatorString == "AND")
						{
							searchExpression = compoundExpressionCreator.AND(leftSearchExpression, rightSearchExpression);
						}
						else
						{
							searchExpression = compoundExpressionCreator.OR(leftSearchExpression, rightSearchExpression);
						}

						stackExpression.Push(searchExpression);
					}
					else
					{
						throw new ErrorCodeCommonException(ErrorCode.IncorrectSearchExpression);
					}
				}
				else
				{
					// Leaves are parsed with the caller's creator, so attribute names resolve
					// against the names that creator accepts.
					ISearchExpression reqSearchExpression = (ISearchExpression)SearchExpression.Parse(operatorString, searchAttribute);

					stackExpression.Push(reqSearchExpression);
				}
			}

			// Zero trees, as with input made only of parentheses, or more than one, as with two
			// leaves and no operator between them, both mean a malformed expression.
			if (stackExpression.Count == 1)
			{
				searchExpression = stackExpression.Pop();
			}
			else
			{
				throw new ErrorCodeCommonException(ErrorCode.IncorrectSearchExpression);
			}

			return searchExpression;
		}

		public object Clone()
		{
			// Children are cloned deeply, and the constructor re-parents the clones to the copy;
			// the copy itself starts with no parent.
			return new CompoundSearchExpression(m_leftExpression == null ? null : (ISearchExpression) m_leftExpression.Clone(), m_logicalOperator, m_rightExpression == null ? null : (ISearchExpression) m_rightExpression.Clone());
		}

		/// <summary>
		/// Plain storage; a containing CompoundSearchExpression assigns it when this node becomes
		/// one of its children.
		/// </summary>
		public ISearchExpression ParentExpression
		{
			get
			{
				return m_parentExpression;
			}
			set
			{
				m_parentExpression = value;
			}
		}
	}
}
