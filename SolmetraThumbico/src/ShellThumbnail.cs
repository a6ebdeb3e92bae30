using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Solmetra.Reuse.Env
{
    /// <summary>
    /// The Windows Shell's picture of an item: the thumbnail where the Shell has one, else the icon.
    /// </summary>
    internal static class ShellThumbnail
    {
        private const int SIIGBF_RESIZETOFIT = 0x00;

        /// <summary>
        /// PreserveSig false: a path that does not exist is thrown as FileNotFoundException, other
        /// failures as COMException.
        /// </summary>
        [DllImport("shell32.dll", CharSet = CharSet.Unicode, PreserveSig = false)]
        private static extern void SHCreateItemFromParsingName(
            string pszPath,
            IntPtr pbc,
            [MarshalAs(UnmanagedType.LPStruct)] Guid riid,
            [MarshalAs(UnmanagedType.Interface)] out IShellItemImageFactory ppv);

        [DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        [ComImport]
        [Guid("bcc18b79-ba16-442f-80c4-8a59c30c463b")]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        private interface IShellItemImageFactory
        {
            /// <summary>
            /// COM calls by vtable slot, so this method has to stay first in the interface.
            /// </summary>
            void GetImage(SIZE size, int flags, out IntPtr phbm);
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct SIZE
        {
            public int cx;
            public int cy;
        }

        /// <summary>
        /// The caller owns the returned Bitmap and must dispose it.
        /// </summary>
        public static Bitmap GetImage(string path, int width, int height)
        {
            IShellItemImageFactory factory;
            // Called outside the try: if this throws, there is no factory to release.
            SHCreateItemFromParsingName(path, IntPtr.Zero, typeof(IShellItemImageFactory).GUID, out factory);
            try
            {
                IntPtr hBitmap;
                factory.GetImage(new SIZE {cx = width, cy = height}, SIIGBF_RESIZETOFIT, out hBitmap);
                try
                {
                    return Image.FromHbitmap(hBitmap);
                }
                finally
                {
                    // The Bitmap does not keep this handle, so it is freed even when FromHbitmap
                    // throws.
                    DeleteObject(hBitmap);
                }
            }
            finally
            {
                // Releases the COM object now, even when GetImage throws, rather than at
                // finalization.
                Marshal.ReleaseComObject(factory);
            }
        }
    }
}
