using System;
using System.IO;

using Android.Content;
using Android.Preferences;

using AthensGuide.Data;

using SQLite.Net;
using SQLite.Net.Platform.XamarinAndroid;
namespace AthensGuide.Droid.Data {
    /// <summary>
    /// Opens the bundled SQLite file under the app's personal folder; each call gives a new
    /// connection.
    /// </summary>
    public class SqlConnection {
        const string SqliteFileName = "athensguidedb.db3";
        private static string _path;
        public static Database GetDatabase() {
            if (string.IsNullOrEmpty(_path)) {
                _path = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments), SqliteFileName);
            }
            // The caller owns the returned Database and should dispose it.
            return new Database(new SQLiteConnection(new SQLitePlatformAndroid(), _path));
        }
        public static void ReadWriteStream(Stream readStream, Stream writeStream) {
            // A fresh lock object per call is shared with no other caller.
            lock (new object()) {
                int Length = 256;
                Byte[] buffer = new Byte[Length];
                int bytesRead = readStream.Read(buffer, 0, Length);
                while (bytesRead > 0) {
                    writeStream.Write(buffer, 0, bytesRead);
                    bytesRead = readStream.Read(buffer, 0, Length);
                }
                // Closes both streams, so callers must not reuse them afterwards.
                readStream.Close();
                writeStream.Close();
            }
        }

        public static void InitializeDatabaseFile(Stream resourceStream, Android.Content.Context context) {
            var filePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), SqliteFileName);
            ISharedPreferences prefs = PreferenceManager.GetDefaultSharedPreferences(context);
            // A stored version equal to CurrentDbVersion means the file is already in place, so the copy
            // is skipped.
            if (prefs.GetInt(Constants.DbVersionSharedPreferenceKey, -1) == Constants.CurrentDbVersion) {
                return;
            }
            var editor = prefs.Edit();
            // Create truncates an existing file, so no old bytes remain at the end.
            FileStream writeStream = new FileStream(filePath, FileMode.Create, FileAccess.Write);

            ReadWriteStream(resourceStream, writeStream);
            // The version is stored only after the copy completes, so a copy that fails partway is
            // retried on the next start.
            editor.PutInt(Constants.DbVersionSharedPreferenceKey, Constants.CurrentDbVersion);
            editor.Apply();
        }
    }
}
