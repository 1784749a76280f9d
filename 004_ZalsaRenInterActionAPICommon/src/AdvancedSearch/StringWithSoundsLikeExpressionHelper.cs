namespace ZalsaRen.InterAction.API.Common.AdvancedSearch
{
    #region StringWithSoundsLikeExpressionHelper Class
    /// <summary>
    /// Adds phonetic matching on top of the string operators. Use it only for attributes where the
    /// server supports SoundsLike.
    /// </summary>
    public class StringWithSoundsLikeExpressionHelper : StringExpressionHelper
    {
        #region Default Constructor

        /// <summary>
        /// Initializes a new instance of the StringWithSoundsLikeExpressionHelper class.
        /// </summary>
        public StringWithSoundsLikeExpressionHelper() 
        {
        }

        public StringWithSoundsLikeExpressionHelper(SearchAttribute searchAttribute)
            : base (searchAttribute)
        {
        }

        /// <summary>
        /// SoundsLike expression using attribute
        /// This expression returns results where the named attribute sounds like the value specified.
        /// Performs a phonetic system comparison between the specified value and the value in the specified attrubute.
        /// This expression uses Soundex.  Soundex creates a 4 character representation of a word and compares values 
        /// in this format to determine similarity.  The first character of the Soundex representation is the first alphabetical 
        /// character ignoring all non alphabetical characters.  The next 3 characters are assigned based on the phonetic sound of 
        /// the following letters using the following translation table.  If there are less than 4 characters remaining in the 
        /// Soundex representation of the word, the remaining characters will be padded with zeroes.
        /// A = F(Zero), B = 1, C = 2, D = 3, E = F(Zero), F = 1, G = 2, H = F(Zero), I = F(Zero), 
        /// J = 2, K = 2, L = 4, M = 5, N = 5, O = F(Zero), P = 1, Q = 2, R = 6, S = 2, T = 3, U = F(Zero), 
        /// V = 1, W = F(Zero), X = 2, Y = F(Zero), Z = 2
        /// This expression is useful when a user may know how a word sounds, but not necessarily how the word is spelled.
        /// For example, a user might know that the word is spelled 'Michel', but is unsure whether there is an 'E' on the 
        /// end or not.Specifying ‘Michel’ with this expression would return results for both ‘Michel’ and ‘Michael’ because 
        /// these two words sound alike.
        /// This expression is intended for use with systems installed with a language localization that uses English phonemes.
        /// </summary>
        /// <param name="attributeValue">The data value to test</param>
        /// <returns>Search Expression</returns>
        public SearchExpression SoundsLike(string attributeValue)
        {
            // The value goes through raw, and the phonetic coding happens wherever the SoundsLike
            // operator is evaluated.
            return new SearchExpression(ZalsaRen.InterAction.API.Common.Enumeration.ExpressionOperatorIndicator.SoundsLike, m_searchAttribute, attributeValue);
        }

        #endregion
    }
    #endregion

}
