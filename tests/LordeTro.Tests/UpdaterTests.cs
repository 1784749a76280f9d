/*
 * Drives the add-in updater in a controlled test environment. Environment variables point its MSI
 * and scheduled-task folders into a temporary work folder, a loopback HttpListener serves whatever
 * files a test puts in Served, and registry values together with State.json describe the user and
 * the installed add-in. The static constructor sets all of this up once. xUnit builds a new
 * instance for each test and calls Dispose after it, which clears the served files, the state
 * files, the registry key and any created folders, so tests do not see each other's leftovers.
 */
using LordeTro.Updater;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using Xunit;

// The installed add-in's SoldeTo.dll in these tests is a copy of this assembly.
[assembly: AssemblyFileVersion("2.1.0.0")]

namespace LordeTro.Tests
{
    public class UpdaterTests : IDisposable
    {
        /// <summary>
        /// The per-user settings key. Tests that need another user's hive swap HKEY_CURRENT_USER
        /// for HKEY_USERS plus Sid.
        /// </summary>
        const string KeyFolder = @"HKEY_CURRENT_USER\Software\Velviren\SoldeTo";
        const string Sid = "S-1-5-21-1000";
        const string UpgradeCode = "{6F2A0C1E-0000-4000-8000-000000000001}";
        static readonly string ExeFolder = Path.GetDirectoryName(typeof(Repository).Assembly.Location);
        static readonly string Work = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        /// <summary>
        /// A text file of installed products, one upgrade code and product code per line separated
        /// by a space, as the upgrade-code test writes it.
        /// </summary>
        static readonly string Installed = Path.Combine(Work, "msi", "installed.txt");
        /// <summary>
        /// Maps a request path without its leading slash to the body served for it. Paths not in
        /// the map get 404.
        /// </summary>
        static readonly Dictionary<string, string> Served = new Dictionary<string, string>();
        static readonly HttpListener Server = new HttpListener();
        string addinFolder;

        static UpdaterTests()
        {
            Environment.SetEnvironmentVariable("MSI_FOLDER", Path.Combine(Work, "msi"));
            Environment.SetEnvironmentVariable("TASKS_FOLDER", Path.Combine(Work, "tasks"));
            Environment.SetEnvironmentVariable("PATH", ExeFolder + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
            if (Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH") == null)
                Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Work, "registry"));
            // Binding to port 0 lets the system choose a free loopback port, which is read back
            // and released so that the HttpListener can claim it.
            var port = new TcpListener(IPAddress.Loopback, 0);
            port.Start();
            var url = $"http://127.0.0.1:{((IPEndPoint)port.LocalEndpoint).Port}/";
            port.Stop();
            Server.Prefixes.Add(url);
            Server.Start();
            Task.Run(Serve);
            // Stored without the trailing slash. The assertion below expects
            // ConfigSettings.UpdateUrl to add the slash back.
            Registry.SetValue(KeyFolder, "UpdateUrl", url.TrimEnd('/'));
            Assert.Equal(url, ConfigSettings.UpdateUrl);
        }

