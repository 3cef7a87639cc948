/*
 * Checks ImageCreator's quarter turns and resizing, and checks that turning and thumbnailing a
 * captured page fail without setting their done flags when the file is missing. The marked 8x4
 * picture makes a turn checkable: a clockwise turn of a W x H picture moves pixel (x, y) to (H - 1
 * - y, x), so the red (0, 0) lands at (3, 0) of a 4x8 result.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading.Tasks;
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
            // The new (0, 0) comes from the old (0, 3), which is white. This rules out a
            // transpose, which would keep red at (0, 0).
            Assert.Equal(Color.White.ToArgb(), turned.GetPixel(0, 0).ToArgb());
        }

        [Fact]
        public void RotateTurnsAQuarterClockwiseFromABitmapOrAFile()
        {
            AssertTurnedClockwise(ImageCreator.RotateImage(Marked(), 90));

            // 5 pixels of 3 bytes make rows that are padded to 16 bytes.
            Bitmap odd = new Bitmap(5, 3);
            using (Graphics g = Graphics.FromImage(odd)) g.Clear(Color.White);
            odd.SetPixel(4, 2, Color.Red);
            // Here H is 3, so (x, y) maps to (2 - y, x); the red (4, 2) must land at (0, 4).
            Bitmap turned = (Bitmap)ImageCreator.RotateImage(odd, 90);
            for (int x = 0; x < 5; x++)
                for (int y = 0; y < 3; y++)
                    Assert.Equal(odd.GetPixel(x, y).ToArgb(), turned.GetPixel(2 - y, x).ToArgb());

            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".png");
            Marked().Save(file, ImageFormat.Png);
            try
            {
                AssertTurnedClockwise(new ImageCreator().RotateImage(file, 90));
                // The file overload is expected to return null, not throw, for a missing file.
                Assert.Null(new ImageCreator().RotateImage(file + ".missing", 90));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void TurningAndThumbingACapturedPageGiveUpWhenItsFileIsMissing()
        {
            // No file exists at this fresh path. Each task's exception reaches Wait wrapped in an
            // AggregateException; a task still running after 30 seconds would make Wait return
            // false instead, and the assertion would fail.
            ImageCreator creator = new ImageCreator { FileName = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")), Width = 320, Height = 240 };
            Task rotate = Task.Run(new Action(creator.RotateCapturedImage));
            Task thumb = Task.Run(new Action(creator.CreateThumbImage));
            Assert.Throws<AggregateException>(() => rotate.Wait(30000));
            Assert.Throws<AggregateException>(() => thumb.Wait(30000));
            // Neither flag may be set, since both jobs stopped before finishing.
            Assert.False(creator.RotateDone || creator.ThumbDone);
        }

        [Fact]
        public void ResizeScalesToTheSizeAndTurnsLandscapeWhenAsked()
        {
            // Doubling 8x4 to 16x8 makes the red (0, 0) cover about the top left 2x2 block, while
            // (12, 5) maps back to about (6, 2), well inside the white.
            Image resized = ImageCreator.ResizeImage(Marked(), new Size(16, 8));
            Assert.Equal(new Size(16, 8), resized.Size);
            // The drawing library blends the outermost pixels with the transparent outside, so the
            // corner is read one pixel in.
            Color corner = ((Bitmap)resized).GetPixel(1, 1);
            Assert.True(corner.R > 200 && corner.G < 150, "the red corner is " + corner);
            Assert.Equal(Color.White.ToArgb(), ((Bitmap)resized).GetPixel(12, 5).ToArgb());

            // The format and angle overload is expected to give the 16x8 result turned a quarter,
            // hence 8x16.
            Assert.Equal(new Size(8, 16), ImageCreator.ResizeImage(Marked(), new Size(16, 8), ImageFormat.Png, 90).Size);
        }
    }
}
