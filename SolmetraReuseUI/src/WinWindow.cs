/*
 * Looks up top-level windows by class name and title through user32 FindWindow.
 */
using System;

namespace Solmetra.Reuse.UI
{
    public static class WinWindow
    {
        public static IntPtr FindWindow(string className, string windowName)
        {
            return NativeMethods.FindWindow(className, windowName);
        }
        public static IntPtr GetDesktop()
        {
            // Finds the window whose class is Progman and whose title is Program Manager.
            return FindWindow("Progman", "Program Manager");
        }
    }
}
