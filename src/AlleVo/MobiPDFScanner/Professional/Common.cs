using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using Microsoft.WindowsMobile.Forms;

namespace AlleVo.MobiPDFScanner.Professional
{
    /// <summary>
    /// What the screens share: layout scaling, the camera, the default PDF location, file names,
    /// disk space, the loading panel, and saving the pages as one PDF.
    /// </summary>
    public class Common
    {
        private const string SETTINGS_KEY = "Software\\AlleVo\\MobiPDFScanner";
        private const string DEFAULT_PATH = "\\My Documents\\My PDFs";

        public enum scaleImages
        {
            None,
            Up,
            Down
        }

        public class DiskFreeSpace
        {
            public long FreeBytesAvailable;
        }

        // The PDF job: PDFFileName is written with one page for each .thumb path in Images. The
        // form sets SavingPDF before it starts SavePDF on a worker thread and waits until it is
        // false again.
        public string PDFFileName;
        public ArrayList Images;
        public volatile bool SavingPDF;
        public volatile int Progress;

        /// <summary>
        /// Every form is laid out for 240x320 (or 320x240). The ratio compares the form's shorter
        /// side with 240: 480x640 gives Up and 2, 120x160 gives Down and 2, 240x320 gives None.
        /// The last value is the height of the screen's status bar.
        /// </summary>
        public static void ScaleObj(Size formSize, out decimal ratio, out scaleImages direction, out int statusBarHeight)
        {
            int shorterSide = Math.Min(formSize.Width, formSize.Height);
            statusBarHeight = Screen.PrimaryScreen.Bounds.Height - Screen.PrimaryScreen.WorkingArea.Height;
            ratio = 1;
            direction = scaleImages.None;
            if (shorterSide > 240)
            {
                direction = scaleImages.Up;
                ratio = (decimal)shorterSide / 240;
            }
            else if (shorterSide < 240)
            {
                direction = scaleImages.Down;
                ratio = 240 / (decimal)shorterSide;
            }
        }

        /// <summary>
        /// Takes a page with the camera into applicationPath\Images as PDFImage[number].jpg, turned
        /// to portrait, with its .thumb beside it. Returns the .jpg path, which does not exist when
        /// the camera was cancelled.
        /// </summary>
        public string CaptureCamera(Size resolution, string applicationPath, Form owner)
        {
            string folder = Path.Combine(applicationPath, "Images");
            int last = 0;
            foreach (string image in Directory.GetFiles(folder, "PDFImage*.jpg"))
            {
                int number;
                if (int.TryParse(Path.GetFileNameWithoutExtension(image).Substring("PDFImage".Length), out number))
                {
                    last = Math.Max(last, number);
                }
            }
            // Zero-padded, so that name order is capture order.
            string pageName = "PDFImage" + (last + 1).ToString("D4");

            CameraCaptureDialog camera = new CameraCaptureDialog();
            camera.Owner = owner;
            camera.Resolution = resolution;
            camera.InitialDirectory = folder;
            camera.DefaultFileName = pageName + ".jpg";
            if (camera.ShowDialog() != DialogResult.OK)
            {
                return Path.Combine(folder, pageName + ".jpg");
            }

            ImageCreator creator = new ImageCreator();
            creator.FileName = Path.ChangeExtension(camera.FileName, null);
            bool landscape;
            using (Image picture = Image.FromFile(camera.FileName))
            {
                creator.Width = picture.Width;
                creator.Height = picture.Height;
                landscape = picture.Width > picture.Height;
            }
            // Both callers wait for the page, so the work runs here rather than on worker threads.
            if (landscape) creator.RotateCapturedImage();
            creator.CreateThumbImage();
            return camera.FileName;
        }

        public static string GetDefaultPath()
        {
            RegistryKey key = Registry.CurrentUser.CreateSubKey(SETTINGS_KEY);
            string path = (string)key.GetValue("DefaultPath", DEFAULT_PATH);
            key.Close();
            return path;
        }

        public static void SetDefaultPath(string path)
        {
            RegistryKey key = Registry.CurrentUser.CreateSubKey(SETTINGS_KEY);
            key.SetValue("DefaultPath", path);
            key.Close();
        }

        /// <summary>
        /// The template's path with the lowest number from 1 that no file has yet appended to its
        /// name: \My Documents\My PDFs\PDF.pdf gives \My Documents\My PDFs\PDF1.pdf, then PDF2.pdf.
        /// </summary>
        public static string IncrementFileNumber(string template)
        {
            string extension = Path.GetExtension(template);
            string name = template.Substring(0, template.Length - extension.Length);
            int number = 1;
            while (File.Exists(name + number + extension))
            {
                number++;
            }
            return name + number + extension;
        }

