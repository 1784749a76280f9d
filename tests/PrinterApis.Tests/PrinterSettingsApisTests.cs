/*
 * Drives PrinterSettingsApis against printers declared in the SPOOLER_PRINTERS environment
 * variable: a property is set, then read back through a Get method or the raw DEVMODE. Errors come
 * back as a false result or a message in the out parameter. One test opens and closes printers
 * through the spooler library itself to check that GetDevMode releases its own handle.
 */
using PrinterApis;
using PrinterApis.WinNative;
using System;
using System.Runtime.InteropServices;
using Xunit;

namespace PrinterApis.Tests
{
    /// <summary>
    /// Runs the library on the spooler stand-in (stubs/Spooler) with one full printer and one that
    /// has neither duplex nor colour.
    /// </summary>
    public class PrinterSettingsApisTests
    {
        const string Office = "Office Laser", Label = "Label Printer";

        static PrinterSettingsApisTests()
        {
            // Entries are split by ';' and each is name|port|capabilities. Office lists all six
            // capabilities and Label only orientation and copies. The static constructor sets this
            // before any test touches the library.
            Environment.SetEnvironmentVariable("SPOOLER_PRINTERS",
                Office + "|LPT1:|orientation,papersize,copies,nup,duplex,color;" + Label + "|USB001|orientation,copies");
        }

        [Fact]
        public void SetDuplex_IsReadBack()
        {
            Assert.True(PrinterSettingsApis.SetPrinterProperty(Office, DM.Duplex, 2, out string error), error);
            Assert.Equal(2, PrinterSettingsApis.GetPrinterDuplex(Office, out error));
            Assert.Equal("", error);
        }

        [Fact]
        public void SetColor_IsReadBack()
        {
            Assert.True(PrinterSettingsApis.SetPrinterProperty(Office, DM.Color, 1, out string error), error);
            Assert.Equal(1, PrinterSettingsApis.GetPrinterColor(Office, out error));
            Assert.Equal("", error);
        }

        [Fact]
        public void SetOrientation_IsReadBack()
        {
            Assert.True(PrinterSettingsApis.SetPrinterProperty(Office, DM.Orientation, 2, out string error), error);
            // GetDevMode hands back unmanaged memory, so the test marshals it into a DEVMODE and
            // then frees it itself.
            IntPtr devMode = PrinterSettingsApis.GetDevMode(Office, out error);
            Assert.Equal(2, ((DEVMODE)Marshal.PtrToStructure(devMode, typeof(DEVMODE))).dmOrientation);
            Marshal.FreeCoTaskMem(devMode);
        }

        [DllImport("libspooler.so")] static extern int OpenPrinterA(string name, out IntPtr handle, IntPtr defaults);
        [DllImport("libspooler.so")] static extern int ClosePrinter(IntPtr handle);

        [Fact]
        public void GetDevMode_ClosesThePrinterItOpened()
        {
            Marshal.FreeCoTaskMem(PrinterSettingsApis.GetDevMode(Office, out string error));
            // The spooler numbers handles in order, so GetDevMode's handle is the one before the next.
            Assert.Equal(1, OpenPrinterA(Office, out IntPtr next, IntPtr.Zero));
            // The test expects 0 when it closes the earlier handle, meaning the spooler no longer
            // holds it open. The next line then closes the test's own handle.
            Assert.Equal(0, ClosePrinter(next - 1));
            ClosePrinter(next);
        }

        [Fact]
        public void UnknownPrinter_GivesFalseAndMessage()
        {
            Assert.False(PrinterSettingsApis.SetPrinterProperty("No Such Printer", DM.Copies, 2, out string error));
            Assert.StartsWith("Cannot open the printer", error);
            Assert.False(PrinterSettingsApis.GetPrinterHasDuplex("No Such Printer"));
        }

        [Fact]
        public void PropertyThePrinterLacks_IsRefused()
        {
            Assert.False(PrinterSettingsApis.SetPrinterProperty(Label, DM.Duplex, 2, out string error));
            Assert.StartsWith("You cannot modify the setting flag", error);
            // A read of a property the printer lacks also leaves a "You cannot modify" message in
            // error.
            PrinterSettingsApis.GetPrinterColor(Label, out error);
            Assert.StartsWith("You cannot modify", error);
            Assert.False(PrinterSettingsApis.GetPrinterHasColor(Label));
            Assert.True(PrinterSettingsApis.GetPrinterHasColor(Office));
        }
    }
}
