// Stand-in for ODP.NET and the Oracle database, used because neither can be had here.
// A plain PL/SQL stand-in: parses blocks and stored units, checks them (SQL is prepared by SQLite, names are
// resolved) and runs them statement by statement; expressions are evaluated by SQLite.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Oracle.ManagedDataAccess.Client;

internal sealed class PExpr
{
    public List<Tok> T;
    public int S, E;
    public Tok At => T[S];
    public bool Single => E - S == 1;
    public List<Tok> Toks => T.GetRange(S, E - S);
}

internal abstract class PStmt { public Tok At; }
internal sealed class PNull : PStmt { }
internal sealed class PAssign : PStmt { public PExpr Target, Value; }
internal sealed class PIf : PStmt { public List<(PExpr Cond, List<PStmt> Body)> Arms = new(); public List<PStmt> Else; }
internal sealed class PLoop : PStmt { public int Kind; public string Label, Var; public PExpr Cond, Lo, Hi, Query; public bool Reverse; public List<PStmt> Body; }
internal sealed class PExit : PStmt { public bool Continue; public string Label; public PExpr When; }
internal sealed class PSql : PStmt { public PExpr Sql; }
internal sealed class PCall : PStmt { public string[] Name; public List<PArg> Args = new(); }
internal sealed class PArg { public string Name; public PExpr E; }
internal sealed class POpen : PStmt { public PExpr Target, Query; }
internal sealed class PReturn : PStmt { public PExpr Value; }
internal sealed class PRaise : PStmt { public string Name; }
internal sealed class PBlock : PStmt { public List<PDecl> Decls = new(); public List<PStmt> Body = new(); public List<(List<string> Names, List<PStmt> Body)> Handlers = new(); }
internal sealed class PDecl { public string Name, Type; public bool Constant, Exception; public PExpr Init; public int Code; public PSub Sub; }
internal sealed class PSub { public string Name, Return; public bool Function; public List<PParam> Params = new(); public PBlock Body; }
internal sealed class PParam { public string Name, Mode = "IN", Type; public PExpr Default; }

/// <summary>A stored unit: procedure/function (Sub), package spec or body (Decls, Init), or trigger (Sub + Trg*).</summary>
internal sealed class PUnit
{
    public string Kind, Name, TrgTiming, TrgEvents, TrgOwner, TrgTable, TrgWhen;
    public PSub Sub;
    public List<PDecl> Decls = new();
    public PBlock Init;
    public bool TrgRow;
}

/// <summary>A compile error (PLS-nnnnn or "PL/SQL: ORA-nnnnn") at a line and column.</summary>
internal sealed class PlsError : Exception
{
    public readonly int Line, Col, Pos, Num;
    public readonly string Text;

    public PlsError(Tok at, int num, string text) : base(text)
    {
        (Line, Col, Pos, Num, Text) = (at?.Line ?? 1, at?.Col ?? 1, at?.Pos ?? -1, num, text);
    }
}

internal sealed class PlParser
{
    private readonly List<Tok> T;
    private int i;

    public PlParser(List<Tok> t) => T = t;

    private Tok P => i < T.Count ? T[i] : null;
    private bool W(string w) => P != null && P.W(w);
    private bool O(string o) => P != null && P.O(o);
    private bool Take(string w) => (W(w) || O(w)) && ++i > 0;
    private bool NextIs(string w) => i + 1 < T.Count && (T[i + 1].W(w) || T[i + 1].O(w));

    private PlsError Fail(string expecting) => new PlsError(P ?? T.LastOrDefault(), 103, "PLS-00103: Encountered the symbol \""
        + (P == null ? "end-of-file" : P.ToString()) + "\" when expecting one of the following:\n\n   " + expecting);

    private void Expect(string w)
    {
        if (!Take(w)) throw Fail(w.ToLowerInvariant());
    }

    private string Ident() => P != null && P.IsName ? T[i++].V : throw Fail("an identifier");

    private void EndName()
    {
        if (P != null && P.IsName) i++;
        Expect(";");
    }

    public void End()
    {
        while (Take("/")) { }
        if (P != null) throw Fail("end-of-file");
    }

    /// <summary>Tokens up to ';' or a stop word/operator at bracket depth 0 (outside CASE ... END), or an unmatched ')'.</summary>
    private PExpr Expr(params string[] stops)
    {
        int s = i, d = 0, c = 0;
        for (; i < T.Count; i++)
        {
            var k = T[i];
            if (d == 0 && c == 0 && (k.O(";") || (k.K == TK.Op || k.K == TK.Word) && stops.Contains(k.V))) break;
            if (k.O("(")) d++;
            else if (k.O(")") && d-- == 0) break;
            else if (k.W("CASE")) c++;
            else if (k.W("END") && c > 0) c--;
        }
        return i > s ? new PExpr { T = T, S = s, E = i } : throw Fail("an expression");
    }

    private string TypeText(params string[] stops)
    {
        var sb = new StringBuilder();
        for (int d = 0; i < T.Count; i++)
        {
            var k = T[i];
            if (d == 0 && (k.O(";") || k.O(")") || (k.K == TK.Op || k.K == TK.Word) && stops.Contains(k.V))) break;
            d += k.O("(") ? 1 : k.O(")") ? -1 : 0;
            sb.Append(sb.Length > 0 && k.IsName && T[i - 1].IsName ? " " : "").Append(k.K == TK.Quoted ? k.V : k.ToString());
        }
        return sb.Length > 0 ? sb.ToString() : throw Fail("a type");
    }

    private PExpr Target()
    {
        int s = i;
        if (P?.K == TK.Bind) i++;
        else Ident();
        if (O(".") && i + 1 < T.Count && T[i + 1].IsName) i += 2;
        return new PExpr { T = T, S = s, E = i };
    }

    public PBlock AnonBlock()
    {
        var at = P;
        var b = (W("BEGIN") || W("DECLARE") || O("<<") ? Stmt() : null) as PBlock ?? throw new PlsError(at, 103, "PLS-00103: Encountered the symbol \"" + at + "\" when expecting one of the following:\n\n   begin declare");
        End();
        return b;
    }

    /// <summary>Parses a stored unit from its kind word (PROCEDURE, FUNCTION, PACKAGE [BODY], TRIGGER).</summary>
    public PUnit Unit()
    {
        var u = new PUnit();
        if (W("PROCEDURE") || W("FUNCTION"))
        {
            u.Sub = Sub(false);
            (u.Kind, u.Name) = (u.Sub.Function ? "FUNCTION" : "PROCEDURE", u.Sub.Name);
        }
        else if (Take("PACKAGE"))
        {
            u.Kind = Take("BODY") ? "PACKAGE BODY" : "PACKAGE";
            u.Name = Ident();
            while (P != null && !W("IS") && !W("AS")) i++;
            i++;
            u.Decls = Decls();
            if (u.Kind == "PACKAGE BODY" && W("BEGIN")) BlockRest(u.Init = new PBlock());
            else { Expect("END"); EndName(); }
        }
        else if (Take("TRIGGER"))
        {
            u.Kind = "TRIGGER";
            u.Name = Ident();
            var head = new List<string>();
            while (P != null && !W("ON")) head.Add(T[i++].ToString());
            int ev = head.FindIndex(h => h is "INSERT" or "UPDATE" or "DELETE");
            u.TrgTiming = string.Join(" ", head.Take(ev < 0 ? head.Count : ev));
            u.TrgEvents = string.Join(" ", head.Skip(ev < 0 ? head.Count : ev));
            Expect("ON");
            u.TrgTable = Ident();
            if (Take(".")) (u.TrgOwner, u.TrgTable) = (u.TrgTable, Ident());
            while (P != null && !W("DECLARE") && !W("BEGIN"))
            {
                u.TrgRow |= W("EACH") && NextIs("ROW");
                if (W("WHEN") && NextIs("("))
                {
                    int e = Lexer.Match(T, i + 1);
                    u.TrgWhen = string.Join(" ", T.GetRange(i + 2, e - i - 2));
                    i = e;
                }
                // Compound triggers and CALL triggers are refused here with PLS-00103, while
                // Oracle accepts both forms as trigger bodies.
                if (W("COMPOUND") || W("CALL")) throw Fail("begin declare");
                i++;
            }
            u.Sub = new PSub { Name = u.Name, Body = Stmt() as PBlock };
        }
        else throw Fail("procedure function package trigger");
        End();
        return u;
    }

