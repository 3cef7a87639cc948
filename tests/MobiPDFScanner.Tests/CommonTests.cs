/*
 * Checks Common's layout scaling, page numbering on capture, free file naming, and the end of a
 * failed PDF save. The capture and save tests use ImagesFolder and Add from the Pages base class.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using AlleVo.MobiPDFScanner.Professional;
using Xunit;

namespace MobiPDFScanner.Tests
{
    public class CommonTests : Pages
    {
        /// <summary>
        /// The ratios are passed as double because decimal cannot be an attribute argument. 360 /
        /// 240 and 240 / 160 are both exactly 1.5 as decimal, so the comparison is exact.
        /// </summary>
        [Theory]
        [InlineData(480, 640, Common.scaleImages.Up, 2)]
        [InlineData(360, 480, Common.scaleImages.Up, 1.5)]
        [InlineData(160, 200, Common.scaleImages.Down, 1.5)]
        [InlineData(320, 240, Common.scaleImages.None, 1)]
        public void ScaleObjComparesTheShorterSideWith240(int width, int height, Common.scaleImages direction, double ratio)
        {
            decimal actualRatio;
            Common.scaleImages actualDirection;
            int statusBar;
            // The status bar height depends on the screen running the test, so it is not asserted.
            Common.ScaleObj(new Size(width, height), out actualRatio, out actualDirection, out statusBar);
            Assert.Equal(direction, actualDirection);
            Assert.Equal((decimal)ratio, actualRatio);
        }

        [Fact]
        public void CaptureNumbersPagesAfterTheHighestAndCancelReturnsAMissingFile()
        {
            // The expected PDFImage0010 follows from 9 being the highest existing number after
            // Add: CaptureCamera takes 9 + 1 and pads it to four digits.
            Add(9, Color.Red);
            Common common = new Common();
            // CaptureCamera appends Images to the application path, so the parent of ImagesFolder
            // is passed. The camera dialog takes its picture from the file named in CAMERA_IMAGE.
            string page = common.CaptureCamera(new Size(640, 480), Path.GetDirectoryName(ImagesFolder), null);
            Assert.Equal(Path.Combine(ImagesFolder, "PDFImage0010.jpg"), page);
            Assert.True(File.Exists(Path.Combine(ImagesFolder, "PDFImage0010.thumb")));

            // Clearing CAMERA_IMAGE makes the dialog cancel. PDFImage0010.jpg now exists, so the
            // returned path is PDFImage0011.jpg, which is never written.
            Environment.SetEnvironmentVariable("CAMERA_IMAGE", null);
            Assert.False(File.Exists(common.CaptureCamera(new Size(640, 480), Path.GetDirectoryName(ImagesFolder), null)));
        }

        [Fact]
        public void IncrementFileNumberTakesTheLowestFreeNumberFromOne()
        {
            // A fresh folder keeps other files from taking numbers.
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                string template = Path.Combine(folder, "PDF.pdf");
                Assert.Equal(Path.Combine(folder, "PDF1.pdf"), Common.IncrementFileNumber(template));
                // With PDF1 and PDF3 present, the search stops at the first gap, 2, not after the
                // highest number.
                File.WriteAllText(Path.Combine(folder, "PDF1.pdf"), "");
                File.WriteAllText(Path.Combine(folder, "PDF3.pdf"), "");
                Assert.Equal(Path.Combine(folder, "PDF2.pdf"), Common.IncrementFileNumber(template));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void AFailedSaveStillEndsTheJob()
        {
            Common carrier = new Common();
            carrier.PDFFileName = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".pdf");
            // Reading PDFImage0042.jpg, the .jpg beside this .thumb, is expected to fail inside
            // SavePDF, whose finally still clears SavingPDF.
            carrier.Images = new ArrayList { Path.Combine(ImagesFolder, "PDFImage0042.thumb") };
            carrier.SavingPDF = true;
            carrier.SavePDF();
            Assert.False(carrier.SavingPDF);
            // The output file is created before the failing read, so it is removed here.
            File.Delete(carrier.PDFFileName);
        }
    }
}
