// Stand-in for SQLite.Net-PCL, which no registry serves: the connection the app opens, handing
// on to the served sqlite-net-pcl (namespace SQLite), which does the real work.
using System.Collections;

namespace SQLite.Net
{
    /// <summary>
    /// SQLite.Net-PCL's connection: a platform object and a file path, over sqlite-net's connection.
    /// </summary>
    public class SQLiteConnection : SQLite.SQLiteConnection
    {
        public SQLiteConnection(object platform, string databasePath)
            : base(databasePath)
        {
        }

        /// <summary>
        /// Inserts or replaces every object in one transaction; returns the number of rows written.
        /// </summary>
        public int InsertOrReplaceAll(IEnumerable objects)
        {
            var count = 0;
            RunInTransaction(() =>
            {
                foreach (var item in objects)
                {
                    count += InsertOrReplace(item);
                }
            });
            return count;
        }
    }
}

namespace SQLite.Net.Platform.XamarinAndroid
{
    /// <summary>
    /// SQLite.Net-PCL's Android platform; sqlite-net needs none, so it carries nothing.
    /// </summary>
    public class SQLitePlatformAndroid
    {
    }

    /// <summary>
    /// The library's resource ids, which the app's resource designer assigns at start.
    /// </summary>
    public class Resource
    {
        public class String
        {
            public static int ApplicationName;
            public static int Hello;
        }
    }
}

namespace SQLite.Net.Attributes
{
    // The models import this namespace; their attributes are sqlite-net's own (namespace SQLite),
    // which it matches by exact type.
    internal static class Namespace
    {
    }
}

namespace SQLite.Net.Async
{
    internal static class Namespace
    {
    }
}
