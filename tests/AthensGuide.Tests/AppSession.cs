using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using System.Threading;
using AthensGuide.Helpers;
using CityGuide.Server;
using Microsoft.AspNetCore.Builder;
using Xunit;

namespace AthensGuide.Tests
{
    /// <summary>
    /// The replacement server on a free loopback port, and the setting that points the app at it.
    /// </summary>
    public sealed class ServerFixture : IDisposable
    {
        private readonly WebApplication _server;
        private readonly ConcurrentDictionary<string, int> _requests = new ConcurrentDictionary<string, int>();

        public ServerFixture()
        {
            _server = ServerApp.Build(new[] { "--urls", "http://127.0.0.1:0" });
            _server.Use((context, next) =>
            {
                _requests.AddOrUpdate(context.Request.Path.Value, 1, (path, count) => count + 1);
                return next();
            });
            _server.StartAsync().GetAwaiter().GetResult();
            Url = _server.Urls.First();
            Environment.SetEnvironmentVariable(ServiceUris.ServerVariable, Url);
        }

        public string Url { get; }

        // The server's state, for checking what a job sent it.
        public Store Store
        {
            get { return (Store)_server.Services.GetService(typeof(Store)); }
        }

        // How many requests the server has had on paths ending so.
        public int Requests(string pathEnd)
        {
            return _requests.Where(r => r.Key.EndsWith(pathEnd)).Sum(r => r.Value);
        }

        public void Dispose()
        {
            _server.StopAsync().GetAwaiter().GetResult();
        }
    }

    [CollectionDefinition("device", DisableParallelization = true)]
    public class DeviceCollection : ICollectionFixture<ServerFixture>
    {
    }

    /// <summary>
    /// The app on the device, in this process: each session loads the app and its host into a
    /// context of their own, so it starts as a new process would.
    /// </summary>
    public sealed class AppSession
    {
        // The replacement server's demo user.
        public const string DemoUser = "demo@example.org";
        public const string DemoPassword = "demo1234";

        private readonly object _phone;
        private readonly MethodInfo _run;

        private AppSession(string dataDirectory)
        {
            DataDirectory = dataDirectory;
            var context = new AppContext(System.AppContext.BaseDirectory);
            var phoneType = context.LoadFromAssemblyName(new AssemblyName("Device")).GetType("Device.Phone");
            _phone = phoneType.GetMethod("Start").Invoke(null, new object[] { dataDirectory });
            _run = phoneType.GetMethod("Run");
            Screen = Run("screen");
        }

        public string DataDirectory { get; }

        // The screen after the last command.
        public string Screen { get; private set; }

        private static string _englishDataDirectory;

        public static AppSession Start(string dataDirectory = null)
        {
            return new AppSession(dataDirectory ?? NewDirectory());
        }

        // A start after an earlier one chose English and downloaded its content: at the walkthrough.
        public static AppSession StartWithEnglish()
        {
            if (_englishDataDirectory == null)
            {
                var first = Start();
                // The start's own background work (ratings, coupons, weather) ends before the copy.
                first.Run("item LanguageList 0", "wait 3000");
                _englishDataDirectory = first.DataDirectory;
            }
            var copy = NewDirectory();
            foreach (var file in Directory.GetFiles(_englishDataDirectory, "*", SearchOption.AllDirectories))
            {
                var target = Path.Combine(copy, Path.GetRelativePath(_englishDataDirectory, file));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
            return Start(copy);
        }

        // An English start that skipped the walkthrough: at the main menu.
        public static AppSession AtMainMenu()
        {
            var app = StartWithEnglish();
            app.Run("tap textviewsecSkipButton");
            app.SkipUpdateOffer();
            return app;
        }

        // An English start logged in as the server's demo user, with the user's content downloaded.
        public static AppSession LoggedIn()
        {
            var app = StartWithEnglish();
            app.Run("tap textviewsecLoginButton");
            app.LogIn();
            while (app.Screen.StartsWith("== DialogUpdatedContent"))
                app.Run("tap sign_in_button");
            return app;
        }

        private static string NewDirectory()
        {
            return Path.Combine(Path.GetTempPath(), "cityguide-test-" + Guid.NewGuid().ToString("N"));
        }

        // Logs the demo user in on the login screen shown.
        public string LogIn()
        {
            return Run("type login_username_textfield " + DemoUser, "type login_password_textfield " + DemoPassword, "tap login_login_button");
        }

        public string Run(params string[] commands)
        {
            foreach (var command in commands)
                Screen = (string)_run.Invoke(_phone, new object[] { command });
            return Screen;
        }

        // Declines the offer of updated content that the main menu makes when the server's content
        // changed since the download (other tests change it).
        public string SkipUpdateOffer()
        {
            while (Screen.StartsWith("== DialogUpdatedContent"))
                Run("tap skip_button");
            return Screen;
        }

        // The texts the screen shows under one view id, in order.
        public string[] Titles(string titleId)
        {
            return Screen.Split('\n').Where(l => l.Contains(titleId + " TextView")).Select(l => l.Split('"')[1]).ToArray();
        }

        // The app's database, for checking what a job stored.
        public string DatabasePath
        {
            get { return Path.Combine(DataDirectory, "Documents", "athensguidedb.db3"); }
        }

        public Data.Database OpenDatabase()
        {
            return Open(DatabasePath);
        }

        // The id of the user the app has logged in, or null.
        public string LoggedInUserId()
        {
            using (var db = OpenDatabase())
                return db.GetApplicationSetting(Constants.AppSettingLoggedInUser)?.Description;
        }

        // A fresh copy of the bundled database, opened as the app opens it.
        public static Data.Database OpenBundledDatabase()
        {
            var path = Path.Combine(Path.GetTempPath(), "athensguide-" + Guid.NewGuid().ToString("N") + ".db3");
            File.Copy(Path.Combine(System.AppContext.BaseDirectory, "AthensGuide_DB.db3"), path);
            return Open(path);
        }

        private static Data.Database Open(string path)
        {
            return new Data.Database(new SQLite.Net.SQLiteConnection(new SQLite.Net.Platform.XamarinAndroid.SQLitePlatformAndroid(), path));
        }

        private sealed class AppContext : AssemblyLoadContext
        {
            private readonly string _directory;

            public AppContext(string directory) : base(true)
            {
                _directory = directory;
            }

            // Every assembly of the app and its host comes fresh from the output folder; the
            // framework's are shared.
            protected override Assembly Load(AssemblyName name)
            {
                var path = Path.Combine(_directory, name.Name + ".dll");
                if (!File.Exists(path) || name.Name.StartsWith("xunit") || name.Name.StartsWith("Microsoft.") || name.Name.StartsWith("System."))
                    return null;
                return LoadFromAssemblyPath(path);
            }
        }
    }
}
