// SQL Server stand-in used by the tests and the example (this is not SQL Server).
// Interpreter.cs: a client session. Runs SQL batches, RPC calls (sp_executesql and stored
// procedures) and transactions. Control flow (IF, WHILE, BEGIN/END, RETURN, TRY/CATCH),
// variables and procedure calls are interpreted here; each SELECT/INSERT/UPDATE/DELETE is
// translated to SQLite by the Translator and run with the variables bound as parameters.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.Data.Sqlite;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlServerStandIn
{
    public sealed class Var
    {
        public SqlType Type; public object Value; public TableInfo Table;
    }

    /// <summary>An argument of a procedure call; Value is updated with the output value.</summary>
    public sealed class Arg
    {
        public string Name; public object Value; public SqlType Type; public bool Output, Default;
        public SqlType OutType;
    }

    sealed class Frame
    {
        public readonly Dictionary<string, Var> Vars = new Dictionary<string, Var>(StringComparer.OrdinalIgnoreCase);
        public readonly Dictionary<string, Var> ByParam = new Dictionary<string, Var>();
        public bool InProc; public string ProcName;
        public readonly List<TableInfo> Tables = new List<TableInfo>();   // table variables and temp tables to drop at the end
        public void Set(string name, Var v) { Vars[name] = v; ByParam[Translator.ParamName(name)] = v; }
    }

    enum Flow { Next, Break, Continue, Return }

    /// <summary>The client sent an attention: the request stops here.</summary>
    public sealed class CancelledException : Exception { }

    public sealed class Session
    {
        const int CmdSelect = 0xC1, CmdInsert = 0xC3, CmdDelete = 0xC4, CmdUpdate = 0xC5;
        static readonly Dictionary<string, TSqlScript> parseCache = new Dictionary<string, TSqlScript>();

        public readonly Server Server;
        public Database Db;
        readonly Database loginDb;
        readonly TokenWriter Out;
        public readonly int Spid;
        Frame frame = new Frame();
        bool noCount;
        long rowCount; int lastError; object identity;
        int tranCount, tranSeq, tryDepth, depth;
        Database txDb;
        Dictionary<string, TableInfo> txTables;   // catalog as it was at BEGIN, for ROLLBACK
        readonly Dictionary<string, string> temp = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        SqlError catchError;
        int returnStatus, line;
        List<object[]> capture;
        bool fmtOnly;
        public Func<bool> CancelRequested;

        public Session(Server server, Database db, TokenWriter output)
        {
            Server = server; Db = loginDb = db; Out = output; Spid = server.NewSpid();
        }

        // ---------------- entry points ----------------

        public void RunBatch(string sql)
        {
            lock (Server.Lock)
            {
                bool failed = false;
                try { Execute(sql); }
                catch (Exception e) when (!(e is CancelledException)) { Out.Error(Internal(e), line, frame.ProcName); failed = true; }
                Out.Done(0xFD, failed ? 2 : 0, 0, 0);
            }
        }

        /// <summary>Runs a batch in a fresh variable scope; errors are thrown.</summary>
        public void Execute(string sql)
        {
            var saved = frame;
            frame = new Frame();
            try
            {
                foreach (var b in Parse(sql).Batches)
                    foreach (var st in b.Statements)
                        if (Exec(st) == Flow.Return) return;
            }
            finally { EndFrame(frame); frame = saved; }
        }

        public void RunRpc(List<RpcCall> calls)
        {
            lock (Server.Lock)
            {
                for (int i = 0; i < calls.Count; i++)
                {
                    var call = calls[i];
                    int more = i < calls.Count - 1 ? 1 : 0;
                    try
                    {
                        var args = call.Params.Select(p => new Arg { Name = string.IsNullOrEmpty(p.Name) ? null : p.Name, Value = p.Value, Type = p.Type, Output = p.Output, Default = p.Default }).ToList();
                        int status = CallByName(call.Name, args);
                        Out.ReturnStatus(status);
                        for (int k = 0; k < args.Count; k++)
                            if (args[k].Output)
                            {
                                var t = call.Params[k].Type;
                                Out.ReturnValue(k, args[k].Name ?? "", t, t.ToClr(t.Coerce(args[k].Value, -1, args[k].OutType)));
                            }
                        Out.Done(0xFE, more, 0, 0);
                    }
                    catch (Exception e) when (!(e is CancelledException))
                    {
                        Out.Error(Internal(e), line, frame.ProcName ?? call.Name);
                        Out.Done(0xFE, 2 | more, 0, 0);
                    }
                }
            }
        }

        /// <summary>Any failure reaches the client as an error; the connection stays usable.</summary>
        static SqlError Internal(Exception e)
        {
            if (e is SqlError se) return se;
            if (e is SqliteException le) return Functions.Map(le, "");
            Console.Error.WriteLine("stand-in internal error: " + e);
            return new SqlError(50000, "SQL Server stand-in internal error: " + e.Message);
        }

        public void Close()
        {
            lock (Server.Lock)
            {
                if (tranCount > 0) RollbackAll(false);
                DropTemps();
            }
        }

        /// <summary>A pooled connection is handed to a new user.</summary>
        public void Reset(bool keepTransaction)
        {
            lock (Server.Lock)
            {
                if (tranCount > 0 && !keepTransaction) RollbackAll(false);
                DropTemps();
                noCount = fmtOnly = false; Db = loginDb; identity = null; rowCount = 0; lastError = 0;
            }
        }

        void DropTemps()
        {
            foreach (var sqlName in temp.Values.ToList()) DropSqlite(sqlName);
            temp.Clear();
        }

        static TSqlScript Parse(string sql)
        {
            lock (parseCache) if (parseCache.TryGetValue(sql, out var cached)) return cached;
            var parser = new TSql160Parser(true);
            var script = (TSqlScript)parser.Parse(new StringReader(sql), out var errors);
            if (errors.Count > 0)
            {
                var e = errors[0];
                throw new SqlError(102, $"Incorrect syntax near line {e.Line}, column {e.Column}: {e.Message}", 15);
            }
            lock (parseCache) { if (parseCache.Count > 5000) parseCache.Clear(); parseCache[sql] = script; }
            return script;
        }

        // ---------------- statements ----------------

        Flow ExecList(StatementList list)
        {
            if (list == null) return Flow.Next;
            foreach (var st in list.Statements)
            {
                var f = Exec(st);
                if (f != Flow.Next) return f;
            }
            return Flow.Next;
        }

        Flow Exec(TSqlStatement st)
        {
            line = st.StartLine;
            if (CancelRequested != null && CancelRequested()) throw new CancelledException();
            if (fmtOnly && !(st is SelectStatement || st is PredicateSetStatement || st is IfStatement || st is BeginEndBlockStatement || st is DeclareVariableStatement)) return Flow.Next;
            try { return ExecInner(st); }
            catch (SqliteException e) { throw Functions.Map(e, Db.Name); }
        }

        Flow ExecInner(TSqlStatement st)
        {
            switch (st)
            {
                case SelectStatement sel: ExecSelect(sel); break;
                case InsertStatement ins: ExecInsert(ins); break;
                case UpdateStatement up: { var tr = new Translator(this); ExecDml(tr.Update(up, out var ti, out var oc), tr, oc, CmdUpdate); break; }
                case DeleteStatement del: { var tr = new Translator(this); ExecDml(tr.Delete(del, out var ti, out var oc), tr, oc, CmdDelete); break; }
                case DeclareVariableStatement d:
                    foreach (var v in d.Declarations)
                    {
                        var t = SqlType.From(v.DataType);
                        object val = v.Value != null ? t.Coerce(Eval(v.Value, out var vt), -1, vt) : null;
                        frame.Set(v.VariableName.Value, new Var { Type = t, Value = val });
                    }
                    break;
                case DeclareTableVariableStatement dt:
                    {
                        string name = dt.Body.VariableName.Value;
                        var ti = new TableInfo { Name = name + "~" + Spid + "~" + (++tranSeq), LogicalName = name };
                        CreateSqliteTable(dt.Body.Definition, ti, null);
                        frame.Tables.Add(ti);
                        frame.Set(name, new Var { Table = ti, Type = SqlType.Unknown });
                        break;
                    }
                case SetVariableStatement sv:
                    {
                        // A cursor assignment fails with error 40000 in this stub, unlike SQL
                        // Server, which supports cursor variables.
                        if (sv.CursorDefinition != null || sv.Expression == null) throw new SqlError(40000, "Cursors are not supported by the stand-in");
                        var v = GetVar(sv.Variable.Name);
                        object val = Eval(sv.Expression, out var t);
                        Assign(v, sv.AssignmentKind, val, t);
                        rowCount = 1;
                        break;
                    }
                case IfStatement i:
                    if (Cond(i.Predicate)) return Exec(i.ThenStatement);
                    if (i.ElseStatement != null) return Exec(i.ElseStatement);
                    break;
                case WhileStatement w:
                    while (Cond(w.Predicate))
                    {
                        var f = Exec(w.Statement);
                        if (f == Flow.Break) break;
                        if (f == Flow.Return) return f;
                    }
                    break;
                case BeginEndBlockStatement b: return ExecList(b.StatementList);
                case ReturnStatement r:
                    returnStatus = r.Expression == null ? 0 : (int)((long?)SqlType.Int.Coerce(Eval(r.Expression, out var rt), -1, rt) ?? 0L);
                    return Flow.Return;
                case BreakStatement _: return Flow.Break;
                case ContinueStatement _: return Flow.Continue;
                case PredicateSetStatement ps:
                    if ((ps.Options & SetOptions.NoCount) != 0) noCount = ps.IsOn;
                    if ((ps.Options & SetOptions.FmtOnly) != 0) fmtOnly = ps.IsOn;
                    break;
                // These statements are accepted and have no effect here. WAITFOR does not wait,
                // SET ROWCOUNT does not limit rows, SET TRANSACTION ISOLATION LEVEL changes
                // nothing and SET IDENTITY_INSERT does not change identity handling. In SQL Server
                // each of these acts.
                case SetCommandStatement _: case SetTransactionIsolationLevelStatement _: case SetIdentityInsertStatement _:
                case SetRowCountStatement _: case SetStatisticsStatement _: case WaitForStatement _: case SetOffsetsStatement _:
                case SetErrorLevelStatement _: case SetTextSizeStatement _: case ShutdownStatement _:
                    break;
                case CreateTableStatement ct: CreateTable(ct); break;
                case DropTableStatement dt: foreach (var o in dt.Objects) DropTable(o, dt.IsIfExists); break;
                case DropViewStatement dv: foreach (var o in dv.Objects) DropTable(o, dv.IsIfExists); break;
                case TruncateTableStatement tt:
                    {
                        var ti = ResolveTable(tt.TableName);
                        Db.NonQuery("DELETE FROM " + Translator.Q(ti.Name));
                        if (ti.Identity != null) Db.NonQuery("DELETE FROM sqlite_sequence WHERE name = '" + ti.Name.Replace("'", "''") + "'");
                        break;
                    }
                case ProcedureStatementBody p:   // CREATE, ALTER, CREATE OR ALTER PROCEDURE
                    {
                        string name = p.ProcedureReference.Name.BaseIdentifier.Value;
                        if (p is CreateProcedureStatement && Db.Procs.ContainsKey(name)) throw new SqlError(2714, $"There is already an object named '{name}' in the database.");
                        Db.Procs[name] = p;
                        break;
                    }
                case DropProcedureStatement dp:
                    foreach (var o in dp.Objects)
                        if (!Db.Procs.Remove(o.BaseIdentifier.Value) && !dp.IsIfExists) throw new SqlError(3701, $"Cannot drop the procedure '{o.BaseIdentifier.Value}', because it does not exist or you do not have permission.");
                    break;
                case CreateIndexStatement ci:
                    {
                        var ti = ResolveTable(ci.OnName);
                        Db.NonQuery("CREATE " + (ci.Unique ? "UNIQUE " : "") + "INDEX " + Translator.Q(ti.Name + "." + ci.Name.Value) + " ON " + Translator.Q(ti.Name)
                            + " (" + string.Join(", ", ci.Columns.Select(c => Translator.Q(c.Column.MultiPartIdentifier.Identifiers.Last().Value))) + ")");
                        break;
                    }
                case CreateViewStatement cv: CreateView(cv); break;
                case AlterTableAddTableElementStatement at:
                    {
                        var ti = ResolveTable(at.SchemaObjectName);
                        foreach (var c in at.Definition.ColumnDefinitions)
                        {
                            var tr = new Translator(this);
                            Db.NonQuery("ALTER TABLE " + Translator.Q(ti.Name) + " ADD COLUMN " + tr.ColumnSql(c, ti));
                        }
                        break;   // added constraints (keys, defaults for existing columns) are not enforced
                    }
                // Any other ALTER TABLE form, such as ALTER COLUMN or DROP COLUMN, is accepted and
                // ignored in this stub. SQL Server changes the table.
                case AlterTableStatement _: break;
                case ExecuteStatement ex: ExecExecute(ex.ExecuteSpecification); break;
                case BeginTransactionStatement _: Begin(); break;
                case CommitTransactionStatement _: Commit(); break;
                case RollbackTransactionStatement rb: Rollback(rb.Name?.Identifier?.Value ?? rb.Name?.ValueExpression?.ToString()); break;
                case SaveTransactionStatement sv2:
                    if (tranCount == 0) throw new SqlError(628, "Cannot issue SAVE TRANSACTION when there is no active transaction.");
                    txDb.NonQuery("SAVEPOINT " + Translator.Q(sv2.Name.Identifier?.Value ?? "sp"));
                    break;
                case PrintStatement pr: Out.Info(0, SqlType.ToText(Eval(pr.Expression, out var ptype), -1, ptype) ?? "", line); break;
                case RaiseErrorStatement re: RaiseError(re); break;
                case ThrowStatement th:
                    if (th.ErrorNumber == null) throw catchError ?? new SqlError(10704, "To rethrow an error, a THROW statement must be used inside a CATCH block.");
                    throw new SqlError(System.Convert.ToInt32(Eval(th.ErrorNumber, out _)), SqlType.ToText(Eval(th.Message, out _)), 16, System.Convert.ToInt32(Eval(th.State, out _)));
                case TryCatchStatement tc:
                    {
                        Flow f;
                        tryDepth++;
                        try { f = ExecList(tc.TryStatements); }
                        catch (SqlError e)
                        {
                            tryDepth--;
                            var saved = catchError; catchError = e; lastError = e.Number;
                            try { return ExecList(tc.CatchStatements); } finally { catchError = saved; }
                        }
                        tryDepth--;
                        return f;
                    }
                case UseStatement u:
                    {
                        var db = Server.GetDatabase(u.DatabaseName.Value);
                        Out.EnvChange(1, db.Name, Db.Name);
                        Db = db;
                        break;
                    }
                default:
                    // Statement kinds not listed above, such as MERGE or cursor statements, fail
                    // here with error 40000, whereas SQL Server runs them.
                    throw new SqlError(40000, "The stand-in does not support this statement: " + st.GetType().Name);
            }
            return Flow.Next;
        }

        // ---------------- queries ----------------

        List<object[]> Run(string sql, Translator tr, out int changes)
        {
            using var cmd = Db.Conn.CreateCommand();
            cmd.CommandText = sql;
            foreach (var p in tr.Params) cmd.Parameters.AddWithValue("@" + p, ParamValue(p) ?? DBNull.Value);
            Functions.LastError = null;
            using var r = cmd.ExecuteReader();
            var rows = new List<object[]>();
            while (r.Read())
            {
                var row = new object[r.FieldCount];
                for (int i = 0; i < row.Length; i++) { var v = r.GetValue(i); row[i] = v is DBNull ? null : v; }
                rows.Add(row);
            }
            changes = r.RecordsAffected;
            return rows;
        }

        object ParamValue(string p)
        {
            switch (p)
            {
                case "g_identity": return identity;
                case "g_rowcount": return rowCount;
                case "g_error": return (long)lastError;
                case "g_trancount": return (long)tranCount;
                case "g_spid": return (long)Spid;
                case "g_nestlevel": return (long)depth;
                // @@FETCH_STATUS is always -1 in this stub. In SQL Server it reports the outcome
                // of the last FETCH.
                case "g_fetch_status": return -1L;
                case "g_errmsg": return catchError?.Message;
                case "g_error_number": return (long?)catchError?.Number;
                case "g_error_severity": return (long?)catchError?.Class;
                case "g_error_state": return (long?)catchError?.State;
                // ERROR_LINE() gives the line of the statement that calls it, because line is
                // updated on every statement. SQL Server gives the line where the caught error was
                // raised.
                case "g_error_line": return catchError == null ? null : (long?)line;
                // ERROR_PROCEDURE() gives the procedure that is running when it is called. SQL
                // Server gives the procedure in which the caught error occurred.
                case "g_error_procedure": return catchError == null ? null : frame.ProcName;
            }
            return frame.ByParam.TryGetValue(p, out var v) ? v.Value : throw new SqlError(137, $"Must declare the scalar variable \"@{p.Substring(2)}\".");
        }

        void Done(int curCmd, long count) => Out.Done(frame.InProc ? (byte)0xFF : (byte)0xFD, 1 | (noCount ? 0 : 0x10), curCmd, count);

        void SendRows(List<Column> cols, List<object[]> rows)
        {
            if (capture != null) { capture.AddRange(rows); return; }
            var sent = cols.Select((c, i) =>
            {
                var t = c.Type;
                if (t.Kind == TK.Unknown) t = SqlType.FromValues(rows.Select(r => r[i]));
                else if (t.IsString && t.Length > 0 && t.Length <= 4000 && rows.Any(r => r[i] is string sv && sv.Length > t.Length))
                    t = SqlType.Str(rows.Max(r => r[i] is string sv ? sv.Length : 0) > 4000 ? -1 : 4000);
                return new Column(c.Name, t);
            }).ToList();
            var values = rows.Select(r => r.Select((v, i) => sent[i].Type.ToClr(v)).ToArray()).ToList();
            Out.ColMetadata(sent);
            foreach (var v in values) Out.Row(sent, v);
            Done(CmdSelect, rows.Count);
        }

        void ExecSelect(SelectStatement sel)
        {
            var tr = new Translator(this);
            string sql = tr.Select(sel, out var cols);
            if (sel.Into != null) { SelectInto(sel.Into, sql, tr, cols); return; }
            var rows = Run(sql, tr, out _);
            var spec = sel.QueryExpression as QuerySpecification;
            if (spec != null && spec.SelectElements.Any(e => e is SelectSetVariable))
            {
                var sets = spec.SelectElements.OfType<SelectSetVariable>().ToList();
                if (sets.Count != spec.SelectElements.Count) throw new SqlError(141, "A SELECT statement that assigns a value to a variable must not be combined with data-retrieval operations.");
                foreach (var row in rows)
                    for (int i = 0; i < sets.Count; i++) Assign(GetVar(sets[i].Variable.Name), sets[i].AssignmentKind, row[i], cols[i].Type);
                rowCount = rows.Count;
                return;
            }
            if (fmtOnly) rows.Clear();
            rowCount = rows.Count;
            SendRows(cols, rows);
        }

        void SelectInto(SchemaObjectName into, string sql, Translator tr, List<Column> cols)
        {
            if (cols.Any(c => c.Name.Length == 0)) throw new SqlError(1038, "An object or column name is missing or empty. For SELECT INTO statements, verify each column has a name.");
            var ti = NewTable(into.BaseIdentifier.Value);
            ti.Columns.AddRange(cols.Select(c => new Column(c.Name, c.Type.Kind == TK.Unknown ? SqlType.Int : c.Type)));
            Db.NonQuery("CREATE TABLE " + Translator.Q(ti.Name) + " (" + string.Join(", ", ti.Columns.Select(c => Translator.Q(c.Name) + " " + c.Type.SqliteDecl + (c.Type.IsString ? " COLLATE TSQL" : ""))) + ")");
            RegisterTable(ti);
            Run("INSERT INTO " + Translator.Q(ti.Name) + " " + sql, tr, out int n);
            rowCount = n;
            Done(CmdSelect, n);
        }

        void ExecInsert(InsertStatement ins)
        {
            var tr = new Translator(this);
            if (ins.InsertSpecification.InsertSource is ExecuteInsertSource eis)
            {
                var rows = new List<object[]>();
                var saved = capture; capture = rows;
                try { ExecExecute(eis.Execute); } finally { capture = saved; }
                var ti = ins.InsertSpecification.Target is VariableTableReference vt ? TableVariable(vt.Variable.Name) : ResolveTable(((NamedTableReference)ins.InsertSpecification.Target).SchemaObject);
                var cols = ins.InsertSpecification.Columns.Count > 0
                    ? ins.InsertSpecification.Columns.Select(c => ti.Find(c.MultiPartIdentifier.Identifiers.Last().Value)).ToList()
                    : ti.Columns.Where(c => !string.Equals(c.Name, ti.Identity, StringComparison.OrdinalIgnoreCase)).ToList();
                string sql = "INSERT INTO " + Translator.Q(ti.Name) + " (" + string.Join(", ", cols.Select(c => Translator.Q(c.Name))) + ") VALUES (" + string.Join(", ", cols.Select((c, i) => "@p" + i)) + ")";
                foreach (var row in rows)
                {
                    using var cmd = Db.Conn.CreateCommand();
                    cmd.CommandText = sql;
                    for (int i = 0; i < cols.Count; i++) cmd.Parameters.AddWithValue("@p" + i, cols[i].Type.Coerce(i < row.Length ? row[i] : null) ?? DBNull.Value);
                    cmd.ExecuteNonQuery();
                }
                if (ti.Identity != null && rows.Count > 0) identity = LastRowId();
                rowCount = rows.Count;
                Done(CmdInsert, rows.Count);
                return;
            }
            string text = tr.Insert(ins, out var table, out var outCols, out _);
            var res = Run(text, tr, out int changes);
            if (outCols != null) changes = res.Count;
            if (table.Identity != null && changes > 0) identity = LastRowId();
            rowCount = changes;
            if (outCols != null) SendRows(outCols, res);
            Done(CmdInsert, changes);
        }

        object LastRowId()
        {
            using var c = Db.Conn.CreateCommand();
            c.CommandText = "SELECT last_insert_rowid()";
            return c.ExecuteScalar();
        }

        void ExecDml(string sql, Translator tr, List<Column> outCols, int cmd)
        {
            var res = Run(sql, tr, out int changes);
            if (outCols != null) { changes = res.Count; SendRows(outCols, res); }
            rowCount = Math.Max(0, changes);
            Done(cmd, rowCount);
        }

        /// <summary>Value of an expression (literals and variables directly, anything else through SQLite).</summary>
        object Eval(ScalarExpression e, out SqlType t)
        {
            switch (e)
            {
                case IntegerLiteral i when long.TryParse(i.Value, out var l): t = SqlType.Int; return l;
                case StringLiteral s: t = SqlType.Str(Math.Max(1, s.Value.Length), s.IsNational); return s.Value;
                case NullLiteral _: t = SqlType.Unknown; return null;
                case VariableReference v: { var var = GetVar(v.Name); t = var.Type; return var.Value; }
                case ParenthesisExpression p: return Eval(p.Expression, out t);
            }
            var tr = new Translator(this);
            string sql = "SELECT " + tr.Scalar(e, out t);
            var rows = Run(sql, tr, out _);
            var val = rows.Count > 0 ? rows[0][0] : null;
            if (t.Kind == TK.Unknown) t = SqlType.FromValues(new[] { val });
            return val;
        }

        bool Cond(BooleanExpression b)
        {
            var tr = new Translator(this);
            var rows = Run("SELECT CASE WHEN " + tr.Predicate(b) + " THEN 1 ELSE 0 END", tr, out _);
            return rows.Count > 0 && rows[0][0] is long l && l == 1;
        }

        void Assign(Var v, AssignmentKind kind, object val, SqlType t)
        {
            if (v.Table != null) throw new SqlError(137, "Cannot assign to a table variable.");
            if (kind != AssignmentKind.Equals)
            {
                if (v.Value == null || val == null) val = null;
                else if (v.Type.IsString) val = SqlType.ToText(v.Value) + SqlType.ToText(val, -1, t);
                else
                {
                    double a = SqlType.ToDouble(v.Value), b = SqlType.ToDouble(val);
                    val = kind switch
                    {
                        AssignmentKind.AddEquals => a + b, AssignmentKind.SubtractEquals => a - b, AssignmentKind.MultiplyEquals => a * b,
                        AssignmentKind.DivideEquals => v.Type.IsInteger ? Math.Truncate(a / b) : a / b, AssignmentKind.ModEquals => a % b,
                        AssignmentKind.BitwiseAndEquals => (double)((long)a & (long)b), AssignmentKind.BitwiseOrEquals => (double)((long)a | (long)b),
                        _ => (double)((long)a ^ (long)b)
                    };
                    t = SqlType.Float;
                }
            }
            v.Value = v.Type.Coerce(val, -1, t);
        }

        public Var GetVar(string name)
        {
            if (frame.Vars.TryGetValue(name, out var v)) return v;
            throw new SqlError(137, $"Must declare the scalar variable \"{name}\".");
        }

        // ---------------- catalog ----------------

        public TableInfo ResolveTable(SchemaObjectName so)
        {
            // A reference to another database, other than tempdb, is rejected here. SQL Server
            // resolves three-part names across databases.
            if (so.DatabaseIdentifier != null && !string.Equals(so.DatabaseIdentifier.Value, Db.Name, StringComparison.OrdinalIgnoreCase)
                && !string.Equals(so.DatabaseIdentifier.Value, "tempdb", StringComparison.OrdinalIgnoreCase))
                throw new SqlError(40000, $"The stand-in does not support cross-database references ({so.DatabaseIdentifier.Value}).");
            string name = so.BaseIdentifier.Value;
            if (Db.Tables.TryGetValue(ResolveTableName(name), out var ti)) return ti;
            throw new SqlError(208, $"Invalid object name '{name}'.");
        }

        public string ResolveTableName(string name)
        {
            name = name.Split('.').Last().Trim('[', ']');
            return name.StartsWith("#") && temp.TryGetValue(name, out var sqlName) ? sqlName : name;
        }

        public bool ObjectExists(string name)
        {
            string n = ResolveTableName(name);
            if (n.StartsWith("#")) return temp.ContainsKey(n);
            return Db.Tables.ContainsKey(n) || Db.Procs.ContainsKey(n);
        }

        public TableInfo TableVariable(string name)
        {
            if (frame.Vars.TryGetValue(name, out var v) && v.Table != null) return v.Table;
            throw new SqlError(1087, $"Must declare the table variable \"{name}\".");
        }

        TableInfo NewTable(string name)
        {
            bool isTemp = name.StartsWith("#");
            if (isTemp ? temp.ContainsKey(name) : Db.Tables.ContainsKey(name) || Db.Procs.ContainsKey(name))
                throw new SqlError(2714, $"There is already an object named '{name}' in the database.");
            return new TableInfo { Name = isTemp ? name + "~" + Spid : name, LogicalName = name };
        }

        void RegisterTable(TableInfo ti)
        {
            Db.Tables[ti.Name] = ti;
            if (ti.LogicalName.StartsWith("#"))
            {
                temp[ti.LogicalName] = ti.Name;
                if (frame.InProc) frame.Tables.Add(ti);
            }
        }

        void CreateTable(CreateTableStatement ct)
        {
            var ti = NewTable(ct.SchemaObjectName.BaseIdentifier.Value);
            var identity = ct.Definition.ColumnDefinitions.FirstOrDefault(c => c.IdentityOptions != null)?.IdentityOptions;
            CreateSqliteTable(ct.Definition, ti, identity);
            RegisterTable(ti);
        }

        void CreateSqliteTable(TableDefinition def, TableInfo ti, IdentityOptions identity)
        {
            var tr = new Translator(this);
            Db.NonQuery(tr.CreateTable(def, ti));
            Db.Tables[ti.Name] = ti;
            if (identity?.IdentitySeed != null)
            {
                long seed = System.Convert.ToInt64(SqlType.ToDouble(Eval(identity.IdentitySeed, out _)));
                if (seed != 1) Db.NonQuery($"INSERT INTO sqlite_sequence (name, seq) VALUES ('{ti.Name.Replace("'", "''")}', {seed - 1})");
            }
        }

        void CreateView(CreateViewStatement cv)
        {
            var ti = NewTable(cv.SchemaObjectName.BaseIdentifier.Value);
            var tr = new Translator(this);
            string sql = tr.Select(cv.SelectStatement, out var cols);
            if (tr.Params.Count > 0) throw new SqlError(40000, "Views cannot use variables.");
            if (cv.Columns.Count > 0) cols = cols.Select((c, i) => new Column(i < cv.Columns.Count ? cv.Columns[i].Value : c.Name, c.Type)).ToList();
            Db.NonQuery("CREATE VIEW " + Translator.Q(ti.Name) + (cv.Columns.Count > 0 ? " (" + string.Join(", ", cols.Select(c => Translator.Q(c.Name))) + ")" : "") + " AS " + sql);
            ti.Columns.AddRange(cols);
            ti.IsView = true;
            RegisterTable(ti);
        }

        void DropTable(SchemaObjectName so, bool ifExists)
        {
            string name = so.BaseIdentifier.Value, sqlName = ResolveTableName(name);
            if (!Db.Tables.ContainsKey(sqlName))
            {
                if (ifExists) return;
                throw new SqlError(3701, $"Cannot drop the table '{name}', because it does not exist or you do not have permission.");
            }
            DropSqlite(sqlName);
            temp.Remove(name);
        }

        void DropSqlite(string sqlName)
        {
            if (!Db.Tables.TryGetValue(sqlName, out var ti)) return;
            Db.NonQuery((ti.IsView ? "DROP VIEW IF EXISTS " : "DROP TABLE IF EXISTS ") + Translator.Q(sqlName));
            Db.Tables.Remove(sqlName);
        }

        void EndFrame(Frame f)
        {
            foreach (var ti in f.Tables)
            {
                DropSqlite(ti.Name);
                if (temp.TryGetValue(ti.LogicalName, out var n) && n == ti.Name) temp.Remove(ti.LogicalName);
            }
        }

        // ---------------- procedures ----------------

        static string ProcName(string name)
        {
            var parts = Regex.Matches(name, @"\[([^\]]*)\]|""([^""]*)""|([^.\s]+)").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Value).ToList();
            var last = parts.Count > 0 ? parts[parts.Count - 1] : name;
            int semi = last.IndexOf(';');
            return semi >= 0 ? last.Substring(0, semi) : last;
        }

        int CallByName(string rawName, List<Arg> args)
        {
            string name = ProcName(rawName);
            if (string.Equals(name, "sp_executesql", StringComparison.OrdinalIgnoreCase))
            {
                if (args.Count == 0) throw new SqlError(201, "Procedure or function 'sp_executesql' expects parameter '@statement', which was not supplied.");
                string stmt = SqlType.ToText(args[0].Value);
                int first = 1; string decl = null;
                if (args.Count > 1 && (args[1].Name == null || string.Equals(args[1].Name, "@params", StringComparison.OrdinalIgnoreCase)) && args[1].Type.IsString)
                { decl = SqlType.ToText(args[1].Value); first = 2; }
                return ExecuteSql(stmt, decl, args.Skip(first).ToList());
            }
            if (Db.Procs.TryGetValue(name, out var proc)) return CallProc(proc, args);
            throw new SqlError(2812, $"Could not find stored procedure '{name}'.");
        }

        static readonly Regex DeclRx = new Regex(@"^\s*(@[\w@#$]+)\s+(?:as\s+)?([\w]+)\s*(?:\(\s*(\w+)\s*(?:,\s*(\d+)\s*)?\))?\s*(?:=\s*(?:'[^']*'|[^\s]+)\s*)?(out|output|readonly)?\s*$", RegexOptions.IgnoreCase);

        int ExecuteSql(string stmt, string decl, List<Arg> args)
        {
            var f = new Frame { InProc = true, ProcName = null };
            var declared = new List<(string Name, SqlType Type)>();
            if (!string.IsNullOrWhiteSpace(decl))
                foreach (var part in SplitTopLevel(decl))
                {
                    var m = DeclRx.Match(part);
                    if (!m.Success) throw new SqlError(102, "Incorrect syntax in the parameter list of sp_executesql: " + part);
                    int a = -2, b = -2;
                    if (m.Groups[3].Success) a = string.Equals(m.Groups[3].Value, "max", StringComparison.OrdinalIgnoreCase) ? -1 : int.Parse(m.Groups[3].Value);
                    if (m.Groups[4].Success) b = int.Parse(m.Groups[4].Value);
                    declared.Add((m.Groups[1].Value, SqlType.FromName(m.Groups[2].Value, a, b)));
                }
            for (int i = 0; i < declared.Count; i++)
            {
                var (name, type) = declared[i];
                var a = args.FirstOrDefault(x => string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase)) ?? (i < args.Count && args[i].Name == null ? args[i] : null);
                if (a == null || a.Default) throw new SqlError(8178, $"The parameterized query '({decl})' expects the parameter '{name}', which was not supplied.");
                a.OutType = type;
                f.Set(name, new Var { Type = type, Value = type.Coerce(a.Value, -1, a.Type) });
            }
            if (args.Count(a => a.Name == null) > declared.Count) throw new SqlError(8144, "Procedure or function sp_executesql has too many arguments specified.");
            foreach (var a in args.Where(a => a.Name != null && !f.Vars.ContainsKey(a.Name)))
                throw new SqlError(8145, $"{a.Name} is not a parameter for procedure sp_executesql.");
            RunInFrame(f, () =>
            {
                foreach (var b in Parse(stmt).Batches)
                    foreach (var st in b.Statements)
                        if (Exec(st) == Flow.Return) return;
            });
            foreach (var a in args.Where(a => a.Output && a.Name != null))
                if (f.Vars.TryGetValue(a.Name, out var v)) { a.Value = v.Value; a.OutType = v.Type; }
            return 0;
        }

        static IEnumerable<string> SplitTopLevel(string s)
        {
            int depth = 0, start = 0; bool quote = false;
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\'') quote = !quote;
                else if (!quote && c == '(') depth++;
                else if (!quote && c == ')') depth--;
                else if (!quote && c == ',' && depth == 0) { yield return s.Substring(start, i - start); start = i + 1; }
            }
            if (s.Substring(start).Trim().Length > 0) yield return s.Substring(start);
        }

        void RunInFrame(Frame f, Action body)
        {
            if (depth >= 32) throw new SqlError(217, "Maximum stored procedure, function, trigger, or view nesting level exceeded (limit 32).");
            var saved = frame; bool savedNoCount = noCount;
            frame = f; depth++;
            try { body(); }
            finally { EndFrame(f); frame = saved; noCount = savedNoCount; depth--; }
        }

        int CallProc(ProcedureStatementBody proc, List<Arg> args)
        {
            string name = proc.ProcedureReference.Name.BaseIdentifier.Value;
            var ps = proc.Parameters;
            var bound = new Arg[ps.Count];
            int pos = 0; bool named = false;
            foreach (var a in args)
            {
                if (a.Name == null)
                {
                    if (named) throw new SqlError(119, "Must pass parameter number 2 and subsequent parameters as '@name = value'. After the form '@name = value' has been used, all subsequent parameters must be passed in the form '@name = value'.");
                    if (pos >= ps.Count) throw new SqlError(8144, $"Procedure or function {name} has too many arguments specified.");
                    bound[pos++] = a;
                }
                else
                {
                    named = true;
                    int idx = ps.ToList().FindIndex(p => string.Equals(p.VariableName.Value, a.Name, StringComparison.OrdinalIgnoreCase));
                    if (idx < 0) throw new SqlError(8145, $"{a.Name} is not a parameter for procedure {name}.");
                    bound[idx] = a;
                }
            }
            var f = new Frame { InProc = true, ProcName = name };
            var saved = frame; frame = f;   // defaults are evaluated in the new scope
            try
            {
                for (int i = 0; i < ps.Count; i++)
                {
                    var t = SqlType.From(ps[i].DataType);
                    object v;
                    if (bound[i] == null || bound[i].Default)
                    {
                        if (ps[i].Value == null) throw new SqlError(201, $"Procedure or function '{name}' expects parameter '{ps[i].VariableName.Value}', which was not supplied.");
                        v = t.Coerce(Eval(ps[i].Value, out var dt), -1, dt);
                    }
                    else v = t.Coerce(bound[i].Value, -1, bound[i].Type);
                    f.Set(ps[i].VariableName.Value, new Var { Type = t, Value = v });
                }
            }
            finally { frame = saved; }
            returnStatus = 0;
            int status = 0;
            RunInFrame(f, () => { status = ExecList(proc.StatementList) == Flow.Return ? returnStatus : 0; });
            for (int i = 0; i < ps.Count; i++)
                if (bound[i] != null && bound[i].Output && ps[i].Modifier == ParameterModifier.Output)
                {
                    var v = f.Vars[ps[i].VariableName.Value];
                    bound[i].Value = v.Value; bound[i].OutType = v.Type;
                }
            return status;
        }

        void ExecExecute(ExecuteSpecification spec)
        {
            switch (spec.ExecutableEntity)
            {
                case ExecutableProcedureReference pr:
                    {
                        string name = pr.ProcedureReference.ProcedureReference?.Name.BaseIdentifier.Value
                            ?? SqlType.ToText(Eval(pr.ProcedureReference.ProcedureVariable, out _));
                        var args = pr.Parameters.Select(p =>
                        {
                            var a = new Arg { Name = p.Variable?.Name, Output = p.IsOutput, Default = p.ParameterValue is DefaultLiteral };
                            if (!a.Default)
                            {
                                if (p.ParameterValue is ColumnReferenceExpression cr && cr.MultiPartIdentifier.Count == 1)
                                { a.Value = cr.MultiPartIdentifier.Identifiers[0].Value; a.Type = SqlType.NVarChar; }   // EXEC p abc: a bare word is a string
                                else { a.Value = Eval(p.ParameterValue, out var t); a.Type = t; }
                            }
                            return a;
                        }).ToList();
                        int status = CallByName(name, args);
                        for (int i = 0; i < args.Count; i++)
                            if (args[i].Output && pr.Parameters[i].ParameterValue is VariableReference vr)
                                Assign(GetVar(vr.Name), AssignmentKind.Equals, args[i].Value, args[i].OutType ?? args[i].Type);
                        if (spec.Variable != null) Assign(GetVar(spec.Variable.Name), AssignmentKind.Equals, (long)status, SqlType.Int);
                        break;
                    }
                case ExecutableStringList sl:
                    {
                        string sql = string.Concat(sl.Strings.Select(x => SqlType.ToText(Eval(x, out _))));
                        RunInFrame(new Frame { InProc = frame.InProc, ProcName = frame.ProcName }, () =>
                        {
                            foreach (var b in Parse(sql).Batches)
                                foreach (var st in b.Statements)
                                    if (Exec(st) == Flow.Return) return;
                        });
                        break;
                    }
                default: throw new SqlError(40000, "Unsupported EXEC form");
            }
        }

        void RaiseError(RaiseErrorStatement re)
        {
            object first = Eval(re.FirstParameter, out var ft);
            // A numeric message id is turned into the text "Error n" here. SQL Server looks the
            // message text up in sys.messages for that id.
            string fmt = ft.IsString ? SqlType.ToText(first) : "Error " + SqlType.ToText(first);
            int sev = System.Convert.ToInt32(SqlType.ToDouble(Eval(re.SecondParameter, out _)));
            int state = System.Convert.ToInt32(SqlType.ToDouble(Eval(re.ThirdParameter, out _)));
            var args = re.OptionalParameters.Select(p => Eval(p, out _)).ToList();
            int k = 0;
            // Width, precision and flags are matched but ignored, and each conversion except x
            // prints the argument as plain text. SQL Server pads and truncates by width and
            // precision and formats octal and the other types.
            string msg = Regex.Replace(fmt, @"%[-+ #0]*(\d+|\*)?(?:\.(\d+|\*))?(?:h|l)?([dDiIuUsSxXoO%])", m =>
            {
                if (m.Groups[3].Value == "%") return "%";
                object a = k < args.Count ? args[k++] : null;
                return a == null ? "(null)" : m.Groups[3].Value.ToLowerInvariant() == "x" ? System.Convert.ToInt64(a).ToString("x") : SqlType.ToText(a);
            });
            var err = new SqlError(ft.IsString ? 50000 : System.Convert.ToInt32(first), msg, sev, state);
            lastError = err.Number;
            if (sev <= 10) { Out.Info(err.Number, msg, line); return; }
            if (tryDepth > 0 || sev >= 20) throw err;
            Out.Error(err, line, frame.ProcName);
        }

        // ---------------- transactions ----------------

        byte[] Descriptor() => BitConverter.GetBytes(((long)Spid << 32) | (uint)tranSeq);

        void Begin()
        {
            if (tranCount == 0)
            {
                // Only one session at a time can hold a transaction on a database here, and a
                // waiting session fails with error 1222 after 30 seconds. SQL Server locks rows,
                // pages or tables and, by default, waits with no time limit.
                var deadline = DateTime.UtcNow.AddSeconds(30);
                while (Db.TxOwner != null && Db.TxOwner != this)
                {
                    var left = deadline - DateTime.UtcNow;
                    if (left <= TimeSpan.Zero || !Monitor.Wait(Server.Lock, left))
                        throw new SqlError(1222, "Lock request time out period exceeded.");
                }
                Db.NonQuery("BEGIN");
                Db.TxOwner = this; txDb = Db; tranSeq++;
                txTables = new Dictionary<string, TableInfo>(Db.Tables, StringComparer.OrdinalIgnoreCase);
                Out.EnvChange(8, Descriptor(), new byte[0]);
            }
            tranCount++;
        }

        void Commit()
        {
            if (tranCount == 0) throw new SqlError(3902, "The COMMIT TRANSACTION request has no corresponding BEGIN TRANSACTION.");
            if (--tranCount > 0) return;
            txDb.NonQuery("COMMIT");
            EndTransaction(9);
        }

        void Rollback(string savepoint)
        {
            if (tranCount == 0) throw new SqlError(3903, "The ROLLBACK TRANSACTION request has no corresponding BEGIN TRANSACTION.");
            if (savepoint != null)
            {
                try { txDb.NonQuery("ROLLBACK TO " + Translator.Q(savepoint)); return; }
                catch (SqliteException) { }   // not a savepoint name: the transaction's own name
            }
            RollbackAll(true);
        }

        void RollbackAll(bool notify)
        {
            try { txDb.NonQuery("ROLLBACK"); } catch (SqliteException) { }
            tranCount = 0;
            ReconcileCatalog(txDb);
            if (notify) EndTransaction(10);
            else { txDb.TxOwner = null; txDb = null; Monitor.PulseAll(Server.Lock); }
        }

        /// <summary>After a rollback: the catalog keeps the tables that SQLite still (or again) has.</summary>
        void ReconcileCatalog(Database db)
        {
            var exists = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            using (var c = db.Conn.CreateCommand())
            {
                c.CommandText = "SELECT name FROM sqlite_master WHERE type IN ('table', 'view')";
                using var r = c.ExecuteReader();
                while (r.Read()) exists.Add(r.GetString(0));
            }
            var all = new Dictionary<string, TableInfo>(txTables ?? new Dictionary<string, TableInfo>(), StringComparer.OrdinalIgnoreCase);
            foreach (var kv in db.Tables) all[kv.Key] = kv.Value;
            db.Tables.Clear();
            foreach (var kv in all) if (exists.Contains(kv.Key)) db.Tables[kv.Key] = kv.Value;
            foreach (var kv in all.Values.Where(t => t.LogicalName.StartsWith("#") && t.Name.EndsWith("~" + Spid)))
                if (exists.Contains(kv.Name)) temp[kv.LogicalName] = kv.Name; else temp.Remove(kv.LogicalName);
            txTables = null;
        }

        void EndTransaction(byte envType)
        {
            var d = Descriptor();
            txDb.TxOwner = null; txDb = null;
            Monitor.PulseAll(Server.Lock);
            Out.EnvChange(envType, new byte[0], d);
        }

        void Tm(Action a)
        {
            lock (Server.Lock)
            {
                try { a(); Out.Done(0xFD, 0, 0, 0); }
                catch (SqlError e) { Out.Error(e, 1); Out.Done(0xFD, 2, 0, 0); }
            }
        }

        public void TmBegin() => Tm(Begin);
        public void TmEnd(bool commit, bool beginNew) => Tm(() =>
        {
            if (commit) { if (tranCount > 1) tranCount = 1; Commit(); } else Rollback(null);
            if (beginNew) Begin();
        });
        public void TmSave(string name) => Tm(() =>
        {
            if (tranCount == 0) throw new SqlError(628, "Cannot issue SAVE TRANSACTION when there is no active transaction.");
            txDb.NonQuery("SAVEPOINT " + Translator.Q(name));
        });
    }
}
