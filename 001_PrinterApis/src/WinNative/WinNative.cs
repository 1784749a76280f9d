using System;
using System.Runtime.InteropServices;

namespace PrinterApis.WinNative
{
    internal class HWND
    {
        /// <summary>
        /// The broadcast window handle, used as the target for SendMessageTimeout so that every
        /// top-level window receives the message.
        /// </summary>
        public static IntPtr HWND_BROADCAST = new System.IntPtr(0xffff);
    }

    internal class WM
    {
        /// <summary>
        /// Message that tells windows the device-mode settings have changed.
        /// </summary>
        public const UInt32 WM_DEVMODECHANGE = 0x001B;
    }

    /// <summary>
    /// The values are bit flags and may be combined with OR. SMTO_NORMAL is zero, meaning no
    /// special behaviour.
    /// </summary>
    [Flags]
    enum SendMessageTimeoutFlags : uint
    {
        SMTO_NORMAL = 0x0,
        SMTO_BLOCK = 0x0001,
        SMTO_ABORTIFHUNG = 0x0002,
        SMTO_NOTIMEOUTIFNOTHUNG = 0x0008
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct POINTL
    {
        public int x;
        public int y;
    }

    internal class WinErrors
    {
        /// <summary>
        /// The Win32 error code for a buffer that is too small for the requested data.
        /// </summary>
        public const Int32 ERROR_INSUFFICIENT_BUFFER = 122;
        public const Int32 ERROR_ACCESS_DENIED = 5;
    }

    /// <summary>
    /// Contains information about the PRINTER_INFO_2 API call.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct PRINTER_INFO_2
    {
        [MarshalAs(UnmanagedType.LPStr)]
        public string pServerName;

        [MarshalAs(UnmanagedType.LPStr)]
        public string pPrinterName;

        [MarshalAs(UnmanagedType.LPStr)]
        public string pShareName;

        [MarshalAs(UnmanagedType.LPStr)]
        public string pPortName;

        [MarshalAs(UnmanagedType.LPStr)]
        public string pDriverName;

        [MarshalAs(UnmanagedType.LPStr)]
        public string pComment;

        [MarshalAs(UnmanagedType.LPStr)]
        public string pLocation;

        /// <summary>
        /// Raw pointer to the printer's DEVMODE. It is kept as IntPtr because its real size varies
        /// with the driver.
        /// </summary>
        public IntPtr pDevMode;

        [MarshalAs(UnmanagedType.LPStr)]
        public string pSepFile;

        [MarshalAs(UnmanagedType.LPStr)]
        public string pPrintProcessor;

        [MarshalAs(UnmanagedType.LPStr)]
        public string pDatatype;

        [MarshalAs(UnmanagedType.LPStr)]
        public string pParameters;

        public IntPtr pSecurityDescriptor;

        public UInt32 Attributes;
        public UInt32 Priority;
        public UInt32 DefaultPriority;
        public UInt32 StartTime;
        public UInt32 UntilTime;
        public UInt32 Status;
        public UInt32 cJobs;
        public UInt32 AveragePPM;
    }

    public static class PRINTER_DEFAULTS_DesiredAccess
    {
        public const Int32 PRINTER_ACCESS_ADMINISTER = 0x00000004;
        public const Int32 PRINTER_ACCESS_USE = 0x00000008;
        public const Int32 STANDARD_RIGHTS_REQUIRED = 0x000F0000;

    }

    /// <summary>
    /// Mode bits for DocumentProperties, combined with OR. An fMode of 0 returns the required
    /// buffer size instead of filling a buffer.
    /// </summary>
    public static class DEVMODEfModes
    {
        public const Int32 DM_IN_BUFFER = 8;
        public const Int32 DM_IN_PROMPT = 4;
        public const Int32 DM_OUT_BUFFER = 2;
    }

    /// <summary>
    /// API call wrappers.
    /// </summary>
    class WinApis
    {
        #region API Calls.

        /// <summary>
        /// Closes the specified printer
        /// </summary>
        /// <param name="hPrinter">The handle to the printer you want to close</param>
        [DllImport("winspool.drv", SetLastError = true, EntryPoint = "ClosePrinter")]
        public static extern int ClosePrinter(IntPtr hPrinter);


