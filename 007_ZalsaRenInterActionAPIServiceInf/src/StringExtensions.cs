/*
 * Replaces every occurrence of a substring and repeats while any remains, so matches formed by a
 * replacement are replaced too; "aab" with "ab"→"b" gives "b".
 */
using System;

namespace ZalsaRen.InterAction.API.ServiceInfrastructure
{
    static class StringExtensions
    {

        public static string ReplaceAll(this string str, string strToReplace, string newString)
        {
            var startIndex = str.IndexOf(strToReplace);
            while (startIndex > -1)
            {
                str = str.Replace(strToReplace, newString);                     
                startIndex = str.IndexOf(strToReplace);
            }
            return str;
        }
    }
}
