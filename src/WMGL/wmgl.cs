/*
 * Exposes the wmgl.dll graphics exports to managed code: window and fullscreen setup, image
 * loading, creation and drawing, fills, color conversion, the RotateImage, TurnImage, ScrollImage
 * and FadeImage calls, screen capture, clipping and the blend calls. Private extern declarations
 * bind each C++ overload by its decorated entry point. Public static wrappers of the same name pin
 * every Image or RECT argument through ObjToPtr, call the extern with the raw addresses and
 * release the pins through FreePins in a finally block. Calls that take only numbers or window and
 * device-context handles are public externs with no wrapper. The static int constants are powers
 * of two, so several can be OR-ed into one flag argument.
 */
using System;
using System.Runtime.InteropServices;

namespace WMGL
{
#pragma warning disable 1591
    /// <summary>
    /// Static facade over the wmgl.dll exports. Each public overload taking an Image or RECT pins
    /// that object, passes its address to a private extern and unpins it when the call returns.
    /// Callers never handle raw pointers.
    /// </summary>
    public class Effects
    {
	/// <summary>
	/// Laid out as the native tagRECT in the mangled names: left, top, right, bottom. The native
	/// side reads it through the address of a pinned instance, so keep the sequential layout, the
	/// field order and the int types.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public class RECT
	{
	    public int left;
	    public int top;
	    public int right;
	    public int bottom;
	}

	/// <summary>
	/// The explicit values are what SetBackground(DisplayMode) sends; the enum's underlying type is
	/// int, so -1, 0 and 1 cross as 32-bit ints and must not be renumbered.
	/// </summary>
	public enum DisplayMode {Landscape = -1, Square=0, Portrait=1};

        /// <summary>
        /// Passed as its int value only by the scale-taking LoadImage overload. These 0 to 4 codes
        /// are separate from the IH_ bit constants below, which run from 32 to 512, so using one
        /// where the other is expected sends a different number.
        /// </summary>
        public enum InterpolationHint
        {
            InterpolationHintDefault = 0,
            InterpolationHintNearestNeighbor = 1,
            InterpolationHintBilinear = 2,
            InterpolationHintAveraging = 3,
            InterpolationHintBicubic = 4
        }

        /// <summary>
        /// Native code receives this object's pinned address as an Image reference, so do not
        /// reorder, retype, add or remove fields: the pixel and alpha buffers are native pointers
        /// and aligned is the native one-byte bool. width and height are public for reading after
        /// a load or create.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class Image
        {
            /// <summary>
            /// IntPtr keeps these pointer-sized and keeps the class blittable, which GCHandle.Alloc
            /// with GCHandleType.Pinned requires; a non-blittable field here would make every
            /// wrapper throw ArgumentException.
            /// </summary>
            private IntPtr bits;
            private IntPtr alpha_ch;

            /// <summary>
            /// A fresh Image holds 0 and 0 by C# default until a native call writes through its
            /// pinned address.
            /// </summary>
            public int width;
            public int height;
            /// <summary>
            /// byte rather than bool because a managed bool field is not blittable and pinning
            /// would then fail.
            /// </summary>
            private byte aligned;
        }

