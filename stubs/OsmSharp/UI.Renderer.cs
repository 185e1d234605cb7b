// Stand-in for OsmSharp's Android map UI (no rendering): OsmSharp.UI.Renderer views and matrices (the plain
// viewport arithmetic between screen pixels and scene coordinates) and the scene loaded from a map file.
using System;
using System.IO;

namespace OsmSharp.UI.Renderer
{
    // A renderer for one kind of drawing target; nothing is drawn here.
    public abstract class Renderer2D<TTarget>
    {
    }

    // An affine transform: x' = M00 x + M01 y + M02, y' = M10 x + M11 y + M12.
    public class Matrix2D
    {
        private readonly double _m00;
        private readonly double _m01;
        private readonly double _m02;
        private readonly double _m10;
        private readonly double _m11;
        private readonly double _m12;

        public Matrix2D(double m00, double m01, double m02, double m10, double m11, double m12)
        {
            _m00 = m00;
            _m01 = m01;
            _m02 = m02;
            _m10 = m10;
            _m11 = m11;
            _m12 = m12;
        }

        public void Apply(double x, double y, out double xNew, out double yNew)
        {
            xNew = _m00 * x + _m01 * y + _m02;
            yNew = _m10 * x + _m11 * y + _m12;
        }
    }

    // The part of the scene a view shows: its centre and its size, both in scene coordinates. With
    // yInverted the scene's y grows up the screen (north up for the Web-Mercator scene).
    public class View2D
    {
        private readonly bool _xInverted;
        private readonly bool _yInverted;

        private View2D(double centerX, double centerY, double width, double height, bool xInverted, bool yInverted)
        {
            CenterX = centerX;
            CenterY = centerY;
            Width = width;
            Height = height;
            _xInverted = xInverted;
            _yInverted = yInverted;
        }

        public double CenterX { get; private set; }

        public double CenterY { get; private set; }

        public double Width { get; private set; }

        public double Height { get; private set; }

        internal static View2D CreateFrom(double centerX, double centerY, double pixelsWidth, double pixelsHeight,
            double zoomFactor, bool xInverted, bool yInverted)
        {
            return new View2D(centerX, centerY, pixelsWidth / zoomFactor, pixelsHeight / zoomFactor, xInverted, yInverted);
        }

        // Maps a pixel of a viewport of the given size, (0, 0) at its top left, to scene coordinates.
        public Matrix2D CreateFromViewPort(double pixelsWidth, double pixelsHeight)
        {
            var scaleX = Width / pixelsWidth * (_xInverted ? -1 : 1);
            var scaleY = Height / pixelsHeight * (_yInverted ? -1 : 1);
            return new Matrix2D(scaleX, 0, CenterX - scaleX * pixelsWidth / 2,
                0, scaleY, CenterY - scaleY * pixelsHeight / 2);
        }

        // Maps scene coordinates to a pixel of a viewport of the given size; the inverse of the above.
        public Matrix2D CreateToViewPort(double pixelsWidth, double pixelsHeight)
        {
            var scaleX = pixelsWidth / Width * (_xInverted ? -1 : 1);
            var scaleY = pixelsHeight / Height * (_yInverted ? -1 : 1);
            return new Matrix2D(scaleX, 0, pixelsWidth / 2 - scaleX * CenterX,
                0, scaleY, pixelsHeight / 2 - scaleY * CenterY);
        }
    }
}

namespace OsmSharp.UI.Renderer.Scene
{
    // A scene read from a map file. Its content is not interpreted: the scene keeps the stream it was
    // read from (open, as the library reads on demand), with its name and length.
    public class Scene2D
    {
        private Scene2D(Stream stream, bool compressed)
        {
            Stream = stream;
            Compressed = compressed;
            Name = (stream as FileStream)?.Name;
            Length = stream.CanSeek ? stream.Length : -1;
        }

        public Stream Stream { get; private set; }

        public bool Compressed { get; private set; }

        public string Name { get; private set; }

        public long Length { get; private set; }

        public bool IsClosed { get; private set; }

        public static Scene2D Deserialize(Stream stream, bool compressed)
        {
            if (stream == null)
            {
                throw new ArgumentNullException(nameof(stream));
            }
            if (!stream.CanRead)
            {
                throw new ArgumentException("The scene stream cannot be read.", nameof(stream));
            }
            return new Scene2D(stream, compressed);
        }

        public void Close()
        {
            if (!IsClosed)
            {
                IsClosed = true;
                Stream.Dispose();
            }
        }
    }
}
