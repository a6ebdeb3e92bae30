using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Solmetra.Thumbico;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Solmetra.Tests
{
    /// <summary>
    /// MainForm as the program builds it, shown, with keys handed to it as Windows Forms hands
    /// them on. Its Load handler is left out: under the test host it would read the host's
    /// command line as an export.
    /// </summary>
    sealed class Window : IDisposable
    {
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        public readonly MainForm Form = new MainForm();

        public Window()
        {
            Form.Load -= (EventHandler) Delegate.CreateDelegate(typeof(EventHandler), Form, "MainFormLoadEventHandler");
            Form.Show();
            Pictures.Pump();
        }

        public T Get<T>(string field)
        {
            return (T) typeof(MainForm).GetField(field, Private).GetValue(Form);
        }

        public Image Image
        {
            get { return Get<PictureBox>("thumbPictureBox").Image; }
        }

        public string Path
        {
            get { return Get<TextBox>("fileTextBox").Text; }
        }

        static object Call(object target, Type type, string method, params object[] args)
        {
            return type.GetMethod(method, Private).Invoke(target, args);
        }

        /// <summary>
        /// The menus' shortcut keys first, then the form's KeyDown (KeyPreview), then the focused
        /// control's.
        /// </summary>
        public void Press(Keys keys, Control focused = null)
        {
            focused = focused ?? Get<TextBox>("fileTextBox");
            var message = Message.Create(focused.Handle, 0x100, (IntPtr) (int) (keys & Keys.KeyCode), IntPtr.Zero);
            if (!(bool) Call(Form, typeof(Form), "ProcessCmdKey", message, keys))
            {
                var e = new KeyEventArgs(keys);
                Call(Form, typeof(Control), "OnKeyDown", e);
                if (!e.Handled)
                {
                    Call(focused, typeof(Control), "OnKeyDown", e);
                }
            }
            Pictures.Pump();
        }

        public void Show(string path)
        {
            Get<TextBox>("fileTextBox").Text = path;
            Press(Keys.Return);
        }

        public void Drop(string path)
        {
            var e = new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] {path}), 0, 0, 0, DragDropEffects.All, DragDropEffects.None);
            Call(Form, typeof(Form), "OnDragEnter", e);
            Assert.True((e.Effect & DragDropEffects.Copy) != 0);
            Call(Form, typeof(Form), "OnDragDrop", e);
            Pictures.Pump();
        }

        /// <summary>
        /// Hands the next modal dialog to answer once it shows.
        /// </summary>
        public static void WhenDialogShows(Action<Form> answer)
        {
            var timer = new Timer {Interval = 100};
            timer.Tick += (sender, e) =>
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (form.Modal)
                    {
                        timer.Dispose();
                        answer(form);
                        return;
                    }
                }
            };
            timer.Start();
        }

        public static void Click(Control dialog, string buttonText)
        {
            foreach (Control control in dialog.Controls)
            {
                if ((control is Button) && (control.Text == buttonText))
                {
                    ((Button) control).PerformClick();
                }
                Click(control, buttonText);
            }
        }

        public void Dispose()
        {
            Form.Dispose();
        }
    }

    public class MainFormTests
    {
        static Color Pixel(Image image, int x, int y)
        {
            return ((Bitmap) image).GetPixel(x, y);
        }

        [Fact]
        public void ShowsATypedPathReloadsAndKeepsTheLastGoodPathWhenAFileIsMissing()
        {
            var picture = Pictures.Write(200, 100);
            using (var window = new Window())
            {
                window.Show(picture);
                Assert.Equal(new Size(600, 300), window.Image.Size);
                Assert.Equal(300, window.Get<NumericUpDown>("heightNumericUpDown").Value);
                Assert.Equal(Color.Red.ToArgb(), Pixel(window.Image, 10, 10).ToArgb());

                window.Press(Keys.F5);
                Assert.Equal(new Size(600, 300), window.Image.Size);

                // Any other file shows its icon, and a folder (the empty path: the desktop) a
                // system icon, at the size in the fields.
                window.Show(typeof(MainFormTests).Assembly.Location);
                Assert.Equal(new Size(600, 300), window.Image.Size);
                window.Show("");
                Assert.Equal(new Size(600, 300), window.Image.Size);
                window.Show(picture);

                string caption = null;
                Window.WhenDialogShows(dialog =>
                {
                    caption = dialog.Text;
                    dialog.Close();
                });
                window.Show(Pictures.TempPath("solmetra-missing.png"));
                Assert.Equal("Error loading thumbnail or icon", caption);
                Assert.Equal(picture, window.Path);
                Assert.Equal(new Size(600, 300), window.Image.Size);
            }
        }

        [Fact]
        public void ResizesFromTheFieldsAndMakesBiggerOrSmaller()
        {
            using (var window = new Window())
            {
                window.Show(Pictures.Write(100, 100));
                window.Get<NumericUpDown>("widthNumericUpDown").Value = 100;
                window.Press(Keys.Return, window.Get<NumericUpDown>("widthNumericUpDown"));
                Assert.Equal(new Size(100, 100), window.Image.Size);
                window.Press(Keys.Control | Keys.Oemplus);
                Assert.Equal(new Size(120, 120), window.Image.Size);
                window.Press(Keys.Control | Keys.Add);
                Assert.Equal(new Size(140, 140), window.Image.Size);
                window.Press(Keys.Control | Keys.OemMinus);
                window.Press(Keys.Control | Keys.Subtract);
                Assert.Equal(new Size(100, 100), window.Image.Size);
            }
        }

        [Fact]
        public void StandardSizesCheckTheCurrentOneAndWrapAround()
        {
            using (var window = new Window())
            {
                // From the first size, 600x600, back to the largest entry.
                window.Show(Pictures.Write(100, 100));
                window.Press(Keys.Alt | Keys.OemMinus);
                Assert.Equal(new Size(512, 512), window.Image.Size);
                var sizes = window.Get<ToolStripMenuItem>("menuStandardSizes");
                sizes.ShowDropDown();
                sizes.HideDropDown();
                Assert.True(window.Get<ToolStripMenuItem>("menuStandardSize512x512").Checked);
                Assert.False(window.Get<ToolStripMenuItem>("menuStandardSize256x256").Checked);

                window.Press(Keys.Alt | Keys.Oemplus);
                Assert.Equal(new Size(16, 16), window.Image.Size);
                window.Press(Keys.Alt | Keys.Subtract);
                Assert.Equal(new Size(512, 512), window.Image.Size);
                window.Press(Keys.Alt | Keys.OemMinus);
                Assert.Equal(new Size(256, 256), window.Image.Size);
                window.Press(Keys.Alt | Keys.D0);
                Assert.Equal(new Size(512, 512), window.Image.Size);
            }
        }

        [Fact]
        public void SavesTheImageInTheFormatPicked()
        {
            // An empty folder: Mono's file dialog makes thumbnails of the pictures that it lists,
            // and can hang when it is closed while it does.
            var folder = Path.Combine(Path.GetTempPath(), "solmetra-save");
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
            Directory.CreateDirectory(folder);
            var output = Path.Combine(folder, "saved.gif");
            using (var window = new Window())
            {
                window.Show(Pictures.Write(200, 100));
                var dialog = window.Get<SaveFileDialog>("thumbSaveFileDialog");
                dialog.FileName = output;
                dialog.FilterIndex = 2;
                Window.WhenDialogShows(form => Window.Click(form, "Save"));
                window.Press(Keys.Control | Keys.S);
            }
            using (var image = Image.FromFile(output))
            {
                Assert.Equal(ImageFormat.Gif, image.RawFormat);
                Assert.Equal(new Size(600, 300), image.Size);
            }
        }

        [Fact]
        public void CopiesTheImage()
        {
            using (var window = new Window())
            {
                window.Show(Pictures.Write(200, 100));
                Clipboard.Clear();
                window.Press(Keys.Control | Keys.Shift | Keys.C);
                Assert.True(Clipboard.ContainsImage());
            }
        }

        [Fact]
        public void RotatesAndFlips()
        {
            using (var window = new Window())
            {
                // Load's part: the entries' turns.
                window.Get<ToolStripMenuItem>("menuRotateLeft").Tag = RotateFlipType.Rotate270FlipNone;
                window.Get<ToolStripMenuItem>("menuRotateRight").Tag = RotateFlipType.Rotate90FlipNone;
                window.Get<ToolStripMenuItem>("menuVerticalFlip").Tag = RotateFlipType.Rotate180FlipX;
                window.Get<ToolStripMenuItem>("menuHorizontalFlip").Tag = RotateFlipType.RotateNoneFlipX;
                window.Show(Pictures.Write(200, 100));

                window.Press(Keys.Alt | Keys.L);
                Assert.Equal(new Size(300, 600), window.Image.Size);
                Assert.Equal(Color.Blue.ToArgb(), Pixel(window.Image, 10, 10).ToArgb());
                window.Press(Keys.Alt | Keys.V);
                Assert.Equal(Color.Red.ToArgb(), Pixel(window.Image, 10, 10).ToArgb());
                window.Press(Keys.Alt | Keys.R);
                Assert.Equal(new Size(600, 300), window.Image.Size);
                Assert.Equal(Color.Blue.ToArgb(), Pixel(window.Image, 10, 10).ToArgb());
                window.Press(Keys.Alt | Keys.H);
                Assert.Equal(Color.Red.ToArgb(), Pixel(window.Image, 10, 10).ToArgb());
            }
        }

        [Fact]
        public void GrayscaleTurnsOnAndOffAndStaysAcrossAReloadOfTheSameFileOnly()
        {
            var red = Color.FromArgb(76, 76, 76).ToArgb();
            using (var window = new Window())
            {
                // Before any file has loaded there is nothing to turn gray.
                window.Press(Keys.Alt | Keys.Y);
                Assert.Null(window.Image);
                window.Show(Pictures.Write(200, 100));
                window.Press(Keys.Alt | Keys.Y);
                Assert.Equal(red, Pixel(window.Image, 10, 10).ToArgb());
                window.Press(Keys.F5);
                Assert.Equal(red, Pixel(window.Image, 10, 10).ToArgb());
                window.Press(Keys.Alt | Keys.Y);
                Assert.Equal(Color.Red.ToArgb(), Pixel(window.Image, 10, 10).ToArgb());

                window.Press(Keys.Alt | Keys.Y);
                window.Show(Pictures.Write(100, 100));
                Assert.False(window.Get<ToolStripMenuItem>("menuGrayscaleMode").Checked);
                Assert.Equal(Color.Red.ToArgb(), Pixel(window.Image, 10, 10).ToArgb());
            }
        }

        [Fact]
        public void PicksTheBackgroundColor()
        {
            using (var window = new Window())
            {
                Window.WhenDialogShows(form =>
                {
                    window.Get<ColorDialog>("colorDialog").Color = Color.Teal;
                    Window.Click(form, "OK");
                });
                window.Get<ToolStripMenuItem>("menuBackColor").PerformClick();
                Assert.Equal(Color.Teal.ToArgb(), window.Get<Panel>("thumbPanel").BackColor.ToArgb());
                Assert.Equal(Color.Teal.ToArgb(), window.Get<PictureBox>("thumbPictureBox").BackColor.ToArgb());
            }
        }

        [Fact]
        public void GlassAndNakedModesTurnOnAndOff()
        {
            using (var window = new Window())
            {
                window.Show(Pictures.Write(200, 100));
                window.Press(Keys.Control | Keys.G);
                Assert.True(window.Get<ToolStripMenuItem>("menuGlassMode").Checked);
                window.Press(Keys.Control | Keys.N);
                Assert.False(window.Get<Panel>("topPanel").Visible);
                Assert.False(window.Form.ControlBox);
                window.Press(Keys.Control | Keys.N);
                window.Press(Keys.Control | Keys.G);
                Assert.True(window.Get<Panel>("topPanel").Visible);
                Assert.True(window.Form.ControlBox);
                Assert.False(window.Get<ToolStripMenuItem>("menuGlassMode").Checked);
            }
        }

        [Fact]
        public void TheMenuButtonOpensTheMenuAndQuitCloses()
        {
            using (var window = new Window())
            {
                window.Get<Button>("menuButton").PerformClick();
                Pictures.Pump();
                Assert.True(window.Get<ContextMenuStrip>("contextMenuStrip").Visible);
                window.Get<ContextMenuStrip>("contextMenuStrip").Close();
                window.Press(Keys.Control | Keys.Q);
                Assert.True(window.Form.IsDisposed || !window.Form.Visible);
            }
        }

        [Fact]
        public void ShowsADroppedFile()
        {
            var picture = Pictures.Write(200, 100);
            using (var window = new Window())
            {
                window.Drop(picture);
                Assert.Equal(picture, window.Path);
                Assert.Equal(new Size(600, 300), window.Image.Size);
            }
        }
    }
}
