/*
 * Produces resized and rotated copies of a captured JPEG. The static helpers scale an Image in one
 * of two ways, then hand landscape results to the 24-bit pixel-copy rotation. One way encodes the
 * image to a memory stream and has the imaging factory decode it at the target size. The other
 * draws it with Graphics. An instance is configured through the write-only Height, Width and
 * FileName setters before RotateCapturedImage or CreateThumbImage runs. Those methods read and
 * write files named from FileName plus an extension, and raise the matching done flag when they
 * finish.
 */
using AlleVo.Imaging;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using OpenNETCF.Drawing.Imaging;

namespace AlleVo.MobiPDFScanner
{
    public class ImageCreator
    {
        /// <summary>
        /// Capture dimensions set through Height and Width. CreateThumbImage compares them to
        /// decide on rotation, and RotateCapturedImage builds a Bitmap from them.
        /// </summary>
        int h = 0;
        int w = 0;
        /// <summary>
        /// Path without extension; the methods append .jpg, .jpgtmp and .thumb to it.
        /// </summary>
        string fileName = string.Empty;
        bool viewDone = false;
        /// <summary>
        /// thumbDone and rotateDone become true only at the end of a successful CreateThumbImage or
        /// RotateCapturedImage run, and nothing here resets them.
        /// </summary>
        bool thumbDone = false;
        bool rotateDone = false;


        #region Properties

        public int Height
        {
            set { h = value; }
        }

        public int Width
        {
            set { w = value; }
        }

        public string FileName
        {
            set { fileName = value; }
        }

        public bool ViewDone
        {
            get { return viewDone; }
        }

        public bool ThumbDone
        {
            get { return thumbDone; }
        }

        public bool RotateDone
        {
            get { return rotateDone; }
        }

        #endregion



        #region Class Methods

        #region Resize Image Functions

        public static Image ResizeImage(Image image, Size imageSize)
        {
            // Passing -1 as the angle skips rotation, and BMP is used to encode the intermediate
            // stream.
            return ResizeImage(image, imageSize, ImageFormat.Bmp, -1);
        }

        public static Image ResizeImage(Image image, Size imageSize, ImageFormat format, float rotate)
        {
            IBitmapImage thumbImage;

            //Load the Image into a MemoryStream
            MemoryStream stream = new MemoryStream();
            // The image is re-encoded so the imaging factory can decode it from a stream straight
            // at the requested size.
            image.Save(stream, format);

            //Create the thunbNail
            thumbImage = CreateThumbnail(stream, imageSize);
            stream.Close();

            Bitmap tempImage = ImageUtils.IBitmapImageToBitmap(thumbImage);

            // Rotation needs both a non-negative angle and a landscape source: rotate 0 on a
            // 640x480 image rotates it, while rotate -1, or a 480x640 image, does not.
            if (rotate > -1)
            {
                if (image.Height < image.Width)
                {
                    tempImage = (Bitmap)RotateImage(tempImage, rotate);
                }
            }

            return tempImage;
        }

        public static Image ResizeImageWithGraphics(Image image, Size imageSize, ImageFormat format, float rotate)
        {
            Bitmap tempImage = new Bitmap(imageSize.Width, imageSize.Height);
            Graphics g = Graphics.FromImage(tempImage);

            // The whole source rectangle is stretched into the whole target, so aspect ratio is
            // not kept: 640x480 drawn into 240x320 is scaled by 0.375 across and about 0.667 down.
            g.DrawImage(image, new Rectangle(0, 0, imageSize.Width, imageSize.Height), new Rectangle(0, 0, image.Width, image.Height), GraphicsUnit.Pixel);
            g.Dispose();
            g = null;

            // Same rule as ResizeImage: a non-negative angle and a source wider than tall.
            if (rotate > -1)
            {
                if (image.Height < image.Width)
                {
                    tempImage = (Bitmap)RotateImage(tempImage, rotate);
                }
            }

            return tempImage;
        }

