/*
 * Extends a window's DWM frame into its client area by the given margins and returns the DWM
 * HRESULT, or returns a not-supported code without calling DWM when composition is off.
 */
using System;

namespace Solmetra.Reuse.UI
{
    public static class DWMGlass
    {
        public static int ExtendIntoClientArea(IntPtr hWnd, int leftMargin, int topMargin, int rightMargin, int bottomMargin)
        {
            if (!UICapabilities.IsDwmCompositionEnabled())
            {
                // Callers get one int either way, so they can test it like any HRESULT.
                return NativeMethods.COR_E_NOTSUPPORTED;
            }

            NativeMethods.MARGINS margins = new NativeMethods.MARGINS();
            {
                margins.cxLeftWidth    = leftMargin;
                margins.cyTopHeight    = topMargin;
                margins.cxRightWidth   = rightMargin;
                margins.cyBottomHeight = bottomMargin;
            }

            return NativeMethods.DwmExtendFrameIntoClientArea(hWnd, ref margins);
        }

        public static int SheetOfGlass(IntPtr hWnd)
        {
            // Margins of -1 on every side ask DWM to turn the whole window into one sheet of
            // glass.
            return DWMGlass.ExtendIntoClientArea(hWnd, -1, -1, -1, -1);
        }
    }
}
