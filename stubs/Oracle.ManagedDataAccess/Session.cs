// Stand-in for ODP.NET and the Oracle database, used because neither can be had here.
// One database session: the SQLite connection (the user's schema file as "main", the other schemas attached
// under their names), Oracle transaction semantics, DDL with its bookkeeping, and the dispatch of each statement.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.Data.Sqlite;
using SQLitePCL;

namespace Oracle.ManagedDataAccess.Client;

internal sealed class Session : IDisposable
{
    public readonly SqliteConnection Db;
    public readonly string User, Service, Folder, Privilege;
    public readonly OracleConnection Conn;
    public readonly Dictionary<string, string> Schemas = new();
    public readonly DbmsOutput Output = new();
    public readonly Dictionary<string, decimal> CurrVal = new();
    public readonly Dictionary<string, object> PackageState = new(), Locals = new();
    public readonly Dictionary<string, (string Stamp, PUnit Unit)> Units = new();
    public readonly HashSet<string> TempNames = new();
    public bool InTx;
    public long TxEpoch;
    public volatile bool CancelRequested;
    /// <summary>Statistics of the session (V$MYSTAT, by STATISTIC# of V$STATNAME): calls, bytes received, bytes sent, rows processed.</summary>
    public readonly long[] Stats = new long[4];
    private readonly HashSet<string> m_Builtins;

