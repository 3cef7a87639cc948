// Stand-in for OpenNETCF.Drawing.Imaging, the Compact Framework's wrapper of the phone's imaging
// library. It decodes the stream and makes the resized bitmap with System.Drawing.
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

namespace OpenNETCF.Drawing.Imaging
{
    /// <summary>The imaging library's pixel formats carry the same values as GDI+'s.</summary>
    public enum PixelFormatID
    {
        Format32bppARGB = 0x26200A
    }

    public enum InterpolationHint
    {
        InterpolationHintBilinear = 2
    }

    public struct ImageInfo
    {
        public PixelFormatID PixelFormat;
    }

    public class StreamOnFile
    {
        internal readonly Stream Stream;

        public StreamOnFile(Stream stream)
        {
            Stream = stream;
        }
    }

    public interface IImage
    {
        uint GetImageInfo(out ImageInfo info);
    }

    public interface IBitmapImage
    {
        uint GetSize(out Size size);
        uint LockBits(ref Rectangle rect, ImageLockMode flags, PixelFormatID pixelFormat, out BitmapData lockedBitmapData);
        uint UnlockBits(ref BitmapData lockedBitmapData);
    }

    public interface ImagingFactory
    {
        uint CreateImageFromStream(StreamOnFile stream, out IImage image);
        uint CreateBitmapFromImage(IImage image, uint width, uint height, PixelFormatID pixelFormat, InterpolationHint hints, out IBitmapImage bitmap);
    }

    public class ImagingFactoryClass : ImagingFactory
    {
        public uint CreateImageFromStream(StreamOnFile stream, out IImage image)
        {
            // The whole stream is the encoded picture, wherever its position stands.
            stream.Stream.Position = 0;
            image = new DecodedImage(new Bitmap(stream.Stream));
            return 0;
        }

        public uint CreateBitmapFromImage(IImage image, uint width, uint height, PixelFormatID pixelFormat, InterpolationHint hints, out IBitmapImage bitmap)
        {
            Bitmap source = ((DecodedImage)image).Bitmap;
            Bitmap resized = new Bitmap((int)width, (int)height, (PixelFormat)pixelFormat);
            using (Graphics g = Graphics.FromImage(resized))
            {
                // The hints argument is ignored here and bilinear interpolation is always used,
                // whereas the imaging library resizes with the hint it is given.
                g.InterpolationMode = InterpolationMode.Bilinear;
                g.DrawImage(source, new Rectangle(0, 0, resized.Width, resized.Height), new Rectangle(0, 0, source.Width, source.Height), GraphicsUnit.Pixel);
            }
            bitmap = new DecodedImage(resized);
            return 0;
        }
    }

    internal class DecodedImage : IImage, IBitmapImage
    {
        internal readonly Bitmap Bitmap;

        internal DecodedImage(Bitmap bitmap)
        {
            Bitmap = bitmap;
        }

        public uint GetImageInfo(out ImageInfo info)
        {
            info.PixelFormat = (PixelFormatID)Bitmap.PixelFormat;
            return 0;
        }

        public uint GetSize(out Size size)
        {
            size = Bitmap.Size;
            return 0;
        }

        public uint LockBits(ref Rectangle rect, ImageLockMode flags, PixelFormatID pixelFormat, out BitmapData lockedBitmapData)
        {
            lockedBitmapData = Bitmap.LockBits(rect, flags, (PixelFormat)pixelFormat);
            return 0;
        }

        public uint UnlockBits(ref BitmapData lockedBitmapData)
        {
            Bitmap.UnlockBits(lockedBitmapData);
            return 0;
        }
    }
}
