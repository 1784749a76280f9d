using System;
using System.Collections;
using System.Configuration.Install;
using LordeTro.Installer.CustomAction;
using Microsoft.Win32;

namespace InstallerHost
{
    /// <summary>
    /// Does the installer's part for 010: NAME=value pairs from the command line become the custom action's
    /// Context.Parameters (as Windows Installer's CustomActionData /NAME=[PROPERTY] does), Install runs, and the
    /// values then in each user's hive under Software\Velviren\SoldeTo are printed.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            var action = new CustomAction { Context = new InstallContext() };
            foreach (var arg in args) {
                var i = arg.IndexOf('=');
                action.Context.Parameters[arg.Substring(0, i)] = arg.Substring(i + 1);
            }
            action.Install(new Hashtable());

            foreach (var sid in Registry.Users.GetSubKeyNames()) {
                using (var key = Registry.Users.OpenSubKey(sid + @"\Software\Velviren\SoldeTo")) {
                    if (key == null)
                        continue;
                    Console.WriteLine(key.Name);
                    foreach (var name in key.GetValueNames())
                        Console.WriteLine("  " + name + " = " + key.GetValue(name) + " (" + key.GetValueKind(name) + ")");
                }
            }
        }
    }
}