    private PSub Sub(bool allowSpec)
    {
        var sub = new PSub { Function = T[i++].V == "FUNCTION", Name = Ident() };
        if (Take("("))
        {
            do
            {
                var p = new PParam { Name = Ident() };
                if (Take("IN")) p.Mode = Take("OUT") ? "IN/OUT" : "IN";
                else if (Take("OUT")) p.Mode = "OUT";
                Take("NOCOPY");
                p.Type = TypeText(",", ":=", "DEFAULT");
                if (Take(":=") || Take("DEFAULT")) p.Default = Expr(",");
                sub.Params.Add(p);
            }
            while (Take(","));
            Expect(")");
        }
        if (sub.Function)
        {
            Expect("RETURN");
            sub.Return = TypeText("IS", "AS", "DETERMINISTIC", "PIPELINED", "PARALLEL_ENABLE", "RESULT_CACHE", "AUTHID");
        }
        while (W("DETERMINISTIC") || W("PIPELINED") || W("PARALLEL_ENABLE") || W("RESULT_CACHE") || W("AUTHID") || W("DEFINER") || W("CURRENT_USER")) i++;
        if (allowSpec && Take(";")) return sub;
        if (!Take("IS") && !Take("AS")) throw Fail("is as");
        // A call specification (LANGUAGE or EXTERNAL) fails to parse in this stub, whereas Oracle
        // accepts it as the body of a procedure or function.
        if (W("LANGUAGE") || W("EXTERNAL")) throw Fail("begin");
        sub.Body = new PBlock { At = P, Decls = Decls() };
        BlockRest(sub.Body);
        return sub;
    }

    private List<PDecl> Decls()
    {
        var list = new List<PDecl>();
        // Unlike Oracle PL/SQL, which accepts TYPE, SUBTYPE and CURSOR declarations, this stub
        // rejects each of them with PLS-00103 inside the loop below.
        while (P != null && !W("BEGIN") && !W("END"))
        {
            var d = new PDecl();
            if (W("PROCEDURE") || W("FUNCTION")) d.Name = (d.Sub = Sub(true)).Name;
            else if (Take("PRAGMA"))
            {
                if (Take("EXCEPTION_INIT"))
                {
                    Expect("(");
                    var at = P;
                    string n = Ident();
                    Expect(",");
                    Take("-");
                    if (P?.K != TK.Num) throw Fail("a number");
                    int code = int.Parse(T[i++].V, CultureInfo.InvariantCulture);
                    (list.FirstOrDefault(x => x.Name == n && x.Exception) ?? throw new PlsError(at, 201, "PLS-00201: identifier '" + n + "' must be declared")).Code = code;
                }
                while (P != null && !O(";")) i++;
                Expect(";");
                continue;
            }
            else if (W("TYPE") || W("SUBTYPE") || W("CURSOR")) throw Fail("a variable, constant or exception declaration (the stand-in has no types or explicit cursors)");
            else
            {
                d.Name = Ident();
                if (Take("EXCEPTION")) d.Exception = true;
                else
                {
                    d.Constant = Take("CONSTANT");
                    d.Type = TypeText(":=", "DEFAULT", "NOT");
                    // NOT NULL is consumed but never enforced. Oracle rejects such a declaration
                    // without an initial value (PLS-00218) and raises ORA-06502 when NULL is later
                    // assigned; this stub does neither.
                    if (Take("NOT")) Expect("NULL");
                    if (Take(":=") || Take("DEFAULT")) d.Init = Expr();
                }
                Expect(";");
            }
            list.Add(d);
        }
        return list;
    }

    private void BlockRest(PBlock b)
    {
        Expect("BEGIN");
        b.Body = Stmts("END", "EXCEPTION");
        if (Take("EXCEPTION"))
        {
            while (Take("WHEN"))
            {
                var names = new List<string> { Ident() };
                while (Take("OR")) names.Add(Ident());
                Expect("THEN");
                b.Handlers.Add((names, Stmts("WHEN", "END")));
            }
        }
        Expect("END");
        EndName();
    }

    private List<PStmt> Stmts(params string[] enders)
    {
        var list = new List<PStmt>();
        while (P != null && !(P.K == TK.Word && enders.Contains(P.V))) list.Add(Stmt());
        if (P == null) throw Fail(string.Join(" ", enders).ToLowerInvariant());
        return list.Count > 0 || W("EXCEPTION") ? list : throw Fail("a statement");
    }

    private PStmt Stmt()
    {
        var at = P;
        string label = null;
        if (Take("<<")) { label = Ident(); Expect(">>"); }
        string w = P?.K == TK.Word ? P.V : "";
        PStmt r;
        switch (w)
        {
            case "NULL":
                i++;
                r = new PNull();
                break;
            case "BEGIN":
            case "DECLARE":
                var b = new PBlock();
                if (Take("DECLARE")) b.Decls = Decls();
                BlockRest(b);
                r = b;
                break;
            case "IF":
                var f = new PIf();
                do
                {
                    i++;
                    var cond = Expr("THEN");
                    Expect("THEN");
                    f.Arms.Add((cond, Stmts("ELSIF", "ELSE", "END")));
                }
                while (W("ELSIF"));
                if (Take("ELSE")) f.Else = Stmts("END");
                Expect("END");
                Expect("IF");
                r = f;
                break;
            case "LOOP":
            case "WHILE":
            case "FOR":
                var l = new PLoop { Label = label };
                i++;
                if (w == "WHILE") (l.Kind, l.Cond) = (1, Expr("LOOP"));
                else if (w == "FOR")
                {
                    l.Var = Ident();
                    Expect("IN");
                    l.Reverse = Take("REVERSE");
                    if (O("(") && (NextIs("SELECT") || NextIs("WITH")))
                    {
                        int e = Lexer.Match(T, i);
                        (l.Kind, l.Query, i) = (3, new PExpr { T = T, S = i + 1, E = e }, e + 1);
                    }
                    else { (l.Kind, l.Lo) = (2, Expr("..")); Expect(".."); l.Hi = Expr("LOOP"); }
                }
                if (w != "LOOP") Expect("LOOP");
                l.Body = Stmts("END");
                Expect("END");
                Expect("LOOP");
                if (P != null && P.IsName) i++;
                r = l;
                break;
            case "EXIT":
            case "CONTINUE":
                i++;
                var x = new PExit { Continue = w == "CONTINUE" };
                if (P != null && P.IsName && !W("WHEN")) x.Label = Ident();
                if (Take("WHEN")) x.When = Expr();
                r = x;
                break;
            case "RETURN":
                i++;
                r = new PReturn { Value = O(";") ? null : Expr() };
                break;
            case "RAISE":
                i++;
                r = new PRaise { Name = O(";") ? null : Ident() };
                break;
            case "OPEN":
                i++;
                var op = new POpen { Target = Target() };
                Expect("FOR");
                op.Query = Expr();
                r = op;
                break;
            case "SELECT":
            case "WITH":
            case "INSERT":
            case "UPDATE":
            case "DELETE":
            case "MERGE":
            case "COMMIT":
            case "ROLLBACK":
            case "SAVEPOINT":
            case "SET":
            case "LOCK":
                int st = i, end = Lexer.FindTop(T, i, T.Count, k => k.O(";"));
                i = end < 0 ? T.Count : end;
                r = new PSql { Sql = new PExpr { T = T, S = st, E = i } };
                break;
            default:
                // CASE statements, GOTO, FORALL, EXECUTE IMMEDIATE, FETCH and CLOSE are all valid
                // PL/SQL statements in Oracle. This stub rejects each of them with PLS-00103.
                if (P == null || !(P.IsName || P.K == TK.Bind) || w is "END" or "CASE" or "GOTO" or "FORALL" or "EXECUTE" or "FETCH" or "CLOSE")
                    throw Fail("begin declare exit for if loop null open raise return select update while with <an identifier> <a bind variable>");
                int s0 = i;
                var names = new List<string>();
                if (P.K == TK.Bind) Target();
                else
                {
                    do names.Add(Ident());
                    while (Take("."));
                }
                if (Take(":=")) { r = new PAssign { Target = new PExpr { T = T, S = s0, E = i - 1 }, Value = Expr() }; break; }
                if (names.Count == 0) throw Fail(":=");
                var call = new PCall { Name = names.ToArray() };
                if (Take("("))
                {
                    while (!O(")"))
                    {
                        var a = new PArg();
                        if (P != null && P.IsName && NextIs("=>")) (a.Name, i) = (P.V, i + 2);
                        a.E = Expr(",");
                        call.Args.Add(a);
                        if (!Take(",")) break;
                    }
                    Expect(")");
                }
                r = call;
                break;
        }
        if (!(r is PBlock)) Expect(";");
        r.At = at;
        return r;
    }
}

