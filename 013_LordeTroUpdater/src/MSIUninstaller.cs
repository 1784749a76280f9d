/*
 * Wraps Windows Installer functions from msi.dll. They read the upgrade code out of an .msi
 * package and find the product code of an installed product that shares that upgrade code. The
 * updater calls GetUpgradeCode on the downloaded package first, then passes the result to
 * GetProductCode. The product code it gets back is used to uninstall the current version.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace LordeTro.Updater
{
    public class MSIUninstaller
    {
        private const int ERROR_SUCCESS = 0;
        private const int MSIDBOPEN_READONLY = 0;

        [DllImport("msi.dll", CharSet = CharSet.Auto)]
        private static extern int MsiOpenDatabase(string szDatabasePath, IntPtr szPersist, out IntPtr phDatabase);

        [DllImport("msi.dll", CharSet = CharSet.Auto)]
        private static extern int MsiDatabaseOpenView(IntPtr hDatabase, string szQuery, out IntPtr phView);

        [DllImport("msi.dll")]
        private static extern int MsiViewExecute(IntPtr hView, IntPtr hRecord);

        [DllImport("msi.dll")]
        private static extern int MsiViewFetch(IntPtr hView, out IntPtr hRecord);

        [DllImport("msi.dll", CharSet = CharSet.Auto)]
        private static extern int MsiRecordGetString(IntPtr hRecord, uint iField, StringBuilder szValueBuf, ref uint pcchValueBuf);

        [DllImport("msi.dll")]
        private static extern int MsiCloseHandle(IntPtr hAny);

        [DllImport("msi.dll", CharSet = CharSet.Auto)]
        private static extern int MsiEnumRelatedProducts(string lpUpgradeCode, int dwReserved, int iProductIndex, [Out] char[] lpProductCode);

        [DllImport("msi.dll", CharSet = CharSet.Auto)]
        private static extern int MsiConfigureProduct(string szProduct, int iInstallLevel, int eInstallState);

        /// <summary>
        /// Queries related products at index 0 using a fixed 39-character buffer. If the call
        /// returns 259, the method returns null. Any other result returns the buffer contents with
        /// trailing null characters trimmed.
        /// </summary>
        public static string GetProductCode(string upgradeCode)
        {
            int i = 0;
            while (i < 100)
            {
                char[] chArray = new char[39];
                if (MsiEnumRelatedProducts(upgradeCode, 0, i, chArray) == 259)
                {
                    break;
                }
                var productCode = new string(chArray).Trim('\0');
                Console.WriteLine("Found installed product with ProductCode: " + productCode);
                return productCode;
            }

            return null;
        }

        public static string GetUpgradeCode(string msiPath)
        {
            IntPtr phDatabase;
            // Passing IntPtr.Zero as the persist mode, the same value as MSIDBOPEN_READONLY, opens
            // the package read-only.
            int num = MsiOpenDatabase(msiPath, IntPtr.Zero, out phDatabase);
            if (num != ERROR_SUCCESS)
            {
                throw new Exception("Failed to open MSI database");
            }

            IntPtr phView;
            // The Property table holds name/value rows, so this selects the one Value whose name
            // is UpgradeCode. A package without that row fails at MsiViewFetch and throws there.
            num = MsiDatabaseOpenView(phDatabase, "SELECT `Value` FROM `Property` WHERE `Property`='UpgradeCode'", out phView);
            if (num != ERROR_SUCCESS)
            {
                throw new Exception("Failed to open view on Property table");
            }

            num = MsiViewExecute(phView, IntPtr.Zero);
            if (num != ERROR_SUCCESS)
            {
                throw new Exception("Failed to execute view");
            }

            IntPtr hRecord;
            num = MsiViewFetch(phView, out hRecord);
            if (num != ERROR_SUCCESS)
            {
                throw new Exception("Failed to fetch record");
            }

            // pcchValueBuf is in/out: it passes the buffer size in characters and receives the
            // length actually copied. Field 1 is the first selected column, Value.
            uint pcchValueBuf = 39;
            StringBuilder szValueBuf = new StringBuilder((int)pcchValueBuf);
            num = MsiRecordGetString(hRecord, 1, szValueBuf, ref pcchValueBuf);
            if (num != ERROR_SUCCESS)
            {
                throw new Exception("Failed to get string");
            }

            // Handles are closed child first: the record, then the view, then the database.
            MsiCloseHandle(hRecord);
            MsiCloseHandle(phView);
            MsiCloseHandle(phDatabase);

            return szValueBuf.ToString();
        }
    }
}
