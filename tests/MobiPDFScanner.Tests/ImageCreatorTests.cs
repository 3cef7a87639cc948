using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using AlleVo.MobiPDFScanner;
using Xunit;

namespace MobiPDFScanner.Tests
{
    public class ImageCreatorTests
    {
        /// <summary>8x4, white with a red top left pixel.</summary>
        private static Bitmap Marked()
        {
            Bitmap picture = new Bitmap(8, 4);
            using (Graphics g = Graphics.FromImage(picture)) g.Clear(Color.White);
            picture.SetPixel(0, 0, Color.Red);
            return picture;
        }

        private static void AssertTurnedClockwise(Image image)
        {
            Bitmap turned = (Bitmap)image;
            Assert.Equal(new Size(4, 8), turned.Size);
            Assert.Equal(Color.Red.ToArgb(), turned.GetPixel(3, 0).ToArgb());
            Assert.Equal(Color.White.ToArgb(), turned.GetPixel(0, 0).ToArgb());
        }

        [Fact]
        public void RotateTurnsAQuarterClockwiseFromABitmapOrAFile()
        {
            AssertTurnedClockwise(ImageCreator.RotateImage(Marked(), 90));

            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".png");
            Marked().Save(file, ImageFormat.Png);
            try
            {
                AssertTurnedClockwise(new ImageCreator().RotateImage(file, 90));
                Assert.Null(new ImageCreator().RotateImage(file + ".missing", 90));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void ResizeScalesToTheSizeAndTurnsLandscapeWhenAsked()
        {
            Image resized = ImageCreator.ResizeImage(Marked(), new Size(16, 8));
            Assert.Equal(new Size(16, 8), resized.Size);
            // The drawing library blends the outermost pixels with the transparent outside, so the
            // corner is read one pixel in.
            Color corner = ((Bitmap)resized).GetPixel(1, 1);
            Assert.True(corner.R > 200 && corner.G < 150, "the red corner is " + corner);
            Assert.Equal(Color.White.ToArgb(), ((Bitmap)resized).GetPixel(12, 5).ToArgb());

            Assert.Equal(new Size(8, 16), ImageCreator.ResizeImage(Marked(), new Size(16, 8), ImageFormat.Png, 90).Size);
        }
    }
}