    public Session(OracleConnection conn, string folder, string service, string user, string privilege, IEnumerable<string> users)
    {
        (Conn, Folder, Service, User, Privilege) = (conn, folder, service, user, privilege);
        var files = Directory.GetFiles(folder, "*.db");
        string own = files.FirstOrDefault(f => Path.GetFileNameWithoutExtension(f).ToUpperInvariant() == user) ?? Path.Combine(folder, user + ".db");
        Db = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = own, Pooling = false, ForeignKeys = true, DefaultTimeout = 5 }.ToString());
        Db.Open();
        Scalar("PRAGMA journal_mode=WAL");
        Schemas[user] = "main";
        foreach (var f in files.Where(f => f != own).OrderBy(f => f, StringComparer.Ordinal))
        {
            string owner = Path.GetFileNameWithoutExtension(f).ToUpperInvariant();
            try
            {
                X("ATTACH DATABASE @p0 AS " + Translator.Quote(owner), f);
                Scalar("PRAGMA " + Translator.Quote(owner) + ".journal_mode=WAL");
                Schemas[owner] = Translator.Quote(owner);
            }
            catch (OracleException)
            {
                break; // SQLite's limit of attached files reached: further schemas stay out of reach
            }
        }
        X("PRAGMA case_sensitive_like=ON");
        Dictionary.Install(this, users);
        m_Builtins = new HashSet<string>(Q("SELECT DISTINCT upper(name) FROM pragma_function_list").Select(r => (string)r[0]));
    }

    public void Dispose() => Db.Dispose();

    public static string Now => DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);

    public bool IsBuiltinFunction(string name) => m_Builtins.Contains(name);

    public string Nls() => Scalar("SELECT VALUE FROM temp.\"STANDIN$PARAMS\" WHERE NAME = 'nls_date_format'") as string ?? "DD-MON-RR";

    /// <summary>SQLite name of the file that holds a schema ("main" for the session's user, "temp" for SYS/PUBLIC dictionary views).</summary>
    public string Alias(string owner) => owner == User ? "main" : owner is "SYS" or "PUBLIC" ? "temp" : Translator.Quote(owner);

    public string OwnerOfAlias(string alias) => alias == null ? null : alias == "main" ? User : alias.ToUpperInvariant();

    // ---- the stand-in's own SQL (not translated) ----

    private T Sql<T>(string sql, object[] args, Func<SqliteCommand, T> run)
    {
        using var c = Db.CreateCommand();
        c.CommandText = sql;
        for (int i = 0; i < args.Length; i++) c.Parameters.AddWithValue("@p" + i.ToString(CultureInfo.InvariantCulture), Conv.ToDb(args[i]));
        try
        {
            return run(c);
        }
        catch (SqliteException e)
        {
            throw Ora.From(e, null, User, false);
        }
    }

    public int X(string sql, params object[] args) => Sql(sql, args, c => c.ExecuteNonQuery());

    public object Scalar(string sql, params object[] args) => Q(sql, args).FirstOrDefault()?[0];

    public List<object[]> Q(string sql, params object[] args) => Sql(sql, args, c =>
    {
        var rows = new List<object[]>();
        using var rd = c.ExecuteReader();
        while (rd.Read()) rows.Add(Enumerable.Range(0, rd.FieldCount).Select(i => rd.IsDBNull(i) ? null : rd.GetValue(i)).ToArray());
        return rows;
    });

    // ---- transactions: an Oracle session is always in a transaction; DDL commits ----

    public void BeginIfNeeded()
    {
        if (InTx) return;
        X("BEGIN");
        InTx = true;
    }

    public void Commit() => End("COMMIT");

    public void Rollback() => End("ROLLBACK");

    private void End(string how)
    {
        if (!InTx) return;
        if (raw.sqlite3_get_autocommit(Db.Handle) == 0) X(how); // SQLite may have ended it already after an I/O error
        (InTx, TxEpoch) = (false, TxEpoch + 1);
    }

    public void CheckCancel()
    {
        if (CancelRequested) throw Ora.E(1013);
    }

    public void Interrupt()
    {
        CancelRequested = true;
        raw.sqlite3_interrupt(Db.Handle);
    }

    // ---- running translated SQL ----

    public Result RunSql(SqlText st, List<Tok> toks, bool query, bool meta, bool delete = false)
    {
        CheckCancel();
        using var c = Db.CreateCommand();
        c.CommandText = st.Sql;
        for (int i = 0; i < st.Args.Count; i++) c.Parameters.AddWithValue("@B" + i.ToString(CultureInfo.InvariantCulture), Conv.ToDb(st.Args[i]));
        var r = new Result();
        try
        {
            if (!query) { r.Affected = c.ExecuteNonQuery(); return r; }
            using var rd = c.ExecuteReader();
            var rows = new List<object[]>();
            while (rd.Read())
            {
                CheckCancel();
                var row = new object[rd.FieldCount];
                rd.GetValues(row);
                rows.Add(row);
            }
            var n = Enumerable.Range(0, rd.FieldCount);
            r.Affected = rd.RecordsAffected;
            r.Build(n.Select(rd.GetName).ToList(), n.Select(rd.GetDataTypeName).ToList(), meta ? Meta(st.Sql, rd.FieldCount) : null, rows);
            return r;
        }
        catch (SqliteException e)
        {
            var ex = Ora.From(e, toks, User, delete);
            if (ex.Number == 3113) Conn.MarkBroken();
            throw ex;
        }
    }

    /// <summary>Compiles without running (PL/SQL compile checks).</summary>
    public void Prepare(SqlText st, List<Tok> toks)
    {
        using var c = Db.CreateCommand();
        c.CommandText = st.Sql;
        try
        {
            c.Prepare();
        }
        catch (SqliteException e)
        {
            throw Ora.From(e, toks, User, false);
        }
    }

    /// <summary>Full declared types and origins of the result columns, from SQLite's prepared statement.</summary>
    private Col[] Meta(string sql, int n)
    {
        var cols = new Col[n];
        if (raw.sqlite3_prepare_v2(Db.Handle, sql, out sqlite3_stmt stmt) != 0) return cols;
        try
        {
            for (int i = 0; i < n && i < raw.sqlite3_column_count(stmt); i++)
            {
                string db = raw.sqlite3_column_database_name(stmt, i).utf8_to_string();
                var c = cols[i] = new Col
                {
                    Decl = raw.sqlite3_column_decltype(stmt, i).utf8_to_string(), BaseSchema = OwnerOfAlias(db),
                    BaseTable = raw.sqlite3_column_table_name(stmt, i).utf8_to_string(), BaseColumn = raw.sqlite3_column_origin_name(stmt, i).utf8_to_string(),
                };
                if (c.BaseTable != null && raw.sqlite3_table_column_metadata(Db.Handle, db, c.BaseTable, c.BaseColumn, out string _, out string _, out int notNull, out int pk, out int _) == 0)
                    (c.Nullable, c.Key) = (notNull == 0 && pk == 0, pk != 0);
            }
        }
        finally
        {
            raw.sqlite3_finalize(stmt);
        }
        return cols;
    }

    // ---- statement dispatch ----

    public static Result Done() => new() { Affected = -1 };

    /// <summary>Runs one Oracle statement: SQL, a PL/SQL block, or DDL.</summary>
    public Result Run(string text, List<Tok> t, IBinder b, bool meta)
    {
        if (t.Count == 0) throw Ora.E(900);
        var k = t[0];
        switch (k.K == TK.Word ? k.V : k.V == "<<" ? "BEGIN" : k.V == "(" ? "SELECT" : "")
        {
            case "BEGIN":
            case "DECLARE":
                return PlSql.RunBlock(this, text, t, b);
            case "CALL":
                var block = new List<Tok> { Tok.S(TK.Word, "BEGIN") };
                block.AddRange(t.Skip(1).Append(Tok.S(TK.Op, ";")).Append(Tok.S(TK.Word, "END")).Append(Tok.S(TK.Op, ";")));
                return PlSql.RunBlock(this, text, block, b);
            case "SELECT" when t.Any(x => x.W("DBMS_XPLAN")):
                return Xplan(t);
            case "SELECT" or "WITH" when t.FirstOrDefault(x => x.W("XMLTABLE") || x.W("XMLQUERY")) is Tok xml:
                throw Ora.E(3001).At(xml); // the stand-in runs no XQuery
            case "SELECT":
            case "WITH":
                return Select(t, b, meta);
            case "EXPLAIN":
                return Explain(t, b);
            case "INSERT":
            case "UPDATE":
            case "DELETE":
                return Dml(t, b);
            case "COMMIT":
                Commit();
                return Done();
            case "ROLLBACK":
                if (!t.Any(x => x.W("TO"))) Rollback();
                else X("ROLLBACK TO " + Translator.Quote(InTx ? t.Last().V : throw Ora.E(1086, t.Last().V)));
                return Done();
            case "SAVEPOINT":
                BeginIfNeeded();
                X("SAVEPOINT " + Translator.Quote(t.Last().V));
                return Done();
            // SET TRANSACTION only opens the transaction here, whatever follows it; Oracle would
            // also apply the named mode, such as READ ONLY or an isolation level.
            case "SET" when t.Count > 1 && t[1].W("TRANSACTION"):
                BeginIfNeeded();
                return Done();
            case "CREATE":
                return Create(text, t);
            case "ALTER":
                return Alter(text, t);
            case "DROP":
                return Drop(t);
            case "TRUNCATE" when t.Count > 2 && t[1].W("TABLE"):
                Commit();
                int i = 2;
                var (owner, name) = ObjectName(t, ref i);
                RunSql(new SqlText { Sql = "DELETE FROM " + Alias(owner) + "." + Translator.Quote(name) }, t, false, false);
                return Done();
        }
        throw Ora.E(900).At(k);
    }

    private Result Select(List<Tok> t, IBinder b, bool meta)
    {
        int n = t.Count, fu = Lexer.FindTop(t, 0, n, k => k.W("FOR"));
        // The FOR UPDATE clause is cut off and only a transaction is opened, so no rows are locked
        // here, unlike Oracle, where SELECT ... FOR UPDATE locks each selected row until commit or
        // rollback.
        if (fu >= 0 && fu + 1 < n && t[fu + 1].W("UPDATE")) { BeginIfNeeded(); n = fu; }
        return Query(t, 0, n, b, SqlMode.Query, meta: meta);
    }

    /// <summary>Translates t[from..to) and runs it as a query (<paramref name="prepare"/>: only compiles it); on ORA-00904 translates
    /// again taking bare names as function calls (pkg.f, f) and retries, unless that changes nothing.</summary>
    public Result Query(List<Tok> t, int from, int to, IBinder b, SqlMode mode, string prefix = null, string suffix = null, bool meta = false, bool prepare = false)
    {
        Result Go(SqlText st)
        {
            if (!prepare) return RunSql(st, t, true, meta);
            Prepare(st, t);
            return null;
        }
        var first = Translator.Run(this, t, from, to, b, mode, prefix, suffix);
        try
        {
            return Go(first);
        }
        catch (OracleException e) when (e.Number == 904)
        {
            var again = Translator.Run(this, t, from, to, b, mode, prefix, suffix, bareCalls: true);
            if (again.Sql == first.Sql) throw;
            return Go(again);
        }
    }

    /// <summary>Counts a call and its result in the session's statistics.</summary>
    public void Count(string text, Result r)
    {
        static long Bytes(object v) => v is string str ? Encoding.UTF8.GetByteCount(str) : v is byte[] bytes ? bytes.Length : v == null || v is DBNull ? 0 : v.ToString().Length;
        Stats[0]++;
        Stats[1] += Encoding.UTF8.GetByteCount(text ?? "");
        Stats[2] += r.Rows.Sum(row => row.Sum(Bytes));
        Stats[3] += r.Rows.Count > 0 ? r.Rows.Count : Math.Max(r.Affected, 0);
    }

    /// <summary>EXPLAIN PLAN [SET STATEMENT_ID = 'id'] [INTO PLAN_TABLE] FOR statement: SQLite's query plan of the statement as PLAN_TABLE rows.</summary>
    private Result Explain(List<Tok> t, IBinder b)
    {
        int i = 2;
        if (t.Count < 2 || !t[1].W("PLAN")) throw Ora.E(905, "missing keyword").At(t.Count > 1 ? t[1] : t[0]);
        string id = null;
        if (i + 3 < t.Count && t[i].W("SET") && t[i + 1].W("STATEMENT_ID") && t[i + 2].O("=") && t[i + 3].K == TK.Str) (id, i) = (t[i + 3].V, i + 4);
        if (i + 1 < t.Count && t[i].W("INTO") && !t[++i].W("PLAN_TABLE")) throw Ora.E(942).At(t[i]);
        i += i < t.Count && t[i].W("PLAN_TABLE") ? 1 : 0;
        if (i + 1 >= t.Count || !t[i++].W("FOR")) throw Ora.E(905, "missing keyword").At(t[Math.Min(i, t.Count) - 1]);
        string kind = t[i].V;
        if (kind is not ("SELECT" or "WITH" or "INSERT" or "UPDATE" or "DELETE")) throw Ora.E(900).At(t[i]);
        var st = Translator.Run(this, t, i, t.Count, b, kind is "SELECT" or "WITH" ? SqlMode.Query : SqlMode.Dml);
        // The steps come from SQLite's EXPLAIN QUERY PLAN, so PLAN_TABLE receives SQLite
        // operations such as SCAN or SEARCH with no cost, cardinality or bytes, unlike the
        // optimizer rows Oracle writes.
        var steps = RunSql(new SqlText { Sql = "EXPLAIN QUERY PLAN " + st.Sql, Args = st.Args }, t, true, false).Rows;
        long plan = Convert.ToInt64(Scalar("SELECT COALESCE(MAX(PLAN_ID), 0) + 1 FROM temp.PLAN_TABLE"), CultureInfo.InvariantCulture);
        const string insert = "INSERT INTO temp.PLAN_TABLE (STATEMENT_ID, PLAN_ID, TIMESTAMP, OPERATION, OBJECT_OWNER, OBJECT_NAME, ID, PARENT_ID, DEPTH, POSITION) " +
            "VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9)";
        X(insert, id, plan, Now, (kind == "WITH" ? "SELECT" : kind) + " STATEMENT", null, null, 0, null, 0, 0);
        var ids = new Dictionary<long, (int Id, int Depth)> { [0] = (0, 0) };
        foreach (var step in steps)
        {
            long own = Convert.ToInt64(step[0], CultureInfo.InvariantCulture), parent = Convert.ToInt64(step[1], CultureInfo.InvariantCulture);
            var up = ids.TryGetValue(parent, out var p) ? p : ids[0];
            string detail = Convert.ToString(step[3], CultureInfo.InvariantCulture), owner = null, name = null;
            string[] words = detail.Split(' ');
            if (words.Length > 1 && words[0] is "SCAN" or "SEARCH" && (words.Length == 2 || words[2] is "USING" or "AS"))
            {
                int dot = words[1].IndexOf('.'); // the table as translated: alias.name
                (owner, name) = dot < 0 ? (User, words[1]) : (OwnerOfAlias(words[1].Substring(0, dot).Trim('"')), words[1].Substring(dot + 1).Trim('"'));
                words[1] = name;
            }
            ids[own] = (ids.Count, up.Depth + 1);
            X(insert, id, plan, Now, string.Join(" ", words), owner, name, ids[own].Id, up.Id, ids[own].Depth, ids[own].Id);
        }
        return Done();
    }

    /// <summary>SELECT ... FROM TABLE(DBMS_XPLAN.DISPLAY[(table, statement_id)]): the last plan explained (of the statement id), as DBMS_XPLAN lays it out.</summary>
    private Result Xplan(List<Tok> t)
    {
        int d = t.FindIndex(x => x.W("DBMS_XPLAN"));
        if (d < 2 || !t[d - 1].O("(") || !t[d - 2].W("TABLE") || d + 2 >= t.Count || !t[d + 2].W("DISPLAY")) throw Ora.E(904, "\"DBMS_XPLAN\": invalid identifier").At(t[d]);
        // Only the second string literal, the statement id, is read; the table name and the format
        // argument are ignored and temp.PLAN_TABLE is always queried, whereas Oracle's DISPLAY
        // honours all three.
        string id = t.Skip(d + 3).TakeWhile(x => !x.O(")")).Where(x => x.K == TK.Str).Skip(1).FirstOrDefault()?.V;
        var rows = Q("SELECT ID, DEPTH, OPERATION, OBJECT_NAME FROM temp.PLAN_TABLE WHERE PLAN_ID = (SELECT MAX(PLAN_ID) FROM temp.PLAN_TABLE " +
            "WHERE @p0 IS NULL OR STATEMENT_ID = @p0) ORDER BY ID", id);
        var lines = new List<string>();
        if (rows.Count == 0) lines.Add("Error: cannot fetch last explain plan from PLAN_TABLE");
        else
        {
            var ops = rows.Select(r => new string(' ', Convert.ToInt32(r[1], CultureInfo.InvariantCulture)) + r[2]).ToList();
            int wo = Math.Max(9, ops.Max(o => o.Length)), wn = Math.Max(4, rows.Max(r => (r[3] as string ?? "").Length));
            string rule = new string('-', wo + wn + 13);
            // The plan hash value is a hash of the concatenated indented operation texts, computed
            // here, so it will not equal the value Oracle reports for the same statement.
            uint hash = 2166136261;
            foreach (char c in string.Concat(ops)) hash = (hash ^ c) * 16777619;
            lines.Add("Plan hash value: " + hash.ToString(CultureInfo.InvariantCulture));
            // Only the Id, Operation and Name columns are laid out; Oracle's default DISPLAY
            // output also has Rows, Bytes, Cost (%CPU) and Time columns.
            lines.AddRange(new[] { "", rule, "| Id  | " + "Operation".PadRight(wo) + " | " + "Name".PadRight(wn) + " |", rule });
            for (int i = 0; i < rows.Count; i++)
                lines.Add("| " + Convert.ToInt32(rows[i][0], CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture).PadLeft(3) + " | " + ops[i].PadRight(wo) + " | " + (rows[i][3] as string ?? "").PadRight(wn) + " |");
            lines.Add(rule);
        }
        var result = new Result();
        result.Build(new List<string> { "PLAN_TABLE_OUTPUT" }, new List<string> { "VARCHAR2(300)" }, null, lines.Select(l => new object[] { l }).ToList());
        return result;
    }

    private Result Dml(List<Tok> t, IBinder b)
    {
        BeginIfNeeded();
        int n = t.Count, ret = Lexer.FindTop(t, 0, n, k => k.W("RETURNING") || k.W("RETURN"));
        int into = ret < 0 ? -1 : Lexer.FindTop(t, ret, n, k => k.W("INTO"));
        if (into < 0) return RunSql(Translator.Run(this, t, 0, n, b, SqlMode.Dml), t, false, false, t[0].W("DELETE"));
        var list = t.GetRange(0, into);
        list[ret] = Tok.S(TK.Word, "RETURNING");
        var r = RunSql(Translator.Run(this, list, 0, list.Count, b, SqlMode.Dml), t, true, false, t[0].W("DELETE"));
        for (int i = into + 1, c = 0; i < n; i++)
        {
            if (t[i].O(",")) continue;
            var v = r.Rows.Count > 0 && c < r.Cols.Count ? r.Rows[0][c++] : null;
            (b as IAssign ?? throw Ora.E(1008).At(t[i])).Assign(t, i, v is DBNull ? null : v);
            while (i + 1 < n && !t[i + 1].O(",")) i++;
        }
        return new Result { Affected = r.Rows.Count };
    }

    private (string owner, string name) ObjectName(List<Tok> t, ref int i)
    {
        if (i >= t.Count || !t[i].IsName) throw Ora.E(903, "invalid table name").At(i < t.Count ? t[i] : null);
        if (i + 2 < t.Count && t[i + 1].O(".") && t[i + 2].IsName) return (t[i].V, t[(i += 3) - 1].V);
        return (User, t[i++].V);
    }

    /// <summary>Type of the object using a name in the schema's namespace (TABLE, VIEW, SEQUENCE, PROCEDURE, FUNCTION, PACKAGE), or null.</summary>
    public string ObjectType(string owner, string name) => Scalar("SELECT upper(type) FROM " + Alias(owner) + ".sqlite_schema WHERE name = @p0 AND type IN ('table','view') UNION ALL " +
        "SELECT OBJECT_TYPE FROM " + Alias(owner) + ".\"STANDIN$OBJECTS\" WHERE OBJECT_NAME = @p0 AND OBJECT_TYPE NOT IN ('TABLE','VIEW','INDEX','PACKAGE BODY','TRIGGER')", name) as string;

    public void Touch(string owner, string name, string type, string status = "VALID") => X("INSERT INTO " + Alias(owner) + ".\"STANDIN$OBJECTS\" " +
        "(OBJECT_NAME, OBJECT_TYPE, STATUS, CREATED, LAST_DDL_TIME) VALUES (@p0, @p1, @p2, @p3, @p3) " +
        "ON CONFLICT (OBJECT_NAME, OBJECT_TYPE) DO UPDATE SET STATUS = excluded.STATUS, LAST_DDL_TIME = excluded.LAST_DDL_TIME", name, type, status, Now);

    public int Forget(string owner, string name, string type) =>
        X("DELETE FROM " + Alias(owner) + ".\"STANDIN$OBJECTS\" WHERE OBJECT_NAME = @p0 AND OBJECT_TYPE = @p1", name, type);

    private Result Create(string text, List<Tok> t)
    {
        int i = 1;
        bool replace = t.Count > 2 && t[1].W("OR") && t[2].W("REPLACE"), unique = false;
        i += replace ? 2 : 0;
        while (i < t.Count && t[i].V is "EDITIONABLE" or "NONEDITIONABLE" or "FORCE" or "NOFORCE" or "UNIQUE" or "BITMAP") unique |= t[i++].V == "UNIQUE";
        Commit();
        switch (i < t.Count && t[i].K == TK.Word ? t[i].V : "")
        {
            case "PROCEDURE":
            case "FUNCTION":
            case "PACKAGE":
            case "TRIGGER":
                return PlSql.Compile(this, text, t, i, replace);
            case "VIEW":
                return CreateView(text, t, i + 1, replace);
            case "TABLE":
                return CreateTable(t, i + 1);
            case "INDEX":
                return CreateIndex(t, i + 1, unique);
            case "SEQUENCE":
                return CreateSequence(t, i + 1);
        }
        throw Ora.E(900).At(i < t.Count ? t[i] : t[0]);
    }

    private (string, string) NewName(List<Tok> t, ref int i)
    {
        int at = i;
        var (owner, name) = ObjectName(t, ref i);
        if (ObjectType(owner, name) != null) throw Ora.E(955).At(t[at]);
        return (owner, name);
    }

    private Result CreateTable(List<Tok> t, int i)
    {
        var (owner, name) = NewName(t, ref i);
        int n = t.Count;
        bool ctas = Lexer.FindTop(t, i, n, k => k.W("AS")) >= 0;
        int close = i < n && t[i].O("(") ? Lexer.Match(t, i) : n;
        if (close + 1 < n && !t[close + 1].W("AS")) n = close + 1; // physical attributes (TABLESPACE ...) are dropped
        RunSql(Translator.Run(this, t, 0, n, null, ctas ? SqlMode.Query : SqlMode.Ddl), t, false, false);
        Touch(owner, name, "TABLE");
        return Done();
    }

    private Result CreateView(string text, List<Tok> t, int i, bool replace)
    {
        int at = i;
        var (owner, name) = ObjectName(t, ref i);
        string cols = "";
        if (i < t.Count && t[i].O("("))
        {
            int close = Lexer.Match(t, i);
            cols = "(" + string.Join(", ", t.GetRange(i + 1, close - i - 1).Where(k => k.IsName).Select(k => Translator.Quote(k.V))) + ")";
            i = close + 1;
        }
        if (i >= t.Count || !t[i].W("AS")) throw Ora.E(905, "missing keyword").At(i < t.Count ? t[i] : null);
        int end = Enumerable.Range(i + 2, Math.Max(0, t.Count - i - 3)).FirstOrDefault(w => t[w].W("WITH") && t[w + 1].V is "READ" or "CHECK" && Lexer.FindTop(t, i + 1, w + 1, k => k == t[w]) == w);
        end = end == 0 ? t.Count : end;
        string type = ObjectType(owner, name);
        if (type != null && (type != "VIEW" || !replace)) throw Ora.E(955).At(t[at]);
        var body = Translator.Run(this, t, i + 1, end, null, SqlMode.Query, stripSchema: owner);
        string target = Alias(owner) + "." + Translator.Quote(name);
        if (type != null) X("DROP VIEW " + target);
        RunSql(new SqlText { Sql = "CREATE VIEW " + target + cols + " AS " + body.Sql }, t, false, false);
        Touch(owner, name, "VIEW");
        if (t[i + 1].Pos >= 0)
            X("UPDATE " + Alias(owner) + ".\"STANDIN$OBJECTS\" SET TEXT = @p0 WHERE OBJECT_NAME = @p1 AND OBJECT_TYPE = 'VIEW'", text.Substring(t[i + 1].Pos, t[end - 1].End - t[i + 1].Pos), name);
        return Done();
    }

    private Result CreateIndex(List<Tok> t, int i, bool unique)
    {
        var (_, name) = ObjectName(t, ref i);
        if (i >= t.Count || !t[i++].W("ON")) throw Ora.E(969, "missing ON keyword").At(t[i - 1]);
        var (owner, table) = ObjectName(t, ref i); // SQLite keeps an index in its table's file
        if (i >= t.Count || !t[i].O("(")) throw Ora.E(906, "missing left parenthesis").At(i < t.Count ? t[i] : null);
        var cols = Translator.Run(this, t, i, Lexer.Match(t, i) + 1, null, SqlMode.Ddl);
        RunSql(new SqlText { Sql = "CREATE " + (unique ? "UNIQUE " : "") + "INDEX " + Alias(owner) + "." + Translator.Quote(name) + " ON " + Translator.Quote(table) + " " + cols.Sql }, t, false, false);
        Touch(owner, name, "INDEX");
        return Done();
    }

    private Result CreateSequence(List<Tok> t, int i)
    {
        var (owner, name) = NewName(t, ref i);
        decimal Num()
        {
            bool neg = i < t.Count && t[i].O("-") && ++i > 0;
            var k = i < t.Count && t[i].K == TK.Num ? t[i++] : throw Ora.E(1722).At(i < t.Count ? t[i] : null);
            return (neg ? -1 : 1) * decimal.Parse(k.V, NumberStyles.Float, CultureInfo.InvariantCulture);
        }
        decimal inc = 1, cache = 20;
        decimal? start = null, min = null, max = null;
        bool cycle = false, order = false;
        while (i < t.Count)
        {
            switch (t[i++].V)
            {
                case "START": i++; start = Num(); break;
                case "INCREMENT": i++; inc = Num(); break;
                case "MINVALUE": min = Num(); break;
                case "MAXVALUE": max = Num(); break;
                case "CACHE": cache = Num(); break;
                case "NOCACHE": cache = 0; break;
                case "CYCLE": cycle = true; break;
                case "ORDER": order = true; break;
                // SESSION, KEEP and the other listed options are accepted with no effect, so a
                // SESSION sequence here keeps its numbers across sessions like a global one,
                // unlike Oracle.
                case "NOMINVALUE": case "NOMAXVALUE": case "NOCYCLE": case "NOORDER": case "NOKEEP": case "KEEP": case "GLOBAL": case "SESSION": case "NOSCALE": break;
                default: throw Ora.E(933).At(t[i - 1]);
            }
        }
        // No check rejects INCREMENT BY 0 or a START WITH outside MINVALUE..MAXVALUE, both of
        // which Oracle refuses when the sequence is created.
        decimal lo = min ?? (inc > 0 ? 1 : -999999999999999999999999999m), hi = max ?? (inc > 0 ? 9999999999999999999999999999m : -1);
        X("INSERT INTO " + Alias(owner) + ".\"STANDIN$SEQUENCES\" VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7)",
            name, lo, hi, inc, cycle ? "Y" : "N", order ? "Y" : "N", cache, start ?? (inc > 0 ? lo : hi));
        Touch(owner, name, "SEQUENCE");
        return Done();
    }

    /// <summary>NEXTVAL (next) or CURRVAL of a sequence; called from SQL through STANDIN_SEQ.</summary>
    public decimal Sequence(string alias, string name, bool next)
    {
        string key = OwnerOfAlias(alias) + "." + name;
        if (!next) return CurrVal.TryGetValue(key, out var cv) ? cv : throw Ora.E(8002, key);
        var r = Q("SELECT LAST_NUMBER, INCREMENT_BY, MIN_VALUE, MAX_VALUE, CYCLE_FLAG FROM " + Translator.Quote(alias) + ".\"STANDIN$SEQUENCES\" WHERE SEQUENCE_NAME = @p0", name);
        if (r.Count == 0) throw Ora.E(2289);
        decimal v = Conv.Dec(r[0][0]), inc = Conv.Dec(r[0][1]), lo = Conv.Dec(r[0][2]), hi = Conv.Dec(r[0][3]);
        if ((v > hi || v < lo) && (string)r[0][4] != "Y") throw Ora.E(8004, key);
        if (v > hi || v < lo) v = inc > 0 ? lo : hi;
        X("UPDATE " + Translator.Quote(alias) + ".\"STANDIN$SEQUENCES\" SET LAST_NUMBER = @p0 WHERE SEQUENCE_NAME = @p1", v + inc, name);
        return CurrVal[key] = v;
    }

    private static string RawText(string text, Tok v) => v.K == TK.Word ? text.Substring(v.Pos, v.End - v.Pos) : v.V;

    private Result Alter(string text, List<Tok> t)
    {
        string what = t.Count > 1 ? t[1].V : "";
        if (what == "SESSION")
        {
            if (t.Count < 3 || !t[2].W("SET")) throw Ora.E(2248);
            for (int i = 3; i < t.Count; i += 3)
            {
                if (i + 2 >= t.Count || !t[i + 1].O("=")) throw Ora.E(922).At(t[Math.Min(i + 1, t.Count - 1)]);
                string name = t[i].V.ToLowerInvariant(), value = RawText(text, t[i + 2]);
                // unqualified names always resolve in the login user's schema file, so another CURRENT_SCHEMA cannot be honoured
                if (name == "current_schema" && !string.Equals(value, User, StringComparison.OrdinalIgnoreCase)) throw Ora.E(2248).At(t[i]);
                X("INSERT INTO temp.\"STANDIN$PARAMS\" VALUES (@p0, @p1, 'FALSE') ON CONFLICT (NAME) DO UPDATE SET VALUE = excluded.VALUE, ISDEFAULT = 'FALSE'", name, value);
            }
            return Done();
        }
        Commit();
        if (what == "USER" && t.Count == 6 && t[3].W("IDENTIFIED") && t[4].W("BY"))
            return UsersFile.SetPassword(Folder, t[2].V, RawText(text, t[5])) ? Done() : throw Ora.E(1918, t[2].V).At(t[2]);
        if (what != "TABLE") throw Ora.E(922).At(t.Count > 1 ? t[1] : t[0]);
        int j = 2;
        var (owner, table) = ObjectName(t, ref j);
        RunSql(Translator.Run(this, t, 0, t.Count, null, SqlMode.Ddl), t, false, false);
        if (j + 2 < t.Count && t[j].W("RENAME") && t[j + 1].W("TO")) (_, table) = (Forget(owner, table, "TABLE"), t[j + 2].V);
        Touch(owner, table, "TABLE");
        return Done();
    }

    private Result Drop(List<Tok> t)
    {
        Commit();
        string kind = t.Count > 1 ? t[1].V : "";
        int i = 2;
        if (kind == "PACKAGE" && i < t.Count && t[i].W("BODY")) (kind, i) = ("PACKAGE BODY", 3);
        var (owner, name) = ObjectName(t, ref i);
        switch (kind)
        {
            case "TABLE":
            case "VIEW":
            case "INDEX":
                RunSql(new SqlText { Sql = "DROP " + kind + " " + Alias(owner) + "." + Translator.Quote(name) }, t, false, false);
                Forget(owner, name, kind);
                return Done();
            case "SEQUENCE":
                if (X("DELETE FROM " + Alias(owner) + ".\"STANDIN$SEQUENCES\" WHERE SEQUENCE_NAME = @p0", name) == 0) throw Ora.E(2289).At(t[i - 1]);
                Forget(owner, name, kind);
                return Done();
            case "PROCEDURE":
            case "FUNCTION":
            case "PACKAGE":
            case "PACKAGE BODY":
            case "TRIGGER":
                return PlSql.Drop(this, owner, name, kind) ? Done() : throw Ora.E(4043, name).At(t[i - 1]);
        }
        throw Ora.E(900).At(t.Count > 1 ? t[1] : t[0]);
    }

    /// <summary>Resolves a stored subprogram name of 1 to 3 parts to "OWNER.NAME" or "OWNER.PKG.NAME" (kind null: procedure or function).</summary>
    public string ResolveUnit(string[] p, string package, string kind, string me = null)
    {
        me ??= User;
        bool Has(string owner, string name, string type) => Schemas.ContainsKey(owner)
            && Scalar("SELECT 1 FROM " + Alias(owner) + ".\"STANDIN$OBJECTS\" WHERE OBJECT_NAME = @p0 AND OBJECT_TYPE = @p1", name, type) != null;
        bool Unit(string owner, string name) => Has(owner, name, kind ?? "PROCEDURE") || (kind == null && Has(owner, name, "FUNCTION"));
        bool Sub(string owner, string pkg, string name) => Schemas.ContainsKey(owner) && Scalar("SELECT 1 FROM " + Alias(owner) + ".\"STANDIN$PROCEDURES\" " +
            "WHERE OBJECT_NAME = @p0 AND PROCEDURE_NAME = @p1 AND (@p2 IS NULL OR KIND = @p2)", pkg, name, kind) != null;
        var pk = package?.Split('.');
        return p.Length switch
        {
            1 when pk != null && Sub(pk[0], pk[1], p[0]) => package + "." + p[0],
            1 => Unit(me, p[0]) ? me + "." + p[0] : null,
            2 when Has(me, p[0], "PACKAGE") && Sub(me, p[0], p[1]) => me + "." + p[0] + "." + p[1],
            2 => Unit(p[0], p[1]) ? p[0] + "." + p[1] : null,
            3 => Has(p[0], p[1], "PACKAGE") && Sub(p[0], p[1], p[2]) ? string.Join(".", p) : null,
            _ => null,
        };
    }
}