        /// <summary>
        /// The EntryPoint strings let several C# methods named LoadImage bind distinct exports;
        /// each must match an export exactly or the first call throws EntryPointNotFoundException.
        /// Cdecl must match the native convention, in which the caller pops the arguments.
        /// CharSet.Auto sends str as UTF-16 on Windows.
        /// </summary>
        [DllImport("wmgl.dll", EntryPoint = "?LoadImageW@fx@@YA_NAAVImage@1@PB_WNNW4InterpolationHint@@H@Z", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)] private static extern bool LoadImage(IntPtr image, string str, double scale_x, double scale_y, InterpolationHint interp, int flag);
        [DllImport("wmgl.dll", EntryPoint = "?LoadImageW@fx@@YA_NAAVImage@1@PB_WHHH@Z", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)] private static extern bool LoadImage(IntPtr image, string str, int width, int height, int flag);
        /// <summary>
        /// Private: reached only through the CreateImage(Image, ...) wrapper, which supplies the
        /// pinned address of a caller-allocated Image.
        /// </summary>
        [DllImport("wmgl.dll", EntryPoint = "?CreateImage@fx@@YAXAAVImage@1@HH_N@Z", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern void CreateImage(IntPtr image, int width, int height, bool alphaPresent);

        [DllImport("wmgl.dll", EntryPoint = "?GraphRelease@fx@@YAXXZ", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern void GraphRelease();
        /// <summary>
        /// MarshalAs(I1) reads the one-byte native bool; default bool marshaling reads a four-byte
        /// value instead.
        /// </summary>
        [DllImport("wmgl.dll", EntryPoint = "?GraphInitWindow@fx@@YA_NPAUHWND__@@@Z", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)] public static extern bool GraphInitWindow(IntPtr hWnd);
        [DllImport("wmgl.dll", EntryPoint = "?GraphInitFullscreen@fx@@YA_NPAUHWND__@@@Z", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)] public static extern bool GraphInitFullscreen(IntPtr hWnd);

        /// <summary>
        /// Neither overload touches a managed object, so both stay public externs: one with no
        /// arguments, one taking a rectangle as x, y, width, height.
        /// </summary>
        [DllImport("wmgl.dll", EntryPoint = "?Flip@fx@@YAXXZ", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern void Flip();
        [DllImport("wmgl.dll", EntryPoint = "?Flip@fx@@YAXHHHH@Z", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern void Flip(int x, int y, int width, int height);
        /// <summary>
        /// hdcWnd crosses unchanged as a pointer-sized handle value; nothing is pinned for it.
        /// </summary>
        [DllImport("wmgl.dll", EntryPoint = "?FlipToWnd@fx@@YAXPAUHDC__@@HHHH@Z", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern void FlipToWnd(IntPtr hdcWnd, int x, int y, int width, int height);

        /// <summary>
        /// Seven private DrawImage externs follow, each bound to a different export, and seven
        /// public wrappers below mirror their parameter lists one for one.
        /// </summary>
        [DllImport("wmgl.dll", EntryPoint = "?DrawImage@fx@@YAXAAVImage@1@HHH@Z", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern void DrawImage(IntPtr image, int x, int y, int flag);
        [DllImport("wmgl.dll", EntryPoint = "?DrawImage@fx@@YAXAAVImage@1@HHHH@Z", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern void DrawImage(IntPtr img, int x, int y, int alpha, int flag);
        [DllImport("wmgl.dll", EntryPoint = "?DrawImage@fx@@YAXAAVImage@1@HHHHH@Z", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern void DrawImage(IntPtr img, int x, int y, int width, int height, int flag);
        [DllImport("wmgl.dll", EntryPoint = "?DrawImage@fx@@YAXAAVImage@1@HHHHHH@Z", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern void DrawImage(IntPtr img, int x, int y, int width, int height, int alpha, int flag);
        /// <summary>
        /// This overload and the next two differ only in how many ints they take (eleven, nine and
        /// thirteen after the image), so C# picks the export by count; dropping or adding one
        /// argument silently selects a different export.
        /// </summary>
        [DllImport("wmgl.dll", EntryPoint = "?DrawImage@fx@@YAXAAVImage@1@HHHHHHHHHH@Z", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern void DrawImage(IntPtr img, int x, int y, int width, int height, int alpha, int src_x, int src_y, int src_width, int src_height, int flag);
        [DllImport("wmgl.dll", EntryPoint = "?DrawImage@fx@@YAXAAVImage@1@HHHHHHHH@Z", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern void DrawImage(IntPtr img, int x, int y, int width, int height, int alpha, int field_w, int field_h, int flag);
        [DllImport("wmgl.dll", EntryPoint = "?DrawImage@fx@@YAXAAVImage@1@HHHHHHHHHHHH@Z", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern void DrawImage(IntPtr img, int x, int y, int width, int height, int alpha, int field_w, int field_h, int scr_x, int scr_y, int scr_width, int scr_height, int flag);

        /// <summary>
        /// Only the destination is an Image; no source image is passed, just srcX and srcY.
        /// </summary>
        [DllImport("wmgl.dll", EntryPoint = "?BitBlt@fx@@YAXAAVImage@1@HHHHHHH@Z", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern void BitBlt(IntPtr imgDest, int destX, int destY, int destWidth, int destHeight, int srcX, int srcY, int flag);

        /// <summary>
        /// The two FillColor overloads without an Image are public externs; the two that take an
        /// Image are private and wrapped further down.
        /// </summary>
        [DllImport("wmgl.dll", EntryPoint = "?FillColor@fx@@YAXGH@Z", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern void FillColor(Int16 color, int flag);
        [DllImport("wmgl.dll", EntryPoint = "?FillColor@fx@@YAXHHHHGHH@Z", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern void FillColor(int x, int y, int width, int height, Int16 color, int alpha, int flag);
        [DllImport("wmgl.dll", EntryPoint = "?FillColor@fx@@YAXAAVImage@1@G@Z", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern void FillColor(IntPtr img, Int16 color);
        [DllImport("wmgl.dll", EntryPoint = "?FillColor@fx@@YAXAAVImage@1@HHHHG@Z", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern void FillColor(IntPtr img, int x, int y, int width, int height, Int16 color);

        /// <summary>
        /// Three GetColor overloads: float components to Int16, Int16 back to components, and int
        /// to Int16. The ref floats are passed by address, so the native call writes straight into
        /// the caller's variables.
        /// </summary>
        [DllImport("wmgl.dll", EntryPoint = "?GetColor@fx@@YAGMMM@Z", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int16 GetColor(float r, float g, float b);
        [DllImport("wmgl.dll", EntryPoint = "?GetColor@fx@@YAXGAAM00@Z", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetColor(Int16 rgbCol, ref float R, ref float G, ref float B);
        [DllImport("wmgl.dll", EntryPoint = "?GetColor@fx@@YAGK@Z", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int16 GetColor(int color);
        [DllImport("wmgl.dll", EntryPoint = "?GetWindowsColor@fx@@YAGK@Z", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int16 GetWindowsColor(int color);

        [DllImport("wmgl.dll", EntryPoint = "?GetBackDC@fx@@YAPAUHDC__@@XZ", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr GetBackDC();
        [DllImport("wmgl.dll", EntryPoint = "?ReleaseBackDC@fx@@YAXPAUHDC__@@@Z", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern void ReleaseBackDC(IntPtr hdc);

        /// <summary>
        /// Two overloads: one takes a DisplayMode, one an Int16 color of the kind GetColor returns.
        /// </summary>
        [DllImport("wmgl.dll", EntryPoint = "?SetBackground@fx@@YA_NW4DisplayMode@DRA@@@Z", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)] public static extern bool  SetBackground(DisplayMode arg_dm);
        [DllImport("wmgl.dll", EntryPoint = "?SetBackground@fx@@YA_NG@Z", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)] public static extern bool SetBackground(Int16 color);
        [DllImport("wmgl.dll", EntryPoint = "?DrawBackground@fx@@YAXHHHH@Z", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern void DrawBackground(int x, int y, int w, int h);

        [DllImport("wmgl.dll", EntryPoint = "?SetDistance@fx@@YAXH@Z", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetDistance(int dist);

	/// <summary>
	/// Groups reuse bits: SRC_PRIMARY and ALPHABLEND_ON are both 8, FIT_FILL and AXIS_X both 1024,
	/// so a flag value alone does not tell them apart. Example: DST_BACK | FILTER_ON = 2 | 64 = 66.
	/// </summary>
	public static int DST_PRIMARY = 1;
        public static int DST_BACK = 2;
        public static int SRC_PRIMARY = 8;
        public static int SRC_BACK = 16;
        public static int ALPHABLEND_ON = 8;
        public static int ALPHABLEND_OFF = 16;
        public static int FILTER_OFF = 32;
        public static int FILTER_ON = 64;
        public static int FIT_FILL = 1024;
        public static int FIT_ENCLOSE = 2048;
        public static int AXIS_X = 1024;
        public static int AXIS_Y = 2048;
        /// <summary>
        /// One bit each for the four directions (1, 2, 4, 8), then 16 and 32 for SCRL_SHIFT and
        /// SCRL_INFLOW, so they combine without overlap among themselves.
        /// </summary>
        public static int SCRL_LEFT = 1;
        public static int SCRL_RIGHT = 2;
        public static int SCRL_UP = 4;
        public static int SCRL_DOWN = 8;
        public static int SCRL_SHIFT = 16;
        public static int SCRL_INFLOW = 32;
        /// <summary>
        /// Bit values from 32 to 512, unlike the 0 to 4 InterpolationHint enum; IH_DEFAULT shares
        /// 32 with FILTER_OFF and SCRL_INFLOW.
        /// </summary>
        public static int IH_DEFAULT = 32;
        public static int IH_NEAREST = 64;
        public static int IH_BILINEAR = 128;
        public static int IH_AVERAGING = 256;
        public static int IH_BICUBIC = 512;
        public static int SCALE_1X = 1;
        public static int SCALE_2X = 2;
        public static int SCALE_05X = 4;

        /// <summary>
        /// Five addresses: two Images each paired with a RECT, plus a background Image; the wrapper
        /// pins all five for this one call.
        /// </summary>
        [DllImport("wmgl.dll", EntryPoint = "?RotateImage@fx@@YAXAAVImage@1@AAUtagRECT@@010HHH@Z", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern void RotateImage(IntPtr img1, IntPtr rectImg1, IntPtr img2, IntPtr rectImg2, IntPtr bkgr, int angle, int time_effect, int flag);

        [DllImport("wmgl.dll", EntryPoint = "?TurnImage@fx@@YAXAAVImage@1@0HH0HHH@Z", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern void TurnImage(IntPtr img1, IntPtr img2, int x, int y, IntPtr bkgr, int angle, int time_effect, int flag);

        [DllImport("wmgl.dll", EntryPoint = "?ScrollImage@fx@@YAXAAVImage@1@0HHHH@Z", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern void ScrollImage(IntPtr img1, IntPtr img2, int x, int y, int time_effect, int flag);

        /// <summary>
        /// Two overloads: one goes from img1 to img2, the other goes between an image and an Int16
        /// color.
        /// </summary>
        [DllImport("wmgl.dll", EntryPoint = "?FadeImage@fx@@YAXAAVImage@1@0HHH@Z", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern void FadeImage(IntPtr img1, IntPtr img2, int x, int y, int time_effect);
        [DllImport("wmgl.dll", EntryPoint = "?FadeImage@fx@@YAXAAVImage@1@GHHH@Z", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern void FadeImage(IntPtr img, Int16 color, int x, int y, int time_effect);

        [DllImport("wmgl.dll", EntryPoint = "?GetImage@fx@@YAXAAVImage@1@HHHHH@Z", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern void GetImage(IntPtr img, int x, int y, int width, int height, int flag);

        [DllImport("wmgl.dll", EntryPoint = "?GetScreen@fx@@YAXAAVImage@1@H@Z", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern void GetScreen(IntPtr img, int flag);

        /// <summary>
        /// Used only by SetClipRect, to hand back the pointer SetClipRectPtr returned once its four
        /// ints have been copied out.
        /// </summary>
        [DllImport("wmgl.dll", EntryPoint = "?DestroyRectPtr@@YAXPAUtagRECT@@@Z", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern void DestroyRectPtr(IntPtr p);
        /// <summary>
        /// Returns a raw pointer to a RECT; it is not a managed object, so it is never pinned.
        /// </summary>
        [DllImport("wmgl.dll", EntryPoint = "?SetClipRectPtr@fx@@YAPAUtagRECT@@AAU2@@Z", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr SetClipRectPtr(IntPtr newClip);
        
        /// <summary>
        /// col crosses as a 32-bit int, unlike the Int16 colors that FillColor and FadeImage take.
        /// </summary>
        [DllImport("wmgl.dll", EntryPoint = "?blendHue@fx@@YAXAAVImage@1@K@Z", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern void blendHue(IntPtr img, int col);

        [DllImport("wmgl.dll", EntryPoint = "?blendBlackWhite@fx@@YAXAAVImage@1@@Z", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern void blendBlackWhite(IntPtr img);

        [DllImport("wmgl.dll", EntryPoint = "?blendColor@fx@@YAXAAVImage@1@K@Z", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern void blendColor(IntPtr img, int col);

        //	Helper functions
        //	Objects pinned on this thread for the wrapper call in progress
        [ThreadStatic] private static System.Collections.Generic.List<GCHandle> pins;
        /// <summary>
        /// Pins value and returns the address of its first field, which for a sequential class is
        /// where the native side expects the data. Several calls may come before one FreePins:
        /// RotateImage makes five, and all five addresses stay valid until its finally block runs.
        /// </summary>
        private static IntPtr ObjToPtr(object value)
        {
            // Created lazily because a [ThreadStatic] field initializer runs only on the first
            // thread; on every other thread the field would start as null.
            if (pins == null) pins = new System.Collections.Generic.List<GCHandle>();
            //	Pin the object in memory until FreePins
            GCHandle hVal = GCHandle.Alloc(value, GCHandleType.Pinned);
            // Added to the list before the address is taken, so FreePins still finds the handle if
            // a later step throws.
            pins.Add(hVal);
            //	Get a IntPtr that points at the value
            return hVal.AddrOfPinnedObject();
        }
        /// <summary>
        /// pins is non-null here because every caller runs ObjToPtr inside the same try, and
        /// ObjToPtr creates the list as its first step. Since the list is per thread, calls on
        /// different threads never free each other's handles.
        /// </summary>
        private static void FreePins()
        {
            foreach (GCHandle hVal in pins) hVal.Free();
            // Emptying the list keeps the next call on this thread from freeing the same handles a
            // second time.
            pins.Clear();
        }
        /// <summary>
        /// The finally runs even when the extern throws, for example DllNotFoundException when
        /// wmgl.dll is absent, so the Image does not stay pinned. str is marshaled by the runtime
        /// itself and is not in the pin list.
        /// </summary>
        public static bool LoadImage(Image image, string str, double scale_x, double scale_y, InterpolationHint interp, int flag) 
        {
            try { return LoadImage(ObjToPtr(image), str, scale_x, scale_y, interp, flag); } finally { FreePins(); }
        }
        /// <summary>
        /// Same pin, call and unpin pattern, bound to the width and height export instead of the
        /// scale one.
        /// </summary>
        public static bool LoadImage(Image image, string str, int width, int height, int flag) 
        {
            try { return LoadImage(ObjToPtr(image), str, width, height, flag); } finally { FreePins(); }
        }
        public static void CreateImage(Image image, int width, int height, bool alphaPresent) 
        {
            try { CreateImage(ObjToPtr(image), width, height, alphaPresent); } finally { FreePins(); }
        }

        /// <summary>
        /// Example: DrawImage(img, 10, 20, ALPHABLEND_ON) binds the four-argument extern; adding an
        /// alpha int before the flag binds the five-argument one.
        /// </summary>
        public static void DrawImage(Image image, int x, int y, int flag) 
        {
            try { DrawImage(ObjToPtr(image), x, y, flag); } finally { FreePins(); }
        }
        public static void DrawImage(Image image, int x, int y, int alpha, int flag) 
        {
            try { DrawImage(ObjToPtr(image), x, y, alpha, flag); } finally { FreePins(); }
        }
        public static void DrawImage(Image image, int x, int y, int width, int height, int flag) 
        {
            try { DrawImage(ObjToPtr(image), x, y, width, height, flag); } finally { FreePins(); }
        }
        public static void DrawImage(Image image, int x, int y, int width, int height, int alpha, int flag) 
        {
            try { DrawImage(ObjToPtr(image), x,y, width, height, alpha, flag); } finally { FreePins(); }
        }
        /// <summary>
        /// Eleven ints after the image: destination rectangle, alpha, source rectangle, flag.
        /// </summary>
        public static void DrawImage(Image image, int x, int y, int width, int height, int alpha, int src_x, int src_y, int src_width, int src_height, int flag) 
        {
            try { DrawImage(ObjToPtr(image), x, y, width, height, alpha, src_x, src_y, src_width, src_height, flag); } finally { FreePins(); }
        }
        /// <summary>
        /// Nine ints after the image: destination rectangle, alpha, field_w, field_h, flag.
        /// </summary>
        public static void DrawImage(Image image, int x, int y, int width, int height, int alpha, int field_w, int field_h, int flag) 
        {
            try { DrawImage(ObjToPtr(image), x, y, width, height, alpha, field_w, field_h, flag); } finally { FreePins(); }
        }
        /// <summary>
        /// Thirteen ints after the image: the field overload plus four scr_ values before flag.
        /// </summary>
        public static void DrawImage(Image image, int x, int y, int width, int height, int alpha, int field_w, int field_h, int scr_x, int scr_y, int scr_width, int scr_height, int flag) 
        {
            try { DrawImage(ObjToPtr(image), x, y, width, height, alpha, field_w, field_h, scr_x, scr_y, scr_width, scr_height, flag); } finally { FreePins(); }
        }
        /// <summary>
        /// Only imgDest is pinned; the source is given by srcX and srcY alone.
        /// </summary>
        public static void BitBlt(Image imgDest, int destX, int destY, int destWidth, int destHeight, int srcX, int srcY, int flag) 
        {
            try { BitBlt(ObjToPtr(imgDest), destX, destY, destWidth, destHeight, srcX, srcY, flag); } finally { FreePins(); }
        }

        /// <summary>
        /// The color fills the whole Image; the next overload limits it to a rectangle.
        /// </summary>
        public static void FillColor(Image img, Int16 color) 
        {
            try { FillColor(ObjToPtr(img), color); } finally { FreePins(); }
        }
        public static void FillColor(Image img, int x, int y, int width, int height, Int16 color) 
        {
            try { FillColor(ObjToPtr(img), x, y, width, height, color); } finally { FreePins(); }
        }

        /// <summary>
        /// C# evaluates the arguments left to right, so all five handles are in the list before the
        /// extern runs. Passing the same Image twice pins it twice, and each handle is freed
        /// separately.
        /// </summary>
        public static void RotateImage(Image img1, RECT rectImg1, Image img2, RECT rectImg2, Image bkgr, int angle, int time_effect, int flag) 
        {
            try { RotateImage(ObjToPtr(img1), ObjToPtr(rectImg1), ObjToPtr(img2), ObjToPtr(rectImg2), ObjToPtr(bkgr), angle, time_effect, flag); } finally { FreePins(); }
        }

        /// <summary>
        /// Three Images are pinned: img1, img2 and bkgr.
        /// </summary>
        public static void TurnImage(Image img1, Image img2, int x, int y, Image bkgr, int angle, int time_effect, int flag) 
        {
            try { TurnImage(ObjToPtr(img1), ObjToPtr(img2), x, y, ObjToPtr(bkgr), angle, time_effect, flag); } finally { FreePins(); }
        }

        /// <summary>
        /// Two Images are pinned, and flag takes the SCRL_ bits.
        /// </summary>
        public static void ScrollImage(Image img1, Image img2, int x, int y, int time_effect, int flag) 
        {
            try { ScrollImage(ObjToPtr(img1), ObjToPtr(img2), x, y, time_effect, flag); } finally { FreePins(); }
        }

        /// <summary>
        /// Both Images stay pinned until the call returns.
        /// </summary>
        public static void FadeImage(Image img1, Image img2, int x, int y, int time_effect) 
        {
            try { FadeImage(ObjToPtr(img1), ObjToPtr(img2), x, y, time_effect); } finally { FreePins(); }
        }
        /// <summary>
        /// Only img1 is pinned; color crosses as an Int16 value.
        /// </summary>
        public static void FadeImage(Image img1, Int16 color, int x, int y, int time_effect) 
        {
            try { FadeImage(ObjToPtr(img1), color, x, y, time_effect); } finally { FreePins(); }
        }
       
        /// <summary>
        /// Same pin, call and unpin pattern; flag passes through unchanged.
        /// </summary>
        public static void GetImage(Image image, int x, int y, int width, int height, int flag) 
        {
            try { GetImage(ObjToPtr(image), x, y, width, height, flag); } finally { FreePins(); }
        }
        public static void GetScreen(Image image, int flag) 
        {
            try { GetScreen(ObjToPtr(image), flag); } finally { FreePins(); }
        }

        /// <summary>
        /// RECT must stay a class for this method: the Marshal.PtrToStructure overload that fills
        /// an existing object rejects value types. The result is copied into a new managed RECT
        /// before the native pointer is handed to DestroyRectPtr, so the returned object does not
        /// depend on that memory.
        /// </summary>
        public static RECT SetClipRect(RECT rect)
        {
            IntPtr p;
            try { p = SetClipRectPtr(ObjToPtr(rect)); } finally { FreePins(); }
            RECT rz = new RECT();
            // Copies four ints from p in sequential order into left, top, right and bottom.
            Marshal.PtrToStructure(p, rz);
            // p is not used after this call; only the copy in rz is returned.
            DestroyRectPtr(p);
            return rz;
        }

        /// <summary>
        /// col crosses as a 32-bit int; only img is pinned.
        /// </summary>
        public static void blendHue(Image img, int col) 
        {
            try { blendHue(ObjToPtr(img), col); } finally { FreePins(); }
        }

        /// <summary>
        /// Takes only the Image, with no color or flag.
        /// </summary>
        public static void blendBlackWhite(Image img) 
        {
            try { blendBlackWhite(ObjToPtr(img)); } finally { FreePins(); }
        }

        /// <summary>
        /// Same pattern as blendHue, bound to a different export.
        /// </summary>
        public static void blendColor(Image img, int col) 
        {
            try { blendColor(ObjToPtr(img), col); } finally { FreePins(); }
        }
    }
#pragma warning restore 1591
}