internal sealed class Scope
{
    public readonly Dictionary<string, PVar> Vars = new();
    public readonly Dictionary<string, List<PSub>> Subs = new();
    public Scope Up;
}

internal sealed class PVar
{
    public object Value;
    public string Type;
    public bool Constant, Exception, Record;
    public int Code;
}

internal sealed class PkgState { public string Stamp; public Scope Scope; }
internal sealed class ExitSignal : Exception { public string Label; public bool Continue; }
internal sealed class ReturnSignal : Exception { public object Value; }

/// <summary>Checks (Check) or runs PL/SQL; supplies PL/SQL names, binds and functions to the SQL translator.</summary>
internal sealed class PlRun : IBinder, IAssign
{
    private static readonly Dictionary<string, int> Predefined = new()
    {
        ["NO_DATA_FOUND"] = 1403, ["TOO_MANY_ROWS"] = 1422, ["ZERO_DIVIDE"] = 1476, ["VALUE_ERROR"] = 6502, ["INVALID_NUMBER"] = 1722,
        ["DUP_VAL_ON_INDEX"] = 1, ["LOGIN_DENIED"] = 1017, ["PROGRAM_ERROR"] = 6501, ["NOT_LOGGED_ON"] = 1012,
    };
    private static readonly HashSet<string> Builtins = new()
    {
        "DBMS_OUTPUT.ENABLE", "DBMS_OUTPUT.DISABLE", "DBMS_OUTPUT.PUT", "DBMS_OUTPUT.PUT_LINE", "DBMS_OUTPUT.NEW_LINE",
        "DBMS_OUTPUT.GET_LINE", "DBMS_OUTPUT.GET_LINES", "RAISE_APPLICATION_ERROR",
    };

    private readonly Session S;
    private readonly IBinder m_Outer;
    private readonly string m_Package;
    public string Schema { get; }
    public readonly bool Check;
    public readonly List<PlsError> Errors = new();
    private Scope m_Scope;
    private decimal m_RowCount;
    private bool? m_Found;
    private OracleException m_Err;

    public PlRun(Session s, IBinder outer, string package, bool check, Scope scope = null, string owner = null)
    {
        (S, m_Outer, m_Package, Check, m_Scope) = (s, outer, package, check, scope ?? new Scope());
        Schema = package?.Split('.')[0] ?? owner;
    }

    // ---- names ----

    private PVar Lookup(string name)
    {
        for (var s = m_Scope; s != null; s = s.Up)
            if (s.Vars.TryGetValue(name, out var v)) return v;
        return null;
    }

    private (PSub, Scope) LookupSub(string name, int args)
    {
        for (var s = m_Scope; s != null; s = s.Up)
            if (s.Subs.TryGetValue(name, out var list)) return (list.FirstOrDefault(x => x.Params.Count >= args) ?? list[0], s);
        return (null, null);
    }

    /// <summary>What a subprogram name refers to: a builtin, a local or package subprogram, or a stored one ("OWNER.[PKG.]NAME").</summary>
    private (string Builtin, PSub Sub, Scope Scope, string Key) Resolve(string[] p, int args, bool function)
    {
        if (p.Length > 1 && p[0] == "SYS") p = p.Skip(1).ToArray();
        string joined = string.Join(".", p);
        if (Builtins.Contains(joined)) return (joined, null, null, null);
        var (sub, scope) = p.Length == 1 ? LookupSub(p[0], args) : (null, null);
        if (sub != null && (!function || sub.Function)) return (null, sub, scope, null);
        return (null, null, null, S.ResolveUnit(p, m_Package, function ? "FUNCTION" : null, Schema));
    }

    public object Bind(List<Tok> t, ref int i)
    {
        if (!Check) return m_Outer != null ? m_Outer.Bind(t, ref i) : throw Ora.E(1008).At(t[i]);
        if (i + 2 < t.Count && t[i + 1].O(".") && t[i + 2].IsName) i += 2; // :NEW.COL in triggers
        return null;
    }

    public bool Var(List<Tok> t, ref int i, out object value)
    {
        value = null;
        var k = t[i];
        if (k.V == "SQL" && i + 2 < t.Count && t[i + 1].O("%"))
        {
            string a = t[i += 2].V;
            value = Check ? null : a == "ROWCOUNT" ? m_RowCount : a == "ISOPEN" ? 0m : m_Found == null ? null : (a == "FOUND") == m_Found.Value ? 1m : 0m;
            return true;
        }
        var v = Lookup(k.V);
        if (v == null && (k.V == "SQLCODE" || k.V == "SQLERRM"))
        {
            value = Check ? null : k.V == "SQLCODE" ? SqlCode() : SqlErrm();
            return true;
        }
        if (v == null || v.Exception) return false;
        if (v.Record && i + 2 < t.Count && t[i + 1].O(".") && t[i + 2].IsName)
        {
            var f = t[i += 2];
            // A missing record field is reported here only at run time, when the record lacks the
            // key. Oracle reports PLS-00302 for an unknown field of a %ROWTYPE record when the
            // block compiles. The check pass just returns null.
            value = Check ? null : v.Value is Dictionary<string, object> rec && rec.TryGetValue(f.V, out var x) ? x
                : throw Ora.E(6550, f.Line, f.Col, "PLS-00302: component '" + f.V + "' must be declared");
        }
        else value = Check ? null : v.Value;
        return true;
    }

    private decimal SqlCode() => m_Err == null ? 0 : m_Err.Tag is PVar pv && pv.Code == 0 ? 1 : m_Err.Number == 1403 ? 100 : -m_Err.Number;

    private string SqlErrm() => m_Err == null ? "ORA-0000: normal, successful completion"
        : m_Err.Tag is PVar pv && pv.Code == 0 ? "User-Defined Exception" : m_Err.Message.Split('\n')[0];

    public string Function(string[] parts)
    {
        var r = Resolve(parts, 0, true);
        if (r.Sub == null) return r.Builtin == null ? r.Key : null;
        string key = "LOCAL:" + S.Locals.Count.ToString(CultureInfo.InvariantCulture);
        S.Locals[key] = (this, r.Sub, r.Scope);
        return key;
    }

    public void Assign(List<Tok> t, int i, object value) =>
        Assign(new PExpr { T = t, S = i, E = i + 2 < t.Count && t[i + 1].O(".") && t[i + 2].IsName ? i + 3 : i + 1 }, value);