/// <summary>Binders whose targets can be assigned (OUT binds, PL/SQL variables).</summary>
internal interface IAssign
{
    void Assign(List<Tok> t, int i, object value);
}

/// <summary>The session's DBMS_OUTPUT buffer: collected only while enabled.</summary>
internal sealed class DbmsOutput
{
    private readonly List<string> m_Lines = new();
    private readonly StringBuilder m_Partial = new();
    private bool m_Enabled;
    private long m_Limit, m_Bytes;

    public void Enable(object size) => (m_Enabled, m_Limit) = (true, size == null ? long.MaxValue : Math.Min(1000000, Math.Max(2000, (long)Conv.Dec(size))));

    public void Disable()
    {
        (m_Enabled, m_Bytes) = (false, 0);
        m_Lines.Clear();
        m_Partial.Clear();
    }

    public void Put(string s, bool newLine)
    {
        if (!m_Enabled) return;
        s ??= "";
        // Both limits are checked against string length in UTF-16 characters, whereas Oracle's
        // DBMS_OUTPUT counts bytes, so multibyte text can fill more of the buffer here before
        // ORU-10027 or ORU-10028 is raised.
        if (m_Bytes + s.Length > m_Limit) throw Ora.E(20000, "ORU-10027: buffer overflow, limit of " + m_Limit.ToString(CultureInfo.InvariantCulture) + " bytes");
        if (m_Partial.Length + s.Length > 32767) throw Ora.E(20000, "ORU-10028: line length overflow, limit of 32767 bytes per line");
        m_Bytes += s.Length;
        m_Partial.Append(s);
        if (!newLine) return;
        m_Lines.Add(m_Partial.ToString());
        m_Partial.Clear();
    }

    public List<string> Take(int max)
    {
        var r = m_Lines.GetRange(0, Math.Max(0, Math.Min(max, m_Lines.Count)));
        m_Lines.RemoveRange(0, r.Count);
        m_Bytes -= r.Sum(l => (long)l.Length);
        return r;
    }
}
