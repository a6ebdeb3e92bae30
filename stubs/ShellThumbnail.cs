// Stand-in for the Windows Shell's item pictures (SHCreateItemFromParsingName and
// IShellItemImageFactory), compiled in place of src/ShellThumbnail.cs away from Windows.
// A picture file gives its image fitted to the size asked, aspect ratio kept; any other file
// gives its associated icon, and a folder (the empty path is the desktop) a system icon, drawn
// at the size asked.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;

namespace Solmetra.Reuse.Env
{
    internal static class ShellThumbnail
    {
        public static Bitmap GetImage(string path, int width, int height)
        {
            var isFolder = (path.Length == 0) || Directory.Exists(path);
            if (!isFolder && !File.Exists(path))
            {
                throw new FileNotFoundException(string.Format("The system cannot find the file specified: {0}", path), path);
            }
            if (!isFolder)
            {
                try
                {
                    using (var image = Image.FromFile(path))
                    {
                        var scale = Math.Min((double) width/image.Width, (double) height/image.Height);
                        return Draw(image, Math.Max((int) Math.Round(image.Width*scale), 1), Math.Max((int) Math.Round(image.Height*scale), 1));
                    }
                }
                catch (Exception e) when (e is OutOfMemoryException || e is ArgumentException)
                {
                    // Not a picture: its icon is shown instead.
                }
            }
            using (var icon = isFolder ? (Icon) SystemIcons.WinLogo.Clone() : Icon.ExtractAssociatedIcon(path))
            using (var iconImage = icon.ToBitmap())
            {
                return Draw(iconImage, width, height);
            }
        }

        private static Bitmap Draw(Image image, int width, int height)
        {
            var bitmap = new Bitmap(width, height);
            using (var graphics = Graphics.FromImage(bitmap))
            {
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                graphics.DrawImage(image, 0, 0, width, height);
            }
            return bitmap;
        }
    }
}