    private void Assign(PExpr target, object value)
    {
        if (Check) return;
        var k = target.At;
        if (k.K == TK.Bind) { (m_Outer as IAssign ?? throw Ora.E(1008).At(k)).Assign(target.T, target.S, value); return; }
        var v = Lookup(k.V) ?? throw Ora.E(6550, k.Line, k.Col, "PLS-00201: identifier '" + k.V + "' must be declared");
        if (target.E - target.S == 3)
        {
            if (!(v.Value is Dictionary<string, object> rec)) v.Value = rec = new Dictionary<string, object>();
            rec[target.T[target.S + 2].V] = value;
        }
        else if (v.Constant) throw Ora.E(6550, k.Line, k.Col, "PLS-00363: expression '" + k.V + "' cannot be used as an assignment target");
        else v.Value = v.Record ? value : Coerce(v.Type, value);
    }

    private string Text(object v) => v is DateTime d ? DateFormat.Format(d, S.Nls()) : Conv.Text(v);

    /// <summary>Converts a value to a declared type, as PL/SQL assignment does.</summary>
    private object Coerce(string type, object v)
    {
        if (v == null || type == null || v is OracleRefCursor) return v;
        string u = type.ToUpperInvariant();
        // PLS_INTEGER, BINARY_INTEGER, NATURAL, POSITIVE and SIMPLE_INTEGER are treated as plain
        // INTEGER. That gives rounding only: no range limit and no sign or NOT NULL constraint.
        // Oracle raises ORA-01426 on PLS_INTEGER overflow and ORA-06502 when, for example, a
        // negative value goes into a NATURAL.
        var (t, name, len, _) = TypeInfo.Parse(u is "PLS_INTEGER" or "BINARY_INTEGER" or "NATURAL" or "POSITIVE" or "SIMPLE_INTEGER" ? "INTEGER" : u);
        try
        {
            switch (t)
            {
                case OracleDbType.Decimal:
                    decimal d = v is DateTime ? throw Ora.E(6502) : Conv.Dec(v);
                    return name is "INTEGER" or "INT" ? Math.Round(d) : d;
                case OracleDbType.Varchar2 or OracleDbType.NVarchar2 or OracleDbType.Char or OracleDbType.NChar:
                    string s = v as string ?? Text(v);
                    return len == null || s.Length <= len ? s : throw Ora.E(6502, "PL/SQL: numeric or value error: character string buffer too small");
                case OracleDbType.Date or OracleDbType.TimeStamp:
                    return v is string ds ? (Conv.TryDate(ds, out var dt) ? dt : DateFormat.Parse(ds, null, S.Nls)) : v;
            }
        }
        catch (OracleException e) when (e.Number == 1722)
        {
            throw Ora.E(6502, "PL/SQL: numeric or value error: character to number conversion error");
        }
        return v;
    }

    // ---- expressions ----

    private static object Norm(object v) => v is int or short ? Convert.ToDecimal(v, CultureInfo.InvariantCulture) : Conv.FromDbLoose(v);

    private object Eval(PExpr e)
    {
        if (Check)
        {
            var c = ParseCall(e);
            var r = c == null ? default : Resolve(c.Name, c.Args.Count, true);
            if (r.Sub != null || r.Key != null) c.Args.ForEach(a => Eval(a.E));
            else CheckSql(e, "SELECT ", null, false);
            return null;
        }
        var k = e.At;
        if (e.Single)
        {
            int j = e.S;
            if (k.K == TK.Num) return decimal.Parse(k.V, NumberStyles.Float, CultureInfo.InvariantCulture);
            if (k.K == TK.Str) return k.V.Length == 0 ? null : k.V;
            if (k.K == TK.Bind) return Norm(Bind(e.T, ref j));
            if (k.W("NULL")) return null;
            if (Var(e.T, ref j, out var v) && j == e.S) return v;
        }
        var call = ParseCall(e);
        var res = call == null ? default : Resolve(call.Name, call.Args.Count, true);
        if (res.Sub != null || res.Key != null) return Call(call, res);
        var rows = Query(e, "SELECT ", null);
        return rows.Rows.Count == 0 ? null : Norm(rows.Rows[0][0]);
    }

    /// <summary>Runs an expression in SQLite.</summary>
    private Result Query(PExpr e, string prefix, string suffix) => S.Query(e.T, e.S, e.E, this, SqlMode.Expr, prefix, suffix);

    private bool Cond(PExpr e)
    {
        if (Check) { CheckSql(e, "SELECT CASE WHEN (", ") THEN 1 ELSE 0 END", false); return false; }
        int j = e.S;
        if (e.Single && e.At.IsName && Var(e.T, ref j, out var v) && j == e.S) return v != null && (v is bool b ? b : Conv.Dec(v) != 0);
        return Conv.Dec(Query(e, "SELECT CASE WHEN (", ") THEN 1 ELSE 0 END").Rows[0][0]) == 1;
    }

    /// <summary>The call, if the expression is nothing but name[.name[.name]][(args)] and the name is no variable.</summary>
    private PCall ParseCall(PExpr e)
    {
        var t = e.T;
        int i = e.S;
        var names = new List<string>();
        while (i < e.E && t[i].IsName)
        {
            names.Add(t[i++].V);
            if (i + 1 < e.E && t[i].O(".")) i++;
            else break;
        }
        if (names.Count == 0 || names.Count > 3 || (i < e.E && !(t[i].O("(") && Lexer.Match(t, i) == e.E - 1)) || Lookup(names[0]) != null) return null;
        var call = new PCall { Name = names.ToArray(), At = e.At };
        foreach (var (s, c) in Lexer.SplitTop(t, i + 1, e.E - 1))
        {
            var a = new PArg { E = new PExpr { T = t, S = s, E = c } };
            if (c - s > 2 && t[s].IsName && t[s + 1].O("=>")) (a.Name, a.E.S) = (t[s].V, s + 2);
            call.Args.Add(a);
        }
        return call;
    }

    // ---- compile checks ----

    private void Err(Tok at, int num, string text) => Errors.Add(new PlsError(at, num, text));

    /// <summary>Prepares a statement or expression in SQLite and records the errors as Oracle reports them.</summary>
    private void CheckSql(PExpr e, string prefix, string suffix, bool sql, List<Tok> list = null)
    {
        list ??= e.Toks;
        try
        {
            S.Query(list, 0, list.Count, this, sql ? SqlMode.Dml : SqlMode.Expr, prefix, suffix, prepare: true);
        }
        catch (OracleException x)
        {
            var at = list.FirstOrDefault(k => k.Pos == x.ErrorOffset && k.Pos >= 0) ?? e.At;
            if (!sql && x.Number == 904) Err(at, 201, "PLS-00201: identifier '" + (x.Message.Split('"').ElementAtOrDefault(1) ?? at.V) + "' must be declared");
            else Err(at, x.Number, "PL/SQL: " + x.Message);
            Err(e.At, 0, sql ? "PL/SQL: SQL Statement ignored" : "PL/SQL: Statement ignored");
        }
    }

    private void Undeclared(Tok at, string name, string also = null)
    {
        Err(at, 201, "PLS-00201: identifier '" + name + "' must be declared");
        if (also != null) Err(at, 0, also);
    }

    private void CheckTarget(PExpr t)
    {
        if (t.At.K != TK.Bind && Lookup(t.At.V) == null) Undeclared(t.At, t.At.V, "PL/SQL: Statement ignored");
    }

