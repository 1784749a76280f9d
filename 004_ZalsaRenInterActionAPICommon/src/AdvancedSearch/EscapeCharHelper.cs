/*
 * Escapes and unescapes slash, apostrophe, closing parenthesis and comma in search expression
 * text, in three stages that all use one table. ApplyEscapeChar puts a slash before each of these
 * characters. ReplaceEscapeCharWithCodes turns each slash pair into its placeholder code.
 * ReplaceBackEscapedCharacters turns the codes back into plain characters.
 */
using System.Text;
using System;
using System.Collections.Generic;

namespace ZalsaRen.InterAction.API.Common.AdvancedSearch
{
    /// <summary>
    /// Helper to move escape char
    /// </summary>
    internal class EscapeCharHelper
    {
        /// <summary>
        /// Maps each escapable character to the code that stands in for its escaped form; all three
        /// methods walk its keys.
        /// </summary>
        Dictionary<char, string> m_charCodeMapping;
        string m_escapeChar = "/";
        internal EscapeCharHelper()
        {
            m_charCodeMapping = new Dictionary<char, string>();
            m_charCodeMapping.Add('/', "&#47#");
            m_charCodeMapping.Add('\'', "&#39#");
            m_charCodeMapping.Add(')', "&#41#");
            m_charCodeMapping.Add(',', "&#44#");
        }

        /// <summary>
        /// ' => /'
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        internal string ApplyEscapeChar(string expression)
        {
            StringBuilder sb = new StringBuilder(expression);
            foreach (char chr in this.m_charCodeMapping.Keys)
            {
                // Example: "a,b" becomes "a/,b", and "a/b" becomes "a//b".
                sb.Replace(chr.ToString(), m_escapeChar + chr);
            }
            return sb.ToString();
        }

        /// <summary>
        /// /' => [code]
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        internal string ReplaceEscapeCharWithCodes(string expression)
        {
            StringBuilder sb = new StringBuilder(expression);
            foreach (char chr in this.m_charCodeMapping.Keys)
            {
                // Only a slash followed by a mapped character is coded; a bare comma stays as it
                // is, so "a/,b" becomes "a", then the comma's code, then "b".
                sb.Replace(m_escapeChar + chr, m_charCodeMapping[chr]);
            }                      
            return sb.ToString();
        }

        /// <summary>
        /// Convert predefined back slashed characters in (,)
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        internal string ReplaceBackEscapedCharacters(string expression)
        {
            StringBuilder sb = new StringBuilder(expression);
            foreach (char chr in m_charCodeMapping.Keys)
            {
                sb.Replace(m_charCodeMapping[chr], chr.ToString());
            }

            sb.Replace("&#47#", "/");
            sb.Replace("&#39#", "'");
            sb.Replace("&#41#", ")");
            sb.Replace("&#44#", ",");
            return sb.ToString();
        }
    }
}
