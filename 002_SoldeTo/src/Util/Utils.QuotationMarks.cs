/*
 * Converts the quotation marks of the active Word document between straight, curly ("smart") and
 * chevron forms. ConvertQuotationMarks runs only the first checked option, in the order of its
 * parameters. Each option goes through a wrapper that takes the Application: it turns off screen
 * updating, sets Word's "replace straight quotes with smart quotes" AutoFormat option, and applies
 * a Range worker to the main text, then to each footnote and each endnote. Each Range worker sets
 * up the range's Find once, then runs one replace-all pass per mark. The wrapper puts the option
 * and screen updating back in finally, and it logs any exception without rethrowing it.
 */
using System;
using System.Linq;
using SoldeTo.Common;
using Microsoft.Office.Interop.Word;
using Application = Microsoft.Office.Interop.Word.Application;
using Range = Microsoft.Office.Interop.Word.Range;

namespace SoldeTo.Util
{
    public static partial class Utils
    {
        /// <summary>
        /// What the quotation marks window's OK does: the checked conversion runs over the active
        /// document's text, footnotes and endnotes.
        /// </summary>
        public static void ConvertQuotationMarks(bool? smartToStraight, bool? straightToSmart, bool? allToChevron, bool? chevronToSmart, bool? chevronToStraight)
        {
            var application = Globals.ThisAddIn.Application;

            // The branches are exclusive: when several options are true, only the earliest in this
            // chain runs. When none is true, including when all are null, nothing changes.
            if (smartToStraight.HasValue && smartToStraight.Value)
            {
                ConvertSmartQuotesToStraightQuotes(application);
            }
            else if (straightToSmart.HasValue && straightToSmart.Value)
            {
                ConvertStraightToSmartQuotes(application);
            }
            else if(allToChevron.HasValue && allToChevron.Value)
            {
                // Straight quotes are made curly first, so that the next pass, which only matches
                // curly double quotes, turns them into chevrons too. Single quotes end up curly,
                // because no chevron pass handles them.
                ConvertStraightToSmartQuotes(application);
                ConvertSmartQuotesToChevronQuotes(application);
            }
            else if (chevronToSmart.HasValue && chevronToSmart.Value)
            {
                ConvertChevronToSmartQuotes(application);
            }
            else if (chevronToStraight.HasValue && chevronToStraight.Value)
            {
                ConvertChevronToStraightQuotes(application);
            }
        }