        public static DiskFreeSpace GetDiskFreeSpace(string path)
        {
            DiskFreeSpace space = new DiskFreeSpace();
            space.FreeBytesAvailable = new DriveInfo(Path.GetFullPath(path)).AvailableFreeSpace;
            return space;
        }

        public static long ImagesSize(string folder)
        {
            long size = 0;
            foreach (FileInfo file in new DirectoryInfo(folder).GetFiles())
            {
                size += file.Length;
            }
            return size;
        }

        /// <summary>
        /// A panel over the whole form with a centred label, added to the form. The caller sets the
        /// label's text and disposes the panel.
        /// </summary>
        public static Panel LoadingPanel(Form form, out Label label)
        {
            Panel panel = new Panel();
            panel.Bounds = form.ClientRectangle;
            panel.BackColor = form.BackColor;
            label = new Label();
            label.Font = new Font("Tahoma", 8F, FontStyle.Regular);
            label.ForeColor = Color.Gainsboro;
            label.TextAlign = ContentAlignment.TopCenter;
            label.Bounds = new Rectangle(0, panel.Height / 2 - 10, panel.Width, 20);
            panel.Controls.Add(label);
            form.Controls.Add(panel);
            panel.BringToFront();
            return panel;
        }

        /// <summary>
        /// Writes PDFFileName with one A4-wide page for each entry of Images, in order: the .jpg
        /// beside each .thumb, embedded as it is. Progress rises page by page, and SavingPDF is
        /// false when the job ends, also when it fails.
        /// </summary>
        public void SavePDF()
        {
            try
            {
                using (FileStream pdf = new FileStream(PDFFileName, FileMode.Create))
                {
                    ArrayList offsets = new ArrayList();
                    int pages = Images.Count;
                    WriteText(pdf, "%PDF-1.4\n");
                    // Objects 1 and 2 are the catalog and the page tree; page i is object 3 + 3i,
                    // its content 4 + 3i and its picture 5 + 3i.
                    StringBuilder kids = new StringBuilder();
                    for (int i = 0; i < pages; i++)
                    {
                        kids.Append(3 + 3 * i).Append(" 0 R ");
                    }
                    WriteObject(pdf, offsets, "<< /Type /Catalog /Pages 2 0 R >>", null);
                    WriteObject(pdf, offsets, "<< /Type /Pages /Kids [ " + kids + "] /Count " + pages + " >>", null);
                    for (int i = 0; i < pages; i++)
                    {
                        byte[] jpeg = File.ReadAllBytes(Images[i].ToString().Replace(".thumb", ".jpg"));
                        int width, height;
                        using (Image picture = Image.FromStream(new MemoryStream(jpeg)))
                        {
                            width = picture.Width;
                            height = picture.Height;
                        }
                        int pageHeight = 595 * height / width;
                        string content = "q 595 0 0 " + pageHeight + " 0 0 cm /Page Do Q";
                        WriteObject(pdf, offsets, "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 " + pageHeight + "] /Resources << /XObject << /Page " + (5 + 3 * i) + " 0 R >> >> /Contents " + (4 + 3 * i) + " 0 R >>", null);
                        WriteObject(pdf, offsets, "<< /Length " + content.Length + " >>", Encoding.ASCII.GetBytes(content));
                        WriteObject(pdf, offsets, "<< /Type /XObject /Subtype /Image /Width " + width + " /Height " + height + " /ColorSpace /DeviceRGB /BitsPerComponent 8 /Filter /DCTDecode /Length " + jpeg.Length + " >>", jpeg);
                        Progress = (i + 1) * 100 / pages;
                    }
                    long xref = pdf.Position;
                    WriteText(pdf, "xref\n0 " + (offsets.Count + 1) + "\n0000000000 65535 f \n");
                    foreach (long offset in offsets)
                    {
                        WriteText(pdf, offset.ToString("D10") + " 00000 n \n");
                    }
                    WriteText(pdf, "trailer\n<< /Size " + (offsets.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
                }
            }
            catch (Exception)
            {
                // A failed save ends the job as well; the form only waits for SavingPDF.
            }
            finally
            {
                SavingPDF = false;
            }
        }

        private static void WriteObject(Stream pdf, ArrayList offsets, string dictionary, byte[] stream)
        {
            offsets.Add(pdf.Position);
            WriteText(pdf, offsets.Count + " 0 obj\n" + dictionary + "\n");
            if (stream != null)
            {
                WriteText(pdf, "stream\n");
                pdf.Write(stream, 0, stream.Length);
                WriteText(pdf, "\nendstream\n");
            }
            WriteText(pdf, "endobj\n");
        }

        private static void WriteText(Stream pdf, string text)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(text);
            pdf.Write(bytes, 0, bytes.Length);
        }
    }
}
