/*
 * Keeps one SqlConnection open from construction and runs every command on it, so several calls
 * share one session. ExecProcedures turns a bare procedure name into a stored-procedure call and
 * adds a return-value parameter when none exists. It packs result sets, output values and the
 * return value into one array. isReadOnly is only stored for the caller, and every instance needs
 * SqlClose because the constructor opened the connection.
 */
using System.Collections;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;

namespace Selnotec.PMethod.Sql
{
    /// <summary>
    /// 保持一个打开的连接，供存储过程和事务使用，用完调 SqlClose。
    /// </summary>
    public class SqlConns
    {
        public SqlConnection po_objConn { get; private set; }

        /// <summary>
        /// 1 表示此连接只做读取，0 表示要写；调用方按用途标出
        /// </summary>
        public int isReadOnly { get; set; }

        public SqlConns()
            : this("DBCONNSTR", true)
        {
        }

        /// <param name="conn">appSettings 的键名（isConfigKey 为 true），或连接串本身</param>
        public SqlConns(string conn, bool isConfigKey)
        {
            po_objConn = new SqlConnection(isConfigKey ? ConfigurationManager.AppSettings[conn] : conn);
            // Opening here means a bad connection string or an unreachable server throws from the
            // constructor itself.
            po_objConn.Open();
        }

        public DataTable sqlExecute(string sql)
        {
            return sqlExecute(new SqlCommand(sql));
        }

        public DataTable sqlExecute(SqlCommand cmd)
        {
            DataTable dt = new DataTable();
            // Fill finds the connection already open and leaves it open afterwards.
            cmd.Connection = po_objConn;
            new SqlDataAdapter(cmd).Fill(dt);
            return dt;
        }

        /// <summary>
        /// 执行存储过程（或带输出参数的语句）：[0] 为各结果集组成的 DataSet，[1] 为输出参数值的 ArrayList（按参数顺序），[2] 为返回值
        /// </summary>
        public object[] ExecProcedures(SqlCommand cmd)
        {
            cmd.Connection = po_objConn;
            // 只给了存储过程名（没有空格）时按存储过程执行，参数才会传给它
            if (cmd.CommandType == CommandType.Text && cmd.CommandText.Trim().IndexOf(' ') < 0)
                cmd.CommandType = CommandType.StoredProcedure;
            // A return-value parameter the caller already added is reused, not duplicated.
            SqlParameter returnValue = null;
            foreach (SqlParameter p in cmd.Parameters)
            {
                if (p.Direction == ParameterDirection.ReturnValue)
                    returnValue = p;
            }
            // Text commands get no return-value parameter, so their [2] is null. For example,
            // "GetOrders" becomes a procedure call with a return value, while "exec GetOrders"
            // stays text and returns null.
            if (returnValue == null && cmd.CommandType == CommandType.StoredProcedure)
            {
                returnValue = cmd.Parameters.Add("@RETURN_VALUE", SqlDbType.Int);
                returnValue.Direction = ParameterDirection.ReturnValue;
            }
            DataSet ds = new DataSet();
            new SqlDataAdapter(cmd).Fill(ds);
            ArrayList outputs = new ArrayList();
            // Output values are read after Fill has consumed every result set. They are listed in
            // parameter order, skipping input and return-value parameters.
            foreach (SqlParameter p in cmd.Parameters)
            {
                if (p.Direction == ParameterDirection.Output || p.Direction == ParameterDirection.InputOutput)
                    outputs.Add(p.Value);
            }
            return new object[] { ds, outputs, returnValue == null ? null : returnValue.Value };
        }

        public void SqlClose()
        {
            po_objConn.Close();
        }
    }
}