        private static void ConvertSmartQuotesToStraightQuotes(Application application)
        {
            // The user's option is saved here and restored in finally, because the wrapper changes
            // it for the duration of the replace passes.
            var replaceValue = application.Options.AutoFormatAsYouTypeReplaceQuotes;
            application.ScreenUpdating = false;
            
            try
            {
                if (ThisAddIn.Instance.IsFunctionForLogging("ScreenUpdating"))
                {
                    Logger.Log("Disabled Screen Updating (QuotationMarks.xaml.cs > ConvertSmartQuotesToStraightQuotes)");
                }

                // Turned off so that Word does not retype the straight quotes written by the
                // replace passes as curly ones.
                application.Options.AutoFormatAsYouTypeReplaceQuotes = false;

                // Document.Range() covers only the main text story. Footnote and endnote text live
                // in their own stories, which is why the two loops follow.
                ConvertSmartQuotesToStraightQuotes(application.ActiveDocument.Range());
                foreach (Footnote footnote in application.ActiveDocument.Footnotes)
                {
                    ConvertSmartQuotesToStraightQuotes(footnote.Range);
                }
                foreach (Endnote endnote in application.ActiveDocument.Endnotes)
                {
                    ConvertSmartQuotesToStraightQuotes(endnote.Range);
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so the caller sees no failure, and any
                // passes that already ran stay applied.
                Logger.LogException(ex);
            }
            finally
            {
                // This runs even after an exception, so a failed pass does not leave screen
                // updating off or the user's quote option changed.
                application.Options.AutoFormatAsYouTypeReplaceQuotes = replaceValue;
                application.ScreenUpdating = true;

                if (ThisAddIn.Instance.IsFunctionForLogging("ScreenUpdating"))
                {
                    Logger.Log("Enabled Screen Updating (QuotationMarks.xaml.cs > ConvertSmartQuotesToStraightQuotes)");
                }
            }
        }

        private static void ConvertSmartQuotesToStraightQuotes(Range rng)
        {
            // Word's Find settings carry over from the user's last search, so each worker clears
            // the formats and sets every one of these fields before replacing.
            rng.Find.ClearFormatting();
            rng.Find.Replacement.ClearFormatting();

            rng.Find.Wrap = WdFindWrap.wdFindContinue;
            rng.Find.Forward = true;
            rng.Find.Format = false;
            rng.Find.MatchCase = false;
            rng.Find.MatchWholeWord = false;
            // With wildcards on, the bracketed patterns below are character sets, so [“”] matches
            // either curly double quote, one character at a time.
            rng.Find.MatchWildcards = true;

            //Double Quotes
            rng.Find.Text = @"[“”]";
            // '\x0022' is the straight double quote, so “a” becomes "a". The next pass writes
            // '\x0027', the straight apostrophe, in place of ‘ and ’.
            rng.Find.Replacement.Text = string.Format("{0}", '\x0022');
            rng.Find.Execute(Replace: WdReplace.wdReplaceAll);

            //Single Quotes
            rng.Find.Text = @"[‘’]";
            rng.Find.Replacement.Text = string.Format("{0}", '\x0027');
            rng.Find.Execute(Replace: WdReplace.wdReplaceAll);
        }

        /// <summary>
        /// This wrapper works like the one above, except that it turns the replace-quotes option
        /// on, and afterwards it adjusts one character after each SEQ field.
        /// </summary>
        private static void ConvertStraightToSmartQuotes(Application application)
        {
            var replaceValue = application.Options.AutoFormatAsYouTypeReplaceQuotes;
            application.ScreenUpdating = false;
            
            try
            {
                if (ThisAddIn.Instance.IsFunctionForLogging("ScreenUpdating"))
                {
                    Logger.Log("Disabled Screen Updating (QuotationMarks.xaml.cs > ConvertStraightToSmartQuotes)");
                }

                // Turned on because the straight-to-smart worker depends on Word applying this
                // option to replacement text. Each straight quote it rewrites is typed back as an
                // opening or closing curly quote, chosen from the characters around it.
                application.Options.AutoFormatAsYouTypeReplaceQuotes = true;

                ConvertStraightToSmartQuotes(application.ActiveDocument.Range());

                foreach (Footnote footnote in application.ActiveDocument.Footnotes)
                {
                    ConvertStraightToSmartQuotes(footnote.Range);
                }

                foreach (Endnote endnote in application.ActiveDocument.Endnotes)
                {
                    ConvertStraightToSmartQuotes(endnote.Range);
                }
                
                // The SEQ fields are handled after the text passes. ToList fixes the set of fields
                // before any text is changed.
                foreach (var field in application.ActiveDocument.Content.Fields.Cast<Field>().Where(x => x.Type == WdFieldType.wdFieldSequence).ToList())
                {
                    // Duplicate gives a separate Range, so collapsing and moving it leaves the
                    // field's own code range alone. Collapsing to the code's end, then MoveEnd by
                    // 2 and MoveStart by 1, leaves exactly the second character after the code. If
                    // that character is an opening curly double quote, it becomes a closing one.
                    var fieldCode = field.Code.Duplicate;
                    fieldCode.Collapse(WdCollapseDirection.wdCollapseEnd);
                    fieldCode.MoveEnd(WdUnits.wdCharacter, 2);
                    fieldCode.MoveStart(WdUnits.wdCharacter, 1);
                    if (fieldCode.Text == "“")
                    {
                        fieldCode.Text = "”";
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
            finally
            {
                application.Options.AutoFormatAsYouTypeReplaceQuotes = replaceValue;
                application.ScreenUpdating = true;

                if (ThisAddIn.Instance.IsFunctionForLogging("ScreenUpdating"))
                {
                    Logger.Log("Enabled Screen Updating (QuotationMarks.xaml.cs > ConvertStraightToSmartQuotes)");
                }
            }
        }

        /// <summary>
        /// The pattern matches straight quotes and replaces each with itself. The change to curly
        /// comes only from the AutoFormat option the wrapper switched on, so calling this without
        /// that option leaves the text as it was.
        /// </summary>
        private static void ConvertStraightToSmartQuotes(Range rng)
        {
            rng.Find.ClearFormatting();
            rng.Find.Replacement.ClearFormatting();

            rng.Find.Wrap = WdFindWrap.wdFindContinue;
            rng.Find.Forward = true;
            rng.Find.Format = false;
            rng.Find.MatchCase = false;
            rng.Find.MatchWholeWord = false;
            rng.Find.MatchWildcards = true;

            //Double Quotes
            rng.Find.Text = @"[""""]";
            // In the verbatim pattern above, each doubled quote is one straight double quote, so
            // the set holds only that character. The single-quote set below likewise holds only
            // the apostrophe.
            rng.Find.Replacement.Text = "\"";
            rng.Find.Execute(Replace: WdReplace.wdReplaceAll);

            //Single Quotes
            rng.Find.Text = @"['']";
            rng.Find.Replacement.Text = "'";
            rng.Find.Execute(Replace: WdReplace.wdReplaceAll);
        }

        /// <summary>
        /// The save, switch, walk and restore are the same as in the smart-to-straight wrapper,
        /// here with the chevron worker.
        /// </summary>
        private static void ConvertSmartQuotesToChevronQuotes(Application application)
        {
            var replaceValue = application.Options.AutoFormatAsYouTypeReplaceQuotes;
            application.ScreenUpdating = false;

            try
            {
                if (ThisAddIn.Instance.IsFunctionForLogging("ScreenUpdating"))
                {
                    Logger.Log("Disabled Screen Updating (QuotationMarks.xaml.cs > ConvertSmartQuotesToChevronQuotes)");
                }

                application.Options.AutoFormatAsYouTypeReplaceQuotes = false;

                ConvertSmartQuotesToChevronQuotes(application.ActiveDocument.Range());
                foreach (Footnote footnote in application.ActiveDocument.Footnotes)
                {
                    ConvertSmartQuotesToChevronQuotes(footnote.Range);
                }
                foreach (Endnote endnote in application.ActiveDocument.Endnotes)
                {
                    ConvertSmartQuotesToChevronQuotes(endnote.Range);
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
            finally
            {
                application.Options.AutoFormatAsYouTypeReplaceQuotes = replaceValue;
                application.ScreenUpdating = true;

                if (ThisAddIn.Instance.IsFunctionForLogging("ScreenUpdating"))
                {
                    Logger.Log("Enabled Screen Updating (QuotationMarks.xaml.cs > ConvertSmartQuotesToChevronQuotes)");
                }
            }
        }

        /// <summary>
        /// Only curly double quotes are converted; ‘ and ’ are left as they are.
        /// </summary>
        private static void ConvertSmartQuotesToChevronQuotes(Range rng)
        {
            rng.Find.ClearFormatting();
            rng.Find.Replacement.ClearFormatting();

            rng.Find.Wrap = WdFindWrap.wdFindContinue;
            rng.Find.Forward = true;
            rng.Find.Format = false;
            rng.Find.MatchCase = false;
            rng.Find.MatchWholeWord = false;
            rng.Find.MatchWildcards = true;

            //Left Double Quote
            rng.Find.Text = @"[“]";
            // The opening mark becomes « followed by a no-break space ('\x00A0'), which keeps the
            // space attached to the mark at line breaks. For example, “mot” becomes « + no-break
            // space + mot + no-break space + ».
            rng.Find.Replacement.Text = string.Format("{0}{1}", '\x00AB', '\x00A0');
            rng.Find.Execute(Replace: WdReplace.wdReplaceAll);

            //Right Double Quote
            rng.Find.Text = @"[”]";
            // The closing mark gets its no-break space before the », mirroring the opening mark.
            rng.Find.Replacement.Text = string.Format("{0}{1}", '\x00A0', '\x00BB');
            rng.Find.Execute(Replace: WdReplace.wdReplaceAll);
        }

        private static void ConvertChevronToSmartQuotes(Application application)
        {
            var replaceValue = application.Options.AutoFormatAsYouTypeReplaceQuotes;
            application.ScreenUpdating = false;

            try
            {
                if (ThisAddIn.Instance.IsFunctionForLogging("ScreenUpdating"))
                {
                    Logger.Log("Disabled Screen Updating (QuotationMarks.xaml.cs > ConvertChevronToSmartQuotes)");
                }

                application.Options.AutoFormatAsYouTypeReplaceQuotes = false;

                ConvertChevronToSmartQuotes(application.ActiveDocument.Range());
                foreach (Footnote footnote in application.ActiveDocument.Footnotes)
                {
                    ConvertChevronToSmartQuotes(footnote.Range);
                }
                foreach (Endnote endnote in application.ActiveDocument.Endnotes)
                {
                    ConvertChevronToSmartQuotes(endnote.Range);
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
            finally
            {
                application.Options.AutoFormatAsYouTypeReplaceQuotes = replaceValue;
                application.ScreenUpdating = true;

                if (ThisAddIn.Instance.IsFunctionForLogging("ScreenUpdating"))
                {
                    Logger.Log("Enabled Screen Updating (QuotationMarks.xaml.cs > ConvertChevronToSmartQuotes)");
                }
            }
        }

        /// <summary>
        /// The passes run in the order shown. The mark-plus-no-break-space pairs that
        /// ConvertSmartQuotesToChevronQuotes writes are replaced first, taking their spaces with
        /// them, and lone « and » are caught afterwards. For example, « + NBSP + mot + NBSP + »
        /// gives “mot”, and «mot» also gives “mot”. With the order reversed, the no-break spaces
        /// would stay in the text.
        /// </summary>
        private static void ConvertChevronToSmartQuotes(Range rng)
        {
            rng.Find.ClearFormatting();
            rng.Find.Replacement.ClearFormatting();

            rng.Find.Wrap = WdFindWrap.wdFindContinue;
            rng.Find.Forward = true;
            rng.Find.Format = false;
            rng.Find.MatchCase = false;
            rng.Find.MatchWholeWord = false;
            rng.Find.MatchWildcards = true;

            //First opened quote
            rng.Find.Text = string.Format("{0}{1}", '\x00AB', '\x00A0');
            rng.Find.Replacement.Text = '“'.ToString();
            rng.Find.Execute(Replace: WdReplace.wdReplaceAll);

            //First closed quote
            rng.Find.Text = string.Format("{0}{1}", '\x00A0', '\x00BB');
            rng.Find.Replacement.Text = '”'.ToString();
            rng.Find.Execute(Replace: WdReplace.wdReplaceAll);

            //Second opened quote
            rng.Find.Text = string.Format("{0}", '\x00AB');
            // Chevrons written without a no-break space still become curly quotes here. An
            // ordinary space next to such a mark stays in the text.
            rng.Find.Replacement.Text = '“'.ToString();
            rng.Find.Execute(Replace: WdReplace.wdReplaceAll);

            //Second closed quote
            rng.Find.Text = string.Format("{0}", '\x00BB');
            rng.Find.Replacement.Text = '”'.ToString();
            rng.Find.Execute(Replace: WdReplace.wdReplaceAll);
        }

        private static void ConvertChevronToStraightQuotes(Application application)
        {
            var replaceValue = application.Options.AutoFormatAsYouTypeReplaceQuotes;
            application.ScreenUpdating = false;

            try
            {
                if (ThisAddIn.Instance.IsFunctionForLogging("ScreenUpdating"))
                {
                    Logger.Log("Disabled Screen Updating (QuotationMarks.xaml.cs > ConvertChevronToStraightQuotes)");
                }

                // Turned off so that the straight quotes written by the passes below stay
                // straight.
                application.Options.AutoFormatAsYouTypeReplaceQuotes = false;

                ConvertChevronToStraightQuotes(application.ActiveDocument.Range());
                foreach (Footnote footnote in application.ActiveDocument.Footnotes)
                {
                    ConvertChevronToStraightQuotes(footnote.Range);
                }
                foreach (Endnote endnote in application.ActiveDocument.Endnotes)
                {
                    ConvertChevronToStraightQuotes(endnote.Range);
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
            finally
            {
                application.Options.AutoFormatAsYouTypeReplaceQuotes = replaceValue;
                application.ScreenUpdating = true;

                if (ThisAddIn.Instance.IsFunctionForLogging("ScreenUpdating"))
                {
                    Logger.Log("Enabled Screen Updating (QuotationMarks.xaml.cs > ConvertChevronToStraightQuotes)");
                }
            }
        }

        /// <summary>
        /// These are the same four passes as the chevron-to-smart worker, but each writes a
        /// straight double quote. Opening and closing marks alike become ", and the paired no-break
        /// spaces are removed along with them.
        /// </summary>
        private static void ConvertChevronToStraightQuotes(Range rng)
        {
            rng.Find.ClearFormatting();
            rng.Find.Replacement.ClearFormatting();

            rng.Find.Wrap = WdFindWrap.wdFindContinue;
            rng.Find.Forward = true;
            rng.Find.Format = false;
            rng.Find.MatchCase = false;
            rng.Find.MatchWholeWord = false;
            rng.Find.MatchWildcards = true;

            //First opened quote
            rng.Find.Text = string.Format("{0}{1}", '\x00AB', '\x00A0');
            rng.Find.Replacement.Text = "\"";
            rng.Find.Execute(Replace: WdReplace.wdReplaceAll);

            //First closed quote
            rng.Find.Text = string.Format("{0}{1}", '\x00A0', '\x00BB');
            rng.Find.Replacement.Text = "\"";
            rng.Find.Execute(Replace: WdReplace.wdReplaceAll);

            //Second opened quote
            rng.Find.Text = string.Format("{0}", '\x00AB');
            rng.Find.Replacement.Text = "\"";
            rng.Find.Execute(Replace: WdReplace.wdReplaceAll);

            //Second closed quote
            rng.Find.Text = string.Format("{0}", '\x00BB');
            rng.Find.Replacement.Text = "\"";
            rng.Find.Execute(Replace: WdReplace.wdReplaceAll);
        }
    }
}
