/*
 * At startup, stores the version UpdateCheck chooses to download in a static property; any
 * exception is logged instead, so the property stays null.
 */
using System;
using System.Windows;

namespace LordeTro.Updater
{
    public partial class App : Application
    {
        public static string VersionToDownload { get; private set; }

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            try
            {
                VersionToDownload = UpdateCheck.GetVersionToDownload();
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
        }
    }
}
