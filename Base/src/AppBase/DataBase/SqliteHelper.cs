using System;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;
using System.Threading.Tasks;

namespace AppBase.DataBase
{
    /// <summary>
    /// SQLite 访问. 各调用在调用线程上同步执行完毕 (返回已完成的 Task), 所以同一连接上的命令按调用顺序执行.
    /// </summary>
    public static class SqliteHelper
    {
        /// <summary>
        /// 打开数据库, 文件夹与文件不存在时创建
        /// </summary>
        public static SQLiteConnection GetConnection(string dbPath)
        {
            // GetFullPath resolves a relative path against the current directory, so a bare file
            // name still yields a folder to create.
            string folder = Path.GetDirectoryName(Path.GetFullPath(dbPath));
            Directory.CreateDirectory(folder);
            // The caller owns the open connection and must dispose it.
            var conn = new SQLiteConnection($"Data Source={dbPath}");
            conn.Open();
            return conn;
        }

        public static async Task<bool> HasTable(SQLiteConnection conn, string table)
        {
            // The name comparison is exact, so the case must match the name used in CREATE TABLE.
            using (var cmd = new SQLiteCommand("select count(*) from sqlite_master where type='table' and name=@name", conn))
            {
                cmd.Parameters.AddWithValue("@name", table);
                return Convert.ToInt64(cmd.ExecuteScalar()) > 0;
            }
        }

        /// <summary>
        /// 返回影响的行数
        /// </summary>
        public static async Task<int> ExecuteNonQueryAsync(SQLiteConnection conn, string sql)
        {
            using (var cmd = new SQLiteCommand(sql, conn))
            {
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 第一行第一列, 转换为 T (SQLite 整数为 Int64); 无值时为 default
        /// </summary>
        public static async Task<T> ExecuteScalarAsync<T>(SQLiteConnection conn, string sql)
        {
            using (var cmd = new SQLiteCommand(sql, conn))
            {
                return ConvertTo<T>(cmd.ExecuteScalar());
            }
        }

        /// <summary>
        /// 结果整个读入内存后返回, 语句随即释放
        /// </summary>
        public static async Task<DbDataReader> ExecuteReaderAsync(SQLiteConnection conn, string sql)
        {
            var table = new System.Data.DataTable();
            // The reader is closed before returning, so the command no longer occupies the
            // connection and the caller may run other commands while reading.
            using (var cmd = new SQLiteCommand(sql, conn))
            using (var reader = cmd.ExecuteReader())
            {
                table.Load(reader);
            }
            return table.CreateDataReader();
        }

        /// <summary>
        /// 按列名 (不分大小写) 取值; NULL 或无此列时为 default
        /// </summary>
        public static T GetValue<T>(DbDataReader reader, string column)
        {
            // This is a linear search on each call. With duplicate column names, the first one
            // wins.
            for (int i = 0; i < reader.FieldCount; ++i)
            {
                if (string.Equals(reader.GetName(i), column, StringComparison.OrdinalIgnoreCase))
                    return ConvertTo<T>(reader.GetValue(i));
            }
            return default(T);
        }

        static T ConvertTo<T>(object value)
        {
            if (value == null || value is DBNull) return default(T);
            if (value is T t) return t;
            // T must be a type Convert.ChangeType can produce. An Int64 out of range for int
            // throws OverflowException.
            return (T)Convert.ChangeType(value, typeof(T));
        }
    }
}
