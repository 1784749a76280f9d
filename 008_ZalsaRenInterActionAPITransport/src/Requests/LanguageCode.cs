/*
 * Holds locale code strings for requests: first codes in language_region form joined by an
 * underscore, then bare two-letter language codes.
 */
namespace ZalsaRen.InterAction.API.Transport.Requests
{
    /// <summary>
    /// Members are static fields rather than const, so each read goes to this class at run time
    /// instead of being copied into calling assemblies, and any caller can reassign them.
    /// </summary>
    public class LanguageCode
    {
        /// <summary>
        /// Region-qualified codes start here; regional entries for one language share its prefix,
        /// e.g. "fr" for France, Canada and Switzerland.
        /// </summary>
        public static string English_UnitedStates = "en_US";
        public static string English_Australia = "en_AU";
        public static string English_Canada = "en_CA";
        public static string English_UnitedKingdom = "en_GB";
        public static string English_NewZealand = "en_NZ";
        public static string English_SouthAfrica = "en_ZA";
        public static string French_France = "fr_FR";
        public static string French_Canada = "fr_CA";
        public static string French_Switzerland = "fr_CH";
        public static string German_Germany = "de_DE";
        public static string German_Austria = "de_AT";
        public static string German_Switzerland = "de_CH";
        public static string Dutch_Netherlands = "nl_NL";
        public static string Spanish_Spain = "es_ES";
        public static string Spanish_Mexico = "es_MX";
        public static string Portuguese_Brazil = "pt_BR";
        public static string Portuguese_Portugal = "pt_PT";
        public static string Italian_Italy = "it_IT";
        public static string Italian_Switzerland = "it_CH";
        public static string Danish_Denmark = "da_DK";
        public static string Finnish_Finland = "fi_FL";
        public static string NorwegianBokmal_Norway = "nb_NO";
        public static string Swedish_Sweden = "sv_SE";
        public static string Hungarian_Hungary = "hu_HU";
        public static string Polish_Poland = "pl_PL";
        public static string Czech_CzechRepublic = "cs_CZ";
        public static string Greek_Greece = "el_GR";
        public static string Russian_Russia = "ru_RU";
        public static string Japanese_Japan = "ja_JP";
        public static string Korean_Korea = "ko_KR";
        /// <summary>
        /// Chinese has only these two region-qualified entries; no bare "zh" appears in the
        /// language-only block below.
        /// </summary>
        public static string Chinese_Simplified = "zh_CN";
        public static string Chinese_Traditional = "zh_TW";
        /// <summary>
        /// Bare language codes start here, one per language with no region part.
        /// </summary>
        public static string English = "en";
        public static string French = "fr";
        public static string German = "de";
        public static string Dutch = "nl";
        public static string Spanish = "es";
        public static string Portuguese = "pt";
        public static string Italian = "it";
        public static string Danish = "da";
        public static string Finnish = "fi";
        public static string NorwegianBokmal = "nb";
        public static string Swedish = "sv";
        public static string Hungarian = "hu";
        public static string Polish = "pl";
        public static string Czech = "cs";
        public static string Greek = "el";
        public static string Russian = "ru";
        public static string Japanese = "ja";
        public static string Korean = "ko";
        /// <summary>
        /// Flemish is the exception in this block: it is region-qualified, using the Dutch prefix
        /// with region BE.
        /// </summary>
        public static string Flemish = "nl_BE";
    }
}
