using System;
using System.IO;
using AthensGuide.Data;
using SQLite.Net.Platform.XamarinAndroid;

namespace AthensGuide.Tests
{
    /// <summary>
    /// A fresh copy of the bundled database, opened as the app opens it.
    /// </summary>
    public static class BundledDatabase
    {
        public static Database Open()
        {
            var path = Path.Combine(Path.GetTempPath(), "athensguide-" + Guid.NewGuid().ToString("N") + ".db3");
            File.Copy(Path.Combine(AppContext.BaseDirectory, "AthensGuide_DB.db3"), path);
            return new Database(new SQLite.Net.SQLiteConnection(new SQLitePlatformAndroid(), path));
        }
    }
}
