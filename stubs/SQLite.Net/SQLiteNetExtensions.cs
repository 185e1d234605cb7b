// Stand-in for SQLiteNetExtensions, which no registry serves: the two extension methods the
// code calls, over sqlite-net. The models declare no relationships, so there are no children to load.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace SQLiteNetExtensions.Extensions
{
    public static class ReadOperations
    {
        public static List<T> GetAllWithChildren<T>(this SQLite.SQLiteConnection conn, Expression<Func<T, bool>> filter = null)
            where T : new()
        {
            var table = conn.Table<T>();
            return (filter == null ? table : table.Where(filter)).ToList();
        }
    }

    public static class WriteOperations
    {
        /// <summary>
        /// Deletes each object by its primary key, in one transaction.
        /// </summary>
        public static void DeleteAll(this SQLite.SQLiteConnection conn, IEnumerable objects)
        {
            conn.RunInTransaction(() =>
            {
                foreach (var item in objects)
                {
                    conn.Delete(item);
                }
            });
        }
    }
}

namespace SQLiteNetExtensions
{
    internal static class Namespace
    {
    }
}

namespace SQLiteNetExtensions.Attributes
{
    internal static class Namespace
    {
    }
}
