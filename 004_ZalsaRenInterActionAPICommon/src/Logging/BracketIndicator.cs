namespace ZalsaRen.InterAction.API.Common.Logging
{
    /// <summary>
    /// Zero, the default value, means that records use brackets.
    /// </summary>
    public enum BracketIndicator
    { 
        /// <summary>
        /// Records Contain Brackets
        /// </summary>
        UseBrackets = 0, 

        /// <summary>
        /// Records Do Not Contain Brackets
        /// </summary>
        DoNotUseBrackets = 1,

        Yes = UseBrackets,
        Square = UseBrackets,
        WithBrackets = UseBrackets,
        Curly = UseBrackets,
        CurlyBrackets = UseBrackets,
        DoubleQuote = UseBrackets,
        None = DoNotUseBrackets,
        Brackets = UseBrackets,
        DoNotLog = DoNotUseBrackets
     }
}
