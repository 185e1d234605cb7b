// Stand-in for Mono.Android's smaller namespaces: Android.Net (connectivity from the device's `network
// on|off` state, Uri), Android.Text, Android.Util, Android.Telephony and Android.Provider.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Android.Net
{
    public partial class ConnectivityManager
    {
        private static volatile bool _deviceOnline = true;

        // Set by the device's `network on|off` command; online by default.
        public static bool DeviceOnline
        {
            get { return _deviceOnline; }
            set { _deviceOnline = value; }
        }

        // Null while the device is offline, as on Android when no network is up.
        public NetworkInfo ActiveNetworkInfo
        {
            get { return DeviceOnline ? new NetworkInfo() : null; }
        }
    }

    public partial class NetworkInfo
    {
        internal NetworkInfo()
        {
        }

        public bool IsConnected
        {
            get { return true; }
        }

        public bool IsConnectedOrConnecting
        {
            get { return true; }
        }

        public bool IsAvailable
        {
            get { return true; }
        }
    }

    public abstract partial class Uri
    {
        // Keeps the text as given; nothing is validated, as Android's Uri.parse does not validate.
        public static Uri Parse(string uriString)
        {
            if (uriString == null)
                throw new ArgumentNullException("uriString");
            return new StringUri(uriString);
        }

        private sealed class StringUri : Uri
        {
            private readonly string _text;

            public StringUri(string text)
            {
                _text = text;
            }

            public override string ToString()
            {
                return _text;
            }

            public override bool Equals(object obj)
            {
                var other = obj as StringUri;
                return other != null && other._text == _text;
            }

            public override int GetHashCode()
            {
                return _text.GetHashCode();
            }
        }
    }
}

namespace Android.Text
{
    // The lines of a laid-out text. Nothing is measured: each paragraph wraps every charsPerLine
    // characters, and with an ellipsize mode the text is cut after maxLines lines.
    public partial class Layout
    {
        private readonly List<int> _ellipsisCounts = new List<int>();

        public Layout(string text, int maxLines, TextUtils.TruncateAt ellipsize, int charsPerLine)
        {
            if (charsPerLine < 1)
                charsPerLine = 1;
            var lines = new List<int>();
            foreach (var paragraph in (text ?? string.Empty).Split('\n'))
            {
                var length = paragraph.Length;
                do
                {
                    lines.Add(Math.Min(length, charsPerLine));
                    length -= charsPerLine;
                }
                while (length > 0);
            }
            var shown = maxLines > 0 ? Math.Min(lines.Count, maxLines) : lines.Count;
            for (var i = 0; i < shown; i++)
                _ellipsisCounts.Add(0);
            if (ellipsize != null && shown > 0 && shown < lines.Count)
                _ellipsisCounts[shown - 1] = lines.Skip(shown).Sum();
        }

        public int LineCount
        {
            get { return _ellipsisCounts.Count; }
        }

        // On the last line shown, how many characters were cut after it; 0 on the other lines.
        public int GetEllipsisCount(int line)
        {
            return _ellipsisCounts[line];
        }
    }

    public partial class TextChangedEventArgs
    {
        public TextChangedEventArgs(IEnumerable<char> text, int start, int before, int after)
        {
            // Kept as a string so that Text.ToString() gives the text.
            Text = text == null ? null : text as string ?? new string(text.ToArray());
            Start = start;
            BeforeCount = before;
            AfterCount = after;
        }

        public IEnumerable<char> Text { get; }

        public int Start { get; }

        public int BeforeCount { get; }

        public int AfterCount { get; }
    }

    public partial class TextUtils
    {
        // Java-style enum of where a too-long text is cut.
        public partial class TruncateAt
        {
            public static readonly TruncateAt End = new TruncateAt("END");

            private readonly string _name;

            private TruncateAt(string name)
            {
                _name = name;
            }

            public override string ToString()
            {
                return _name;
            }
        }
    }
}

namespace Android.Text.Method
{
    // The app imports this namespace without using anything from it; this makes the namespace exist.
    internal static class NamespaceAnchor
    {
    }
}

namespace Android.Media
{
    // The app imports this namespace without using anything from it; this makes the namespace exist.
    internal static class NamespaceAnchor
    {
    }
}

namespace Android.Util
{
    // A 1080x1920 screen at density 3 (480 dpi).
    public partial class DisplayMetrics
    {
        public int WidthPixels { get; set; } = 1080;

        public int HeightPixels { get; set; } = 1920;

        public float Density { get; set; } = 3f;

        public float ScaledDensity { get; set; } = 3f;
    }

    public partial interface IAttributeSet
    {
    }

    // Log lines go to System.Diagnostics.Debug, not to the device's output.
    public partial class Log
    {
        public static int Debug(string tag, string msg)
        {
            return Write("D", tag, msg);
        }

        public static int Info(string tag, string msg)
        {
            return Write("I", tag, msg);
        }

        public static int Warn(string tag, string msg)
        {
            return Write("W", tag, msg);
        }

        public static int Error(string tag, string msg)
        {
            return Write("E", tag, msg);
        }

        private static int Write(string level, string tag, string msg)
        {
            var line = string.Format(CultureInfo.InvariantCulture, "{0}/{1}: {2}", level, tag, msg);
            System.Diagnostics.Debug.WriteLine(line);
            return line.Length;
        }
    }

    public partial class Patterns
    {
        // local-part@domain with at least one dot in the domain, e.g. "a.b+c@mail.example.gr".
        public static readonly Java.Util.Regex.Pattern EmailAddress = Java.Util.Regex.Pattern.Compile(
            @"[a-zA-Z0-9+._%\-]{1,256}@[a-zA-Z0-9][a-zA-Z0-9\-]{0,64}(\.[a-zA-Z0-9][a-zA-Z0-9\-]{0,25})+");
    }
}

namespace Android.Telephony
{
    public partial class TelephonyManager
    {
        private static volatile SimState _deviceSimState = SimState.Ready;

        // The device's SIM; ready by default.
        public static SimState DeviceSimState
        {
            get { return _deviceSimState; }
            set { _deviceSimState = value; }
        }

        public SimState SimState
        {
            get { return DeviceSimState; }
        }
    }
}

namespace Android.Provider
{
    public partial class Settings
    {
        // Intent action that opens the location settings screen.
        public const string ActionLocationSourceSettings = "android.settings.LOCATION_SOURCE_SETTINGS";
    }
}