    /// <summary>The statement's tokens without SELECT's INTO clause; the INTO targets go to <paramref name="into"/>. Null: a SELECT without INTO.</summary>
    private static List<Tok> WithoutInto(PExpr e, List<PExpr> into)
    {
        var t = e.T;
        if (!t[e.S].W("SELECT") && !t[e.S].W("WITH")) return e.Toks;
        int k = Lexer.FindTop(t, e.S, e.E, x => x.W("INTO"));
        if (k < 0) return null;
        int from = Lexer.FindTop(t, k, e.E, x => x.W("FROM"));
        from = from < 0 ? e.E : from;
        foreach (var (s, c) in Lexer.SplitTop(t, k + 1, from)) into.Add(new PExpr { T = t, S = s, E = c });
        var list = t.GetRange(e.S, k - e.S);
        list.AddRange(t.GetRange(from, e.E - from));
        return list;
    }

    // ---- blocks and statements ----

    public void Block(PBlock b)
    {
        var saved = m_Scope;
        m_Scope = new Scope { Up = saved };
        try
        {
            b.Decls.ForEach(Declare);
            if (Check)
            {
                Stmts(b.Body);
                foreach (var (names, body) in b.Handlers)
                {
                    foreach (var n in names.Where(n => n != "OTHERS" && !Predefined.ContainsKey(n) && Lookup(n)?.Exception != true)) Undeclared(body[0].At, n);
                    Stmts(body);
                }
                return;
            }
            try
            {
                Stmts(b.Body);
            }
            catch (OracleException e) when (e.Number != 1013 && b.Handlers.Any(h => h.Names.Any(n => Matches(n, e))))
            {
                var prev = m_Err;
                m_Err = e;
                try
                {
                    Stmts(b.Handlers.First(h => h.Names.Any(n => Matches(n, e))).Body);
                }
                finally
                {
                    m_Err = prev;
                }
            }
        }
        finally
        {
            m_Scope = saved;
        }
    }

    private bool Matches(string name, OracleException e)
    {
        if (name == "OTHERS") return true;
        if (Predefined.TryGetValue(name, out int code)) return e.Number == code;
        var v = Lookup(name);
        return v != null && (e.Tag == v || (v.Code != 0 && Math.Abs(v.Code) == e.Number));
    }

    public void Declare(PDecl d)
    {
        if (d.Sub != null)
        {
            if (!m_Scope.Subs.TryGetValue(d.Name, out var list)) m_Scope.Subs[d.Name] = list = new List<PSub>();
            list.RemoveAll(x => x.Body == null && x.Params.Count == d.Sub.Params.Count);
            list.Add(d.Sub);
            if (Check && d.Sub.Body != null) Invoke(d.Sub, m_Scope, new Dictionary<int, object>(), out _);
            return;
        }
        var v = new PVar { Type = d.Type, Constant = d.Constant, Exception = d.Exception, Code = d.Code, Record = d.Type?.ToUpperInvariant().EndsWith("%ROWTYPE") == true };
        if (d.Init != null) v.Value = Coerce(v.Type, Eval(d.Init));
        m_Scope.Vars[d.Name] = v;
    }

    private void Stmts(List<PStmt> list)
    {
        foreach (var st in list)
        {
            if (Check) { CheckStmt(st); continue; }
            S.CheckCancel();
            try
            {
                Exec(st);
            }
            catch (OracleException e) when (e.Line == 0)
            {
                e.Line = st.At?.Line ?? 0;
                throw;
            }
        }
    }

    private void CheckStmt(PStmt st)
    {
        switch (st)
        {
            case PAssign a:
                CheckTarget(a.Target);
                Eval(a.Value);
                break;
            case PIf f:
                foreach (var (c, body) in f.Arms) { Cond(c); Stmts(body); }
                if (f.Else != null) Stmts(f.Else);
                break;
            case PLoop l:
                var saved = m_Scope;
                m_Scope = new Scope { Up = saved };
                if (l.Kind == 1) Cond(l.Cond);
                if (l.Kind == 2) { Eval(l.Lo); Eval(l.Hi); }
                if (l.Kind == 3) CheckSql(l.Query, null, null, true);
                if (l.Var != null) m_Scope.Vars[l.Var] = new PVar { Record = l.Kind == 3, Constant = true };
                Stmts(l.Body);
                m_Scope = saved;
                break;
            case PExit x when x.When != null:
                Cond(x.When);
                break;
            case PSql q:
                var into = new List<PExpr>();
                var list = WithoutInto(q.Sql, into);
                if (list == null) { Err(st.At, 428, "PLS-00428: an INTO clause is expected in this SELECT statement"); break; }
                into.ForEach(CheckTarget);
                int ret = Lexer.FindTop(list, 0, list.Count, k => k.W("RETURNING") || k.W("RETURN"));
                // Only SELECT, WITH, INSERT, UPDATE and DELETE are prepared during the check pass.
                // Errors in MERGE, LOCK TABLE and the other statements surface only when the
                // statement runs, whereas Oracle checks static SQL of these kinds when the unit
                // compiles.
                if (list[0].V is "SELECT" or "WITH" or "INSERT" or "UPDATE" or "DELETE") CheckSql(q.Sql, null, null, true, ret < 0 ? list : list.GetRange(0, ret));
                break;
            case PCall c:
                var r = Resolve(c.Name, c.Args.Count, false);
                string fn = r.Sub?.Function == true ? c.Name.Last() : r.Key != null && S.ResolveUnit(c.Name, m_Package, "FUNCTION", Schema) == r.Key ? r.Key : null;
                if (r.Builtin == null && r.Sub == null && r.Key == null) Undeclared(st.At, string.Join(".", c.Name), "PL/SQL: Statement ignored");
                else if (fn != null) Err(st.At, 221, "PLS-00221: '" + c.Name.Last() + "' is not a procedure or is undefined");
                else if (r.Key != null && Status(r.Key) == "INVALID") Err(st.At, 905, "PLS-00905: object " + string.Join(".", r.Key.Split('.').Take(2)) + " is invalid");
                else { c.Args.ForEach(a => Eval(a.E)); break; }
                if (fn != null || r.Key != null) Err(st.At, 0, "PL/SQL: Statement ignored");
                break;
            case POpen o:
                CheckTarget(o.Target);
                CheckSql(o.Query, null, null, true);
                break;
            case PReturn rt when rt.Value != null:
                Eval(rt.Value);
                break;
            case PRaise rs when rs.Name != null && !Predefined.ContainsKey(rs.Name) && Lookup(rs.Name)?.Exception != true:
                Undeclared(st.At, rs.Name);
                break;
            case PBlock b:
                Block(b);
                break;
        }
    }

    private string Status(string key)
    {
        var p = key.Split('.');
        return S.Scalar("SELECT STATUS FROM " + S.Alias(p[0]) + ".\"STANDIN$OBJECTS\" WHERE OBJECT_NAME = @p0 AND OBJECT_TYPE IN ('PROCEDURE','FUNCTION','PACKAGE')", p[1]) as string;
    }

