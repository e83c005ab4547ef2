/*
 * Wraps two Windows calls. PlayerId derives a numeric id from the serial number of the C: volume,
 * and GetFileIcon asks the shell for the icon of a path and returns a managed copy of it. Both
 * turn any failure into a fallback result, an empty string or null, instead of throwing.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace Bralevan.Player.Data
{
    public static class Utility
    {
        public const int ServiceRetries = 5;

        #region Player ID
        [DllImport("Kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern bool GetVolumeInformation(string RootPathName,
                StringBuilder VolumeNameBuffer, int VolumeNameSize,
                out uint VolumeSerialNumber, out uint MaximumComponentLength,
                out uint FileSystemFlags, StringBuilder FileSystemNameBuffer,
                int nFileSystemNameSize);

        /// <summary>
        /// The id is the absolute value of the serial's hash as a decimal string. A failed volume
        /// call is turned into an exception and caught, and a hash of int.MinValue, which Math.Abs
        /// rejects, also ends in an empty string.
        /// </summary>
        public static string PlayerId()
        {
            string id = null;
            try
            {
                StringBuilder VolumeName = new StringBuilder(256);
                StringBuilder FileSystemName = new StringBuilder(256);

                uint serialNumber, maxLength, flags;

                if (!GetVolumeInformation(@"c:\",
                    VolumeName, VolumeName.Capacity,
                    out serialNumber, out maxLength,
                    out flags, FileSystemName, FileSystemName.Capacity))
                {
                    Marshal.ThrowExceptionForHR(Marshal.GetHRForLastWin32Error());
                }
                id = Math.Abs(serialNumber.GetHashCode()).ToString();
            }
            catch
            {
                id = string.Empty;
            }
            return id;
        }

        #endregion

        #region Icon Code

        public enum IconSize
        {
            Small = 0,
            Large = 1
        };

        private const uint FILE_ATTRIBUTE_NORMAL = 0x80;
        private const uint FILE_ATTRIBUTE_DIRECTORY = 0x10;

        private const uint SHGFI_ICON = 0x100;
        private const uint SHGFI_LARGEICON = 0x0;
        private const uint SHGFI_SMALLICON = 0x1;
        private const uint SHGFI_USEFILEATTRIBUTES = 0x000000010;

        /// <summary>
        /// Field order and the fixed string sizes of 260 and 80 characters must match the native
        /// structure, because its marshalled size is passed to SHGetFileInfo.
        /// </summary>
        private struct SHFILEINFO
        {
            public IntPtr hIcon;
            public IntPtr iIcon;
            public uint dwAttributes;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string szTypeName;
        };

        [DllImport("shell32.dll")]
        private static extern IntPtr SHGetFileInfo(string pszPath,
                                                   uint dwFileAttributes,
                                                   ref SHFILEINFO psfi,
                                                   uint cbSizeFileInfo,
                                                   uint flags);

        [DllImport("user32.dll")]
        static extern int DestroyIcon(IntPtr hIcon);

        /// <summary>
        /// Gets the icon for a file
        /// </summary>
        /// <param name="filename">Full filename to identify associated icon</param>
        /// <param name="argSize">Size of the icon</param>
        /// <returns>System.Drawing.Icon</returns>
        public static System.Drawing.Icon GetFileIcon(string filename, IconSize argSize, bool isDir)
        {
            SHFILEINFO shinfo = new SHFILEINFO();
            try
            {
                uint attribs = 0;
                // SHGFI_LARGEICON is zero, so a large icon differs from a small one only by
                // leaving out SHGFI_SMALLICON.
                uint flags = SHGFI_ICON | (argSize != IconSize.Small ? SHGFI_LARGEICON : SHGFI_SMALLICON);
                // For a path that does not exist, the shell is told to choose the icon from the
                // name and the given attributes alone. For example, a missing 'a.mp3' with isDir
                // false gets FILE_ATTRIBUTE_NORMAL and, for a small icon, flags 0x111.
                if (!System.IO.Directory.Exists(filename) && !System.IO.File.Exists(filename))
                {
                    attribs = attribs | (isDir ? FILE_ATTRIBUTE_DIRECTORY : FILE_ATTRIBUTE_NORMAL);
                    flags = flags | SHGFI_USEFILEATTRIBUTES;
                }
                // The return value is not checked; any exception from the handle steps below ends
                // in the catch, which returns null.
                SHGetFileInfo(filename, attribs, ref shinfo, Convert.ToUInt32(Marshal.SizeOf(shinfo)), flags);

                // Copy (clone) the returned icon to a .NET managed resource, then
                // destroy the original *unmanaged* resource returned from SHGetFileInfo
                System.Drawing.Icon tmpicon = (System.Drawing.Icon)System.Drawing.Icon.FromHandle(shinfo.hIcon).Clone();
                DestroyIcon(shinfo.hIcon);	// Cleanup

                return tmpicon;
            }
            catch
            {
                return null;
            }
        }

        #endregion
    }
}
