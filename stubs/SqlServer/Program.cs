// SQL Server stand-in used by the tests and the example (this is not SQL Server).
// Program.cs: start-up, the listener on 127.0.0.1, and the databases: each database named by
// a client (Initial Catalog) is an in-memory SQLite database with a catalog of its tables
// (their T-SQL column types) and stored procedures, loaded from DBDIR/<name>.sql at start.
//
// Usage: dotnet run --project stubs/SqlServer -c Release -- PORT DBDIR
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.Data.Sqlite;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlServerStandIn
{
    /// <summary>A table as SQL Server describes it: T-SQL column types, identity column.</summary>
    public sealed class TableInfo
    {
        public string Name;          // name of the SQLite table
        public string LogicalName;   // name used in T-SQL
        public List<Column> Columns = new List<Column>();
        public string Identity;      // identity column, or null
        public bool IsView;
        public readonly Dictionary<string, string> Defaults = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase); // column -> SQLite default expression
        public Column Find(string name) => Columns.FirstOrDefault(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>One database: a SQLite connection in memory, its catalog and its procedures.</summary>
    public sealed class Database
    {
        public readonly string Name;
        public readonly SqliteConnection Conn;
        public readonly Dictionary<string, TableInfo> Tables = new Dictionary<string, TableInfo>(StringComparer.OrdinalIgnoreCase);
        public readonly Dictionary<string, ProcedureStatementBody> Procs = new Dictionary<string, ProcedureStatementBody>(StringComparer.OrdinalIgnoreCase);
        public Session TxOwner;      // session whose transaction is open on this database

        public Database(string name)
        {
            Name = name;
            Conn = new SqliteConnection("Data Source=:memory:");
            Conn.Open();
            Functions.Register(Conn);
        }

        public int NonQuery(string sql)
        {
            using var c = Conn.CreateCommand();
            c.CommandText = sql;
            return c.ExecuteNonQuery();
        }
    }

    public sealed class Server
    {
        public readonly object Lock = new object();   // one request at a time, over all databases
        readonly Dictionary<string, Database> dbs = new Dictionary<string, Database>(StringComparer.OrdinalIgnoreCase);
        int nextSpid = 51;

        public int NewSpid() => Interlocked.Increment(ref nextSpid);

        public Database GetDatabase(string name)
        {
            lock (dbs)
            {
                if (!dbs.TryGetValue(name, out var db)) dbs[name] = db = new Database(name);
                return db;
            }
        }

        public bool HasDatabase(string name) { lock (dbs) return dbs.ContainsKey(name); }

        /// <summary>Runs a script file into the database named by its base name, batch by batch (GO lines).</summary>
        public void LoadScript(string path)
        {
            var db = GetDatabase(Path.GetFileNameWithoutExtension(path));
            var session = new Session(this, db, new TokenWriter());
            var batches = Regex.Split(File.ReadAllText(path), @"^[ \t]*GO[ \t]*(?:\d+[ \t]*)?\r?$", RegexOptions.Multiline | RegexOptions.IgnoreCase);
            int line = 1;
            foreach (var b in batches)
            {
                if (b.Trim().Length > 0)
                {
                    try { lock (Lock) session.Execute(b); }
                    catch (SqlError e) { throw new Exception($"{path}: batch at line {line}: {e.Message}"); }
                }
                line += b.Count(ch => ch == '\n') + 1;
            }
            session.Close();
        }

        static int Main(string[] args)
        {
            if (args.Length < 2 || !int.TryParse(args[0], out int port))
            {
                Console.Error.WriteLine("usage: SqlServerStandIn PORT DBDIR");
                return 2;
            }
            var server = new Server();
            foreach (var f in Directory.GetFiles(args[1], "*.sql").OrderBy(f => f, StringComparer.Ordinal))
            {
                try { server.LoadScript(f); }
                catch (Exception e) { Console.Error.WriteLine(e.Message); return 1; }
            }
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("ready");
            Console.Out.Flush();
            while (true)
            {
                var client = listener.AcceptTcpClient();
                var t = new Thread(() => new Tds(client, server).Run()) { IsBackground = true };
                t.Start();
            }
        }
    }
}