        static void Serve()
        {
            while (true)
            {
                // GetContext blocks until a request arrives, and the loop runs for the life of the
                // test process.
                var context = Server.GetContext();
                if (Served.TryGetValue(context.Request.Url.AbsolutePath.TrimStart('/'), out var text))
                {
                    var bytes = Encoding.UTF8.GetBytes(text);
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                }
                else
                    context.Response.StatusCode = 404;
                // Closing the response sends it, with either the body or the 404 status.
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            Served.Clear();
            File.Delete(Path.Combine(ExeFolder, "State.json"));
            File.Delete(Path.Combine(ExeFolder, "LastUpdateAttemps.json"));
            // Passing false means no error is raised when the key was never created.
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\Velviren\SoldeTo", false);
            foreach (var folder in new[] { Path.Combine(Work, "msi"), Path.Combine(Work, "tasks"), addinFolder })
                if (folder != null && Directory.Exists(folder))
                    Directory.Delete(folder, true);
        }

        /// <summary>
        /// A text file with UpgradeCode and ProductCode lines, which MSIUninstaller.GetUpgradeCode
        /// is expected to read back.
        /// </summary>
        static string Package(string productCode) => $"UpgradeCode={UpgradeCode}\nProductCode={productCode}\n";

        static void EnableAutoUpdate(int value = 1)
        {
            // The state file names Sid as the current user, so the updater reads AutoUpdate from
            // that user's hive.
            new UpdaterState(null) { CurrentUserSID = Sid }.SaveState();
            // An int, so a REG_DWORD, as the installer's custom action writes it.
            Registry.SetValue(KeyFolder.Replace("HKEY_CURRENT_USER", $@"HKEY_USERS\{Sid}"), "AutoUpdate", value);
        }

        void InstallAddin()
        {
            // The manifest's pattern drops the leading "/" of a Unix path, so the add-in's folder is named relative to the working folder.
            addinFolder = "addin-" + Path.GetRandomFileName();
            Directory.CreateDirectory(addinFolder);
            File.Copy(typeof(UpdaterTests).Assembly.Location, Path.Combine(addinFolder, "SoldeTo.dll"));
            // Word finds the add-in through this Manifest value. The |vstolocal suffix follows the
            // file URL.
            Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Office\Word\Addins\SoldeTo", "Manifest", $"file:///{addinFolder}/SoldeTo.vsto|vstolocal");
        }

        [Fact]
        public void NewMsiIsSavedBesideTheUpdater()
        {
            Served["WordLX.Installer.2.2.0.0.msi"] = Package("{NEW}");
            // The file name is built from the version, and the download lands in the updater's own
            // folder.
            var file = Repository.DownloadNewMsi("2.2.0.0");
            Assert.Equal(Path.Combine(ExeFolder, "WordLX.Installer.2.2.0.0.msi"), file);
            Assert.Equal(Package("{NEW}"), File.ReadAllText(file));
            // Deleted here because Dispose does not clean MSI files beside the updater.
            File.Delete(file);
        }

        [Fact]
        public void NothingIsDownloadedWhenTheServerHasNoFile()
        {
            // Served is empty, so every request gets 404: no version and no MSI are returned, and
            // no partial file is left behind.
            Assert.Null(Repository.GetOnlineVersion());
            Assert.Null(Repository.DownloadNewMsi("2.2.0.0"));
            Assert.False(File.Exists(Path.Combine(ExeFolder, "WordLX.Installer.2.2.0.0.msi")));
        }

        [Fact]
        public void AutoUpdateFollowsTheInstallersValueForTheStateFilesUser()
        {
            // With no state file yet, auto-update reads as off.
            Assert.False(Repository.IsAutoUpdateEnabled());
            EnableAutoUpdate();
            Assert.True(Repository.IsAutoUpdateEnabled());
            EnableAutoUpdate(0);
            Assert.False(Repository.IsAutoUpdateEnabled());
        }

        [Fact]
        public void LocalVersionIsTheInstalledAddinsFileVersion()
        {
            InstallAddin();
            Assert.Equal("2.1.0.0", Repository.GetLocalVersion());
        }

        [Fact]
        public void StartRegistersTheScheduledTaskOnce()
        {
            var task = Path.Combine(Work, "tasks", "Word LX Updater.task");
            // The first check registers the task as a file in TASKS_FOLDER and records version
            // 1.0.1 in the state. It returns null because auto-update is off.
            Assert.Null(UpdateCheck.GetVersionToDownload());
            Assert.Contains("Exec: " + typeof(Repository).Assembly.Location, File.ReadAllLines(task));
            Assert.Equal("1.0.1", UpdaterState.ReadState().ScheduledTaskVersion);

            File.Delete(task);
            // With the task file gone, a second check does not register the task again.
            UpdateCheck.GetVersionToDownload();
            Assert.False(File.Exists(task));
        }

        [Fact]
        public void LoggerAppendsToTheDaysFile()
        {
            var message = Guid.NewGuid().ToString();
            Logger.Log(message);
            // Log files are named by the local date in yyyy.MM.dd form, under Logs beside the
            // updater.
            Assert.Contains(message, File.ReadAllText(Path.Combine(ExeFolder, "Logs", DateTime.Now.ToString("yyyy.MM.dd") + ".txt")));
        }

        [Theory]
        [InlineData("2.2.0.0", "2.2.0.0")]
        [InlineData("2.1.0.0", null)]
        public void OnlyANewerOnlineVersionIsDownloaded(string onlineVersion, string expected)
        {
            EnableAutoUpdate();
            InstallAddin();
            Served["Version.txt"] = onlineVersion + "\r\n";
            Assert.Equal(expected, UpdateCheck.GetVersionToDownload());
        }

        [Fact]
        public void NoUpdateWhenAutoUpdateIsOff()
        {
            EnableAutoUpdate(0);
            InstallAddin();
            Served["Version.txt"] = "2.2.0.0";
            Assert.Null(UpdateCheck.GetVersionToDownload());
        }

        [Fact]
        public void AnUpdateIsTriedTwiceAtMost()
        {
            EnableAutoUpdate();
            InstallAddin();
            Served["Version.txt"] = "2.2.0.0";
            // The same newer version is offered on two checks and then withheld. A still newer
            // version is offered again.
            Assert.Equal("2.2.0.0", UpdateCheck.GetVersionToDownload());
            Assert.Equal("2.2.0.0", UpdateCheck.GetVersionToDownload());
            Assert.Null(UpdateCheck.GetVersionToDownload());
            Served["Version.txt"] = "2.3.0.0";
            Assert.Equal("2.3.0.0", UpdateCheck.GetVersionToDownload());
        }

        [Fact]
        public void TheInstalledProductIsFoundByThePackagesUpgradeCode()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Installed));
            var package = Path.Combine(Work, "msi", "WordLX.Installer.2.2.0.0.msi");
            File.WriteAllText(package, Package("{NEW}"));
            // The first line's upgrade code differs from the package's, so only the second line's
            // product code should match.
            File.WriteAllText(Installed, $"{{6F2A0C1E-0000-4000-8000-0000000000FF}} {{OTHER}}\n{UpgradeCode} {{OLD}}\n");

