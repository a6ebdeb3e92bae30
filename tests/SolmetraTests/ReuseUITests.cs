using System;
using System.Drawing;
using System.Windows.Forms;
using Solmetra.Reuse.UI;
using Solmetra.Reuse.UI.WinForms;
using Xunit;

namespace Solmetra.Tests
{
    /// <summary>
    /// The library, on the stand-ins for DwmApi.dll and user32.dll.
    /// </summary>
    public class ReuseUITests
    {
        static Form Shown(string title)
        {
            var form = new Form {Text = title, Width = 320, Height = 240};
            form.Show();
            Pictures.Pump();
            return form;
        }

        [Fact]
        public void TheMenuRendererDrawsItsThreeColours()
        {
            var back = Color.Black;
            var selected = Color.FromArgb(100, 188, 66);
            var text = Color.Wheat;
            var renderer = new CustomMenuToolStripProfessionalRenderer(back, selected, text);
            using (var form = Shown("Menu"))
            using (var menu = new ContextMenuStrip {Renderer = renderer})
            using (var bitmap = new Bitmap(200, 100))
            using (var graphics = Graphics.FromImage(bitmap))
            using (var font = new Font(FontFamily.GenericSansSerif, 40, FontStyle.Bold, GraphicsUnit.Pixel))
            {
                var item = new ToolStripMenuItem("Quit");
                menu.Items.Add(item);
                menu.Show(form, Point.Empty);
                item.Select();

                renderer.DrawToolStripBackground(new ToolStripRenderEventArgs(graphics, menu, new Rectangle(Point.Empty, menu.Size), Color.Red));
                Assert.Equal(back.ToArgb(), bitmap.GetPixel(menu.Width - 5, menu.Height - 5).ToArgb());
                graphics.Clear(Color.White);
                renderer.DrawImageMargin(new ToolStripRenderEventArgs(graphics, menu, new Rectangle(0, 0, 20, 100), Color.Red));
                Assert.Equal(back.ToArgb(), bitmap.GetPixel(10, 50).ToArgb());

                renderer.DrawMenuItemBackground(new ToolStripItemRenderEventArgs(graphics, item));
                Assert.Equal(selected.ToArgb(), bitmap.GetPixel(item.Width/2, item.Height/2).ToArgb());

                graphics.Clear(back);
                renderer.DrawItemText(new ToolStripItemTextRenderEventArgs(graphics, item, "WWW", new Rectangle(0, 0, 200, 100), Color.Red, font, TextFormatFlags.Default));
                var textSeen = false;
                for (var x = 0; x < 200; x++)
                {
                    for (var y = 0; y < 100; y++)
                    {
                        var pixel = bitmap.GetPixel(x, y).ToArgb();
                        Assert.NotEqual(Color.Red.ToArgb(), pixel);
                        textSeen |= pixel == text.ToArgb();
                    }
                }
                Assert.True(textSeen);
                menu.Close();
            }
        }

        [Fact]
        public void ThumbnailRegistersReportsTheSourceSizeAndUnregisters()
        {
            using (var source = Shown("Thumbnail source"))
            using (var destination = Shown("Thumbnail destination"))
            {
                var thumbnail = new DWMThumbnail(destination.Handle, 10, 10, 100, 80, source.Handle);
                Assert.False(thumbnail.Registered);
                thumbnail.Register(true);
                Assert.True(thumbnail.Registered);
                thumbnail.UpdateSource(0, 0, 50, 50);
                thumbnail.Opacity = 128;
                int width, height;
                thumbnail.GetSourceSize(out width, out height);
                Assert.Equal(source.Size, new Size(width, height));

                thumbnail.Unregister();
                thumbnail.Unregister();
                Assert.False(thumbnail.Registered);
                // Mono passes over PreserveSig = false, so DWM's failure for an unknown
                // thumbnail, an exception on Windows, comes back here as an empty size.
                thumbnail.GetSourceSize(out width, out height);
                Assert.Equal(Size.Empty, new Size(width, height));
            }
        }

        [Fact]
        public void FindsAShownWindowByItsTitleAndNoDesktopHere()
        {
            using (var form = Shown("Window to find"))
            {
                var found = WinWindow.FindWindow(null, "Window to find");
                Assert.NotEqual(IntPtr.Zero, found);
                Assert.Equal(IntPtr.Zero, WinWindow.FindWindow(null, "No such window"));
                Assert.Equal(IntPtr.Zero, WinWindow.FindWindow("NoSuchClass", "Window to find"));
                Assert.Equal(IntPtr.Zero, WinWindow.GetDesktop());

                var thumbnail = new DWMThumbnail(form.Handle, 0, 0, 10, 10, found);
                thumbnail.Register(false);
                int width, height;
                thumbnail.GetSourceSize(out width, out height);
                thumbnail.Unregister();
                Assert.Equal(form.ClientSize, new Size(width, height));
            }
        }

        [Fact]
        public void GlassIsNotSupportedWithoutComposition()
        {
            using (var form = Shown("Glass"))
            {
                Assert.False(UICapabilities.IsWindowsVistaOrLater());
                Assert.False(UICapabilities.IsDwmCompositionEnabled());
                Assert.Equal(unchecked((int) 0x80131515), DWMGlass.SheetOfGlass(form.Handle));
                Assert.Equal(unchecked((int) 0x80131515), DWMGlass.ExtendIntoClientArea(form.Handle, 0, 10, 0, 0));
            }
        }
    }
}
