using System;
using System.Collections;
using System.Configuration.Install;
using System.IO;
using System.Linq;
using LordeTro.Installer.CustomAction;
using Microsoft.Win32;
using Xunit;

namespace LordeTro.Tests
{
    public class InstallerTests
    {
        static InstallerTests()
        {
            // Mono's registry is files: keep the tests' hives out of the user's own store.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
            // The console session is the one this test process leads, wherever the runner's own session leader is.
            Environment.SetEnvironmentVariable("WTS_CONSOLE_SESSION", ConsoleSession);
        }

        private static readonly string ConsoleSession = System.Diagnostics.Process.GetCurrentProcess().Id.ToString();

        // Runs Install as the installer does, with a LICENSEKEY of its own, and returns the user's
        // Software\Velviren\SoldeTo key that holds that key afterwards (null when no user has it).
        private static RegistryKey Install(params string[] nameValues)
        {
            var licenseKey = Guid.NewGuid().ToString();
            var action = new CustomAction { Context = new InstallContext() };
            action.Context.Parameters["LICENSEKEY"] = licenseKey;
            for (int i = 0; i < nameValues.Length; i += 2)
                action.Context.Parameters[nameValues[i]] = nameValues[i + 1];
            action.Install(new Hashtable());
            return Registry.Users.GetSubKeyNames()
                .Select(sid => Registry.Users.OpenSubKey(sid + @"\Software\Velviren\SoldeTo"))
                .FirstOrDefault(key => key != null && (string)key.GetValue("LicenseKey") == licenseKey);
        }

        [Fact]
        public void Install_WritesTheParametersIntoTheConsoleUsersHive()
        {
            var log = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "setup.log");
            Directory.CreateDirectory(Path.GetDirectoryName(log));

            var key = Install("MSILOGFILE", log, "UPDATEURL", "http://127.0.0.1:8080/", "WEBSERVICEURL", "http://127.0.0.1:8081/api/", "AUTOUPDATE", "1");

            Assert.NotNull(key);
            Assert.Equal("http://127.0.0.1:8080/", key.GetValue("UpdateUrl"));
            Assert.Equal("http://127.0.0.1:8081/api/", key.GetValue("WebApiUrl"));
            Assert.Equal(RegistryValueKind.DWord, key.GetValueKind("AutoUpdate"));
            Assert.Equal(1, key.GetValue("AutoUpdate"));
            Assert.Contains("sid is S-1-", File.ReadAllText(Path.ChangeExtension(log, null) + "-WordLX-CustomAction.log"));
        }

        [Fact]
        public void Install_TbParametersWinOverThePlainOnes()
        {
            var key = Install("UPDATEURL", "http://a/", "UPDATEURL_TB", "http://b/", "WEBSERVICEURL", "http://c/", "WEBSERVICEURL_TB", "http://d/");

            Assert.Equal("http://b/", key.GetValue("UpdateUrl"));
            Assert.Equal("http://d/", key.GetValue("WebApiUrl"));
        }

        [Fact]
        public void Install_StoresAutoUpdateOnlyWhenItIsANumber()
        {
            Assert.Equal(7, Install("AUTOUPDATE", "7").GetValue("AutoUpdate"));
            Assert.Equal(7, Install("AUTOUPDATE", "yes").GetValue("AutoUpdate"));
        }

        [Fact]
        public void Install_WritesNoEmailUnlessEmailIsOn()
        {
            var key = Install("EMAIL", "off", "UPDATEURL", "http://e/");

            Assert.Null(key.GetValue("Email"));
            Assert.Equal("http://e/", key.GetValue("UpdateUrl"));
        }

        [Fact]
        public void Install_WritesNothingWithoutAConsoleUser()
        {
            // A session no process leads: the WTS stand-in finds no user there, as Windows does with no one logged on.
            Environment.SetEnvironmentVariable("WTS_CONSOLE_SESSION", int.MaxValue.ToString());
            try {
                Assert.Null(Install());
                Assert.Null(Registry.Users.OpenSubKey(@"Software\Velviren\SoldeTo"));
            }
            finally {
                Environment.SetEnvironmentVariable("WTS_CONSOLE_SESSION", ConsoleSession);
            }
        }
    }
}