            var upgradeCode = MSIUninstaller.GetUpgradeCode(package);
            Assert.Equal(UpgradeCode, upgradeCode);
            Assert.Equal("{OLD}", MSIUninstaller.GetProductCode(upgradeCode));
            File.Delete(Installed);
            // Without the installed-products file, no product code is found.
            Assert.Null(MSIUninstaller.GetProductCode(upgradeCode));
        }

        [Fact]
        public void SavedSettingsAreRestoredOverWhatTheInstallLeft()
        {
            Registry.SetValue(KeyFolder, "LicenseKey", "KEY-1");
            Registry.SetValue(KeyFolder, "WebApiUrl", "http://127.0.0.1:1/api");
            // Captured before the uninstall. Email was never set, so restoring leaves it absent.
            var values = Repository.GetRegistryValues(new List<string> { "Email", "LicenseKey", "UpdateUrl", "WebApiUrl" });

            // The uninstall takes the old values with it; the new install writes its own.
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\Velviren\SoldeTo");
            Registry.SetValue(KeyFolder, "LicenseKey", "KEY-2");
            // The restored values overwrite the license key that the new install wrote.
            Repository.RestoreRegistryKeys(values);

            Assert.Equal("KEY-1", Registry.GetValue(KeyFolder, "LicenseKey", null));
            Assert.Equal("http://127.0.0.1:1/api", Registry.GetValue(KeyFolder, "WebApiUrl", null));
            Assert.Null(Registry.GetValue(KeyFolder, "Email", null));
        }

        [Fact]
        public void SavedSettingsOfTheSignedInUserAreRestoredToTheirHive()
        {
            // Run as SYSTEM, the updater's own HKEY_CURRENT_USER is not the user's; State.json names the user.
            var userKeyFolder = KeyFolder.Replace("HKEY_CURRENT_USER", $@"HKEY_USERS\{Sid}");
            // With State.json naming Sid, both capture and restore use that user's hive, and
            // HKEY_CURRENT_USER gets nothing.
            new UpdaterState(null) { CurrentUserSID = Sid }.SaveState();
            Registry.SetValue(userKeyFolder, "WebApiUrl", "http://127.0.0.1:1/api");
            var values = Repository.GetRegistryValues(new List<string> { "WebApiUrl" });

            Registry.SetValue(userKeyFolder, "WebApiUrl", "http://127.0.0.1:2/api");
            Repository.RestoreRegistryKeys(values);

            Assert.Equal("http://127.0.0.1:1/api", Registry.GetValue(userKeyFolder, "WebApiUrl", null));
            Assert.Null(Registry.GetValue(KeyFolder, "WebApiUrl", null));
        }
    }
}
