using System;

namespace PrinterApis.WinNative
{
    /// <summary>
    /// The field order must match the native structure. Zero pDatatype and pDevMode leave the
    /// printer's own defaults in force, and DesiredAccess selects the rights the handle is opened
    /// with.
    /// </summary>
    public struct PRINTER_DEFAULTS
    {
        public IntPtr pDatatype;
        public IntPtr pDevMode;
        public Int32 DesiredAccess;
    }

    /// <summary>
    /// Contains properties to set on a printer.
    /// </summary>
    public struct PRINTER_INFO_9
    {
        /// <summary>
        /// The level-9 layout: a DEVMODE pointer first, followed by the security field.
        /// </summary>
        public IntPtr pDevMode;
        public Int32 pSecurityDescriptor;
    }
}
