/*
 * Runs SQL through a new connection per call, so no connection outlives a method. Queries fill a
 * DataTable, and updates return the affected row count. The connection string is fixed in the
 * constructor, either read from appSettings or taken as given, and the string overloads wrap their
 * text in a plain SqlCommand.
 */
using System.Configuration;
using System.Data;
using System.Data.SqlClient;

namespace Selnotec.PMethod.Sql
{
    /// <summary>
    /// 每次调用各开各关连接的数据库访问。连接串取自 appSettings，默认键 DBCONNSTR。
    /// </summary>
    public class SqlConn
    {
        private readonly string connectionString;

        public SqlConn()
            : this("DBCONNSTR", true)
        {
        }

        /// <param name="conn">appSettings 的键名（isConfigKey 为 true），或连接串本身</param>
        public SqlConn(string conn, bool isConfigKey)
        {
            // A missing appSettings key yields null here, and no error is raised until a
            // connection is used.
            connectionString = isConfigKey ? ConfigurationManager.AppSettings[conn] : conn;
        }

        public string getStringConnention()
        {
            return connectionString;
        }

        public DataTable sqlExecute(string sql)
        {
            return sqlExecute(new SqlCommand(sql));
        }

        public DataTable sqlExecute(SqlCommand cmd)
        {
            DataTable dt = new DataTable();
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                // Any connection already on the caller's command is replaced. Fill opens the
                // closed connection itself and closes it again, so no Open call is needed here.
                cmd.Connection = conn;
                new SqlDataAdapter(cmd).Fill(dt);
            }
            return dt;
        }

        public int sqlUpdate(string sql)
        {
            return sqlUpdate(new SqlCommand(sql));
        }

        public int sqlUpdate(SqlCommand cmd)
        {
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                // ExecuteNonQuery needs an already open connection, unlike Fill.
                conn.Open();
                cmd.Connection = conn;
                return cmd.ExecuteNonQuery();
            }
        }
    }
}
