/*
 * Resolves attribute names for this creator by hiding the inherited static Parse with one that
 * returns null for every name, and GetAttribute routes to it, so lookups through this class yield
 * null instead of throwing.
 */
using ZalsaRen.InterAction.API.Common.Enumeration;

namespace ZalsaRen.InterAction.API.Common.AdvancedSearch
{

    public class AccountPlanSearchExpressionCreator : ProjectSearchExpressionCreator
    {

        public static new SearchAttribute Parse(string AttributeName)
        {
            
            return null;
        }

        public override SearchAttribute GetAttribute(string AttributeName)
        {
            return Parse(AttributeName);
        }
      
    }
}
