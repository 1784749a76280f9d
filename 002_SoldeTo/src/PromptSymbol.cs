/*
 * Builds, on first call, one shared list of bullet symbols, each a character code paired with a
 * font, from two comma-separated settings, using defaults when a setting is missing, and returns
 * that same list on later calls. FirstUse stays true until the list is built.
 */
using System;
using System.Collections.Generic;
using SoldeTo.Util;

namespace SoldeTo
{
    public class PromptSymbol
    {
        private static List<PromptSymbol> promptSymbols;

        public static List<PromptSymbol> GetPromptSymbols()
        {
            if (promptSymbols == null)
            {
                promptSymbols = new List<PromptSymbol>();
                string codeString = SettingsManager.GetSetting("InsertCode", "PromptBullets") ?? "108";
                string fontString = SettingsManager.GetSetting("Font", "PromptBullets") ?? "Wingdings";
                var codes = SettingsManager.UnescapeCommaCharacter(codeString.Split(','));
                var fonts = SettingsManager.UnescapeCommaCharacter(fontString.Split(','));
                for (int i = 0; i < codes.Length; i++)
                {
                    if (int.TryParse(codes[i], out int code))
                    {
                        // Fewer fonts than codes reuses the last font, so codes "108,110" with
                        // font "Wingdings" gives two Wingdings symbols.
                        var font = fonts.Length > i ? fonts[i] : fonts[fonts.Length - 1];
                        promptSymbols.Add(new PromptSymbol() { Code = code, Font = font });
                    }
                }
            }
            return promptSymbols;
        }

        public static bool FirstUse => promptSymbols == null;

        public int Code { get; set; }
        public string Font { get; set; }
    }
}