        /// <summary>
        /// Retrieves or modifies printer initialization information or the printer driver settings.
        /// </summary>
        /// <param name="hwnd">Handle to the parent window for a dialog box</param>
        /// <param name="hPrinter">Handle to the printer object</param>
        /// <param name="pDeviceNameg">Pointer to a null-terminated string that specifies the name of the printer for which to obtain device information.</param>
        /// <param name="pDevModeOutput">Pointer to a DEVMODE structure that receives device-initialization and printer environment information (used with some of the detail settings</param>
        /// <param name="pDevModeInput">Pointer to an input DEVMODE structure containing data that will be used to initialize or change the device context</param>
        /// <param name="fMode">The operation to be performed</param>
        /// <returns></returns>
        [DllImport("winspool.Drv", EntryPoint = "DocumentPropertiesA", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int DocumentProperties(IntPtr hwnd, IntPtr hPrinter, [MarshalAs(UnmanagedType.LPStr)] string pDeviceNameg, IntPtr pDevModeOutput, IntPtr pDevModeInput, int fMode);

        /// <summary>
        /// Gets the last error code set by a system call.
        /// </summary>
        /// <remarks>
        /// GetLastError must be called immediately when a failure occurs because the error code is set by any function that is called
        /// </remarks>
        /// <returns>Code for the last-error</returns>
        [DllImport("kernel32.dll", ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int GetLastError();

        /// <summary>
        /// Retrieves information pertaining to a specified printer.
        /// </summary>
        /// <param name="hPrinter">Handle to the printer</param>
        /// <param name="dwLevel">The amount of information to return via pPrinter</param>
        /// <param name="pPrinter">Pointer to a PRINTER_INFO structure that receives information about the printer</param>
        /// <param name="dwBuf">Size, in bytes, of the buffer pointed to by pPrinter</param>
        /// <param name="dwNeeded">Pointer to a value that receives the number of bytes copied if the function succeeds, or the number of bytes required if the buffer is too small</param>
        /// <returns>Returns true if successful. </returns>
        [DllImport("winspool.Drv", EntryPoint = "GetPrinterA", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern Boolean GetPrinter(IntPtr hPrinter, Int32 dwLevel, IntPtr pPrinter, Int32 dwBuf, ref Int32 dwNeeded);

        /// <summary>
        /// Retrieves a handle for the specified printer's print server.
        /// </summary>
        /// <param name="pPrinterName">Pointer to a null-terminated string that specifies the name of a printer or a print server</param>
        /// <param name="phPrinter">Pointer to a variable that receives a preference  for the printer or print server.</param>
        /// <param name="pDefault">Pointer to a PRINTER_DEFAULTS structure. (Can be NULL)</param>
        /// <returns></returns>
        [DllImport("winspool.drv", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern int OpenPrinter(string pPrinterName, out IntPtr phPrinter, ref PRINTER_DEFAULTS pDefault);

        /// <summary>
        /// The out result receives the reply of the last window that processed the message.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern IntPtr SendMessageTimeout(IntPtr windowHandle, UInt32 Msg, IntPtr wParam, IntPtr lParam, SendMessageTimeoutFlags flags, UInt32 timeout, out IntPtr result);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern void SetLastError(Int32 errorCode);

        /// <summary>
        /// Sets the data for the specified printer or sets the state of the specified printer by pausing printing, resuming printing, or clearing the printer.
        /// </summary>
        /// <param name="hPrinter">Handle to the printer. This handle is returned by the OpenPrinter, AddPrinter, or CreatePrinterIC function</param>
        /// <param name="Level">Information level of the printer information structure pointed to by pPrinter</param>
        /// <param name="pPrinter">Pointer to a PRINTER_INFO structure that specifies the data to set</param>
        /// <param name="Command">Printer control command value</param>
        /// <returns></returns>
        [DllImport("winspool.Drv", EntryPoint = "SetPrinterA", SetLastError = true, CharSet = CharSet.Ansi, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern Boolean SetPrinter(IntPtr hPrinter, UInt32 Level, IntPtr pPrinter, UInt32 Command);

        /// <summary>
        /// No CharSet is given, so strings are marshalled with the default charset. The pDevice and
        /// pPort strings must match the entry point that gets resolved.
        /// </summary>
        [DllImport("winspool.drv", SetLastError = true)]
        public static extern int DeviceCapabilities(string pDevice, string pPort, ushort fwCapability, IntPtr pOutput, IntPtr pDevMode);

        /// <summary>
        /// Level 5 fills the buffer with PRINTER_INFO_5 entries. The first call, with a zero-size
        /// buffer, only reports the required size in requiredBufferSize.
        /// </summary>
        [DllImport("winspool.drv", SetLastError = true)]
        public static extern bool EnumPrintersW(
             int flags,
            [MarshalAs(UnmanagedType.LPTStr)]string printerName,
            int level,
            IntPtr buffer,
            int bufferSize,
            out int requiredBufferSize,
            out int numPrintersReturned);
        #endregion //API Calls.
    }
}
