// Stand-in for Mono.Android's Android.Graphics and Android.Graphics.Drawables: bitmaps that keep the
// encoded bytes and the size read from their PNG/JPEG header, ARGB colours, points, rects, drawables.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Android.Graphics
{
    public partial class Bitmap
    {
        internal Bitmap(int width, int height, Config config, byte[] bytes, string source)
        {
            Width = width;
            Height = height;
            BitmapConfig = config;
            EncodedBytes = bytes;
            Source = source;
        }

        public int Width { get; }

        public int Height { get; }

        public bool IsRecycled { get; private set; }

        // Where the pixels came from (a file path, a resource id or "created"), for the device's screen dump.
        public string Source { get; }

        internal Config BitmapConfig { get; }

        // The encoded image the bitmap was decoded from; null for a bitmap made by CreateBitmap.
        internal byte[] EncodedBytes { get; }

        /// <summary>
        /// Only sets the flag; Android also frees the pixel memory. Here a recycled bitmap still
        /// keeps its size, source and encoded bytes.
        /// </summary>
        public void Recycle()
        {
            IsRecycled = true;
        }

        public static Bitmap CreateBitmap(int width, int height, Config config)
        {
            if (width <= 0 || height <= 0)
                throw new Java.Lang.IllegalArgumentException();
            return new Bitmap(width, height, config, null, "created");
        }

        /// <summary>
        /// The filter argument is ignored and no pixels are resampled. The result only takes the
        /// new size and passes on the source's encoded byte array and source text, whereas Android
        /// draws a scaled copy of the pixels.
        /// </summary>
        public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter)
        {
            if (src.IsRecycled)
                throw new InvalidOperationException("Can't call CreateScaledBitmap on a recycled bitmap");
            if (dstWidth <= 0 || dstHeight <= 0)
                throw new Java.Lang.IllegalArgumentException();
            return new Bitmap(dstWidth, dstHeight, src.BitmapConfig, src.EncodedBytes, src.Source);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "Bitmap {0}x{1} ({2})", Width, Height, Source);
        }

        // Java-style enum of pixel formats.
        public partial class Config
        {
            public static readonly Config Argb8888 = new Config("ARGB_8888");

            private readonly string _name;

            private Config(string name)
            {
                _name = name;
            }

            public override string ToString()
            {
                return _name;
            }
        }
    }

    public partial class BitmapFactory
    {
        public static Bitmap DecodeFile(string pathName)
        {
            return DecodeFile(pathName, null);
        }

        // Like Android, a missing or undecodable file gives null.
        public static Bitmap DecodeFile(string pathName, Options opts)
        {
            if (string.IsNullOrEmpty(pathName) || !System.IO.File.Exists(pathName))
                return null;
            var bytes = System.IO.File.ReadAllBytes(pathName);
            return Decode(bytes, 0, bytes.Length, opts, pathName);
        }

        public static Bitmap DecodeResource(Android.Content.Res.Resources res, int id)
        {
            return DecodeResource(res, id, null);
        }

        // The drawable's file is read through Resources.OpenRawResource; a drawable that is not an
        // image (an XML shape, selector...) gives null, as on Android.
        public static Bitmap DecodeResource(Android.Content.Res.Resources res, int id, Options opts)
        {
            using (var stream = res.OpenRawResource(id))
            {
                if (stream == null)
                    return null;
                var bytes = ReadAll(stream);
                return Decode(bytes, 0, bytes.Length, opts, "resource 0x" + id.ToString("x8", CultureInfo.InvariantCulture));
            }
        }

        public static Bitmap DecodeStream(Stream stream)
        {
            if (stream == null)
                return null;
            var bytes = ReadAll(stream);
            return Decode(bytes, 0, bytes.Length, null, "stream");
        }

        private static byte[] ReadAll(Stream stream)
        {
            using (var memory = new MemoryStream())
            {
                stream.CopyTo(memory);
                return memory.ToArray();
            }
        }

        /// <summary>
        /// Only PNG and JPEG headers are read and no pixels are decoded. Formats that Android
        /// decodes, such as GIF, WebP or BMP, give null here.
        /// </summary>
        private static Bitmap Decode(byte[] data, int offset, int length, Options opts, string source)
        {
            if (opts != null)
            {
                opts.OutWidth = -1;
                opts.OutHeight = -1;
            }
            int width;
            int height;
            if (data == null || !ImageHeader.TryReadSize(data, offset, length, out width, out height))
                return null;

            // A sample size above 1 decodes a smaller image, each side divided by it.
            var sample = opts != null && opts.InSampleSize > 1 ? opts.InSampleSize : 1;
            // Any sample size divides the sides as given: 1000 with a sample size of 3 gives 333.
            // Android rounds the sample size down to a power of two, so 3 acts as 2 and gives 500.
            width = Math.Max(1, width / sample);
            height = Math.Max(1, height / sample);
            if (opts != null)
            {
                opts.OutWidth = width;
                opts.OutHeight = height;
                if (opts.InJustDecodeBounds)
                    return null;
            }

            var bytes = new byte[length];
            Array.Copy(data, offset, bytes, 0, length);
            return new Bitmap(width, height, Bitmap.Config.Argb8888, bytes, source);
        }

        public partial class Options
        {
            public bool InJustDecodeBounds { get; set; }

            public int InSampleSize { get; set; }

            public bool InPreferQualityOverSpeed { get; set; }

            public int OutWidth { get; set; }

            public int OutHeight { get; set; }
        }
    }

    // Reads an image's pixel size from its PNG IHDR chunk or its JPEG start-of-frame marker.
    internal static class ImageHeader
    {
        private static readonly byte[] PngSignature = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };

        public static bool TryReadSize(byte[] data, int offset, int length, out int width, out int height)
        {
            width = 0;
            height = 0;
            if (offset < 0 || length < 0 || offset + length > data.Length)
                return false;
            return TryReadPng(data, offset, length, out width, out height)
                || TryReadJpeg(data, offset, length, out width, out height);
        }

        private static bool TryReadPng(byte[] data, int offset, int length, out int width, out int height)
        {
            width = 0;
            height = 0;
            if (length < 24)
                return false;
            for (var i = 0; i < PngSignature.Length; i++)
            {
                if (data[offset + i] != PngSignature[i])
                    return false;
            }
            if (data[offset + 12] != 'I' || data[offset + 13] != 'H' || data[offset + 14] != 'D' || data[offset + 15] != 'R')
                return false;
            width = ReadInt32BigEndian(data, offset + 16);
            height = ReadInt32BigEndian(data, offset + 20);
            return width > 0 && height > 0;
        }

        private static bool TryReadJpeg(byte[] data, int offset, int length, out int width, out int height)
        {
            width = 0;
            height = 0;
            var end = offset + length;
            if (length < 4 || data[offset] != 0xFF || data[offset + 1] != 0xD8)
                return false;
            var pos = offset + 2;
            while (pos + 1 < end)
            {
                if (data[pos] != 0xFF)
                    return false;
                var marker = data[pos + 1];
                if (marker == 0xFF)
                {
                    // Fill byte before a marker.
                    pos++;
                    continue;
                }
                pos += 2;
                // Markers without a length: TEM and the restart markers RST0-7.
                if (marker == 0x01 || (marker >= 0xD0 && marker <= 0xD7))
                    continue;
                if (marker == 0xD9 || marker == 0xDA || pos + 1 >= end)
                    return false;
                var segmentLength = (data[pos] << 8) | data[pos + 1];
                var isStartOfFrame = marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC;
                if (isStartOfFrame)
                {
                    if (pos + 6 >= end)
                        return false;
                    height = (data[pos + 3] << 8) | data[pos + 4];
                    width = (data[pos + 5] << 8) | data[pos + 6];
                    return width > 0 && height > 0;
                }
                pos += segmentLength;
            }
            return false;
        }

        private static int ReadInt32BigEndian(byte[] data, int pos)
        {
            return (data[pos] << 24) | (data[pos + 1] << 16) | (data[pos + 2] << 8) | data[pos + 3];
        }
    }

    public partial class Canvas
    {
        public Canvas()
        {
        }

        public Canvas(Bitmap bitmap)
        {
            Bitmap = bitmap;
        }

        // The bitmap drawn into; nothing is rendered here.
        public Bitmap Bitmap { get; }
    }

    public partial struct Color
    {
        private readonly uint _argb;

        public Color(int argb)
        {
            _argb = unchecked((uint)argb);
        }

        public Color(int r, int g, int b) : this(r, g, b, 255)
        {
        }

        public Color(int r, int g, int b, int a)
        {
            _argb = ((uint)(a & 0xFF) << 24) | ((uint)(r & 0xFF) << 16) | ((uint)(g & 0xFF) << 8) | (uint)(b & 0xFF);
        }

        public static Color Black
        {
            get { return new Color(0, 0, 0); }
        }

        public static Color Gray
        {
            get { return new Color(0x88, 0x88, 0x88); }
        }

        public static Color White
        {
            get { return new Color(255, 255, 255); }
        }

        public static Color Transparent
        {
            get { return new Color(0, 0, 0, 0); }
        }

        public byte A
        {
            get { return (byte)(_argb >> 24); }
        }

        public byte R
        {
            get { return (byte)(_argb >> 16); }
        }

        public byte G
        {
            get { return (byte)(_argb >> 8); }
        }

        public byte B
        {
            get { return (byte)_argb; }
        }

        public int ToArgb()
        {
            return unchecked((int)_argb);
        }

        // "#RRGGBB" (opaque) or "#AARRGGBB"; anything else throws IllegalArgumentException, as on Android.
        public static Color ParseColor(string colorString)
        {
            // Colour names are not accepted here and throw. Android's parseColor also takes names
            // such as "red" or "gray".
            if (colorString != null && colorString.Length > 1 && colorString[0] == '#')
            {
                var hex = colorString.Substring(1);
                uint value;
                if ((hex.Length == 6 || hex.Length == 8)
                    && uint.TryParse(hex, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out value))
                {
                    if (hex.Length == 6)
                        value |= 0xFF000000;
                    return new Color(unchecked((int)value));
                }
            }
            throw new Java.Lang.IllegalArgumentException();
        }

        public static implicit operator int(Color color)
        {
            return color.ToArgb();
        }

        public override string ToString()
        {
            return "#" + _argb.ToString("X8", CultureInfo.InvariantCulture);
        }
    }

    public partial class Point
    {
        public int X;
        public int Y;

        public Point()
        {
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "Point({0}, {1})", X, Y);
        }
    }

    public partial class Rect
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;

        public Rect()
        {
        }

        public Rect(int left, int top, int right, int bottom)
        {
            Set(left, top, right, bottom);
        }

        public void Set(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public int Width()
        {
            return Right - Left;
        }

        public int Height()
        {
            return Bottom - Top;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "Rect({0}, {1} - {2}, {3})", Left, Top, Right, Bottom);
        }
    }

    public partial class Shader
    {
        // Java-style enum of how a shader repeats past its edges.
        public partial class TileMode
        {
            public static readonly TileMode Clamp = new TileMode("CLAMP");

            private readonly string _name;

            private TileMode(string name)
            {
                _name = name;
            }

            public override string ToString()
            {
                return _name;
            }
        }
    }

    // Named by TextView.SetTypeface(Typeface, TypefaceStyle); the app only passes null.
    public partial class Typeface : Java.Lang.Object
    {
    }
}

