/*
 * Runs one update of the add-in when the window loads. It downloads the requested installer,
 * unloads the add-in from Word, removes the installed version and installs the new package. It
 * then restores saved user registry values, reloads the add-in, deletes the installer and closes
 * the window. The work runs on a background task, while SetStatus shows each step in Progress and
 * logs it. Each external process is awaited before the next step begins.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace LordeTro.Updater
{
    public partial class MainWindow
    {
        /// <summary>
        /// Names of the values read from the user key before the reinstall and written back after
        /// it.
        /// </summary>
        List<string> RegistryKeys = new List<string> { "Email", "LicenseKey", "UpdateUrl", "WebApiUrl" };
        public MainWindow()
        {
            InitializeComponent();
        }

        private void SetStatus(string status)
        {
            // Dispatcher.Invoke is needed because DownloadAndInstallAddin runs on a thread-pool
            // thread, and Progress can only be changed on the UI thread.
            this.Dispatcher.Invoke(() => 
            { 
                Progress.Text = status; 
                Logger.Log(status); 
            });
        }

        private async void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Without a requested version nothing is downloaded and the window closes at once.
                if (App.VersionToDownload != null)
                {
                    SetStatus("Downloading...");
                    await Task.Run(() =>
                    {
                        DownloadAndInstallAddin();
                    });
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }

            // Reached after success and after a logged exception alike, so the window closes in
            // both cases.
            Close();
        }

        public void DownloadAndInstallAddin()
        {
            var newVersionFile = Repository.DownloadNewMsi(App.VersionToDownload);
            // A null path means the download or the replacement of the local file failed; nothing
            // has been unloaded or uninstalled at that point.
            if (newVersionFile != null)
            {
                var addinLoader = new AddinLoader();

                SetStatus("Unloading Addin...");
                // The add-in stays unloaded through the uninstall, install and registry restore,
                // and is loaded again only after them.
                addinLoader.LoadUnloadAddin(false);

                // Read before uninstalling so the same values can be written back once the new
                // package is installed.
                var registryValues = Repository.GetRegistryValues(RegistryKeys);

                SetStatus("Uninstalling current version...");
                // The upgrade code comes from the new package. GetProductCode uses it to find the
                // installed product that shares it, and msiexec /x then removes that product in
                // passive mode.
                var upgradeCode = MSIUninstaller.GetUpgradeCode(newVersionFile);
                if (!string.IsNullOrWhiteSpace(upgradeCode))
                {
                    var productCode = MSIUninstaller.GetProductCode(upgradeCode);
                    if (!string.IsNullOrWhiteSpace(productCode))
                    {
                        Process uninstallProcess = new Process();
                        ProcessStartInfo uninstallInfo = new ProcessStartInfo
                        {
                            FileName = "msiexec.exe",
                            Arguments = $"/x {productCode} /passive",
                            CreateNoWindow = true
                        };
                        uninstallProcess.StartInfo = uninstallInfo;
                        uninstallProcess.Start();
                        uninstallProcess.WaitForExit();
                    }
                }

                SetStatus("Installing new version...");
                Process installProcess = new Process();
                ProcessStartInfo installInfo = new ProcessStartInfo
                {
                    FileName = newVersionFile,
                    Arguments = "/passive",
                    CreateNoWindow = true
                };
                installProcess.StartInfo = installInfo;
                installProcess.Start();
                installProcess.WaitForExit();

                SetStatus("Restoring Registry Values...");
                Repository.RestoreRegistryKeys(registryValues);

                SetStatus("Reloading Addin...");
                addinLoader.LoadUnloadAddin(true);

                SetStatus("Deleting installation file...");
                TryDeleteInstallationFile(newVersionFile);
            }
        }

        /// <summary>
        /// Tries the delete up to three times, waiting 10 seconds and then 30 seconds after an
        /// IOException. A third failure propagates to Window_Loaded, where it is logged.
        /// </summary>
        private void TryDeleteInstallationFile(string fileName)
        {
            try
            {
                File.Delete(fileName);
            }
            catch (IOException)
            {
                Thread.Sleep(10 * 1000);
                try
                {
                    File.Delete(fileName);
                }
                catch (IOException)
                {
                    Thread.Sleep(30 * 1000);
                    File.Delete(fileName);
                }
            }
        }
    }
}
