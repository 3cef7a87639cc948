using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using AlleVo.MobiPDFScanner.Professional;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MobiPDFScanner.Tests
{
    /// <summary>
    /// What the tests lay out for the program: the camera's picture (landscape, white with a black
    /// top left corner) and pages in its Images folder, all removed again by Dispose.
    /// </summary>
    public class Pages : IDisposable
    {
        public static readonly string ImagesFolder = Path.Combine(Path.GetDirectoryName(typeof(Main).Assembly.Location), "Images");
        public const string PdfFolder = "\\My Documents\\My PDFs";
        private readonly string camera = Path.Combine(Path.GetTempPath(), "camera-" + Guid.NewGuid() + ".jpg");

        public Pages()
        {
            Clear();
            Ui.Messages.Clear();
            using (Bitmap picture = new Bitmap(320, 240))
            using (Graphics g = Graphics.FromImage(picture))
            {
                g.Clear(Color.White);
                g.FillRectangle(Brushes.Black, 0, 0, 80, 60);
                picture.Save(camera, ImageFormat.Jpeg);
            }
            Environment.SetEnvironmentVariable("CAMERA_IMAGE", camera);
        }

        public void Dispose()
        {
            Clear();
            File.Delete(camera);
            Environment.SetEnvironmentVariable("CAMERA_IMAGE", null);
        }

        private static void Clear()
        {
            Directory.CreateDirectory(ImagesFolder);
            foreach (string file in Directory.GetFiles(ImagesFolder)) File.Delete(file);
        }

        /// <summary>A scanned page as the program keeps it: the portrait .jpg and its .thumb.</summary>
        public static string Add(int number, Color color)
        {
            string name = Path.Combine(ImagesFolder, "PDFImage" + number.ToString("D4"));
            Save(name + ".jpg", new Size(480, 640), color);
            Save(name + ".thumb", new Size(240, 320), color);
            return name;
        }

        private static void Save(string path, Size size, Color color)
        {
            using (Bitmap picture = new Bitmap(size.Width, size.Height))
            using (Graphics g = Graphics.FromImage(picture))
            {
                g.Clear(color);
                picture.Save(path, ImageFormat.Jpeg);
            }
        }

        public static Image Shown(Form form, string pictureBox)
        {
            return Ui.Find<PictureBox>(form, pictureBox).Image;
        }

        /// <summary>Asserts the colour at the middle of the picture, give or take JPEG's losses.</summary>
        public static void AssertMiddle(Color expected, Image image)
        {
            Color actual = ((Bitmap)image).GetPixel(image.Width / 2, image.Height / 2);
            Assert.True(Math.Abs(actual.R - expected.R) < 40 && Math.Abs(actual.G - expected.G) < 40 && Math.Abs(actual.B - expected.B) < 40, "expected " + expected + ", found " + actual);
        }

        /// <summary>The main menu after the trial check has been answered.</summary>
        internal static Ui.Step[] MainMenu(params Ui.Step[] steps)
        {
            Ui.Step[] all = new Ui.Step[steps.Length + 1];
            all[0] = Ui.Answer("OK");
            steps.CopyTo(all, 1);
            return all;
        }
    }
}
