// Stand-in for Mono.Android's Java.IO (files), Java.Lang (the two caught throwables, Thread.Sleep),
// Java.Util (Locale), Java.Util.Concurrent (the executor AsyncTask takes) and Java.Util.Regex.
using System;
using System.Text;

namespace Java.IO
{
    // A path on the local file system; ToString gives the path as it was built.
    public partial class File
    {
        private readonly string _path;

        public File(string pathname)
        {
            _path = pathname ?? throw new ArgumentNullException(nameof(pathname));
        }

        public File(string parent, string child)
        {
            if (child == null)
                throw new ArgumentNullException(nameof(child));
            // An empty parent gives the child path alone here, whereas Java resolves the child
            // against a system default directory.
            _path = string.IsNullOrEmpty(parent) ? child : global::System.IO.Path.Combine(parent, child);
        }

        public File(File parent, string child)
            : this(parent == null ? null : parent._path, child)
        {
        }

        public string AbsolutePath
        {
            get { return global::System.IO.Path.GetFullPath(_path); }
        }

        public bool Exists()
        {
            return global::System.IO.File.Exists(_path) || global::System.IO.Directory.Exists(_path);
        }

        public bool Delete()
        {
            try
            {
                if (global::System.IO.File.Exists(_path))
                {
                    global::System.IO.File.Delete(_path);
                    return true;
                }
                if (global::System.IO.Directory.Exists(_path))
                {
                    global::System.IO.Directory.Delete(_path, false);
                    return true;
                }
            }
            catch (global::System.IO.IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
            return false;
        }

        public override string ToString()
        {
            return _path;
        }
    }

    public partial class FileOutputStream
    {
        private readonly global::System.IO.FileStream _stream;

        public FileOutputStream(File file, bool append)
        {
            if (file == null)
                throw new ArgumentNullException(nameof(file));
            // Failures to open the file come out as .NET's System.IO exceptions, not as Java's
            // FileNotFoundException.
            _stream = new global::System.IO.FileStream(file.AbsolutePath,
                append ? global::System.IO.FileMode.Append : global::System.IO.FileMode.Create,
                global::System.IO.FileAccess.Write);
        }

        public void Write(byte[] buffer)
        {
            if (buffer == null)
                throw new ArgumentNullException(nameof(buffer));
            _stream.Write(buffer, 0, buffer.Length);
        }

        public void Close()
        {
            _stream.Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _stream.Dispose();
            base.Dispose(disposing);
        }
    }
}

namespace Java.Lang
{
    public partial class IllegalArgumentException
    {
        public IllegalArgumentException()
        {
        }

        public IllegalArgumentException(string message)
            : base(message)
        {
        }
    }

    public partial class OutOfMemoryError
    {
        public OutOfMemoryError()
        {
        }

        public OutOfMemoryError(string message)
            : base(message)
        {
        }
    }

    public partial class Thread
    {
        public static void Sleep(long millis)
        {
            // A value of -1 makes .NET sleep forever and other negative values throw
            // ArgumentOutOfRangeException, where Java throws IllegalArgumentException for any
            // negative value.
            global::System.Threading.Thread.Sleep(TimeSpan.FromMilliseconds(millis));
        }
    }
}

namespace Java.Util
{
    // Only the language part is kept (lower case, as Java gives it).
    public partial class Locale
    {
        private static Locale _default;
        private readonly string _language;

        public Locale(string language)
        {
            _language = (language ?? string.Empty).ToLowerInvariant();
        }

        // Starts as the language of the process's UI culture; setting it does not change .NET's culture.
        public static Locale Default
        {
            get
            {
                return _default ?? (_default = new Locale(global::System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName));
            }
            set
            {
                _default = value ?? throw new ArgumentNullException(nameof(value));
            }
        }

        public string Language
        {
            get { return _language; }
        }

        public override string ToString()
        {
            return _language;
        }
    }
}

namespace Java.Util.Concurrent
{
    public partial interface IExecutor
    {
        void Execute(Action command);
    }
}

namespace Java.Util.Regex
{
    public partial class Pattern
    {
        private readonly string _pattern;
        private readonly global::System.Text.RegularExpressions.Regex _whole;

        private Pattern(string pattern)
        {
            _pattern = pattern;
            // Matcher.Matches() needs the whole input to match, as in Java.
            _whole = new global::System.Text.RegularExpressions.Regex(@"\A(?:" + ToDotNet(pattern) + @")\z",
                global::System.Text.RegularExpressions.RegexOptions.CultureInvariant);
        }

        public static Pattern Compile(string regex)
        {
            if (regex == null)
                throw new ArgumentNullException(nameof(regex));
            // A malformed pattern throws .NET's ArgumentException from the Regex constructor
            // rather than Java's PatternSyntaxException.
            return new Pattern(regex);
        }

        public Matcher Matcher(string input)
        {
            // A null input is matched as the empty string here, where Java throws
            // NullPointerException.
            return new Matcher(this, input ?? string.Empty);
        }

        internal bool MatchesWhole(string input)
        {
            return _whole.IsMatch(input);
        }

        public override string ToString()
        {
            return _pattern;
        }

        // Java accepts "\_" as a literal underscore; .NET rejects escaping a word character.
        private static string ToDotNet(string pattern)
        {
            var result = new StringBuilder(pattern.Length);
            for (int i = 0; i < pattern.Length; i++)
            {
                char c = pattern[i];
                if (c == '\\' && i + 1 < pattern.Length)
                {
                    char next = pattern[i + 1];
                    if (next == '_')
                        result.Append('_');
                    else
                        result.Append(c).Append(next);
                    i++;
                }
                else
                {
                    result.Append(c);
                }
            }
            return result.ToString();
        }
    }

    public partial class Matcher
    {
        private readonly Pattern _pattern;
        private readonly string _input;

        internal Matcher(Pattern pattern, string input)
        {
            _pattern = pattern;
            _input = input;
        }

        public bool Matches()
        {
            return _pattern.MatchesWhole(_input);
        }
    }
}
