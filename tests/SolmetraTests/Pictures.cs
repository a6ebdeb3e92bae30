using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Solmetra.Tests
{
    /// <summary>
    /// Test pictures, written to the temp folder: the left half red, the right half blue.
    /// </summary>
    static class Pictures
    {
        public static string Write(int width, int height)
        {
            var path = Path.Combine(Path.GetTempPath(), string.Format("solmetra-{0}x{1}.png", width, height));
            using (var bitmap = new Bitmap(width, height))
            using (var graphics = Graphics.FromImage(bitmap))
            {
                graphics.FillRectangle(Brushes.Red, 0, 0, width/2, height);
                graphics.FillRectangle(Brushes.Blue, width/2, 0, width - width/2, height);
                bitmap.Save(path);
            }
            return path;
        }

        public static string TempPath(string name)
        {
            var path = Path.Combine(Path.GetTempPath(), name);
            File.Delete(path);
            return path;
        }

        /// <summary>
        /// Lets the forms on this thread handle what is queued for them.
        /// </summary>
        public static void Pump()
        {
            for (var i = 0; i < 5; i++)
            {
                Application.DoEvents();
            }
        }
    }
}
