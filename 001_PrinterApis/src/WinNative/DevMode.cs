/*
 * Declares the interop shapes for printer settings: a flag set naming DEVMODE members, the ANSI
 * DEVMODE laid out field for field like the native structure, and one level-5 printer enumeration
 * record. With sequential layout the marshaller places each field by its order and width, so
 * neither may change.
 */
using System;
using System.Runtime.InteropServices;

namespace PrinterApis.WinNative
{
    /// <summary>
    /// DEVMODE field flags: which members of the DEVMODE a printer has set and honours.
    /// </summary>
    [Flags]
    public enum DM : int
    {
        Orientation = 0x00000001,
        PaperSize = 0x00000002,
        NUP = 0x00000040,
        Copies = 0x00000100,
        Color = 0x00000800,
        Duplex = 0x00001000
    }

    /// <summary>
    /// The ANSI DEVMODE that DocumentPropertiesA, GetPrinterA and SetPrinterA exchange (156 bytes).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct DEVMODE
    {
        /// <summary>
        /// ByValTStr with SizeConst 32 reserves 32 bytes inline. Under the ANSI char set a longer
        /// name is cut short so that the terminating null still fits.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string dmDeviceName;
        public short dmSpecVersion;
        public short dmDriverVersion;
        /// <summary>
        /// dmSize is the byte size of this public part, and dmDriverExtra counts the driver-private
        /// bytes that follow it natively. This struct has no room for those bytes.
        /// </summary>
        public short dmSize;
        public short dmDriverExtra;
        public DM dmFields;
        public short dmOrientation;
        public short dmPaperSize;
        public short dmPaperLength;
        public short dmPaperWidth;
        public short dmScale;
        public short dmCopies;
        public short dmDefaultSource;
        public short dmPrintQuality;
        public short dmColor;
        public short dmDuplex;
        public short dmYResolution;
        public short dmTTOption;
        public short dmCollate;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string dmFormName;
        public short dmLogPixels;
        public int dmBitsPerPel;
        public int dmPelsWidth;
        public int dmPelsHeight;
        public int dmNup;
        public int dmDisplayFrequency;
        public int dmICMMethod;
        public int dmICMIntent;
        public int dmMediaType;
        public int dmDitherType;
        public int dmReserved1;
        public int dmReserved2;
        public int dmPanningWidth;
        public int dmPanningHeight;
    }

    /// <summary>
    /// One entry of an EnumPrintersW level-5 enumeration.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct PRINTER_INFO_5
    {
        /// <summary>
        /// Marshalled as pointers to UTF-16 strings, because the struct uses the Unicode char set.
        /// </summary>
        public string pPrinterName;
        public string pPortName;
        public UInt32 Attributes;
        public UInt32 DeviceNotSelectedTimeout;
        public UInt32 TransmissionRetryTimeout;
    }
}