    private void Exec(PStmt st)
    {
        switch (st)
        {
            case PAssign a:
                Assign(a.Target, Eval(a.Value));
                break;
            case PIf f:
                var arm = f.Arms.FirstOrDefault(x => Cond(x.Cond));
                Stmts(arm.Body ?? f.Else ?? new List<PStmt>());
                break;
            case PLoop l:
                Loop(l);
                break;
            case PExit x:
                if (x.When == null || Cond(x.When)) throw new ExitSignal { Label = x.Label, Continue = x.Continue };
                break;
            case PSql q:
                var into = new List<PExpr>();
                var r = S.Run(null, WithoutInto(q.Sql, into), this, false);
                if (into.Count > 0)
                {
                    if (r.Rows.Count != 1) throw Ora.E(r.Rows.Count == 0 ? 1403 : 1422);
                    var rec = into.Count == 1 && into[0].Single && into[0].At.K != TK.Bind ? Lookup(into[0].At.V) : null;
                    if (rec?.Record == true) rec.Value = Record(r, r.Rows[0]);
                    else if (into.Count != r.Cols.Count) throw Ora.E(6550, st.At.Line, st.At.Col, into.Count > r.Cols.Count ? "PLS-00495: too many INTO variables" : "ORA-00947: not enough values");
                    else for (int k = 0; k < into.Count; k++) Assign(into[k], Norm(r.Rows[0][k]));
                }
                m_RowCount = into.Count > 0 ? 1 : Math.Max(0, r.Affected);
                m_Found = m_RowCount > 0;
                break;
            case PCall c:
                Call(c, Resolve(c.Name, c.Args.Count, false));
                break;
            case POpen o:
                Assign(o.Target, new OracleRefCursor(S.Run(null, o.Query.Toks, this, true)));
                break;
            case PReturn rt:
                throw new ReturnSignal { Value = rt.Value == null ? null : Eval(rt.Value) };
            case PRaise rs:
                // A bare RAISE outside an exception handler is caught only when it executes.
                // Oracle rejects it with PLS-00367 at compile time, before the block runs.
                if (rs.Name == null) throw m_Err ?? Ora.E(6550, st.At.Line, st.At.Col, "PLS-00367: a RAISE statement with no exception name must be inside an exception handler");
                if (Predefined.TryGetValue(rs.Name, out int code)) throw Ora.E(code);
                var ev = Lookup(rs.Name);
                int n = Math.Abs(ev.Code);
                throw new OracleException(n != 0 ? n : 6510, Ora.Msg(n != 0 ? n : 6510)) { Tag = ev };
            case PBlock b:
                Block(b);
                break;
        }
    }

    private static Dictionary<string, object> Record(Result r, object[] row)
    {
        var d = new Dictionary<string, object>();
        for (int i = 0; i < r.Cols.Count; i++) d[r.Cols[i].Name.ToUpperInvariant()] = Norm(row[i]);
        return d;
    }

    private void Loop(PLoop l)
    {
        var saved = m_Scope;
        m_Scope = new Scope { Up = saved };
        var lv = l.Var == null ? null : m_Scope.Vars[l.Var] = new PVar { Record = l.Kind == 3 };
        bool Body()
        {
            S.CheckCancel();
            try
            {
                Stmts(l.Body);
            }
            catch (ExitSignal x) when (x.Label == null || x.Label == l.Label)
            {
                return x.Continue;
            }
            return true;
        }
        try
        {
            if (l.Kind == 0) while (Body()) { }
            if (l.Kind == 1) while (Cond(l.Cond) && Body()) { }
            if (l.Kind == 2)
            {
                var (lo, hi) = (Eval(l.Lo), Eval(l.Hi));
                decimal a = Math.Round(Conv.Dec(lo)), b = Math.Round(Conv.Dec(hi));
                for (decimal i = l.Reverse ? b : a; l.Reverse ? i >= a : i <= b; i += l.Reverse ? -1 : 1)
                {
                    lv.Value = i;
                    if (!Body()) break;
                }
            }
            if (l.Kind == 3)
            {
                var r = S.Run(null, l.Query.Toks, this, false);
                foreach (var row in r.Rows)
                {
                    lv.Value = Record(r, row);
                    if (!Body()) break;
                }
            }
        }
        finally
        {
            m_Scope = saved;
        }
    }

    // ---- calls ----

    private object Call(PCall c, (string Builtin, PSub Sub, Scope Scope, string Key) r)
    {
        if (r.Builtin != null) return Builtin(r.Builtin, c.Args);
        var (callee, sub, scope) = r.Sub != null ? (this, r.Sub, r.Scope) : Stored(S, r.Key, c.Args.Count);
        var ins = new Dictionary<int, object>();
        var outs = new Dictionary<int, PExpr>();
        for (int k = 0; k < c.Args.Count; k++)
        {
            var a = c.Args[k];
            int f = a.Name == null ? k : sub.Params.FindIndex(p => p.Name == a.Name);
            if (f < 0 || f >= sub.Params.Count) throw Ora.E(6550, c.At?.Line ?? 1, c.At?.Col ?? 1, "PLS-00306: wrong number or types of arguments in call to '" + sub.Name + "'");
            if (sub.Params[f].Mode != "OUT") ins[f] = Eval(a.E);
            if (sub.Params[f].Mode != "IN") outs[f] = a.E;
        }
        object ret;
        object[] values;
        try
        {
            ret = callee.Invoke(sub, scope, ins, out values);
        }
        catch (OracleException e) when (r.Key != null)
        {
            e.Trace.Add("ORA-06512: at \"" + r.Key + "\", line " + e.Line);
            e.Line = 0;
            throw;
        }
        foreach (var o in outs) Assign(o.Value, values[o.Key]);
        return ret;
    }

    /// <summary>Runs a subprogram with argument values by formal position; returns the function result and the final parameter values.</summary>
    public object Invoke(PSub sub, Scope parent, Dictionary<int, object> args, out object[] values)
    {
        var saved = m_Scope;
        var sc = m_Scope = new Scope { Up = parent };
        try
        {
            for (int k = 0; k < sub.Params.Count; k++)
            {
                var p = sub.Params[k];
                object v = args.TryGetValue(k, out var given) ? given : p.Default != null ? Eval(p.Default)
                    : p.Mode == "OUT" || Check ? null : throw Ora.E(6550, 1, 1, "PLS-00306: wrong number or types of arguments in call to '" + sub.Name + "'");
                sc.Vars[p.Name] = new PVar { Value = Coerce(p.Type, v), Type = p.Type, Constant = p.Mode == "IN", Record = p.Type.ToUpperInvariant().EndsWith("%ROWTYPE") };
            }
            object ret = null;
            try
            {
                Block(sub.Body);
                if (sub.Function && !Check) throw Ora.E(6503, "PL/SQL: Function returned without value");
            }
            catch (ReturnSignal rs)
            {
                ret = sub.Function ? Coerce(sub.Return, rs.Value) : null;
            }
            values = sub.Params.Select(p => sc.Vars[p.Name].Value).ToArray();
            return ret;
        }
        finally
        {
            m_Scope = saved;
        }
    }

    /// <summary>The runner, subprogram and scope of a stored procedure or function ("OWNER.NAME" or "OWNER.PKG.NAME").</summary>
    public static (PlRun, PSub, Scope) Stored(Session s, string key, int args)
    {
        var p = key.Split('.');
        if (p.Length == 2)
            return (new PlRun(s, null, null, false, owner: p[0]), (PlSql.Load(s, p[0], p[1], "PROCEDURE") ?? PlSql.Load(s, p[0], p[1], "FUNCTION") ?? throw Ora.E(4043, key)).Sub, null);
        var run = new PlRun(s, null, p[0] + "." + p[1], false, PlSql.Package(s, p[0], p[1]).Scope);
        var (sub, scope) = run.LookupSub(p[2], args);
        return sub?.Body != null ? (run, sub, scope) : throw Ora.E(6550, 1, 1, "PLS-00302: component '" + p[2] + "' must be declared");
    }

    private object Builtin(string name, List<PArg> args)
    {
        object A(int k) => k < args.Count ? Eval(args[k].E) : null;
        var o = S.Output;
        switch (name)
        {
            case "DBMS_OUTPUT.ENABLE": o.Enable(args.Count == 0 ? 20000m : A(0)); break;
            case "DBMS_OUTPUT.DISABLE": o.Disable(); break;
            case "DBMS_OUTPUT.PUT": o.Put(Text(A(0)), false); break;
            case "DBMS_OUTPUT.PUT_LINE": o.Put(Text(A(0)), true); break;
            case "DBMS_OUTPUT.NEW_LINE": o.Put("", true); break;
            case "DBMS_OUTPUT.GET_LINE":
                var one = o.Take(1);
                Assign(args[0].E, one.FirstOrDefault());
                Assign(args[1].E, one.Count > 0 ? 0m : 1m);
                break;
            case "DBMS_OUTPUT.GET_LINES":
                var lines = o.Take((int)Conv.Dec(A(1) ?? 0m));
                Assign(args[0].E, lines.ToArray());
                Assign(args[1].E, (decimal)lines.Count);
                break;
            default:
                int n = (int)Conv.Dec(A(0));
                // Only the first two arguments are used. RAISE_APPLICATION_ERROR's third,
                // keep_errors, is ignored, so the error stack is never kept as Oracle does when it
                // is TRUE.
                throw n > -20000 || n < -20999 ? Ora.E(21000, n) : new OracleException(-n, Ora.Msg(-n, Text(A(1))));
        }
        return null;
    }
}