namespace Android.Graphics.Drawables
{
    public abstract partial class Drawable
    {
        public ICallback Callback { get; private set; }

        /// <summary>
        /// Keeps a strong reference to the callback. Android's Drawable holds its callback through
        /// a weak reference.
        /// </summary>
        public void SetCallback(ICallback callback)
        {
            Callback = callback;
        }

        public interface ICallback
        {
        }
    }

    public partial class BitmapDrawable
    {
        /// <summary>
        /// The res argument is ignored. Android uses it to set the drawable's target density for
        /// scaling.
        /// </summary>
        public BitmapDrawable(Android.Content.Res.Resources res, Bitmap bitmap)
        {
            Bitmap = bitmap;
        }

        public Bitmap Bitmap { get; }

        public override string ToString()
        {
            return Bitmap != null ? Bitmap.ToString() : "BitmapDrawable";
        }
    }

    public partial class ColorDrawable
    {
        public ColorDrawable(Color color)
        {
            Color = color;
        }

        public Color Color { get; }

        public override string ToString()
        {
            return "ColorDrawable " + Color;
        }
    }

    // Fades between its first and second layer; here it only records which one is showing.
    public partial class TransitionDrawable
    {
        private readonly List<Drawable> _layers;

        public TransitionDrawable(Drawable[] layers)
        {
            _layers = new List<Drawable>(layers ?? new Drawable[0]);
        }

        public Drawable GetDrawable(int index)
        {
            return _layers[index];
        }

        // True once StartTransition has run and ReverseTransition has not turned it back.
        public bool IsTransitioned { get; private set; }

        public void StartTransition(int durationMillis)
        {
            IsTransitioned = true;
        }

        // Runs the transition backwards from where it is: from the second layer to the first, or
        // forwards again if it is on the first.
        public void ReverseTransition(int durationMillis)
        {
            IsTransitioned = !IsTransitioned;
        }
    }
}
