/*
 * Checks the text form of advanced search expressions. Trees built through the creator classes
 * print to text, and CompoundSearchExpression.Parse or SearchExpression.Parse turn that text back
 * into trees, using a ContactSearchExpressionCreator to resolve attribute names such as
 * Contact.LastName. Malformed text and unknown attributes must fail with specific error codes.
 */
using Xunit;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.AdvancedSearch;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Exceptions;

namespace Api.Tests
{
    public class SearchExpressionTests
    {
        [Fact]
        public void BuiltExpressionRoundTripsThroughText()
        {
            var contact = new ContactSearchExpressionCreator();
            var compound = new CompoundSearchExpressionCreator();
            // The tree is AND(leaf, OR(leaf, leaf)). The value with an apostrophe and an ampersand
            // checks that quoting survives the round trip.
            ISearchExpression built = compound.AND(contact.LastName.SoundsLike("Smith"),
                compound.OR(contact.FirstName.BeginsWith("Jo"), contact.CompanyName.IsEqualTo("O'Neil & Co")));
            string text = built.ToString();

            // Parsing needs the creator the text was built against, so that attribute names
            // resolve. Printing the parsed tree must give back the identical string.
            var parsed = (CompoundSearchExpression)CompoundSearchExpression.Parse(text, contact);

            Assert.Equal(text, parsed.ToString());
            Assert.Equal(LogicalOperatorIndicator.AND, parsed.LogicalOperator);
            var left = (SearchExpression)parsed.LeftExpression;
            Assert.Equal(ExpressionOperatorIndicator.SoundsLike, left.SearchOperator);
            Assert.Equal("Smith", left.SearchValues[0]);
            var right = (CompoundSearchExpression)parsed.RightExpression;
            Assert.Equal(LogicalOperatorIndicator.OR, right.LogicalOperator);
            Assert.Equal("O'Neil & Co", ((SearchExpression)right.RightExpression).SearchValues[0]);
        }

        [Fact]
        public void TextWithOperatorsParses()
        {
            var contact = new ContactSearchExpressionCreator();
            // Logical operators are matched without regard to case, since lowercase or sits beside
            // uppercase AND. The doubled parentheses make the right side a nested compound.
            var parsed = (CompoundSearchExpression)CompoundSearchExpression.Parse(
                "(Contact.LastName IsEqualTo 'Smith') or ((Contact.FirstName Contains 'an') AND (Contact.JobTitle IsNotEqualTo 'CEO'))", contact);

            Assert.Equal(LogicalOperatorIndicator.OR, parsed.LogicalOperator);
            var inner = (CompoundSearchExpression)parsed.RightExpression;
            Assert.Equal(ExpressionOperatorIndicator.Contains, ((SearchExpression)inner.LeftExpression).SearchOperator);
            Assert.Equal(ExpressionOperatorIndicator.IsNotEqualTo, ((SearchExpression)inner.RightExpression).SearchOperator);
        }

        /// <summary>
        /// Each case is broken in a different way: a logical operator with no right operand, IsNull
        /// given a value, and a comparison operator with no value.
        /// </summary>
        [Theory]
        [InlineData("(Contact.LastName IsEqualTo 'Smith') AND")]
        [InlineData("(Contact.LastName IsNull 'Smith')")]
        [InlineData("(Contact.LastName IsEqualTo)")]
        public void MalformedTextIsRejected(string text)
        {
            // ThrowsAny lets a subclass of ErrorCodeCommonException pass, as long as its code is
            // IncorrectSearchExpression.
            var ex = Assert.ThrowsAny<ErrorCodeCommonException>(() => CompoundSearchExpression.Parse(text, new ContactSearchExpressionCreator()));
            Assert.Equal(ErrorCode.IncorrectSearchExpression, ex.ErrorCode);
        }

        [Fact]
        public void UnknownAttributeIsRejected()
        {
            // Here the exact exception type is required: the single-leaf parser reports an
            // attribute that the creator does not know.
            var ex = Assert.Throws<ErrorCodeWithParametersCommonException>(() =>
                SearchExpression.Parse("(Contact.Shoe IsEqualTo 'x')", new ContactSearchExpressionCreator()));
            Assert.Equal(ErrorCode.InvalidSearchAttribute, ex.ErrorCode);
        }
    }
}
