/*
 * Checks scanning, the page preview, the zoomed viewer and saving to PDF by running Main through
 * Ui.Run over pages laid out by Pages. Scanning reads the camera picture from the CAMERA_IMAGE
 * file that Pages writes, and the test checks the turned and scaled copy on disk. The other tests
 * add coloured pages with Add, then identify each page by the colour at its middle. The viewer
 * test reads two private PageViewer fields through reflection. The save test reads the written PDF
 * as ASCII text to count its pages and find each page's JPEG bytes.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using AlleVo.MobiPDFScanner.Professional;
using Xunit;

namespace MobiPDFScanner.Tests
{
    public class PageTests : Pages
    {
        [Fact]
        public void ScanningStoresTheCaptureUprightWithA240x320ThumbAndAddPageScansTheNext()
        {
            // With an empty images folder Return starts a scan of the 320x240 camera picture,
            // which has an 80x60 black corner, and opens the preview.
            Ui.Run(() => new Main(), MainMenu(
                Ui.On<Main>(main => Ui.Key(main, Keys.Return)),
                Ui.On<PagePreview>(preview =>
                {
                    string page = Path.Combine(ImagesFolder, "PDFImage0001");
                    using (Bitmap jpg = new Bitmap(page + ".jpg"))
                    {
                        // The landscape capture is turned clockwise: its black top left corner
                        // is now top right.
                        Assert.Equal(new Size(960, 1280), jpg.Size);
                        // Traced: 320x240 turned clockwise is 240x320, times four gives 960x1280,
                        // and the black corner lands at x 720 to 960, y 0 to 320, so (900,40) is
                        // dark and (40,40) is white; the thresholds allow for JPEG loss.
                        Assert.True(jpg.GetPixel(900, 40).GetBrightness() < 0.2);
                        Assert.True(jpg.GetPixel(40, 40).GetBrightness() > 0.8);
                    }
                    using (Bitmap thumb = new Bitmap(page + ".thumb"))
                    {
                        Assert.Equal(new Size(240, 320), thumb.Size);
                    }
                    // F2 scans another page, numbered after the existing one as 0002.
                    Ui.Key(preview, Keys.F2);
                    Assert.True(File.Exists(Path.Combine(ImagesFolder, "PDFImage0002.thumb")));
                    // Escape returns to Main, which now has pages and so highlights Continue.
                    Ui.Key(preview, Keys.Escape);
                }),
                Ui.On<Main>(main =>
                {
                    Assert.True(Ui.Find<Control>(main, "scanContinueBoxHL").Visible);
                    main.Close();
                })));
        }

        [Fact]
        public void PreviewShowsPagesInCaptureOrderAndDeletesTheCurrentPage()
        {
            // Pages are written out of number order, so Red first shows the preview orders by
            // number (1 Red, 2 Lime, 3 Blue).
            Add(3, Color.Blue);
            Add(1, Color.Red);
            Add(2, Color.Lime);
            Ui.Run(() => new Main(), MainMenu(
                Ui.On<Main>(main => Ui.Key(main, Keys.Return)),
                Ui.On<PagePreview>(preview =>
                {
                    AssertMiddle(Color.Red, Shown(preview, "pageMain"));
                    Ui.Key(preview, Keys.Right);
                    AssertMiddle(Color.Lime, Shown(preview, "pageMain"));
                    AssertMiddle(Color.Red, Shown(preview, "pageLeft"));
                    AssertMiddle(Color.Blue, Shown(preview, "pageRight"));
                    // From Lime one Right reaches Blue and the second stays there; pageRight hides
                    // since no page follows the last.
                    Ui.Key(preview, Keys.Right);
                    Ui.Key(preview, Keys.Right);
                    AssertMiddle(Color.Blue, Shown(preview, "pageMain"));
                    Assert.False(Ui.Find<Control>(preview, "pageRight").Visible);
                    // Left goes back to page 2 (Lime); F1 then Return bring up the delete
                    // question, which the "Yes" step answers.
                    Ui.Key(preview, Keys.Left);
                    Ui.Key(preview, Keys.F1);
                    Ui.Key(preview, Keys.Return);
                }),
                Ui.Answer("Yes"),
                Ui.On<PagePreview>(preview =>
                {
                    // Both files of page 2 are gone, the preview shows page 1 and Right goes
                    // straight to page 3.
                    Assert.False(File.Exists(Path.Combine(ImagesFolder, "PDFImage0002.jpg")));
                    Assert.False(File.Exists(Path.Combine(ImagesFolder, "PDFImage0002.thumb")));
                    AssertMiddle(Color.Red, Shown(preview, "pageMain"));
                    Ui.Key(preview, Keys.Right);
                    AssertMiddle(Color.Blue, Shown(preview, "pageMain"));
                    Ui.Key(preview, Keys.Escape);
                }),
                Ui.On<Main>(main => main.Close())));
        }

        /// <summary>
        /// Reads the private zoom percentage; GetField returns null if the field is renamed, which
        /// ends in a NullReferenceException.
        /// </summary>
        private static int Zoom(PageViewer viewer)
        {
            return (int)typeof(PageViewer).GetField("_iZoom", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(viewer);
        }

        private static Image Zoomed(PageViewer viewer)
        {
            return (Image)typeof(PageViewer).GetField("_bZoomedPicture", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(viewer);
        }

        [Fact]
        public void ViewerZoomsInStepsOf20AndEnterTogglesBetweenTheEnds()
        {
            Add(1, Color.Red);
            Ui.Run(() => new Main(), MainMenu(
                Ui.On<Main>(main => Ui.Key(main, Keys.Return)),
                Ui.On<PagePreview>(preview => Ui.Key(preview, Keys.Return)),
                Ui.On<PageViewer>(viewer =>
                {
                    // The viewer opens at 20 percent: 20 percent of 480x640 is 96x128.
                    Assert.Equal(20, Zoom(viewer));
                    Assert.Equal(new Size(96, 128), Zoomed(viewer).Size);
                    AssertMiddle(Color.Red, Zoomed(viewer));
                    // Kept so the test can later check it was disposed: Width on a disposed GDI+
                    // image throws ArgumentException.
                    Image first = Zoomed(viewer);
                    // F2 raises the zoom by 20 and stops at 100; the repeated 100 checks the cap.
                    foreach (int zoom in new[] { 40, 60, 80, 100, 100 })
                    {
                        Ui.Key(viewer, Keys.F2);
                        Assert.Equal(zoom, Zoom(viewer));
                    }
                    Assert.Equal(new Size(480, 640), Zoomed(viewer).Size);
                    // Each zoom step releases the copy it replaces.
                    Assert.Throws<ArgumentException>(() => first.Width);
                    // F1 lowers it by 20 to 80 percent, 384x512.
                    Ui.Key(viewer, Keys.F1);
                    Assert.Equal(80, Zoom(viewer));
                    Assert.Equal(new Size(384, 512), Zoomed(viewer).Size);
                    // From 80 Return jumps to 20, then alternates between 100 and 20.
                    foreach (int zoom in new[] { 20, 100, 20 })
                    {
                        Ui.Key(viewer, Keys.Return);
                        Assert.Equal(zoom, Zoom(viewer));
                    }
                    Ui.Key(viewer, Keys.Escape);
                }),
                Ui.On<PagePreview>(preview => Ui.Key(preview, Keys.Escape)),
                Ui.On<Main>(main => main.Close())));
        }

        [Fact]
        public void SavingWritesOnePdfPageForEachPageInOrderUnderACleanName()
        {
            // Add returns each page's path without extension, used below to read its .jpg bytes.
            string first = Add(1, Color.Red), second = Add(2, Color.Lime);
            // A random name keeps the PDF from clashing with files already in PdfFolder; finally
            // deletes it.
            string name = "scan" + Guid.NewGuid().ToString("N");
            string pdf = Path.Combine(PdfFolder, name + ".pdf");
            try
            {
                Ui.Run(() => new Main(), MainMenu(
                    Ui.On<Main>(main => Ui.Key(main, Keys.Return)),
                    Ui.On<PagePreview>(preview =>
                    {
                        // F1, Down, Down, Return choose saving from the preview menu and show
                        // txtSaveFilename with a suggested name, PDF plus digits plus .pdf, that
                        // no file in PdfFolder has.
                        Ui.Key(preview, Keys.F1);
                        Ui.Key(preview, Keys.Down);
                        Ui.Key(preview, Keys.Down);
                        Ui.Key(preview, Keys.Return);
                        TextBox file = Ui.Find<TextBox>(preview, "txtSaveFilename");
                        Assert.Matches(new Regex("^PDF[0-9]+\\.pdf$"), file.Text);
                        Assert.False(File.Exists(Path.Combine(PdfFolder, file.Text)));

                        // An extension in upper case is left as typed.
                        file.Text = "A.PDF";
                        Ui.Raise(file, "OnLostFocus", EventArgs.Empty);
                        Assert.Equal("A.PDF", file.Text);
                        // After KeyUp and LostFocus the backslash is dropped and .pdf appended:
                        // "..\\scan…" becomes "..scan….pdf".
                        file.Text = "..\\" + name;
                        Ui.Raise(file, "OnKeyUp", new KeyEventArgs(Keys.A));
                        Ui.Raise(file, "OnLostFocus", EventArgs.Empty);
                        Assert.Equal(".." + name + ".pdf", file.Text);
                        // The bare name gets .pdf, matching the pdf path checked below, before F2
                        // saves.
                        file.Text = name;
                        Ui.Raise(file, "OnLostFocus", EventArgs.Empty);
                        Ui.Key(preview, Keys.F2);
                        Assert.True(Ui.Find<Control>(preview, "pnlSaveSuccess").Visible);
                        // Return closes the success panel and Escape goes back to Main.
                        Ui.Key(preview, Keys.Return);
                        Ui.Key(preview, Keys.Escape);
                    }),
                    Ui.On<Main>(main => main.Close())));

                // ASCII decoding turns every byte above 127 into the same '?' in the PDF and JPEG
                // text alike, so the raw JPEG bytes still match as substrings.
                string text = System.Text.Encoding.ASCII.GetString(File.ReadAllBytes(pdf));
                // The trailing space keeps "/Type /Pages" from counting, so two matches means two
                // pages.
                Assert.Equal(2, Regex.Matches(text, "/Type /Page ").Count);
                string firstJpeg = System.Text.Encoding.ASCII.GetString(File.ReadAllBytes(first + ".jpg"));
                string secondJpeg = System.Text.Encoding.ASCII.GetString(File.ReadAllBytes(second + ".jpg"));
                // The range 0 to second minus 1 needs the first JPEG found and placed before the
                // second; a missing first gives -1, a missing second a bound of -2, both failing.
                Assert.InRange(text.IndexOf(firstJpeg, StringComparison.Ordinal), 0, text.IndexOf(secondJpeg, StringComparison.Ordinal) - 1);
            }
            finally
            {
                // File.Delete does nothing when the run failed before writing the PDF.
                File.Delete(pdf);
            }
        }
    }
}
