// Stands in for Office's LanguageSettings (Microsoft.Office.Core): the languages the host runs in, as
// Windows language ids, taken from the machine's culture settings.
using System.Globalization;

namespace Microsoft.Office.Core
{
    public enum MsoAppLanguageID { msoLanguageIDInstall = 1, msoLanguageIDUI = 2, msoLanguageIDHelp = 3, msoLanguageIDExeMode = 4, msoLanguageIDUIPrevious = 5 }

    public class LanguageSettings
    {
        public int this[MsoAppLanguageID Id] => Id == MsoAppLanguageID.msoLanguageIDUI || Id == MsoAppLanguageID.msoLanguageIDHelp
            ? CultureInfo.CurrentUICulture.LCID
            : CultureInfo.InstalledUICulture.LCID;
    }
}

namespace Microsoft.Office.Interop.Word
{
}
