// SQL Server stand-in used by the tests and the example (this is not SQL Server).
// Translator.cs: turns one parsed T-SQL statement (ScriptDom) into SQLite SQL, and infers the
// SQL Server type of every result column from the catalog and the expressions. Variables
// become SQLite parameters (@v_name); T-SQL functions become SQLite or tsql_* functions.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlServerStandIn
{
    public sealed class Translator
    {
        sealed class Source { public string Alias; public List<Column> Cols; public TableInfo Table; }
        sealed class Scope { public Scope Parent; public List<Source> Sources = new List<Source>(); }

        readonly Session s;
        /// <summary>SQLite parameter names (without @) that the translated SQL uses.</summary>
        public readonly HashSet<string> Params = new HashSet<string>();
        readonly Dictionary<string, List<Column>> ctes = new Dictionary<string, List<Column>>(StringComparer.OrdinalIgnoreCase);
        Scope scope = new Scope();
        bool returning;   // translating an OUTPUT clause: inserted./deleted. name the target's columns
        int gen;

        public Translator(Session s) { this.s = s; }

        public static string Q(string name) => "[" + name.Replace("]", "]]") + "]";
        static string Lit(string v) => "'" + v.Replace("'", "''") + "'";
        static bool Eq(string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        public static string ParamName(string var) => "v_" + new string(var.TrimStart('@').ToLowerInvariant().Select(ch => char.IsLetterOrDigit(ch) ? ch : '_').ToArray());

        // ---------------- statements ----------------

        public string With(WithCtesAndXmlNamespaces w)
        {
            if (w == null || w.CommonTableExpressions.Count == 0) return "";
            var parts = new List<string>();
            foreach (var c in w.CommonTableExpressions)
            {
                string name = c.ExpressionName.Value;
                if (c.QueryExpression is BinaryQueryExpression b)
                {   // possibly recursive: the anchor member gives the column types
                    var first = b.FirstQueryExpression;
                    while (first is BinaryQueryExpression bb) first = bb.FirstQueryExpression;
                    Query(first, out var anchor);
                    ctes[name] = Rename(anchor, c.Columns);
                }
                string sql = Query(c.QueryExpression, out var cols);
                cols = Rename(cols, c.Columns);
                ctes[name] = cols;
                parts.Add(Q(name) + (c.Columns.Count > 0 ? "(" + string.Join(", ", cols.Select(x => Q(x.Name))) + ")" : "") + " AS (" + sql + ")");
            }
            return "WITH RECURSIVE " + string.Join(", ", parts) + " ";
        }

        static List<Column> Rename(List<Column> cols, IList<Identifier> names)
        {
            if (names == null || names.Count == 0) return cols;
            return cols.Select((c, i) => new Column(i < names.Count ? names[i].Value : c.Name, c.Type)).ToList();
        }

        /// <summary>A SELECT statement (without INTO handling); coerce gives target types for INSERT ... SELECT.</summary>
        public string Select(SelectStatement st, out List<Column> cols, IList<SqlType> coerce = null)
        {
            string with = With(st.WithCtesAndXmlNamespaces);
            return with + Query(st.QueryExpression, out cols, coerce);
        }

        public string Query(QueryExpression q, out List<Column> cols, IList<SqlType> coerce = null)
        {
            switch (q)
            {
                case QuerySpecification qs: return Spec(qs, out cols, coerce);
                case QueryParenthesisExpression p:
                    {
                        string inner = Query(p.QueryExpression, out cols, coerce);
                        return "SELECT * FROM (" + inner + ")" + OrderLimit(p, null, cols);
                    }
                case BinaryQueryExpression b:
                    {
                        string l = Member(b.FirstQueryExpression, out var lc, coerce), r = Member(b.SecondQueryExpression, out var rc, coerce);
                        cols = lc.Select((c, i) => new Column(c.Name, i < rc.Count ? SqlType.Combine(c.Type, rc[i].Type) : c.Type)).ToList();
                        string op = b.BinaryQueryExpressionType == BinaryQueryExpressionType.Union ? (b.All ? " UNION ALL " : " UNION ")
                            : b.BinaryQueryExpressionType == BinaryQueryExpressionType.Except ? " EXCEPT " : " INTERSECT ";
                        return l + op + r + OrderLimit(b, null, cols);
                    }
            }
            throw new SqlError(40000, "The stand-in does not support this query form: " + q.GetType().Name);
        }

        string Member(QueryExpression q, out List<Column> cols, IList<SqlType> coerce)
        {
            string sql = Query(q, out cols, coerce);
            bool wrap = q.OrderByClause != null || q.OffsetClause != null || (q as QuerySpecification)?.TopRowFilter != null || q is BinaryQueryExpression;
            return wrap ? "SELECT * FROM (" + sql + ")" : sql;
        }

        static QueryExpression FirstMember(QueryExpression q)
        {
            while (true)
            {
                if (q is BinaryQueryExpression b) q = b.FirstQueryExpression;
                else if (q is QueryParenthesisExpression p) q = p.QueryExpression;
                else return q;
            }
        }

        /// <summary>The name a select item gets in the SQLite output.</summary>
        static string OutName(Column c, int i) => c.Name.Length > 0 && !c.Name.StartsWith("@") ? c.Name : "__c" + i;

        string Spec(QuerySpecification qs, out List<Column> cols, IList<SqlType> coerce)
        {
            var saved = scope;
            scope = new Scope { Parent = saved };
            try
            {
                string from = qs.FromClause == null ? "" : " FROM " + string.Join(", ", qs.FromClause.TableReferences.Select(TableRef));
                cols = new List<Column>();
                var items = new List<string>();
                foreach (var el in qs.SelectElements)
                {
                    switch (el)
                    {
                        case SelectStarExpression star:
                            {
                                string qual = star.Qualifier?.Identifiers.Last().Value;
                                bool any = false;
                                foreach (var src in scope.Sources)
                                {
                                    if (qual != null && !Eq(src.Alias, qual)) continue;
                                    if (src.Cols == null) throw new SqlError(40000, "The stand-in cannot expand * over " + src.Alias);
                                    foreach (var c in src.Cols) { items.Add(Q(src.Alias) + "." + Q(c.Name)); cols.Add(c); }
                                    any = true;
                                }
                                if (!any) throw new SqlError(107, qual != null ? $"The column prefix '{qual}' does not match with a table name or alias name used in the query." : "SELECT * with no tables");
                                break;
                            }
                        case SelectScalarExpression se:
                            {
                                items.Add(Scalar(se.Expression, out var t));
                                string name = se.ColumnName?.Value ?? (se.Expression as ColumnReferenceExpression)?.MultiPartIdentifier?.Identifiers.Last().Value ?? "";
                                cols.Add(new Column(name, t));
                                break;
                            }
                        case SelectSetVariable sv:
                            items.Add(Scalar(sv.Expression, out var vt));
                            cols.Add(new Column(sv.Variable.Name, vt));
                            break;
                        default: throw new SqlError(40000, "Unsupported select element " + el.GetType().Name);
                    }
                }
                for (int i = 0; i < items.Count; i++)
                {
                    if (coerce != null && i < coerce.Count && NeedsConvert(cols[i].Type, coerce[i])) items[i] = Convert(items[i], cols[i].Type, coerce[i]);
                    items[i] += " AS " + Q(OutName(cols[i], i));
                }
                var sb = new System.Text.StringBuilder("SELECT ");
                if (qs.UniqueRowFilter == UniqueRowFilter.Distinct) sb.Append("DISTINCT ");
                sb.Append(string.Join(", ", items)).Append(from);
                if (qs.WhereClause?.SearchCondition != null) sb.Append(" WHERE ").Append(Predicate(qs.WhereClause.SearchCondition));
                // GROUP BY accepts only plain expressions here. ROLLUP, CUBE and GROUPING SETS,
                // which SQL Server supports, raise error 40000 in this stub.
                if (qs.GroupByClause != null)
                    sb.Append(" GROUP BY ").Append(string.Join(", ", qs.GroupByClause.GroupingSpecifications.Select(g =>
                        g is ExpressionGroupingSpecification eg ? Scalar(eg.Expression, out _) : throw new SqlError(40000, "Unsupported GROUP BY form"))));
                if (qs.HavingClause != null) sb.Append(" HAVING ").Append(Predicate(qs.HavingClause.SearchCondition));
                sb.Append(OrderLimit(qs, qs.TopRowFilter, cols));
                return sb.ToString();
            }
            finally { scope = saved; }
        }

        string OrderLimit(QueryExpression q, TopRowFilter top, List<Column> cols)
        {
            string r = "";
            if (q.OrderByClause != null)
                r += " ORDER BY " + string.Join(", ", q.OrderByClause.OrderByElements.Select(o =>
                {
                    string e;
                    if (o.Expression is ColumnReferenceExpression cr && cr.MultiPartIdentifier.Count == 1 && cols.Any(c => Eq(c.Name, cr.MultiPartIdentifier.Identifiers[0].Value)))
                        e = Q(cr.MultiPartIdentifier.Identifiers[0].Value);   // a select-list alias wins
                    else
                    {
                        e = Scalar(o.Expression, out var t);
                        if (t.IsString) e += " COLLATE TSQL";
                    }
                    return e + (o.SortOrder == SortOrder.Descending ? " DESC" : "");
                }));
            // TOP ... PERCENT is accepted only when the value is exactly 100, and then no limit is
            // added. Any other percentage raises error 40000 in this stub, whereas SQL Server
            // returns that share of the rows.
            if (top != null && !(top.Percent && top.Expression is Literal pl && pl.Value == "100"))
            {
                if (top.Percent) throw new SqlError(40000, "TOP ... PERCENT is not supported by the stand-in");
                r += " LIMIT " + Scalar(top.Expression, out _);
            }
            else if (q.OffsetClause != null)
                r += " LIMIT " + (q.OffsetClause.FetchExpression != null ? Scalar(q.OffsetClause.FetchExpression, out _) : "-1") + " OFFSET " + Scalar(q.OffsetClause.OffsetExpression, out _);
            return r;
        }

        void AddSource(string alias, List<Column> cols, TableInfo ti = null) => scope.Sources.Add(new Source { Alias = alias, Cols = cols, Table = ti });

        string TableRef(TableReference tr)
        {
            switch (tr)
            {
                case NamedTableReference n:
                    {
                        string name = n.SchemaObject.BaseIdentifier.Value;
                        string alias = n.Alias?.Value ?? name;
                        if (n.SchemaObject.DatabaseIdentifier == null && ctes.TryGetValue(name, out var cc))
                        {
                            AddSource(alias, cc);
                            return Q(name) + " AS " + Q(alias);
                        }
                        var ti = s.ResolveTable(n.SchemaObject);
                        AddSource(alias, ti.Columns, ti);
                        return Q(ti.Name) + " AS " + Q(alias);
                    }
                case VariableTableReference v:
                    {
                        var ti = s.TableVariable(v.Variable.Name);
                        string alias = v.Alias?.Value ?? v.Variable.Name;
                        AddSource(alias, ti.Columns, ti);
                        return Q(ti.Name) + " AS " + Q(alias);
                    }
                case QueryDerivedTable d:
                    {
                        string sql = Query(d.QueryExpression, out var cols);
                        cols = Rename(cols, d.Columns);
                        string alias = d.Alias?.Value ?? "__d" + gen++;
                        AddSource(alias, cols);
                        if (d.Columns.Count > 0)
                        {
                            Query(FirstMember(d.QueryExpression), out var inner);
                            sql = "SELECT " + string.Join(", ", cols.Select((c, i) => Q(i < inner.Count ? OutName(inner[i], i) : "__c" + i) + " AS " + Q(c.Name))) + " FROM (" + sql + ")";
                        }
                        return "(" + sql + ") AS " + Q(alias);
                    }
                case QualifiedJoin j:
                    {
                        string l = TableRef(j.FirstTableReference), r = TableRef(j.SecondTableReference);
                        string kind = j.QualifiedJoinType switch
                        {
                            QualifiedJoinType.LeftOuter => " LEFT JOIN ",
                            QualifiedJoinType.RightOuter => " RIGHT JOIN ",
                            QualifiedJoinType.FullOuter => " FULL JOIN ",
                            _ => " INNER JOIN "
                        };
                        return l + kind + r + " ON " + Predicate(j.SearchCondition);
                    }
                case UnqualifiedJoin u when u.UnqualifiedJoinType == UnqualifiedJoinType.CrossJoin:
                    return TableRef(u.FirstTableReference) + " CROSS JOIN " + TableRef(u.SecondTableReference);
                case JoinParenthesisTableReference p:
                    return "(" + TableRef(p.Join) + ")";
            }
            // Other table sources, such as CROSS APPLY, OUTER APPLY, PIVOT and table-valued
            // functions, raise error 40000 in this stub. SQL Server accepts them.
            throw new SqlError(40000, "The stand-in does not support this table source: " + tr.GetType().Name);
        }

        // ---------------- data modification ----------------

        TableInfo Target(TableReference t, out string alias)
        {
            switch (t)
            {
                case NamedTableReference n: alias = n.Alias?.Value ?? n.SchemaObject.BaseIdentifier.Value; return s.ResolveTable(n.SchemaObject);
                case VariableTableReference v: alias = v.Alias?.Value ?? v.Variable.Name; return s.TableVariable(v.Variable.Name);
            }
            throw new SqlError(40000, "Unsupported target " + t.GetType().Name);
        }

        string Returning(OutputClause o, TableInfo ti, out List<Column> cols)
        {
            cols = null;
            if (o == null) return "";
            var saved = scope;
            scope = new Scope();
            // Both inserted and deleted map to the target's own columns, and ColumnRef drops the
            // qualifier while returning is set. SQLite RETURNING reports the row as it is after an
            // UPDATE, so deleted.col in an UPDATE's OUTPUT gives the new value here. In SQL Server
            // it gives the value from before the update.
            AddSource("inserted", ti.Columns, ti); AddSource("deleted", ti.Columns, ti);
            returning = true;
            try
            {
                var items = new List<string>(); cols = new List<Column>();
                foreach (var el in o.SelectColumns)
                {
                    if (el is SelectStarExpression)
                        foreach (var c in ti.Columns) { items.Add(Q(c.Name)); cols.Add(c); }
                    else if (el is SelectScalarExpression se)
                    {
                        items.Add(Scalar(se.Expression, out var t) + " AS " + Q("__c" + items.Count));
                        cols.Add(new Column(se.ColumnName?.Value ?? (se.Expression as ColumnReferenceExpression)?.MultiPartIdentifier.Identifiers.Last().Value ?? "", t));
                    }
                }
                return " RETURNING " + string.Join(", ", items);
            }
            finally { scope = saved; returning = false; }
        }

        /// <summary>INSERT with VALUES or SELECT (INSERT ... EXEC is done by the session).</summary>
        public string Insert(InsertStatement st, out TableInfo ti, out List<Column> outCols, out List<Column> targetCols)
        {
            var sp = st.InsertSpecification;
            string with = With(st.WithCtesAndXmlNamespaces);
            ti = Target(sp.Target, out _);
            var table = ti;
            targetCols = sp.Columns.Count > 0
                ? sp.Columns.Select(c => { var n = c.MultiPartIdentifier.Identifiers.Last().Value; return table.Find(n) ?? throw new SqlError(207, $"Invalid column name '{n}'."); }).ToList()
                : ti.Columns.Where(c => !Eq(c.Name, table.Identity)).ToList();
            var tcols = targetCols;
            string head = "INSERT INTO " + Q(ti.Name) + " (" + string.Join(", ", targetCols.Select(c => Q(c.Name))) + ") ";
            string ret = Returning(sp.OutputClause, ti, out outCols);
            switch (sp.InsertSource)
            {
                case ValuesInsertSource v:
                    if (v.IsDefaultValues) return with + "INSERT INTO " + Q(ti.Name) + " DEFAULT VALUES" + ret;
                    var rows = v.RowValues.Select(rv =>
                    {
                        // Every count mismatch raises error 110, whose text speaks of fewer
                        // columns. SQL Server raises error 109 when the INSERT lists more columns
                        // than the VALUES row supplies.
                        if (rv.ColumnValues.Count != tcols.Count)
                            throw new SqlError(110, "There are fewer columns in the INSERT statement than values specified in the VALUES clause. The number of values in the VALUES clause must match the number of columns specified in the INSERT statement.");
                        return "(" + string.Join(", ", rv.ColumnValues.Select((e, i) =>
                        {
                            if (e is DefaultLiteral) return table.Defaults.TryGetValue(tcols[i].Name, out var d) ? d : "NULL";
                            string x = Scalar(e, out var t);
                            return NeedsConvert(t, tcols[i].Type) ? Convert(x, t, tcols[i].Type) : x;
                        })) + ")";
                    });
                    return with + head + "VALUES " + string.Join(", ", rows) + ret;
                case SelectInsertSource sel:
                    {
                        string q = Query(sel.Select, out var qc, tcols.Select(c => c.Type).ToList());
                        if (qc.Count != tcols.Count) throw new SqlError(120, "The select list for the INSERT statement contains fewer or more items than the insert list.");
                        return with + head + q + ret;
                    }
            }
            throw new SqlError(40000, "Unsupported INSERT source");
        }

        public string Update(UpdateStatement st, out TableInfo ti, out List<Column> outCols)
        {
            var sp = st.UpdateSpecification;
            string with = With(st.WithCtesAndXmlNamespaces);
            var saved = scope; scope = new Scope();
            try
            {
                string from = TargetAndFrom(sp.Target, sp.FromClause, out ti, out string alias);
                var table = ti;
                var sets = sp.SetClauses.Select(sc =>
                {
                    // Only column assignments, including the compound forms such as +=, are
                    // accepted. SQL Server also allows SET @variable = ... in an UPDATE, which
                    // raises error 40000 in this stub.
                    if (!(sc is AssignmentSetClause a) || a.Column == null) throw new SqlError(40000, "The stand-in supports only SET column = value in UPDATE");
                    string col = a.Column.MultiPartIdentifier.Identifiers.Last().Value;
                    var c = table.Find(col) ?? throw new SqlError(207, $"Invalid column name '{col}'.");
                    string v = Scalar(a.NewValue, out var t);
                    if (a.AssignmentKind != AssignmentKind.Equals) v = Arith(Q(alias) + "." + Q(c.Name), c.Type, AssignOp(a.AssignmentKind), v, t, out t);
                    if (NeedsConvert(t, c.Type)) v = Convert(v, t, c.Type);
                    return (c.Name, v);
                }).ToList();
                string where = sp.WhereClause?.SearchCondition != null ? " WHERE " + Predicate(sp.WhereClause.SearchCondition) : "";
                string ret = Returning(sp.OutputClause, ti, out outCols);
                if (from == null && sp.TopRowFilter == null)
                    return with + "UPDATE " + Q(ti.Name) + " AS " + Q(alias) + " SET " + string.Join(", ", sets.Select(x => Q(x.Name) + " = " + x.v)) + where + ret;
                from ??= Q(ti.Name) + " AS " + Q(alias);
                string inner = "SELECT " + Q(alias) + ".rowid AS __rid" + string.Concat(sets.Select((x, i) => ", " + x.v + " AS __v" + i))
                    + " FROM " + from + where + (sp.TopRowFilter != null ? " LIMIT " + Scalar(sp.TopRowFilter.Expression, out _) : "");
                return with + "UPDATE " + Q(ti.Name) + " SET " + string.Join(", ", sets.Select((x, i) => Q(x.Name) + " = __u.__v" + i))
                    + " FROM (" + inner + ") AS __u WHERE " + Q(ti.Name) + ".rowid = __u.__rid" + ret;
            }
            finally { scope = saved; }
        }

        // The table that UPDATE or DELETE changes and its alias, added to the scope: a source of the FROM clause when the
        // target names one, else the target itself (put first in FROM when there is one). Returns the FROM list, or null.
        string TargetAndFrom(TableReference target, FromClause fromClause, out TableInfo ti, out string alias)
        {
            if (fromClause == null) { ti = Target(target, out alias); AddSource(alias, ti.Columns, ti); return null; }
            string from = string.Join(", ", fromClause.TableReferences.Select(TableRef));
            string tname = (target as NamedTableReference)?.SchemaObject.BaseIdentifier.Value;
            var src = tname == null ? null : scope.Sources.FirstOrDefault(x => Eq(x.Alias, tname) && x.Table != null);
            if (src != null) { ti = src.Table; alias = src.Alias; return from; }
            ti = Target(target, out alias);
            from = Q(ti.Name) + " AS " + Q(alias) + ", " + from;
            AddSource(alias, ti.Columns, ti);
            return from;
        }

        public string Delete(DeleteStatement st, out TableInfo ti, out List<Column> outCols)
        {
            var sp = st.DeleteSpecification;
            string with = With(st.WithCtesAndXmlNamespaces);
            var saved = scope; scope = new Scope();
            try
            {
                string from = TargetAndFrom(sp.Target, sp.FromClause, out ti, out string alias);
                string where = sp.WhereClause?.SearchCondition != null ? " WHERE " + Predicate(sp.WhereClause.SearchCondition) : "";
                string ret = Returning(sp.OutputClause, ti, out outCols);
                if (from == null && sp.TopRowFilter == null) return with + "DELETE FROM " + Q(ti.Name) + " AS " + Q(alias) + where + ret;
                from ??= Q(ti.Name) + " AS " + Q(alias);
                return with + "DELETE FROM " + Q(ti.Name) + " WHERE rowid IN (SELECT " + Q(alias) + ".rowid FROM " + from + where
                    + (sp.TopRowFilter != null ? " LIMIT " + Scalar(sp.TopRowFilter.Expression, out _) : "") + ")" + ret;
            }
            finally { scope = saved; }
        }

        /// <summary>CREATE TABLE for SQLite; fills the catalog entry ti.</summary>
        public string CreateTable(TableDefinition def, TableInfo ti)
        {
            var identity = def.ColumnDefinitions.FirstOrDefault(c => c.IdentityOptions != null);
            ti.Identity = identity?.ColumnIdentifier.Value;
            var parts = def.ColumnDefinitions.Select(c => ColumnSql(c, ti)).ToList();
            foreach (var u in def.TableConstraints.OfType<UniqueConstraintDefinition>())
            {
                var cols = u.Columns.Select(x => x.Column.MultiPartIdentifier.Identifiers.Last().Value).ToList();
                if (identity != null && cols.Count == 1 && Eq(cols[0], identity.ColumnIdentifier.Value)) continue;
                parts.Add((u.IsPrimaryKey && identity == null ? "PRIMARY KEY (" : "UNIQUE (") + string.Join(", ", cols.Select(Q)) + ")");
            }
            return "CREATE TABLE " + Q(ti.Name) + " (" + string.Join(", ", parts) + ")";
        }

        /// <summary>One column of CREATE TABLE / ALTER TABLE ADD; the identity column becomes the SQLite rowid.</summary>
        public string ColumnSql(ColumnDefinition c, TableInfo ti)
        {
            string name = c.ColumnIdentifier.Value;
            // Computed columns raise error 40000 in this stub. SQL Server accepts them.
            if (c.ComputedColumnExpression != null) throw new SqlError(40000, $"Computed column '{name}' is not supported by the stand-in");
            var t = SqlType.From(c.DataType);
            ti.Columns.Add(new Column(name, t));
            if (c.IdentityOptions != null)
            {
                // An IDENTITY column is accepted only in CREATE TABLE, because ti.Identity is set
                // only there. ALTER TABLE ... ADD with IDENTITY fails in this stub, while SQL
                // Server allows it.
                if (!Eq(ti.Identity, name)) throw new SqlError(40000, "An identity column can only be declared in CREATE TABLE.");
                return Q(name) + " INTEGER PRIMARY KEY AUTOINCREMENT";
            }
            string p = Q(name) + " " + t.SqliteDecl;
            if (t.IsString) p += " COLLATE TSQL";
            if (c.Constraints.OfType<NullableConstraintDefinition>().Any(n => !n.Nullable)) p += " NOT NULL";
            foreach (var u in c.Constraints.OfType<UniqueConstraintDefinition>())
                p += u.IsPrimaryKey && ti.Identity == null ? " PRIMARY KEY" : " UNIQUE";
            if (c.DefaultConstraint != null)
            {
                string d = Scalar(c.DefaultConstraint.Expression, out var dt);
                if (Params.Count > 0) throw new SqlError(40000, "A default value cannot use variables.");
                if (NeedsConvert(dt, t)) d = Convert(d, dt, t);
                ti.Defaults[name] = d;
                p += " DEFAULT (" + d + ")";
            }
            return p;
        }

        // ---------------- predicates ----------------

        public string Predicate(BooleanExpression b)
        {
            switch (b)
            {
                case BooleanBinaryExpression bb:
                    return "(" + Predicate(bb.FirstExpression) + (bb.BinaryExpressionType == BooleanBinaryExpressionType.And ? " AND " : " OR ") + Predicate(bb.SecondExpression) + ")";
                case BooleanNotExpression n: return "NOT (" + Predicate(n.Expression) + ")";
                case BooleanParenthesisExpression p: return "(" + Predicate(p.Expression) + ")";
                case BooleanIsNullExpression isn: return Scalar(isn.Expression, out _) + (isn.IsNot ? " IS NOT NULL" : " IS NULL");
                case BooleanComparisonExpression c:
                    {
                        string op = c.ComparisonType switch
                        {
                            BooleanComparisonType.Equals => "=", BooleanComparisonType.GreaterThan => ">", BooleanComparisonType.LessThan => "<",
                            BooleanComparisonType.GreaterThanOrEqualTo => ">=", BooleanComparisonType.LessThanOrEqualTo => "<=",
                            BooleanComparisonType.NotEqualToBrackets or BooleanComparisonType.NotEqualToExclamation => "<>",
                            BooleanComparisonType.NotLessThan => ">=", BooleanComparisonType.NotGreaterThan => "<=",
                            BooleanComparisonType.IsDistinctFrom => "IS NOT", BooleanComparisonType.IsNotDistinctFrom => "IS",
                            _ => throw new SqlError(40000, "Unsupported comparison " + c.ComparisonType)
                        };
                        string l = Scalar(c.FirstExpression, out var lt), r = Scalar(c.SecondExpression, out var rt);
                        Harmonize(ref l, lt, ref r, rt);
                        return l + " " + op + " " + r;
                    }
                case BooleanTernaryExpression t:
                    {
                        string x = Scalar(t.FirstExpression, out var xt), lo = Scalar(t.SecondExpression, out var lt), hi = Scalar(t.ThirdExpression, out var ht);
                        string x2 = x;
                        Harmonize(ref x, xt, ref lo, lt); Harmonize(ref x2, xt, ref hi, ht);
                        string e = x + " >= " + lo + " AND " + x2 + " <= " + hi;
                        return t.TernaryExpressionType == BooleanTernaryExpressionType.NotBetween ? "NOT (" + e + ")" : "(" + e + ")";
                    }
                case LikePredicate lp:
                    {
                        string args = Scalar(lp.FirstExpression, out _) + ", " + Scalar(lp.SecondExpression, out _) + (lp.EscapeExpression != null ? ", " + Scalar(lp.EscapeExpression, out _) : "");
                        return "tsql_like(" + args + ") = " + (lp.NotDefined ? "0" : "1");
                    }
                case InPredicate ip:
                    {
                        string x = Scalar(ip.Expression, out var xt);
                        string list;
                        if (ip.Subquery != null) list = Query(ip.Subquery.QueryExpression, out _);
                        else list = string.Join(", ", ip.Values.Select(v =>
                        {
                            string vs = Scalar(v, out var vt), xs = x;
                            Harmonize(ref xs, xt, ref vs, vt, false);
                            return vs;
                        }));
                        if (xt.IsString) x = "(" + x + " COLLATE TSQL)";
                        return x + (ip.NotDefined ? " NOT IN (" : " IN (") + list + ")";
                    }
                case ExistsPredicate ex: return "EXISTS (" + Query(ex.Subquery.QueryExpression, out _) + ")";
            }
            throw new SqlError(40000, "The stand-in does not support this condition: " + b.GetType().Name);
        }

        /// <summary>Makes a comparison behave as in SQL Server: dates as dates, strings to numbers, case-insensitive text.</summary>
        static void Harmonize(ref string l, SqlType lt, ref string r, SqlType rt, bool collate = true)
        {
            if (lt.IsDate && !rt.IsDate && rt.Kind != TK.Unknown) r = "tsql_dt(" + r + ")";
            else if (rt.IsDate && !lt.IsDate && lt.Kind != TK.Unknown) l = "tsql_dt(" + l + ")";
            else if (lt.IsNumeric && rt.IsString) r = "tsql_num(" + r + ")";
            else if (rt.IsNumeric && lt.IsString) l = "tsql_num(" + l + ")";
            else if (lt.Kind == TK.Guid && rt.IsString) r = "upper(" + r + ")";
            else if (rt.Kind == TK.Guid && lt.IsString) l = "upper(" + l + ")";
            else if (collate && (lt.IsString || rt.IsString)) r = "(" + r + ") COLLATE TSQL";
        }

        // ---------------- scalar expressions ----------------

        public string Scalar(ScalarExpression e, out SqlType t)
        {
            switch (e)
            {
                case null: t = SqlType.Unknown; return "NULL";
                case ColumnReferenceExpression c: return ColumnRef(c, out t);
                case IntegerLiteral i:
                    // An integer literal outside the int range is typed bigint here. SQL Server
                    // types such a literal as numeric with scale 0, so 2147483648 is numeric(10,0)
                    // there.
                    t = long.TryParse(i.Value, out var iv) && (iv > int.MaxValue || iv < int.MinValue) ? SqlType.BigInt : SqlType.Int;
                    return i.Value;
                case NumericLiteral n:
                    {
                        string v = n.Value; int dot = v.IndexOf('.');
                        if (v.Contains('e') || v.Contains('E')) { t = SqlType.Float; return v; }
                        int scale = dot < 0 ? 0 : v.Length - dot - 1;
                        t = SqlType.Decimal(Math.Max(v.Count(char.IsDigit), 1), scale);
                        return (dot == 0 ? "0" : "") + v + (dot == v.Length - 1 ? "0" : "");
                    }
                case MoneyLiteral m: t = SqlType.Money; return m.Value.TrimStart('$');
                case StringLiteral sl: t = SqlType.Str(Math.Max(1, sl.Value.Length), sl.IsNational); return Lit(sl.Value);
                case BinaryLiteral bl: t = new SqlType(TK.Binary, Math.Max(1, (bl.Value.Length - 2) / 2)); return "X'" + bl.Value.Substring(2) + (bl.Value.Length % 2 == 1 ? "0" : "") + "'";
                case NullLiteral _: t = SqlType.Unknown; return "NULL";
                case DefaultLiteral _: throw new SqlError(40000, "DEFAULT is supported only in INSERT VALUES");
                case IdentifierLiteral il: t = SqlType.VarChar; return Lit(il.Value);
                case VariableReference v:
                    {
                        var var = s.GetVar(v.Name);
                        if (var.Table != null) throw new SqlError(137, $"Must declare the scalar variable \"{v.Name}\".");
                        t = var.Type;
                        string p = ParamName(v.Name); Params.Add(p); return "@" + p;
                    }
                case GlobalVariableExpression g: return Global(g.Name, out t);
                case ParenthesisExpression p: { string x = Scalar(p.Expression, out t); return "(" + x + ")"; }
                case UnaryExpression u:
                    {
                        string x = Scalar(u.Expression, out t);
                        return u.UnaryExpressionType == UnaryExpressionType.Negative ? "(-" + x + ")" : u.UnaryExpressionType == UnaryExpressionType.BitwiseNot ? "(~" + x + ")" : x;
                    }
                case BinaryExpression b:
                    {
                        string l = Scalar(b.FirstExpression, out var lt), r = Scalar(b.SecondExpression, out var rt);
                        return Arith(l, lt, BinOp(b.BinaryExpressionType), r, rt, out t);
                    }
                case ScalarSubquery sq:
                    {
                        string sql = Query(sq.QueryExpression, out var cols);
                        t = cols.Count > 0 ? cols[0].Type : SqlType.Unknown;
                        return "(" + sql + ")";
                    }
                case SearchedCaseExpression sc:
                    {
                        t = SqlType.Unknown;
                        var sb = new System.Text.StringBuilder("CASE");
                        foreach (var w in sc.WhenClauses) { sb.Append(" WHEN ").Append(Predicate(w.WhenExpression)).Append(" THEN ").Append(Scalar(w.ThenExpression, out var tt)); t = SqlType.Combine(t, tt); }
                        if (sc.ElseExpression != null) { sb.Append(" ELSE ").Append(Scalar(sc.ElseExpression, out var et)); t = SqlType.Combine(t, et); }
                        return sb.Append(" END").ToString();
                    }
                case SimpleCaseExpression sc:
                    {
                        t = SqlType.Unknown;
                        string input = Scalar(sc.InputExpression, out var it);
                        var sb = new System.Text.StringBuilder("CASE");
                        foreach (var w in sc.WhenClauses)
                        {
                            string x = input, wv = Scalar(w.WhenExpression, out var wt);
                            Harmonize(ref x, it, ref wv, wt);
                            sb.Append(" WHEN ").Append(x).Append(" = ").Append(wv).Append(" THEN ").Append(Scalar(w.ThenExpression, out var tt)); t = SqlType.Combine(t, tt);
                        }
                        if (sc.ElseExpression != null) { sb.Append(" ELSE ").Append(Scalar(sc.ElseExpression, out var et)); t = SqlType.Combine(t, et); }
                        return sb.Append(" END").ToString();
                    }
                case IIfCall iif:
                    {
                        string a = Scalar(iif.ThenExpression, out var at), b2 = Scalar(iif.ElseExpression, out var bt);
                        t = SqlType.Combine(at, bt);
                        return "CASE WHEN " + Predicate(iif.Predicate) + " THEN " + a + " ELSE " + b2 + " END";
                    }
                case CoalesceExpression co:
                    {
                        t = SqlType.Unknown; var xs = new List<string>();
                        foreach (var x in co.Expressions) { xs.Add(Scalar(x, out var xt)); t = SqlType.Combine(t, xt); }
                        return xs.Count == 1 ? xs[0] : "coalesce(" + string.Join(", ", xs) + ")";
                    }
                case NullIfExpression ni:
                    {
                        string a = Scalar(ni.FirstExpression, out t), b2 = Scalar(ni.SecondExpression, out var bt);
                        Harmonize(ref a, t, ref b2, bt, false);
                        return "nullif(" + a + ", " + b2 + ")";
                    }
                case CastCall cc: { string x = Scalar(cc.Parameter, out var xt); t = SqlType.From(cc.DataType); return Convert(x, xt, t); }
                case TryCastCall tc: { string x = Scalar(tc.Parameter, out var xt); t = SqlType.From(tc.DataType); return Convert(x, xt, t, "-1", "tsql_tryconvert"); }
                case ConvertCall cv:
                    {
                        string x = Scalar(cv.Parameter, out var xt); t = SqlType.From(cv.DataType);
                        return Convert(x, xt, t, cv.Style != null ? Scalar(cv.Style, out _) : "-1");
                    }
                case TryConvertCall tv:
                    {
                        string x = Scalar(tv.Parameter, out var xt); t = SqlType.From(tv.DataType);
                        return Convert(x, xt, t, tv.Style != null ? Scalar(tv.Style, out _) : "-1", "tsql_tryconvert");
                    }
                case LeftFunctionCall lf: { string a = Scalar(lf.Parameters[0], out t), n = Scalar(lf.Parameters[1], out _); t = StrType(t); return "tsql_left(" + a + ", " + n + ")"; }
                case RightFunctionCall rf: { string a = Scalar(rf.Parameters[0], out t), n = Scalar(rf.Parameters[1], out _); t = StrType(t); return "tsql_right(" + a + ", " + n + ")"; }
                case ParameterlessCall pc:
                    if (pc.ParameterlessCallType == ParameterlessCallType.CurrentTimestamp) { t = SqlType.DateTime; return "tsql_now()"; }
                    if (pc.ParameterlessCallType == ParameterlessCallType.CurrentDate) { t = SqlType.Date; return "substr(tsql_now(), 1, 10)"; }
                    // Any other parameterless call, such as CURRENT_USER, SESSION_USER,
                    // SYSTEM_USER or USER, gives the fixed text 'dbo' here. SQL Server returns the
                    // actual user or login name.
                    t = SqlType.Str(128); return "'dbo'";
                case FunctionCall f: return Function(f, out t);
            }
            throw new SqlError(40000, "The stand-in does not support this expression: " + e.GetType().Name);
        }

        static SqlType StrType(SqlType t) => t.IsString ? t : SqlType.VarChar;

        string ColumnRef(ColumnReferenceExpression c, out SqlType t)
        {
            t = SqlType.Unknown;
            if (c.ColumnType == ColumnType.Wildcard) return "*";
            var ids = c.MultiPartIdentifier.Identifiers;
            string col = ids[ids.Count - 1].Value, qual = ids.Count >= 2 ? ids[ids.Count - 2].Value : null;
            for (var sc = scope; sc != null; sc = sc.Parent)
                foreach (var src in sc.Sources)
                {
                    if (qual != null && !Eq(src.Alias, qual)) continue;
                    var cc = src.Cols?.FirstOrDefault(x => Eq(x.Name, col));
                    if (cc == null) continue;
                    t = cc.Type;
                    if (returning) return Q(cc.Name);
                    return (qual != null ? Q(src.Alias) + "." : "") + Q(cc.Name);
                }
            return (qual != null ? Q(qual) + "." : "") + Q(col);
        }

        string Global(string name, out SqlType t)
        {
            string n = name.TrimStart('@').ToLowerInvariant();
            switch (n)
            {
                case "identity": t = SqlType.Decimal(38, 0); break;
                case "rowcount": case "error": case "trancount": case "fetch_status": case "spid": case "nestlevel": t = SqlType.Int; break;
                // @@VERSION, @@SERVERNAME, @@SERVICENAME, @@DATEFIRST and @@LANGUAGE return fixed
                // values in this stub. SQL Server reports the real server, and its @@DATEFIRST and
                // @@LANGUAGE follow SET DATEFIRST and SET LANGUAGE.
                case "version": t = SqlType.NVarChar; return "'Microsoft SQL Server stand-in (SQLite)'";
                case "servername": case "servicename": t = SqlType.NVarChar; return "'127.0.0.1'";
                case "datefirst": t = SqlType.TinyInt; return "7";
                case "language": t = SqlType.NVarChar; return "'us_english'";
                default: throw new SqlError(137, $"Must declare the scalar variable \"{name}\".");
            }
            Params.Add("g_" + n);
            return "@g_" + n;
        }

        static string BinOp(BinaryExpressionType k) => k switch
        {
            BinaryExpressionType.Add => "+", BinaryExpressionType.Subtract => "-", BinaryExpressionType.Multiply => "*",
            BinaryExpressionType.Divide => "/", BinaryExpressionType.Modulo => "%", BinaryExpressionType.BitwiseAnd => "&",
            BinaryExpressionType.BitwiseOr => "|", BinaryExpressionType.BitwiseXor => "^", _ => "+"
        };

        static string AssignOp(AssignmentKind k) => k switch
        {
            AssignmentKind.AddEquals => "+", AssignmentKind.SubtractEquals => "-", AssignmentKind.MultiplyEquals => "*",
            AssignmentKind.DivideEquals => "/", AssignmentKind.ModEquals => "%", AssignmentKind.BitwiseAndEquals => "&",
            AssignmentKind.BitwiseOrEquals => "|", AssignmentKind.BitwiseXorEquals => "^", _ => "+"
        };

        /// <summary>An arithmetic or string operator with T-SQL typing: + concatenates strings, adds days to dates.</summary>
        public static string Arith(string l, SqlType lt, string op, string r, SqlType rt, out SqlType t)
        {
            if (op == "+")
            {
                if (lt.IsString && (rt.IsString || rt.Kind == TK.Unknown) || rt.IsString && lt.Kind == TK.Unknown)
                { t = SqlType.Combine(lt, rt, "+"); return "(" + l + " || " + r + ")"; }
                if (lt.IsDate && !rt.IsDate) { t = lt; return "tsql_dateadd('day', " + r + ", " + l + ")"; }
                if (rt.IsDate && !lt.IsDate) { t = rt; return "tsql_dateadd('day', " + l + ", " + r + ")"; }
                if (lt.Kind == TK.Unknown && rt.Kind == TK.Unknown) { t = SqlType.Unknown; return "tsql_add(" + l + ", " + r + ")"; }
            }
            if (op == "-" && lt.IsDate && !rt.IsDate) { t = lt; return "tsql_dateadd('day', -(" + r + "), " + l + ")"; }
            if (lt.IsString && rt.IsNumeric) l = "tsql_num(" + l + ")";
            if (rt.IsString && lt.IsNumeric) r = "tsql_num(" + r + ")";
            t = SqlType.Combine(lt, rt, op);
            if (t.IsString) t = SqlType.Int;
            if (op == "^") return "((" + l + ") | (" + r + ")) - ((" + l + ") & (" + r + "))";
            if (op == "/" && lt.IsInteger && rt.IsInteger) return "(" + l + " / " + r + ")";
            if (op == "/" && (t.Kind == TK.Decimal || t.Kind == TK.Money || t.Kind == TK.Float)) return "(" + l + " / CAST(" + r + " AS REAL))";
            return "(" + l + " " + op + " " + r + ")";
        }

        static bool NeedsConvert(SqlType from, SqlType to)
        {
            if (from.Kind == TK.Unknown || to.Kind == TK.Unknown) return false;
            if (to.IsDate) return !from.IsDate || (to.Kind == TK.Date && from.Kind != TK.Date);
            if (to.Kind == TK.Bit) return from.Kind != TK.Bit;
            if (to.Kind == TK.Guid) return from.Kind != TK.Guid;
            if (to.IsInteger) return !from.IsInteger;
            if (to.Kind == TK.Decimal || to.Kind == TK.Money) return !(from.IsInteger || (from.Kind == TK.Decimal || from.Kind == TK.Money) && from.Scale <= to.Scale);
            if (to.IsString) return !from.IsString && !from.IsInteger || from.IsString && to.Length > 0 && (from.Length < 0 || from.Length > to.Length);
            return false;
        }

        static string Convert(string x, SqlType from, SqlType to, string style = "-1", string fn = "tsql_convert")
            => fn + "(" + x + ", '" + to + "', " + style + ", '" + from.Code + "')";

        static readonly Dictionary<string, string> DateParts = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            ["year"] = "year", ["yy"] = "year", ["yyyy"] = "year", ["quarter"] = "quarter", ["qq"] = "quarter", ["q"] = "quarter",
            ["month"] = "month", ["mm"] = "month", ["m"] = "month", ["dayofyear"] = "dayofyear", ["dy"] = "dayofyear", ["y"] = "dayofyear",
            ["day"] = "day", ["dd"] = "day", ["d"] = "day", ["week"] = "week", ["wk"] = "week", ["ww"] = "week",
            ["weekday"] = "weekday", ["dw"] = "weekday", ["w"] = "weekday", ["hour"] = "hour", ["hh"] = "hour",
            ["minute"] = "minute", ["mi"] = "minute", ["n"] = "minute", ["second"] = "second", ["ss"] = "second", ["s"] = "second",
            ["millisecond"] = "millisecond", ["ms"] = "millisecond"
        };

        static string Part(ScalarExpression e)
        {
            string n = e is ColumnReferenceExpression c ? c.MultiPartIdentifier.Identifiers.Last().Value : e is Literal l ? l.Value : null;
            if (n == null || !DateParts.TryGetValue(n, out var p)) throw new SqlError(155, $"'{n}' is not a recognized datepart option.");
            return "'" + p + "'";
        }

        string Function(FunctionCall f, out SqlType t)
        {
            string name = f.FunctionName.Value.ToLowerInvariant();
            var ps = f.Parameters;
            var types = new SqlType[ps.Count];
            string A(int i) => Scalar(ps[i], out types[i]);
            string All() => string.Join(", ", ps.Select((p, i) => A(i)));
            string over = "";
            if (f.OverClause != null)
            {
                var o = f.OverClause;
                var parts = new List<string>();
                if (o.Partitions.Count > 0) parts.Add("PARTITION BY " + string.Join(", ", o.Partitions.Select(p => Scalar(p, out _))));
                if (o.OrderByClause != null) parts.Add("ORDER BY " + string.Join(", ", o.OrderByClause.OrderByElements.Select(x => Scalar(x.Expression, out var xt) + (xt.IsString ? " COLLATE TSQL" : "") + (x.SortOrder == SortOrder.Descending ? " DESC" : ""))));
                over = " OVER (" + string.Join(" ", parts) + ")";
            }
            string distinct = f.UniqueRowFilter == UniqueRowFilter.Distinct ? "DISTINCT " : "";
            // Any call with a target, such as a schema-qualified user-defined function like
            // dbo.f(), fails here with error 4121. Names missing from the switch below fail with
            // error 195. SQL Server resolves user-defined functions instead.
            if (f.CallTarget != null)
                throw new SqlError(4121, $"Cannot find either column \"{f.CallTarget}\" or the user-defined function or aggregate \"{f.FunctionName.Value}\", or the name is ambiguous.");
            switch (name)
            {
                case "getdate": case "sysdatetime": case "current_timestamp": t = SqlType.DateTime; return "tsql_now()";
                case "getutcdate": case "sysutcdatetime": t = SqlType.DateTime; return "tsql_utcnow()";
                case "isnull": { string a = A(0), b = A(1); t = types[0].Kind == TK.Unknown ? types[1] : types[0]; if (NeedsConvert(types[1], t) && t.IsDate) b = Convert(b, types[1], t); return "ifnull(" + a + ", " + b + ")"; }
                case "len": t = SqlType.Int; return "tsql_len(" + A(0) + ")";
                case "datalength": { string a = A(0); t = SqlType.Int; return "(length(CAST(" + a + " AS BLOB)))"; }
                case "substring": { string a = A(0), b = A(1), c = A(2); t = StrType(types[0]); return "tsql_substring(" + a + ", " + b + ", " + c + ")"; }
                case "charindex": t = SqlType.Int; return "tsql_charindex(" + All() + ")";
                case "patindex": t = SqlType.Int; return "tsql_patindex(" + All() + ")";
                case "ltrim": { string a = A(0); t = StrType(types[0]); return "ltrim(" + a + ", ' ')"; }
                case "rtrim": { string a = A(0); t = StrType(types[0]); return "rtrim(" + a + ", ' ')"; }
                // TRIM translates only its last argument and always removes spaces. The characters
                // given in TRIM(chars FROM s) are ignored, whereas SQL Server removes exactly
                // those characters.
                case "trim": { string a = A(ps.Count - 1); t = StrType(types[ps.Count - 1]); return "trim(" + a + ", ' ')"; }
                case "upper": case "lower": { string a = A(0); t = StrType(types[0]); return name + "(" + a + ")"; }
                case "replace": { string a = All(); t = types[0].IsString && types[0].Length < 0 ? types[0] : SqlType.Str(4000, types[0].Unicode); return "tsql_replace(" + a + ")"; }
                case "reverse": { string a = A(0); t = StrType(types[0]); return "tsql_reverse(" + a + ")"; }
                case "replicate": t = SqlType.Str(8000); return "tsql_replicate(" + All() + ")";
                case "space": t = SqlType.Str(8000, false); return "tsql_replicate(' ', " + A(0) + ")";
                case "stuff": { string a = All(); t = StrType(types[0]); return "tsql_stuff(" + a + ")"; }
                case "str": t = SqlType.Str(30, false); return "tsql_str(" + All() + ")";
                case "concat": t = SqlType.Str(8000); return "tsql_concat(" + All() + ")";
                // Any second argument of QUOTENAME is ignored, and square brackets are always
                // used. SQL Server quotes with the given character and returns NULL for input
                // longer than 128 characters.
                case "quotename": t = SqlType.Str(258); return "'[' || replace(" + A(0) + ", ']', ']]') || ']'";
                case "ascii": case "unicode": t = SqlType.Int; return "unicode(" + A(0) + ")";
                case "char": case "nchar": t = SqlType.Str(1, name == "nchar"); return "char(" + A(0) + ")";
                case "abs": { string a = A(0); t = types[0]; return "abs(" + a + ")"; }
                case "sign": { string a = A(0); t = types[0]; return "tsql_math('sign', " + a + ")"; }
                case "ceiling": case "floor": { string a = A(0); t = types[0].IsString ? SqlType.Float : types[0]; return "tsql_math('" + name + "', " + a + ")"; }
                case "sqrt": case "exp": case "log": case "log10": t = SqlType.Float; return "tsql_math('" + name + "', " + A(0) + ")";
                // POWER is typed int for any integer first argument and float otherwise. SQL
                // Server keeps the first argument's type, so a bigint stays bigint and a decimal
                // stays decimal.
                case "power": { string a = A(0), b = A(1); t = types[0].IsInteger ? SqlType.Int : SqlType.Float; return "tsql_power(" + a + ", " + b + ")"; }
                case "round": { string a = All(); t = types[0]; return "tsql_round(" + a + ")"; }
                case "rand": t = SqlType.Float; return "tsql_rand()";
                case "pi": t = SqlType.Float; return "3.14159265358979";
                case "newid": t = SqlType.Guid; return "tsql_newid()";
                case "dateadd": { string p = Part(ps[0]), n = A(1), d = A(2); t = types[2].IsDate ? types[2] : SqlType.DateTime; return "tsql_dateadd(" + p + ", " + n + ", " + d + ")"; }
                case "datediff": t = SqlType.Int; return "tsql_datediff(" + Part(ps[0]) + ", " + A(1) + ", " + A(2) + ")";
                case "datediff_big": t = SqlType.BigInt; return "tsql_datediff(" + Part(ps[0]) + ", " + A(1) + ", " + A(2) + ")";
                case "datepart": t = SqlType.Int; return "tsql_datepart(" + Part(ps[0]) + ", " + A(1) + ")";
                case "datename": t = SqlType.NVarChar; return "tsql_datename(" + Part(ps[0]) + ", " + A(1) + ")";
                case "year": case "month": case "day": t = SqlType.Int; return "tsql_datepart('" + name + "', " + A(0) + ")";
                case "eomonth": t = SqlType.Date; return "tsql_eomonth(" + A(0) + ")";
                case "isdate": t = SqlType.Int; return "tsql_isdate(" + A(0) + ")";
                case "isnumeric": t = SqlType.Int; return "tsql_isnumeric(" + A(0) + ")";
                case "scope_identity": t = SqlType.Decimal(38, 0); Params.Add("g_identity"); return "@g_identity";
                // IDENT_CURRENT requires a string literal here, and any other argument throws
                // InvalidCastException. The value is read from SQLite's sqlite_sequence table. SQL
                // Server accepts any string expression.
                case "ident_current": t = SqlType.Decimal(38, 0); return "(SELECT seq FROM sqlite_sequence WHERE name = " + Lit(s.ResolveTableName(((StringLiteral)ps[0]).Value)) + ")";
                // OBJECT_ID gives 1 for any existing object and NULL otherwise, and it gives NULL
                // for any non-literal argument. SQL Server returns the object's own id and
                // evaluates expressions.
                case "object_id": t = SqlType.Int; return ps[0] is StringLiteral ol && s.ObjectExists(ol.Value) ? "1" : "NULL";
                // DB_NAME ignores any argument and always returns the session's database name. SQL
                // Server returns the name of the database whose id is passed.
                case "db_name": t = SqlType.NVarChar; return Lit(s.Db.Name);
                // These login, user, host and application functions always return 'dbo' in this
                // stub. SQL Server reports the actual login, user, host and application names.
                case "suser_sname": case "suser_name": case "user_name": case "host_name": case "app_name": t = SqlType.NVarChar; return "'dbo'";
                case "error_message": t = SqlType.NVarChar; Params.Add("g_errmsg"); return "@g_errmsg";
                case "error_number": case "error_severity": case "error_state": case "error_line":
                    t = SqlType.Int; Params.Add("g_" + name); return "@g_" + name;
                case "error_procedure": t = SqlType.NVarChar; Params.Add("g_error_procedure"); return "@g_error_procedure";
                case "count": t = SqlType.Int; return "count(" + distinct + (ps.Count == 0 ? "*" : All()) + ")" + over;
                case "count_big": t = SqlType.BigInt; return "count(" + distinct + All() + ")" + over;
                case "sum":
                    {
                        string a = A(0);
                        t = types[0].Kind == TK.Decimal ? SqlType.Decimal(38, types[0].Scale) : types[0].IsInteger ? (types[0].Kind == TK.BigInt ? SqlType.BigInt : SqlType.Int) : types[0].IsString ? SqlType.Float : types[0];
                        return "sum(" + distinct + a + ")" + over;
                    }
                case "avg":
                    {
                        string a = A(0);
                        t = types[0].Kind == TK.Decimal ? SqlType.Decimal(38, Math.Max((int)types[0].Scale, 6)) : types[0].IsInteger ? SqlType.Int : types[0].IsString ? SqlType.Float : types[0];
                        return t.IsInteger ? "CAST(avg(" + distinct + a + ")" + over + " AS INTEGER)" : "avg(" + distinct + a + ")" + over;
                    }
                case "min": case "max": { string a = A(0); t = types[0]; return name + "(" + distinct + a + (types[0].IsString ? " COLLATE TSQL" : "") + ")" + over; }
                case "string_agg": t = SqlType.NVarCharMax; return "group_concat(" + All() + ")" + over;
                case "row_number": case "rank": case "dense_rank": t = SqlType.BigInt; return name + "()" + over;
                case "ntile": t = SqlType.BigInt; return "ntile(" + All() + ")" + over;
                case "lag": case "lead": case "first_value": case "last_value": { string a = All(); t = types[0]; return name + "(" + a + ")" + over; }
                case "iif": break;
            }
            throw new SqlError(195, $"'{f.FunctionName.Value}' is not a recognized built-in function name.");
        }
    }
}
