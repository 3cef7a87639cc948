using System.Drawing;

namespace AlleVo.MobiPDFScanner.Professional
{
    /// <summary>
    /// Builds the zoomed copy of a page on a worker thread. The caller waits while Zooming is true.
    /// </summary>
    public class ZoomedImage
    {
        public Color BackColor;
        public double dZoom;
        public Image bPicture;
        public Image bZoomedPicture;
        public volatile bool Zooming = true;

        public void ZoomedPicture()
        {
            Bitmap zoomed = new Bitmap((int)(bPicture.Width * dZoom), (int)(bPicture.Height * dZoom));
            using (Graphics g = Graphics.FromImage(zoomed))
            {
                g.Clear(BackColor);
                g.DrawImage(bPicture, new Rectangle(0, 0, zoomed.Width, zoomed.Height), new Rectangle(0, 0, bPicture.Width, bPicture.Height), GraphicsUnit.Pixel);
            }
            bZoomedPicture = zoomed;
            Zooming = false;
        }
    }
}
