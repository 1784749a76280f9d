using System;

namespace ZalsaRen.InterAction.API.Common.AdvancedSearch
{
    /// <summary>
    /// Interface for expressions.
    /// </summary>
    public interface ISearchExpression : ICloneable
    {
        /// <summary>
        /// The ancestor expression.
        /// </summary>
        ISearchExpression ParentExpression { get; set; }
    }
}
