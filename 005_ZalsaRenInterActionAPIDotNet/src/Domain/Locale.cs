using System.Globalization;

namespace ZalsaRen.InterAction.API.DotNet.Domain
{
    /// <summary>
    /// Represents the locale setting in the InterAction. 
    /// </summary>
    /// <example>
    /// 	<p>Code - 
    /// 	<code>1033</code>
    /// for US-English.</p>
    /// <p>Name - <code>English - United States.</code></p>
    /// </example>
    public class Locale : DomainObject
    {
        /// <summary>
        /// Gets and sets the language code for the locale.
        /// </summary>
        public string Code { get; internal set; }

        /// <summary>
        /// Gets and sets the name of the locale.
        /// </summary>
        public string Name { get; internal set; }

        /// <summary>
        /// Parameterless constructor. Code and Name stay null until the internal setters fill them.
        /// </summary>
        public Locale()
        {

        }
        
        /// <summary>
        /// Code comes from the culture name, for example "en-US", not from a numeric code. A null
        /// culture throws.
        /// </summary>
        public Locale(CultureInfo culture)
        {
            Code = culture.Name;
            Name = culture.EnglishName;
        }

        /// <summary>
        /// Provides a text representation of this locale.
        /// </summary>
        /// <returns>The name of this locale.</returns>
        public override string ToString()
        {
            return Name;
        }
    }
}
