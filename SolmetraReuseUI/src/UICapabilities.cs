/*
 * Reports whether DWM can be used: the process must run on an NT-platform Windows with major
 * version 6 or higher, and DwmApi must then report that composition is on.
 */
using System;

namespace Solmetra.Reuse.UI
{
    public static class UICapabilities
    {
        public const int HResultOK = 0;

        public static bool IsWindowsVistaOrLater()
        {
            return Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major >= 6;
        }

        public static bool IsDwmCompositionEnabled()
        {
            int isEnabled = 0;

            if (IsWindowsVistaOrLater())
            {
                try
                {
                    // Only the out value decides the result. If DwmApi.dll is missing, that value
                    // stays 0 and the method returns false.
                    NativeMethods.DwmIsCompositionEnabled(out isEnabled);
                }
                catch (DllNotFoundException) { }
            }
            return isEnabled != 0;
        }        
    }
}