/// <summary>Entry points: anonymous blocks, CREATE of stored units, DROP, calls from SQL and from commands.</summary>
internal static class PlSql
{
    private static OracleException Compile6550(List<PlsError> errors) =>
        new OracleException(6550, string.Join("\n", errors.Select(x => Ora.Msg(6550, x.Line, x.Col, x.Text))), errors[0].Pos);

    public static Result RunBlock(Session s, string text, List<Tok> t, IBinder outer)
    {
        PBlock b;
        try
        {
            b = new PlParser(t).AnonBlock();
        }
        catch (PlsError e)
        {
            throw Compile6550(new List<PlsError> { e });
        }
        var check = new PlRun(s, outer, null, true);
        check.Block(b);
        if (check.Errors.Count > 0) throw Compile6550(check.Errors);
        // a failing block undoes its own work (Oracle's implicit savepoint)
        bool had = s.InTx;
        long epoch = s.TxEpoch;
        if (had) s.X("SAVEPOINT STANDIN_BLOCK");
        try
        {
            new PlRun(s, outer, null, false).Block(b);
            if (had && s.InTx && s.TxEpoch == epoch) s.X("RELEASE STANDIN_BLOCK");
        }
        catch (ReturnSignal)
        {
        }
        catch (OracleException e)
        {
            if (s.InTx && s.TxEpoch == epoch && e.Number != 3113)
            {
                if (!had) s.Rollback();
                else s.X("ROLLBACK TO STANDIN_BLOCK; RELEASE STANDIN_BLOCK");
            }
            if (e.Number == 1013 || e.Number == 6550 && e.Line == 0) throw;
            e.Trace.Add("ORA-06512: at line " + e.Line);
            throw new OracleException(e.Number, e.Message + "\n" + string.Join("\n", e.Trace), e.ErrorOffset);
        }
        finally
        {
            s.Locals.Clear();
        }
        return Session.Done();
    }

    /// <summary>CREATE [OR REPLACE] PROCEDURE/FUNCTION/PACKAGE [BODY]/TRIGGER: stores the source, checks it, records errors (ORA-24344 as info message).</summary>
    public static Result Compile(Session s, string text, List<Tok> t, int k, bool replace)
    {
        string kind = t[k].V;
        int n = k + 1;
        if (kind == "PACKAGE" && n < t.Count && t[n].W("BODY")) (kind, n) = ("PACKAGE BODY", n + 1);
        if (n >= t.Count || !t[n].IsName) throw Ora.E(900).At(n < t.Count ? t[n] : t[k]);
        string owner = s.User, name = t[n].V, source = text.Substring(t[k].Pos);
        if (n + 2 < t.Count && t[n + 1].O(".") && t[n + 2].IsName)
            (owner, name, source) = (t[n].V, t[n + 2].V, text.Substring(t[k].Pos, t[n].Pos - t[k].Pos) + text.Substring(t[n + 2].Pos));
        if (!s.Schemas.ContainsKey(owner)) throw Ora.E(1918, owner);
        source = source.TrimEnd();
        if (source.EndsWith("/") && source[..^1].TrimEnd().EndsWith(";")) source = source[..^1].TrimEnd();
        string existing = kind is "PACKAGE BODY" or "TRIGGER"
            ? s.Scalar("SELECT OBJECT_TYPE FROM " + s.Alias(owner) + ".\"STANDIN$OBJECTS\" WHERE OBJECT_NAME = @p0 AND OBJECT_TYPE = @p1", name, kind) as string
            : s.ObjectType(owner, name);
        if (existing != null && (!replace || existing != kind)) throw Ora.E(955).At(t[n]);
        PUnit unit = null;
        var errors = new List<PlsError>();
        try
        {
            unit = new PlParser(Lexer.Tokenize(source)).Unit();
        }
        catch (PlsError e)
        {
            errors.Add(e);
        }
        if (unit?.Kind == "TRIGGER" && (!s.Schemas.ContainsKey(unit.TrgOwner ?? owner) || s.ObjectType(unit.TrgOwner ?? owner, unit.TrgTable) == null))
            throw Ora.E(942).At(Ora.Find(t, unit.TrgTable));
        if (unit != null) errors.AddRange(CheckUnit(s, owner, unit));
        Forget(s, owner, name, kind);
        string a = s.Alias(owner);
        var lines = source.Split('\n');
        for (int i = 0; i < lines.Length; i++)
            s.X("INSERT INTO " + a + ".\"STANDIN$SOURCE\" VALUES (@p0, @p1, @p2, @p3)", name, kind, i + 1, lines[i] + (i + 1 < lines.Length ? "\n" : ""));
        for (int i = 0; i < errors.Count; i++)
            s.X("INSERT INTO " + a + ".\"STANDIN$ERRORS\" VALUES (@p0, @p1, @p2, @p3, @p4, @p5, 'ERROR', @p6)", name, kind, i + 1, errors[i].Line, errors[i].Col, errors[i].Text, errors[i].Num);
        if (unit != null) Describe(s, a, owner, name, unit);
        s.Touch(owner, name, kind, errors.Count > 0 ? "INVALID" : "VALID");
        if (errors.Count > 0) s.Conn.RaiseInfo(Ora.Msg(24344));
        return Session.Done();
    }

    private static List<PlsError> CheckUnit(Session s, string owner, PUnit u)
    {
        var run = new PlRun(s, null, u.Kind.StartsWith("PACKAGE") ? owner + "." + u.Name : null, true, owner: owner);
        if (u.Kind == "PACKAGE") u.Decls.ForEach(run.Declare);
        else if (u.Kind == "PACKAGE BODY")
        {
            var spec = Load(s, owner, u.Name, "PACKAGE", true);
            if (spec == null)
                return new List<PlsError> { new(null, 201, "PLS-00201: identifier '" + u.Name + "' must be declared"), new(null, 0, "PL/SQL: Compilation unit analysis terminated") };
            spec.Decls.ForEach(run.Declare);
            u.Decls.ForEach(run.Declare);
            if (u.Init != null) run.Block(u.Init);
        }
        else run.Invoke(u.Sub, null, new Dictionary<int, object>(), out _);
        return run.Errors;
    }

