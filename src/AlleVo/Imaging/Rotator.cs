using System;
using System.Drawing;

namespace AlleVo.Imaging
{
    /// <summary>
    /// Turns a picture file clockwise by Angle degrees, in quarter turns, on a worker thread: the
    /// caller starts RotateImage and waits for RotationDone, then takes Rotate, which is null when
    /// the file could not be turned.
    /// </summary>
    public class Rotator
    {
        public int Angle;
        public string RotateFile;
        public Image Rotate;
        public volatile bool RotationDone = false;

        public void RotateImage()
        {
            try
            {
                Bitmap picture;
                using (Bitmap file = new Bitmap(RotateFile))
                {
                    picture = new Bitmap(file);
                }
                // RotateFlipType counts clockwise quarter turns from 0 to 3.
                picture.RotateFlip((RotateFlipType)(((Angle / 90) % 4 + 4) % 4));
                Rotate = picture;
            }
            catch (Exception)
            {
                Rotate = null;
            }
            RotationDone = true;
        }
    }
}
