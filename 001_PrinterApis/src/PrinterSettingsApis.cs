using Microsoft.Win32;
using PrinterApis.WinNative;
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace PrinterApis
{
    /// <summary>
    /// Static wrappers over the spooler. Each method opens its own handle with PRINTER_ACCESS_USE
    /// and reports failure through errorMessage. An empty errorMessage is what callers such as
    /// GetPrinterHasDuplex read as success.
    /// </summary>
    public class PrinterSettingsApis
    {
        /// <summary>
        /// Capability indexes passed as the capability argument of GetDeviceCapabilities, not
        /// DEVMODE field flags. A result of 1 from DeviceCapabilities means the printer has the
        /// capability.
        /// </summary>
        const int DM_DUPLEX = 0x7;
        const int DM_COLORDEVICE = 0x20;

        /// <summary>
        /// These two flags are ORed together so the enumeration covers both locally installed
        /// printers and connections to shared printers.
        /// </summary>
        const int PRINTER_ENUM_LOCAL = 0x00000002;
        const int PRINTER_ENUM_CONNECTIONS = 0x00000004;

        /// <summary>
        /// Sets a printer property
        /// </summary>
        /// <param name="printerName">The name of the printer you want to set the property on</param>
        /// <param name="dmProperty">The property you want to change</param>
        /// <param name="dmPropertyValue">The value you wany to set to</param>
        /// <returns>True if the property was set successfully. Otherwiese, false and the error message will be set at errorMessage.</returns>
        public static bool SetPrinterProperty(string printerName, DM dmProperty, long dmPropertyValue, out string errorMessage)
        {
            // Set to empty first so that every path returning true leaves an empty message behind.
            errorMessage = string.Empty;

            bool iRetval = false;

            //Printer handle.
            IntPtr hPrinter;

            //Used in various API calls.
            int iRet;

            //A PRINTER_DEFAULTS structure used to request access to the printer.
            PRINTER_DEFAULTS pd = new PRINTER_DEFAULTS();

            //used in various API calls.
            PRINTER_INFO_9 pinfo = new PRINTER_INFO_9();

            //A DEVMODE structure used to store settings
            //for the printer.
            DEVMODE dm = new DEVMODE();

            int iNeeded = 0;
            int ipcbNeeded = 0;
            IntPtr iPinfo;
            IntPtr pDevModeOutput;

            //Set the printer access to use printer.
            pd.DesiredAccess = PRINTER_DEFAULTS_DesiredAccess.PRINTER_ACCESS_USE;

            //Get a handle to the specified printer.
            iRet = WinApis.OpenPrinter(printerName, out hPrinter, ref pd);

            // A zero return and a null handle are both treated as failure, so ClosePrinter is
            // never called on a handle that was not opened.
            if (iRet == 0 || hPrinter.ToInt64() == 0)
            {
                //Failed to obtain the printer handle.

                if (WinApis.GetLastError() == WinErrors.ERROR_ACCESS_DENIED)
                {
                    errorMessage = "Access denied -- See the article for more info.";
                }
                else
                {
                    errorMessage = "Cannot open the printer specified (make sure the printer name is correct).";
                }

                return false;
            }

            // Get the size of the DEVMODE structure.
            iRet = WinApis.DocumentProperties(IntPtr.Zero, hPrinter, printerName, IntPtr.Zero, IntPtr.Zero, 0);

            // Check the result of the API call.
            if (iRet < 0)
            {
                // The size call returns a negative value on failure, and nothing has been
                // allocated at this point.
                errorMessage = "Cannot get the size of the DEVMODE structure.";
                WinApis.ClosePrinter(hPrinter);

                return false;
            }

            // Add an extra 100 bytes to the buffer size.
            pDevModeOutput = Marshal.AllocCoTaskMem(iRet + 100);

            // The second "GET" to obtain the DEVMODE structure:
            iRet = WinApis.DocumentProperties(IntPtr.Zero, hPrinter, printerName, pDevModeOutput, IntPtr.Zero, DEVMODEfModes.DM_OUT_BUFFER);

            // Check the result of the API call.
            if (iRet < 0)
            {
                errorMessage = "Cannot get the DEVMODE structure.";
                WinApis.ClosePrinter(hPrinter);

                return false;
            }

            // Read the DEVMODE structure from the buffer.
            dm = (DEVMODE)Marshal.PtrToStructure(pDevModeOutput, dm.GetType());

            // Check if dmFields contains the requested flag. The printer driver may
            // not support changing the setting.
            if (!Convert.ToBoolean(dm.dmFields & dmProperty))
            {
                // dmFields lists only the members the driver honours. Writing a member that is not
                // listed would not take effect, so the method stops before changing anything.
                errorMessage = "You cannot modify the setting flag for this printer because it does not support the setting or the driver does not support setting it from the Windows API.";
                WinApis.ClosePrinter(hPrinter);

                return false;
            }
            // Every value is truncated to short. For example, 65537 is stored as 1. A dmProperty
            // that is not listed here leaves the DEVMODE as read, and the method still goes on to
            // save it.
            switch (dmProperty)
            {
                case DM.Orientation:
                    dm.dmOrientation = (short)dmPropertyValue;
                    break;
                case DM.PaperSize:
                    dm.dmPaperSize = (short)dmPropertyValue;
                    break;
                case DM.Copies:
                    dm.dmCopies = (short)dmPropertyValue;
                    break;
                case DM.NUP:
                    dm.dmNup = (short)dmPropertyValue;
                    break;
                case DM.Duplex:
                    dm.dmDuplex = (short)dmPropertyValue;
                    break;
                case DM.Color:
                    dm.dmColor = (short)dmPropertyValue;
                    break;
            }

            // This overwrites only the public DEVMODE part at the start of the buffer. Any
            // driver-private bytes that DocumentProperties wrote after it stay in place. The extra
            // 100 bytes give headroom beyond the reported size.
            Marshal.StructureToPtr(dm, pDevModeOutput, true);

            // Merge printer settings with devmode.
            iRet = WinApis.DocumentProperties(IntPtr.Zero, hPrinter, printerName, pDevModeOutput, pDevModeOutput, DEVMODEfModes.DM_IN_BUFFER | DEVMODEfModes.DM_OUT_BUFFER);

            // Check the result to the call.
            if (iRet < 0)
            {
                errorMessage = "Unable to set setting to this printer.";
                WinApis.ClosePrinter(hPrinter);

                return false;
            }

            // First time call for PRINTER_INFO structure to get the number of bytes
            // in the infformation. It is stored in iNeeded.
            WinApis.GetPrinter(hPrinter, 9, IntPtr.Zero, 0, ref iNeeded);

            // The sizing call is expected to return false because the buffer is empty. Only the
            // byte count it reports is used, and 0 means the printer could not be queried.
            if (iNeeded == 0)
            {
                errorMessage = "GetPrinter failed.";
                WinApis.ClosePrinter(hPrinter);

                return false;
            }

            // Allocate enough space for PRINTER_INFO_9 with an extra 100 bytes.
            iPinfo = Marshal.AllocCoTaskMem(iNeeded + 100);

            //Second time call The PRINTER_INFO_N structure to obtain printer
            //information, the third parameter must be more than 0.
            iRet = WinApis.GetPrinter(hPrinter, 9, iPinfo, iNeeded, ref ipcbNeeded) ? 1 : 0;
            // The result is converted to 1 or 0 so the same int variable can carry both the
            // DocumentProperties result and the Boolean results.
            if (iRet == 0)
            {
                errorMessage = "Unable to get shared printer settings.";
                WinApis.ClosePrinter(hPrinter);
                return false;
            }

            // Get the settings from the structure.
            pinfo = (PRINTER_INFO_9)Marshal.PtrToStructure(iPinfo, pinfo.GetType());
            // Level 9 carries only a DEVMODE pointer, so pointing it at the edited buffer is what
            // makes SetPrinter store the new defaults. The security descriptor field is zeroed so
            // that only the DEVMODE is applied.
            pinfo.pDevMode = pDevModeOutput;
            pinfo.pSecurityDescriptor = 0;

            // Write the structure back to the buffer.
            Marshal.StructureToPtr(pinfo, iPinfo, true);

            // Save the changes.
            iRet = WinApis.SetPrinter(hPrinter, 9, iPinfo, 0) ? 1 : 0;
            // A failed save still falls through so the handle is closed before returning.
            if (iRet == 0)
            {
                errorMessage = "Unable to set shared printer settings.";
            }

            // Nonzero means SetPrinter succeeded. That is the only case where true is returned.
            iRetval = Convert.ToBoolean(iRet);
            WinApis.ClosePrinter(hPrinter);

            return iRetval;
        }

        /// <summary>
        /// Writes the raw DEVMODE bytes straight into two per-user registry values named after the
        /// printer, bypassing the spooler. Registry.SetValue with a byte array stores a binary
        /// value and creates the keys if they are absent. This method reports no error.
        /// </summary>
        public static void SetPrinterDevMode2(string printerName, byte[] devMode)
        {

            string sRegistryKeyPrefix = "HKEY_CURRENT_USER\\Printers\\";
            string sRegistryValueTypePerUser = "DevModePerUser";
            string sRegistryValueTypeConnection = "DevModes2";
            Microsoft.Win32.Registry.SetValue(sRegistryKeyPrefix + sRegistryValueTypePerUser, printerName, devMode);
            Microsoft.Win32.Registry.SetValue(sRegistryKeyPrefix + sRegistryValueTypeConnection, printerName, devMode);

        }
        /// <summary>
        /// Applies a whole DEVMODE the caller supplies. The caller owns that memory and must keep
        /// it valid and correctly sized until this method returns.
        /// </summary>
        public static bool SetPrinterDevMode(string printerName, IntPtr devMode, out string errorMessage)
        {
            errorMessage = string.Empty;

            bool iRetval = false;

            //Printer handle.
            IntPtr hPrinter;

            //Used in various API calls.
            int ipcbNeeded = 0;

            //A PRINTER_DEFAULTS structure used to request access to the printer.
            PRINTER_DEFAULTS pd = new PRINTER_DEFAULTS();

            //used in various API calls.
            PRINTER_INFO_9 pinfo = new PRINTER_INFO_9();

            int iRet = 0;
            int iNeeded = 0;

            IntPtr iPinfo;


            //Set the printer access to use printer.
            pd.DesiredAccess = PRINTER_DEFAULTS_DesiredAccess.PRINTER_ACCESS_USE;

            //Get a handle to the specified printer.
            iRet = WinApis.OpenPrinter(printerName, out hPrinter, ref pd);

            if (iRet == 0 || hPrinter.ToInt64() == 0)
            {
                //Failed to obtain the printer handle.
                if (WinApis.GetLastError() == WinErrors.ERROR_ACCESS_DENIED)
                {
                    errorMessage = "Access denied -- See the article for more info.";
                }
                else
                {
                    errorMessage = "Cannot open the printer specified (make sure the printer name is correct).";
                }

                return false;
            }


            // Merge printer settings with devmode.
            iRet = WinApis.DocumentProperties(IntPtr.Zero, hPrinter, printerName, IntPtr.Zero, devMode, DEVMODEfModes.DM_IN_BUFFER);

            // Check the result to the call.
            if (iRet < 0)
            {
                errorMessage = "Unable to set setting to this printer.";
                WinApis.ClosePrinter(hPrinter);

                return false;
            }

            // First time call for PRINTER_INFO structure to get the number of bytes
            // in the infformation. It is stored in iNeeded.
            WinApis.GetPrinter(hPrinter, 9, IntPtr.Zero, 0, ref iNeeded);

            if (iNeeded == 0)
            {
                errorMessage = "GetPrinter failed.";
                WinApis.ClosePrinter(hPrinter);

                return false;
            }

            // Allocate enough space for PRINTER_INFO_9 with an extra 100 bytes.
            iPinfo = Marshal.AllocCoTaskMem(iNeeded + 100);

            //Second time call The PRINTER_INFO_N structure to obtain printer
            //information, the third parameter must be more than 0.
            iRet = WinApis.GetPrinter(hPrinter, 9, iPinfo, iNeeded, ref ipcbNeeded) ? 1 : 0;
            if (iRet == 0)
            {
                errorMessage = "Unable to get shared printer settings.";
                WinApis.ClosePrinter(hPrinter);
                return false;
            }

            // Get the settings from the structure.
            pinfo = (PRINTER_INFO_9)Marshal.PtrToStructure(iPinfo, pinfo.GetType());
            // The caller's DEVMODE pointer becomes the level-9 data, so the buffer must stay valid
            // until SetPrinter returns.
            pinfo.pDevMode = devMode;
            pinfo.pSecurityDescriptor = 0;

            // Write the structure back to the buffer.
            Marshal.StructureToPtr(pinfo, iPinfo, true);

            // Save the changes.
            iRet = WinApis.SetPrinter(hPrinter, 9, iPinfo, 0) ? 1 : 0;
            if (iRet == 0)
            {
                errorMessage = "Unable to set shared printer settings.";
            }

            iRetval = Convert.ToBoolean(iRet);
            WinApis.ClosePrinter(hPrinter);

            return iRetval;
        }

        /// <summary>
        /// Returns 0 on every failure. Callers must check errorMessage to tell a failure apart from
        /// a real stored value of 0.
        /// </summary>
        public static short GetPrinterDuplex(string sPrinterName, out string errorMessage)
        {
            errorMessage = string.Empty;

            short value = 0;

            //Printer handle.
            IntPtr hPrinter;

            //A PRINTER_DEFAULTS structure used to request access to the printer.
            PRINTER_DEFAULTS pd = new PRINTER_DEFAULTS();

            //Used in various API calls
            DEVMODE dm = new DEVMODE();

            int iRetval = 0;


            //Set the printer access to use printer.
            pd.DesiredAccess = PRINTER_DEFAULTS_DesiredAccess.PRINTER_ACCESS_USE;

            //Get a handle to the specified printer.
            iRetval = WinApis.OpenPrinter(sPrinterName, out hPrinter, ref pd);

            if (iRetval == 0 || hPrinter.ToInt64() == 0)
            {
                //Failed to obtain the printer handle.
                if (WinApis.GetLastError() == WinErrors.ERROR_ACCESS_DENIED)
                {
                    errorMessage = "Access denied -- See the article for more info.";
                }
                else
                {
                    errorMessage = "Cannot open the printer specified (make sure the printer name is correct).";
                }

                return value;
            }

            // Get the size of the DEVMODE structure.
            iRetval = WinApis.DocumentProperties(IntPtr.Zero, hPrinter, sPrinterName, IntPtr.Zero, IntPtr.Zero, 0);

            // Check the result of the API call.
            if (iRetval < 0)
            {
                errorMessage = "Cannot get the size of the DEVMODE structure.";
                WinApis.ClosePrinter(hPrinter);

                return value;
            }

            // Add an extra 100 bytes to the buffer size returned from the first API call.
            IntPtr pDevModeOutput = Marshal.AllocCoTaskMem(iRetval + 100);

            // The second "GET" to obtain the DEVMODE structure:
            iRetval = WinApis.DocumentProperties(IntPtr.Zero, hPrinter, sPrinterName, pDevModeOutput, IntPtr.Zero, DEVMODEfModes.DM_OUT_BUFFER);

            // Check the result of the API call.
            if (iRetval < 0)
            {
                errorMessage = "Cannot get the DEVMODE structure.";
                WinApis.ClosePrinter(hPrinter);

                return value;
            }

            // Read the DEVMODE structure from the buffer.
            dm = (DEVMODE)Marshal.PtrToStructure(pDevModeOutput, dm.GetType());

            // Check if dmFields contains the DM_DUPLEX flag. The printer driver may
            // not support setting the duplex setting.
            if (!Convert.ToBoolean(dm.dmFields & DM.Duplex))
            {
                errorMessage = "You cannot modify the duplex flag for this printer because it does not support duplex or the driver does not support setting it from the Windows API.";
                WinApis.ClosePrinter(hPrinter);

                return value;
            }

            value = dm.dmDuplex;
            WinApis.ClosePrinter(hPrinter);

            return value;
        }
        /// <summary>
        /// Returns dmColor, or 0 on any failure. As with GetPrinterDuplex, errorMessage is what
        /// distinguishes the two.
        /// </summary>
        public static short GetPrinterColor(string sPrinterName, out string errorMessage)
        {
            errorMessage = string.Empty;

            short value = 0;

            //Printer handle.
            IntPtr hPrinter;

            //A PRINTER_DEFAULTS structure used to request access to the printer.
            PRINTER_DEFAULTS pd = new PRINTER_DEFAULTS();

            //Used in various API calls
            DEVMODE dm = new DEVMODE();

            int iRetval = 0;


            //Set the printer access to use printer.
            pd.DesiredAccess = PRINTER_DEFAULTS_DesiredAccess.PRINTER_ACCESS_USE;

            //Get a handle to the specified printer.
            iRetval = WinApis.OpenPrinter(sPrinterName, out hPrinter, ref pd);

            if (iRetval == 0 || hPrinter.ToInt64() == 0)
            {
                //Failed to obtain the printer handle.
                if (WinApis.GetLastError() == WinErrors.ERROR_ACCESS_DENIED)
                {
                    errorMessage = "Access denied -- See the article for more info.";
                }
                else
                {
                    errorMessage = "Cannot open the printer specified (make sure the printer name is correct).";
                }

                return value;
            }

            // Get the size of the DEVMODE structure.
            iRetval = WinApis.DocumentProperties(IntPtr.Zero, hPrinter, sPrinterName, IntPtr.Zero, IntPtr.Zero, 0);

            // Check the result of the API call.
            if (iRetval < 0)
            {
                errorMessage = "Cannot get the size of the DEVMODE structure.";
                WinApis.ClosePrinter(hPrinter);

                return value;
            }

            // Add an extra 100 bytes to the buffer size returned from the first API call.
            IntPtr pDevModeOutput = Marshal.AllocCoTaskMem(iRetval + 100);

            // The second "GET" to obtain the DEVMODE structure:
            iRetval = WinApis.DocumentProperties(IntPtr.Zero, hPrinter, sPrinterName, pDevModeOutput, IntPtr.Zero, DEVMODEfModes.DM_OUT_BUFFER);

            // Check the result of the API call.
            if (iRetval < 0)
            {
                errorMessage = "Cannot get the DEVMODE structure.";
                WinApis.ClosePrinter(hPrinter);

                return value;
            }

            // Read the DEVMODE structure from the buffer.
            dm = (DEVMODE)Marshal.PtrToStructure(pDevModeOutput, dm.GetType());

            // Check if dmFields contains the color flag. The printer driver may
            // not support setting the color setting.
            if (!Convert.ToBoolean(dm.dmFields & DM.Color))
            {
                errorMessage = "You cannot modify the duplex flag for this printer because it does not support color or the driver does not support setting it from the Windows API.";
                WinApis.ClosePrinter(hPrinter);

                return value;
            }

            value = dm.dmColor;
            WinApis.ClosePrinter(hPrinter);

            return value;
        }
        /// <summary>
        /// Returns a CoTaskMem buffer holding the printer's current DEVMODE. The caller owns it and
        /// frees it with Marshal.FreeCoTaskMem. IntPtr.Zero is returned on failure, with
        /// errorMessage set.
        /// </summary>
        public static IntPtr GetDevMode(string sPrinterName, out string errorMessage)
        {
            errorMessage = string.Empty;

            IntPtr pDevModeOutput;

            //Printer handle.
            IntPtr hPrinter;

            //A PRINTER_DEFAULTS structure used to request access to the printer.
            PRINTER_DEFAULTS pd = new PRINTER_DEFAULTS();

            //Used in various API calls
            DEVMODE dm = new DEVMODE();

            int iRetval = 0;


            //Set the printer access to use printer.
            pd.DesiredAccess = PRINTER_DEFAULTS_DesiredAccess.PRINTER_ACCESS_USE;

            //Get a handle to the specified printer.
            iRetval = WinApis.OpenPrinter(sPrinterName, out hPrinter, ref pd);

            if (iRetval == 0 || hPrinter.ToInt64() == 0)
            {
                //Failed to obtain the printer handle.
                if (WinApis.GetLastError() == WinErrors.ERROR_ACCESS_DENIED)
                {
                    errorMessage = "Access denied -- See the article for more info.";
                }
                else
                {
                    errorMessage = "Cannot open the printer specified (make sure the printer name is correct).";
                }

                return IntPtr.Zero;
            }

            // Get the size of the DEVMODE structure.
            iRetval = WinApis.DocumentProperties(IntPtr.Zero, hPrinter, sPrinterName, IntPtr.Zero, IntPtr.Zero, 0);

            // Check the result of the API call.
            if (iRetval < 0)
            {
                errorMessage = "Cannot get the size of the DEVMODE structure.";
                WinApis.ClosePrinter(hPrinter);

                return IntPtr.Zero;
            }

            // Add an extra 100 bytes to the buffer size returned from the first API call.
            pDevModeOutput = Marshal.AllocCoTaskMem(iRetval + 100);

            // The second "GET" to obtain the DEVMODE structure:
            iRetval = WinApis.DocumentProperties(IntPtr.Zero, hPrinter, sPrinterName, pDevModeOutput, IntPtr.Zero, DEVMODEfModes.DM_OUT_BUFFER);

            // Check the result of the API call.
            if (iRetval < 0)
            {
                errorMessage = "Cannot get the DEVMODE structure.";
                WinApis.ClosePrinter(hPrinter);

                return IntPtr.Zero;
            }

            WinApis.ClosePrinter(hPrinter);
            return pDevModeOutput;
        }
        /// <summary>
        /// Any error, exception or missing DEVMODE yields false. A printer that cannot be read is
        /// therefore reported as having no duplex.
        /// </summary>
        public static bool GetPrinterHasDuplex(string sPrinterName)
        {
            try
            {
                string errorMessage;
                var devMode = GetDevMode(sPrinterName, out errorMessage);
                // Both checks must pass: an empty message and a non-null buffer. Only then is the
                // capability query worth making.
                if (string.IsNullOrWhiteSpace(errorMessage) && devMode != IntPtr.Zero)
                {
                    // DeviceCapabilities reports 1 for a duplex-capable printer. Any other value,
                    // including a negative error result, gives false.
                    return GetDeviceCapabilities(sPrinterName, DM_DUPLEX) == 1;
                }
            }
            catch (Exception ex)
            {

            }
            return false;
        }
        /// <summary>
        /// Same contract as GetPrinterHasDuplex, but for the colour-device capability.
        /// </summary>
        public static bool GetPrinterHasColor(string sPrinterName)
        {
            try
            {
                string errorMessage;
                var devMode = GetDevMode(sPrinterName, out errorMessage);
                if (string.IsNullOrWhiteSpace(errorMessage) && devMode != IntPtr.Zero)
                {
                    return GetDeviceCapabilities(sPrinterName, DM_COLORDEVICE) == 1;
                }
            }
            catch (Exception ex)
            {

            }
            return false;
        }
        /// <summary>
        /// Returns the raw DeviceCapabilities result, or 0 if an exception occurs. The port name
        /// passed on is found by enumerating printers at level 5. If no entry matches the name, the
        /// port stays null.
        /// </summary>
        public static int GetDeviceCapabilities(string printerName, ushort capability)
        {
            int returnValue = 0;
            int pcbNeeded;
            int pcReturned;
            // Call once to get the buffer size
            bool success = WinApis.EnumPrintersW(PRINTER_ENUM_LOCAL | PRINTER_ENUM_CONNECTIONS, printerName, 5, IntPtr.Zero, 0, out pcbNeeded, out pcReturned);
            Console.WriteLine("Required size is: {0}", pcbNeeded);

            // The second call reuses the size reported by the first, so the enumeration can hold
            // every entry returned.
            var bufferSize = pcbNeeded;
            var printerEnumBuffer = Marshal.AllocHGlobal(bufferSize);

            try
            {
                // Call a second time with the buffer
                success = WinApis.EnumPrintersW(PRINTER_ENUM_LOCAL | PRINTER_ENUM_CONNECTIONS, printerName, 5, printerEnumBuffer, bufferSize, out pcbNeeded, out pcReturned);
                Console.WriteLine("Size: {0}, required size: {1}, num printers:{2}", bufferSize, pcbNeeded, pcReturned);

                string portName = null;
                for (int n = 0; n < pcReturned; n++)
                {
                    // Level-5 entries sit back to back at the start of the buffer. Entry n is read
                    // at the buffer address plus n times the structure size. For example, with an
                    // entry size of 20 bytes, entry 2 starts 40 bytes in.
                    var pi5 = (PRINTER_INFO_5)Marshal.PtrToStructure(
                        new IntPtr(n * Marshal.SizeOf(typeof(PRINTER_INFO_5)) + (long)printerEnumBuffer),
                        typeof(PRINTER_INFO_5));

                    // This is an exact, case-sensitive comparison. A name that differs only in
                    // case leaves portName null. If several entries match, the last one wins.
                    if (pi5.pPrinterName == printerName)
                    {
                        portName = pi5.pPortName;
                    }

                    Console.WriteLine("Printer: '{0}', Port:'{1}'", pi5.pPrinterName, pi5.pPortName);
                }

                // No output buffer: duplex and colour-device queries return their answer as the
                // result, and an array capability returns the number of entries it would write.
                returnValue = WinApis.DeviceCapabilities(printerName, portName, capability, IntPtr.Zero, IntPtr.Zero);

            }
            catch (Exception ex)
            {

            }

            return returnValue;
        }
    }
}
