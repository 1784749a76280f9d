/*
 * Builds equality and inequality search expressions from a value of the generic attribute type.
 */
using ZalsaRen.InterAction.API.Common.Enumeration.Data;

namespace ZalsaRen.InterAction.API.Common.AdvancedSearch
{
    public interface IExpressionHelper<Value>
    {
        SearchExpression IsEqualTo(Value attributeValue);
        SearchExpression IsNotEqualTo(Value attributeValue);
    }
}
