using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using Solmetra.Reuse.UI;
using Xunit;

namespace Solmetra.Tests
{
    /// <summary>
    /// The built program, run as a user runs it.
    /// </summary>
    public class ProgramTests
    {
        static Process Start(params string[] args)
        {
            var program = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SolmetraThumbico.exe");
            var info = new ProcessStartInfo("mono", "\"" + program + "\" " + string.Join(" ", Array.ConvertAll(args, a => "\"" + a + "\"")))
            {
                UseShellExecute = false,
                RedirectStandardError = true
            };
            return Process.Start(info);
        }

        [Fact]
        public void StartsWithAFileAndOpensItsWindow()
        {
            using (var program = Start(Pictures.Write(200, 100)))
            {
                try
                {
                    var window = IntPtr.Zero;
                    for (var waited = 0; (window == IntPtr.Zero) && !program.HasExited && (waited < 60000); waited += 250)
                    {
                        Thread.Sleep(250);
                        window = WinWindow.FindWindow(null, "SolmetraThumbico");
                    }
                    Assert.NotEqual(IntPtr.Zero, window);
                    Assert.False(program.HasExited);
                }
                finally
                {
                    if (!program.HasExited)
                    {
                        program.Kill();
                    }
                }
            }
        }

        static int Export(string file, string size, string output, out string error)
        {
            using (var program = Start(file, size, output))
            {
                error = program.StandardError.ReadToEnd();
                Assert.True(program.WaitForExit(60000));
                return program.ExitCode;
            }
        }

        [Fact]
        public void ExportWritesTheThumbnailFittedToTheSizeInTheFormatOfItsExtension()
        {
            var output = Pictures.TempPath("solmetra-export.jpg");
            string error;
            Assert.Equal(0, Export(Pictures.Write(200, 100), "64x64", output, out error));
            using (var image = Image.FromFile(output))
            {
                Assert.Equal(new Size(64, 32), image.Size);
                Assert.Equal(ImageFormat.Jpeg, image.RawFormat);
            }
        }

        [Fact]
        public void ExportOfAMissingSourceOrWithABadSizeWritesNothingAndFails()
        {
            var output = Pictures.TempPath("solmetra-export-failed.png");
            string error;
            Assert.Equal(1, Export(Pictures.TempPath("solmetra-missing.png"), "64", output, out error));
            Assert.True(error.Contains("solmetra-missing.png"), error);
            Assert.Equal(1, Export(Pictures.Write(200, 100), "big", output, out error));
            Assert.Contains("Usage", error);
            Assert.False(File.Exists(output));
        }
    }
}
