using System;
using System.Windows.Forms;
using Solmetra.Reuse.UI;

namespace ReuseUIExample
{
    /// <summary>
    /// Shows a source and a destination form, draws a DWM thumbnail of the source into the
    /// destination, prints what the library answers, and ends.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            var source = new Form {Text = "Thumbnail Source", Width = 400, Height = 300};
            var destination = new Form {Text = "Thumbnail Destination", Width = 300, Height = 200};
            source.Show();
            destination.Show();
            Application.DoEvents();

            IntPtr sourceWindow = WinWindow.FindWindow(null, source.Text);
            Console.WriteLine("FindWindow(\"{0}\"): 0x{1:x}", source.Text, sourceWindow.ToInt64());

            var thumbnail = new DWMThumbnail(destination.Handle, 10, 10, 200, 150, sourceWindow);
            thumbnail.Register(true);
            Console.WriteLine("Registered: {0}", thumbnail.Registered);
            int width, height;
            thumbnail.GetSourceSize(out width, out height);
            Console.WriteLine("GetSourceSize: {0}x{1}", width, height);

            Console.WriteLine("IsWindowsVistaOrLater: {0}", UICapabilities.IsWindowsVistaOrLater());
            Console.WriteLine("IsDwmCompositionEnabled: {0}", UICapabilities.IsDwmCompositionEnabled());
            Console.WriteLine("SheetOfGlass: 0x{0:x8}", DWMGlass.SheetOfGlass(destination.Handle));
            Console.WriteLine("GetDesktop: 0x{0:x}", WinWindow.GetDesktop().ToInt64());

            thumbnail.Unregister();
            Console.WriteLine("Registered after Unregister: {0}", thumbnail.Registered);
            destination.Close();
            source.Close();
        }
    }
}