    /// <summary>Rows of ALL_PROCEDURES, ALL_ARGUMENTS and ALL_TRIGGERS for a unit.</summary>
    private static void Describe(Session s, string a, string owner, string name, PUnit u)
    {
        void Proc(string proc, string type, int id, string kind) => s.X("INSERT INTO " + a + ".\"STANDIN$PROCEDURES\" VALUES (@p0, @p1, @p2, @p3, @p4)", name, proc, type, id, kind);
        void Arg(string pkg, PSub sub, int id, string arg, int pos, int seq, string type, string mode, bool def)
        {
            string t = type.ToUpperInvariant();
            string dt = t.EndsWith("%ROWTYPE") ? "PL/SQL RECORD" : t.EndsWith("%TYPE") ? "UNDEFINED" : t is "PLS_INTEGER" or "BINARY_INTEGER" ? "PL/SQL PLS_INTEGER"
                : t == "BOOLEAN" ? "PL/SQL BOOLEAN" : t == "SYS_REFCURSOR" ? "REF CURSOR" : (string)TypeInfo.Part(t, "T");
            s.X("INSERT INTO " + a + ".\"STANDIN$ARGUMENTS\" (OBJECT_NAME, PACKAGE_NAME, SUBPROGRAM_ID, ARGUMENT_NAME, POSITION, SEQUENCE, DATA_TYPE, DEFAULTED, IN_OUT, PLS_TYPE) " +
                "VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9)", pkg == null ? name : sub.Name, pkg, id, arg, pos, seq, dt, def ? "Y" : "N", mode, t.Split('(')[0]);
        }
        void Args(PSub sub, string pkg, int id)
        {
            int seq = 1;
            if (sub.Function) Arg(pkg, sub, id, null, 0, seq++, sub.Return, "OUT", false);
            for (int k = 0; k < sub.Params.Count; k++) Arg(pkg, sub, id, sub.Params[k].Name, k + 1, seq++, sub.Params[k].Type, sub.Params[k].Mode, sub.Params[k].Default != null);
        }
        if (u.Kind is "PROCEDURE" or "FUNCTION") { Proc(null, u.Kind, 1, u.Kind); Args(u.Sub, null, 1); }
        else if (u.Kind == "PACKAGE")
        {
            Proc(null, "PACKAGE", 0, null);
            int id = 1;
            foreach (var sub in u.Decls.Where(d => d.Sub != null).Select(d => d.Sub))
            {
                Proc(sub.Name, "PACKAGE", id, sub.Function ? "FUNCTION" : "PROCEDURE");
                Args(sub, name, id++);
            }
        }
        else if (u.Kind == "TRIGGER")
        {
            Proc(null, "TRIGGER", 1, null);
            s.X("INSERT INTO " + a + ".\"STANDIN$TRIGGERS\" VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6)", name, u.TrgTiming + (u.TrgRow ? " EACH ROW" : " STATEMENT"),
                u.TrgEvents, u.TrgOwner ?? owner, u.TrgTable, u.TrgWhen, name + " " + u.TrgTiming + " " + u.TrgEvents + " ON " + u.TrgTable);
        }
    }

    private static void Forget(Session s, string owner, string name, string kind)
    {
        string a = s.Alias(owner);
        s.X("DELETE FROM " + a + ".\"STANDIN$SOURCE\" WHERE NAME = @p0 AND TYPE = @p1; DELETE FROM " + a + ".\"STANDIN$ERRORS\" WHERE NAME = @p0 AND TYPE = @p1", name, kind);
        if (kind != "PACKAGE BODY")
            s.X("DELETE FROM " + a + ".\"STANDIN$PROCEDURES\" WHERE OBJECT_NAME = @p0; DELETE FROM " + a + ".\"STANDIN$TRIGGERS\" WHERE TRIGGER_NAME = @p0; " +
                "DELETE FROM " + a + ".\"STANDIN$ARGUMENTS\" WHERE (PACKAGE_NAME IS NULL AND OBJECT_NAME = @p0) OR PACKAGE_NAME = @p0", name);
        s.PackageState.Remove(owner + "." + name);
    }

    public static bool Drop(Session s, string owner, string name, string kind)
    {
        int n = 0;
        foreach (var k in kind == "PACKAGE" ? new[] { "PACKAGE", "PACKAGE BODY" } : new[] { kind })
        {
            n += s.Forget(owner, name, k);
            Forget(s, owner, name, k);
        }
        return n > 0;
    }

    /// <summary>The parsed stored unit or null; an INVALID one raises PLS-00905 unless <paramref name="any"/>.</summary>
    public static PUnit Load(Session s, string owner, string name, string kind, bool any = false)
    {
        if (!s.Schemas.ContainsKey(owner)) return null;
        string a = s.Alias(owner);
        var o = s.Q("SELECT STATUS, LAST_DDL_TIME FROM " + a + ".\"STANDIN$OBJECTS\" WHERE OBJECT_NAME = @p0 AND OBJECT_TYPE = @p1", name, kind);
        if (o.Count == 0) return null;
        if ((string)o[0][0] == "INVALID" && !any) throw Ora.E(6550, 1, 1, "PLS-00905: object " + owner + "." + name + " is invalid");
        string key = owner + "." + kind + "." + name, stamp = o[0][1] + "/" + o[0][0];
        if (s.Units.TryGetValue(key, out var c) && c.Stamp == stamp) return c.Unit;
        string src = string.Concat(s.Q("SELECT TEXT FROM " + a + ".\"STANDIN$SOURCE\" WHERE NAME = @p0 AND TYPE = @p1 ORDER BY LINE", name, kind).Select(r => (string)r[0]));
        try
        {
            s.Units[key] = (stamp, new PlParser(Lexer.Tokenize(src)).Unit());
        }
        catch (PlsError e)
        {
            throw Ora.E(6550, e.Line, e.Col, e.Text);
        }
        return s.Units[key].Unit;
    }

    /// <summary>The session's state of a package: spec and body declarations, initialised once per compilation.</summary>
    public static PkgState Package(Session s, string owner, string name)
    {
        var spec = Load(s, owner, name, "PACKAGE") ?? throw Ora.E(6550, 1, 1, "PLS-00201: identifier '" + owner + "." + name + "' must be declared");
        var body = Load(s, owner, name, "PACKAGE BODY") ?? throw Ora.E(4067, "package body \"" + owner + "." + name + "\"");
        string key = owner + "." + name, stamp = s.Units[owner + ".PACKAGE." + name].Stamp + "|" + s.Units[owner + ".PACKAGE BODY." + name].Stamp;
        // When either stamp changes, the package state is silently rebuilt and initialised again.
        // Oracle instead raises ORA-04068 on the first call after a recompile discards a session's
        // existing package state.
        if (s.PackageState.TryGetValue(key, out var o) && o is PkgState st && st.Stamp == stamp) return st;
        s.PackageState[key] = st = new PkgState { Stamp = stamp, Scope = new Scope() };
        var run = new PlRun(s, null, key, false, st.Scope);
        spec.Decls.ForEach(run.Declare);
        body.Decls.ForEach(run.Declare);
        if (body.Init != null) run.Block(body.Init);
        return st;
    }

    /// <summary>A stored or local function called from SQL (STANDIN_CALL).</summary>
    public static object CallFunction(Session s, string key, object[] args)
    {
        var ins = Enumerable.Range(0, args.Length).ToDictionary(i => i, i => Conv.FromDbLoose(args[i]));
        var (run, sub, scope) = s.Locals.TryGetValue(key, out var local) ? ((PlRun, PSub, Scope))local : PlRun.Stored(s, key, args.Length);
        return run.Invoke(sub, scope, ins, out _);
    }

    /// <summary>CommandType.StoredProcedure: calls the named unit with the command's parameters (ReturnValue = function result).</summary>
    public static Result CallCommand(Session s, OracleCommand cmd)
    {
        var map = new Dictionary<string, OracleParameter>();
        var ps = cmd.Parameters.Cast<OracleParameter>().ToList();
        var ret = ps.FirstOrDefault(p => p.Direction == ParameterDirection.ReturnValue);
        var args = new List<string>();
        foreach (var p in ps.Where(p => p != ret))
        {
            string pn = "P" + args.Count.ToString(CultureInfo.InvariantCulture), formal = p.ParameterName.TrimStart(':');
            map[pn] = p;
            args.Add((cmd.BindByName && formal.Length > 0 ? formal + " => " : "") + ":" + pn);
        }
        if (ret != null) map["R0"] = ret;
        string text = "BEGIN " + (ret != null ? ":R0 := " : "") + cmd.CommandText.Trim() + (args.Count > 0 ? "(" + string.Join(", ", args) + ")" : "") + "; END;";
        return RunBlock(s, text, Lexer.Tokenize(text), new CommandBinds(s, map));
    }
}
