/*
 * Exercises PrinterSettingsApis from the command line. It applies one DEVMODE property to a
 * printer, reads the printer's DEVMODE back, and prints its fields beside the duplex and colour
 * getters, so the value that was set can be compared with what the driver kept.
 */
using PrinterApis;
using PrinterApis.WinNative;
using System;
using System.Runtime.InteropServices;

namespace PrinterSettings
{
    /// <summary>
    /// Sets one DEVMODE property of a named printer and prints the settings read back:
    /// PrinterSettings.exe "printer name" orientation|papersize|copies|nup|duplex|color value
    /// </summary>
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length != 3)
            {
                Console.WriteLine("usage: PrinterSettings.exe <printer> orientation|papersize|copies|nup|duplex|color <value>");
                return 2;
            }
            string printer = args[0], error;
            // Parsing ignores case, so "Duplex" and "duplex" name the same DM member; an unknown
            // name throws rather than printing the usage text.
            var property = (DM)Enum.Parse(typeof(DM), args[1], true);

            bool set = PrinterSettingsApis.SetPrinterProperty(printer, property, long.Parse(args[2]), out error);
            Console.WriteLine("Set {0} = {1}: {2} {3}", property, args[2], set, error);

            IntPtr devMode = PrinterSettingsApis.GetDevMode(printer, out error);
            if (devMode == IntPtr.Zero)
            {
                Console.WriteLine("GetDevMode: " + error);
                return 1;
            }
            // The DEVMODE is copied into a managed struct before its block is freed, so only that
            // copy is read afterwards.
            var dm = (DEVMODE)Marshal.PtrToStructure(devMode, typeof(DEVMODE));
            Marshal.FreeCoTaskMem(devMode);
            Console.WriteLine("{0}: fields {1}", dm.dmDeviceName, dm.dmFields);
            Console.WriteLine("orientation {0}, paper size {1}, copies {2}, pages per sheet {3}, colour {4}, duplex {5}",
                dm.dmOrientation, dm.dmPaperSize, dm.dmCopies, dm.dmNup, dm.dmColor, dm.dmDuplex);
            Console.WriteLine("GetPrinterDuplex: {0} {1}", PrinterSettingsApis.GetPrinterDuplex(printer, out error), error);
            Console.WriteLine("GetPrinterColor: {0} {1}", PrinterSettingsApis.GetPrinterColor(printer, out error), error);
            Console.WriteLine("has duplex: {0}, has colour: {1}",
                PrinterSettingsApis.GetPrinterHasDuplex(printer), PrinterSettingsApis.GetPrinterHasColor(printer));
            // The exit code reflects only the set: a failed set still returns 1 even when the
            // read-back succeeds.
            return set ? 0 : 1;
        }
    }
}
