/*
 * Looks up search attributes by name and supplies constant true and false expressions for
 * composing searches.
 */
namespace ZalsaRen.InterAction.API.Common.AdvancedSearch
{
    public interface ISearchExpressionCreator
    {
        SearchAttribute GetAttribute(string AttributeName);
        SearchExpression TrueExpression { get; }
        SearchExpression FalseExpression { get; }
    }
}
