/*
 * Declares the user32 and DwmApi entry points and the structs passed to them by the UI helpers.
 * Struct fields are laid out sequentially in declaration order, so that order must match the
 * native layout.
 */
using System;
using System.Security;
using System.Runtime.InteropServices;

namespace Solmetra.Reuse.UI
{
    internal static class NativeMethods
    {
        /// <summary>
        /// DWMGlass.ExtendIntoClientArea returns this in place of a DWM HRESULT when composition is
        /// off.
        /// </summary>
        public const int COR_E_NOTSUPPORTED = -2146233067;

        const string DwmApiDLL = "DwmApi.dll";

        /* Win32 User32.dll */
        [DllImport("user32.dll", SetLastError=true)]
            internal static extern IntPtr FindWindow
                (
                    string lpClassName,
                    string lpWindowName
                );

        /* Desktop Window Manager */

        /* Glass Functions */
        [DllImport(DwmApiDLL)]
        public static extern int DwmIsCompositionEnabled(out int enabled);

        /// <summary>
        /// This import hands back the HRESULT itself. The thumbnail imports below set PreserveSig
        /// false, so a failing HRESULT is thrown as an exception and the trailing out parameter
        /// becomes the return value.
        /// </summary>
        [DllImport(DwmApiDLL, PreserveSig = true)]
        public static extern int DwmExtendFrameIntoClientArea(IntPtr hwnd, ref MARGINS margins);

        /* Thumbnail Functions */
        [DllImport(DwmApiDLL, PreserveSig = false)]
        public static extern IntPtr DwmRegisterThumbnail(IntPtr dest, IntPtr source);

        [DllImport(DwmApiDLL, PreserveSig = false)]
        public static extern void DwmUnregisterThumbnail(IntPtr hThumbnail);

        [DllImport(DwmApiDLL, PreserveSig = false)]
        public static extern void DwmQueryThumbnailSourceSize(IntPtr hThumbnail, out SIZE size);

        [DllImport(DwmApiDLL, PreserveSig = false)]
        public static extern void DwmUpdateThumbnailProperties(IntPtr hThumbnail, ref DWM_THUMBNAIL_PROPERTIES props);

        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = CharSet.Auto, ExactSpelling = true)]
        public static extern IntPtr GetDesktopWindow();

        /// <summary>
        /// The field order is left, right, top, bottom, which differs from the argument order of
        /// ExtendIntoClientArea. That method assigns each field by name.
        /// </summary>
        public struct MARGINS
        {
            public int cxLeftWidth;
            public int cxRightWidth;
            public int cyTopHeight;
            public int cyBottomHeight;
        }

        public struct DWM_THUMBNAIL_PROPERTIES
        {
            /// <summary>
            /// Its bits tell DWM which of the following fields to read. Update combines them with
            /// bitwise OR.
            /// </summary>
            public DwmThumbnailFlags dwFlags;
            public RECT rcDestination;
            public RECT rcSource;
            public byte opacity;
            /// <summary>
            /// By default a bool field is marshalled as a four-byte Win32 BOOL.
            /// </summary>
            public bool fVisible;
            public bool fSourceClientAreaOnly;
        }

        /// <summary>
        /// Each value is a separate bit so the flags can be combined: destination, opacity and
        /// visible together give 0x0D.
        /// </summary>
        public enum DwmThumbnailFlags : uint
        {
            DWM_TNP_RECTDESTINATION         = 0x00000001,
            DWM_TNP_RECTSOURCE              = 0x00000002,
            DWM_TNP_OPACITY                 = 0x00000004,
            DWM_TNP_VISIBLE                 = 0x00000008,
            DWM_TNP_SOURCECLIENTAREAONLY    = 0x00000010
        }

        /// <summary>
        /// Holds edges, not width and height.
        /// </summary>
        public struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        public struct SIZE
        {
            public int cx;
            public int cy;
        }

        public struct POINT
        {
            public int x;
            public int y;
        }
    }
}
