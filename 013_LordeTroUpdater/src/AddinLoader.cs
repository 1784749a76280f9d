/*
 * Attaches to a running Word instance over COM and turns one COM add-in's connection on or off, so
 * the add-in can be unloaded before it is reinstalled and loaded again afterwards.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;

namespace LordeTro.Updater
{
    public class AddinLoader
    {
        private Application word;

        public AddinLoader()
        {
            try
            {
                // Throws COMException when no Word instance is running; the field then stays null
                // and LoadUnloadAddin does nothing.
                Object obj = Marshal.GetActiveObject("Word.Application");
                word = (Application)obj;
            }
            catch (COMException ex)
            { Logger.LogException(ex); }
        }

        public void LoadUnloadAddin(bool load)
        {
            var AddinName = ConfigSettings.AddinName;

            if (word != null)
            {
                foreach (COMAddIn comAddIn in word.COMAddIns)
                {
                    if (comAddIn.ProgId.ToLower() == "soldeto")
                    {
                        comAddIn.Connect = load;
                    }
                }
            }
        }
    }
}
