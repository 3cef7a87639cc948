// Stand-in for the phone's camera (Microsoft.WindowsMobile.Status.SystemState.CameraPresent and
// Microsoft.WindowsMobile.Forms.CameraCaptureDialog). The picture it takes is the image file named
// by the environment variable CAMERA_IMAGE.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace Microsoft.WindowsMobile.Status
{
    public static class SystemState
    {
        /// <summary>True when the camera has a picture to take.</summary>
        public static bool CameraPresent
        {
            get { return File.Exists(Environment.GetEnvironmentVariable("CAMERA_IMAGE")); }
        }
    }
}

namespace Microsoft.WindowsMobile.Forms
{
    public class CameraCaptureDialog
    {
        public Form Owner;
        public Size Resolution;
        public string InitialDirectory;
        public string DefaultFileName;
        public string FileName;

        /// <summary>
        /// Saves the picture as a JPEG at Resolution under InitialDirectory\DefaultFileName, sets
        /// FileName and answers OK; with no picture it answers Cancel.
        /// </summary>
        public DialogResult ShowDialog()
        {
            if (!Status.SystemState.CameraPresent) return DialogResult.Cancel;
            FileName = Path.Combine(InitialDirectory, DefaultFileName);
            using (Image picture = Image.FromFile(Environment.GetEnvironmentVariable("CAMERA_IMAGE")))
            {
                // The phone held upright sees a portrait page lying on its side in its landscape
                // frame; the program turns its captures back clockwise.
                if (picture.Height > picture.Width) picture.RotateFlip(RotateFlipType.Rotate270FlipNone);
                using (Bitmap page = new Bitmap(picture, Resolution))
                    page.Save(FileName, ImageFormat.Jpeg);
            }
            return DialogResult.OK;
        }
    }
}
