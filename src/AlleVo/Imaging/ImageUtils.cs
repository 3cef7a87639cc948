/*
 * Converts an IBitmapImage into a new 32bpp ARGB GDI+ Bitmap. Both are locked over the whole
 * picture in that same format, and each row's Width * 4 bytes are copied through one managed
 * buffer.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using OpenNETCF.Drawing.Imaging;

namespace AlleVo.Imaging
{
    public class ImageUtils
    {
        /// <summary>
        /// Copies the imaging library's bitmap, row by row, into a new 32bpp ARGB Bitmap.
        /// </summary>
        public static Bitmap IBitmapImageToBitmap(IBitmapImage image)
        {
            Size size;
            image.GetSize(out size);
            Rectangle rect = new Rectangle(0, 0, size.Width, size.Height);
            Bitmap bitmap = new Bitmap(size.Width, size.Height, PixelFormat.Format32bppArgb);

            BitmapData source;
            image.LockBits(ref rect, ImageLockMode.ReadOnly, PixelFormatID.Format32bppARGB, out source);
            BitmapData target = bitmap.LockBits(rect, ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
            byte[] row = new byte[size.Width * 4];
            for (int y = 0; y < size.Height; y++)
            {
                // Rows are copied one at a time because the two strides can differ and can include
                // padding. The offset is computed in long, so y * Stride cannot overflow int.
                Marshal.Copy(new System.IntPtr(source.Scan0.ToInt64() + (long)y * source.Stride), row, 0, row.Length);
                Marshal.Copy(row, 0, new System.IntPtr(target.Scan0.ToInt64() + (long)y * target.Stride), row.Length);
            }
            bitmap.UnlockBits(target);
            image.UnlockBits(ref source);
            return bitmap;
        }
    }
}