        public static IBitmapImage CreateThumbnail(Stream stream, Size size)
        {
            IBitmapImage thumbImage;

            ImagingFactory factory = new ImagingFactoryClass();
            IImage image;            

            // StreamOnFile wraps the .NET stream so the imaging factory can read it. GetImageInfo
            // supplies the source pixel format, so the scaled bitmap keeps that format.
            factory.CreateImageFromStream(new StreamOnFile(stream), out image);
            ImageInfo info;
            image.GetImageInfo(out info);

            try
            {
                // Decodes and scales in one step, using bilinear interpolation.
                factory.CreateBitmapFromImage(image, (uint)size.Width, (uint)size.Height, info.PixelFormat,
                    InterpolationHint.InterpolationHintBilinear, out thumbImage);
                return thumbImage;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        #endregion Resize Image Functions

        public Image RotateImage(string image, float angle)
        {
            try
            {

                // Rotator runs on its own thread while this thread spins until RotationDone is
                // set, then returns its Rotate image. Any exception raised on this thread yields
                // null.
                Rotator rotator = new Rotator();
                rotator.Angle = (int)angle;
                rotator.RotateFile = image;

                Thread t = new Thread(rotator.RotateImage);
                t.Start();

                do
                { } while (!rotator.RotationDone);

                return rotator.Rotate;

            }
            catch (System.Exception)
            {
                return null;
            }
        }

        public static Image RotateImage(Bitmap image, float angle)
        {
            // Create the new (rotated) Bitmap with the image
            // dimensions swapped 
            Bitmap rotatedImage = new Bitmap(image.Height, image.Width);

            // Get the pixel format size
            short bytesPerPixel = 3;

            // Lock the bitmap bit data for it to be easily scanned
            Rectangle rect = new Rectangle(0, 0, image.Width, image.Height);
            // Both bitmaps are locked as 24bpp RGB, which is what the fixed bytesPerPixel of 3
            // assumes.
            System.Drawing.Imaging.BitmapData srcData = image.LockBits(rect, System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            rect = new Rectangle(0, 0, rotatedImage.Width, rotatedImage.Height);
            System.Drawing.Imaging.BitmapData destData = rotatedImage.LockBits(rect, System.Drawing.Imaging.ImageLockMode.WriteOnly, System.Drawing.Imaging.PixelFormat.Format24bppRgb);

            // Get the bit data start scan line
            IntPtr imageScan = srcData.Scan0;
            IntPtr rtImageScan = destData.Scan0;

            // Declare the bytes array to hold our buffered data
            // Each row is padded to a multiple of 4 bytes, so rows are Stride bytes apart.
            byte[] imageBytes = new byte[srcData.Stride * image.Height];
            byte[] rtImageBytes = new byte[destData.Stride * rotatedImage.Height];
            Marshal.Copy(imageScan, imageBytes, 0, imageBytes.Length);
            int orgRow = 0;
            int orgColumn = 0;
            int rotRow = 0;
            int rotColumn = 0;

            // Source pixel (row r, column c) goes to destination row c, column Height-1-r, a
            // clockwise quarter turn. In a 4x3 (width x height) image, pixel r=0, c=3 lands at row
            // 3, column 2 of the 3x4 result.
            for (orgRow = image.Height - 1; orgRow >= 0; orgRow--)
            {
                rotColumn = image.Height - 1 - orgRow;

                for (orgColumn = image.Width - 1; orgColumn >= 0; orgColumn--)
                {
                    rotRow = orgColumn;

                    // Source and destination strides differ whenever their widths do, so each
                    // offset uses its own bitmap's stride.
                    int originalPosition = orgColumn * bytesPerPixel + orgRow * srcData.Stride;
                    int rotatedPosition = rotColumn * bytesPerPixel + rotRow * destData.Stride;

                    for (int rgb = bytesPerPixel - 1; rgb >= 0; rgb--)
                    {
                        rtImageBytes[rotatedPosition + rgb] = imageBytes[originalPosition + rgb];
                    }
                }
            }

            // The buffer is written back before UnlockBits so the rotated pixels land in the
            // locked bitmap.
            Marshal.Copy(rtImageBytes, 0, rtImageScan, rtImageBytes.Length);
            image.UnlockBits(srcData);
            rotatedImage.UnlockBits(destData);
            // The caller's Bitmap is only reassigned locally, so it stays unchanged and
            // undisposed. The working bitmap is copied, then disposed.
            image = new Bitmap(rotatedImage);
            rotatedImage.Dispose();
            return image;
        }

        /// <summary>
        /// Rotates the captured .jpg in place. A failed attempt is repeated until .jpgtmp exists;
        /// the tenth failure is thrown, and the .jpg is kept.
        /// </summary>
        public void RotateCapturedImage()
        {
            Bitmap image;
            int i = 0;

            do
            {
                try
                {
                    // FileName, Height and Width must be set before this runs.
                    image = new Bitmap(h, w);
                    using (Bitmap source = new Bitmap(fileName + ".jpg"))
                        image = (Bitmap)RotateImage(source, 90);
                    // The rotated image goes to .jpgtmp first, so the original .jpg is removed
                    // only after a complete copy exists.
                    image.Save(fileName + ".jpgtmp", ImageFormat.Jpeg);
                    image.Dispose();
                    image = null;
                }
                catch (System.Exception)
                {
                    if (++i == 10) throw;
                }
            } while (!File.Exists(fileName + ".jpgtmp"));

            // The .jpg is deleted before the move because File.Move throws if the destination
            // already exists.
            File.Delete(fileName + ".jpg");
            File.Move(fileName + ".jpgtmp", fileName + ".jpg");
            // Spins until the temporary name is gone before reporting completion.
            while (File.Exists(fileName + ".jpgtmp"))
            { }

            rotateDone = true;
        }

        public void CreateThumbImage()
        {
            Bitmap thumbImage;
            int i = 0;
            float angle = 0;

            do
            {
                // This bitmap only supplies the 240x320 target size and is disposed before the
                // resize.
                thumbImage = new Bitmap(240, 320);

                // An angle of 90 is passed when the stored height exceeds the width, yet
                // ResizeImageWithGraphics still rotates only if the .jpg itself is landscape. With
                // h=640, w=480 and a 640x480 file, the 240x320 thumbnail becomes 320x240; when w
                // is at least h it stays 240x320.
                if (h > w)
                {
                    angle = 90;
                }
                else
                {
                    angle = -1;
                }

                try
                {
                    Size thumbSize = thumbImage.Size;
                    thumbImage.Dispose();
                    using (Bitmap source = new Bitmap(fileName + ".jpg"))
                        thumbImage = (Bitmap)ResizeImageWithGraphics(source, thumbSize, ImageFormat.Jpeg, angle);

                    // The .thumb file holds JPEG data despite its extension, and its existence
                    // ends the loop.
                    thumbImage.Save(fileName + ".thumb", ImageFormat.Jpeg);
                    

                }
                catch (System.OutOfMemoryException)
                {
                    // A failure leaves no .thumb file, so the loop retries; the tenth is thrown.
                    if (++i == 10) throw;

                }
                catch (System.Exception)
                {
                    if (++i == 10) throw;

                }
                finally
                {
                    // Runs on every attempt, after the save or after a failure.
                    thumbImage.Dispose();
                    thumbImage = null;
                }
            //Wait for the image be created otherwise retry
            } while (!File.Exists(fileName + ".thumb"));

            thumbDone = true;
        }

        #endregion
    }




}
