// Stand-in for ODP.NET and the Oracle database, used because neither can be had here.
// Splits Oracle SQL and PL/SQL text into tokens, and turns an Oracle SQL statement into SQLite SQL:
// binds, upper-case names, schema qualifiers, Oracle functions, sequences, '||', DDL types, column labels.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Oracle.ManagedDataAccess.Client;
internal enum TK { Word, Quoted, Str, Num, Bind, Op }

/// <summary>One token: words are upper-cased, quoted names and strings keep their text.</summary>
internal sealed class Tok
{
    public TK K;
    public string V;
    public int Pos = -1, End = -1, Line, Col;
    public bool Syn;

    public bool W(string w) => K == TK.Word && V == w;
    public bool O(string o) => K == TK.Op && V == o;
    public bool IsName => K == TK.Word || K == TK.Quoted;
    public override string ToString() => K switch
    {
        TK.Str => "'" + V + "'",
        TK.Quoted => "\"" + V + "\"",
        TK.Bind => ":" + V,
        _ => V
    };
    public static Tok S(TK k, string v) => new Tok { K = k, V = v, Syn = true };
}

internal static class Lexer
{
    private static readonly string[] TwoCharOps = { ":=", "=>", "||", "<>", "!=", "^=", "~=", ">=", "<=", "..", "**", "<<", ">>" };

    private static bool IsWordChar(char c) => char.IsLetterOrDigit(c) || c == '_' || c == '$' || c == '#';

    public static List<Tok> Tokenize(string s)
    {
        var lines = new List<int> { 0 };
        for (int k = 0; k < s.Length; k++)
        {
            if (s[k] == '\n') lines.Add(k + 1);
        }
        var list = new List<Tok>();
        int i = 0;
        while (i < s.Length)
        {
            char c = s[i];
            char n = i + 1 < s.Length ? s[i + 1] : '\0';
            if (char.IsWhiteSpace(c)) { i++; continue; }
            if (c == '-' && n == '-')
            {
                while (i < s.Length && s[i] != '\n') i++;
                continue;
            }
            if (c == '/' && n == '*')
            {
                int e = s.IndexOf("*/", i + 2, StringComparison.Ordinal);
                i = e < 0 ? s.Length : e + 2;
                continue;
            }
            var t = new Tok { Pos = i };
            int ln = lines.BinarySearch(i);
            ln = ln >= 0 ? ln : ~ln - 1;
            t.Line = ln + 1;
            t.Col = i - lines[ln] + 1;
            if ((c == 'q' || c == 'Q') && n == '\'' && i + 2 < s.Length)
            {
                char open = s[i + 2];
                char close = open switch { '[' => ']', '{' => '}', '(' => ')', '<' => '>', _ => open };
                int e = i + 3;
                while (e + 1 < s.Length && !(s[e] == close && s[e + 1] == '\'')) e++;
                if (e + 1 >= s.Length) throw Ora.E(1756, "quoted string not properly terminated").At(t);
                t.K = TK.Str;
                t.V = s.Substring(i + 3, e - i - 3);
                i = e + 2;
            }
            else if ((c == 'n' || c == 'N') && n == '\'') { i++; t.K = TK.Str; t.V = ReadString(s, ref i, t); }
            else if (c == '\'') { t.K = TK.Str; t.V = ReadString(s, ref i, t); }
            else if (c == '"')
            {
                int e = s.IndexOf('"', i + 1);
                if (e < 0) throw Ora.E(1740, "missing double quote in identifier").At(t);
                t.K = TK.Quoted;
                t.V = s.Substring(i + 1, e - i - 1);
                i = e + 1;
            }
            else if (char.IsLetter(c))
            {
                int st = i;
                while (i < s.Length && IsWordChar(s[i])) i++;
                t.K = TK.Word;
                t.V = s.Substring(st, i - st).ToUpperInvariant();
            }
            else if (char.IsDigit(c) || (c == '.' && char.IsDigit(n)))
            {
                int st = i;
                while (i < s.Length && char.IsDigit(s[i])) i++;
                if (i < s.Length && s[i] == '.' && (i + 1 >= s.Length || s[i + 1] != '.'))
                {
                    i++;
                    while (i < s.Length && char.IsDigit(s[i])) i++;
                }
                if (i + 1 < s.Length && (s[i] == 'e' || s[i] == 'E') && (char.IsDigit(s[i + 1]) || ((s[i + 1] == '+' || s[i + 1] == '-') && i + 2 < s.Length && char.IsDigit(s[i + 2]))))
                {
                    i += 2;
                    while (i < s.Length && char.IsDigit(s[i])) i++;
                }
                // A suffix f, F, d or D after a number does not become part of the number token,
                // so 1.5f lexes as the number 1.5 followed by the word F. Oracle reads 1.5f as a
                // BINARY_FLOAT literal and 2d as a BINARY_DOUBLE literal.
                t.K = TK.Num;
                t.V = s.Substring(st, i - st);
            }
            else if (c == ':' && (IsWordChar(n) || n == '"'))
            {
                t.K = TK.Bind;
                if (n == '"')
                {
                    int e = s.IndexOf('"', i + 2);
                    e = e < 0 ? s.Length : e;
                    t.V = s.Substring(i + 2, e - i - 2);
                    i = Math.Min(s.Length, e + 1);
                }
                else
                {
                    int st = ++i;
                    while (i < s.Length && IsWordChar(s[i])) i++;
                    t.V = s.Substring(st, i - st).ToUpperInvariant();
                }
            }
            else
            {
                t.K = TK.Op;
                string two = i + 1 < s.Length ? s.Substring(i, 2) : null;
                t.V = two != null && Array.IndexOf(TwoCharOps, two) >= 0 ? two : c.ToString();
                i += t.V.Length;
            }
            t.End = i;
            list.Add(t);
        }
        return list;
    }

    private static string ReadString(string s, ref int i, Tok t)
    {
        var sb = new StringBuilder();
        i++;
        while (true)
        {
            if (i >= s.Length) throw Ora.E(1756, "quoted string not properly terminated").At(t);
            if (s[i] == '\'')
            {
                if (i + 1 < s.Length && s[i + 1] == '\'') { sb.Append('\''); i += 2; continue; }
                i++;
                return sb.ToString();
            }
            sb.Append(s[i++]);
        }
    }

    public static int Match(List<Tok> t, int i)
    {
        int d = 0;
        for (; i < t.Count; i++)
        {
            if (t[i].O("(")) d++;
            else if (t[i].O(")") && --d == 0) return i;
        }
        return t.Count - 1;
    }

    public static int FindTop(List<Tok> t, int from, int to, Func<Tok, bool> test)
    {
        int d = 0, cases = 0;
        for (int i = from; i < to; i++)
        {
            var k = t[i];
            if (d == 0 && cases == 0 && test(k)) return i;
            if (k.O("(")) d++;
            else if (k.O(")")) d--;
            else if (k.W("CASE")) cases++;
            else if (k.W("END") && cases > 0) cases--;
        }
        return -1;
    }

    /// <summary>The ranges [S, E) of t[from..to) between its top-level commas.</summary>
    public static IEnumerable<(int S, int E)> SplitTop(List<Tok> t, int from, int to)
    {
        for (int s = from; s < to;)
        {
            int c = FindTop(t, s, to, k => k.O(","));
            c = c < 0 ? to : c;
            yield return (s, c);
            s = c + 1;
        }
    }
}

/// <summary>Supplies bind values, PL/SQL variables and stored functions to the translator.</summary>
internal interface IBinder
{
    /// <summary>Value of the Oracle bind at t[i] (may consume more tokens, e.g. :NEW.COL).</summary>
    object Bind(List<Tok> t, ref int i);

    /// <summary>If t[i] names a PL/SQL variable (record field, SQL%ROWCOUNT ...), its value; i moves past what was used.</summary>
    bool Var(List<Tok> t, ref int i, out object value);

    /// <summary>Key of the stored function named by the parts ("OWNER.NAME" / "OWNER.PKG.NAME"), or null.</summary>
    string Function(string[] parts);

    /// <summary>Schema that unqualified names resolve in (the owner of the stored code running), null for the session user.</summary>
    string Schema => null;
}

internal enum SqlMode { Query, Dml, Ddl, Expr }

/// <summary>SQLite text of one statement and the values of its @Bn parameters.</summary>
internal sealed class SqlText
{
    public string Sql;
    public List<object> Args = new List<object>();
}

internal sealed class Translator
{
    private static readonly HashSet<string> DateWords = new HashSet<string> { "SYSDATE", "CURRENT_DATE", "SYSTIMESTAMP", "CURRENT_TIMESTAMP", "LOCALTIMESTAMP", "USER" };
    /// <summary>
    /// SUBSTRB, LENGTHB and INSTRB are renamed to SQLite's character functions, so they count
    /// characters instead of the bytes Oracle counts. In an AL32UTF8 Oracle database, LENGTHB('é')
    /// is 2, but the LENGTH it becomes here gives 1.
    /// </summary>
    private static readonly Dictionary<string, string> Renames = new Dictionary<string, string>
    {
        ["NVL"] = "IFNULL", ["GREATEST"] = "MAX", ["LEAST"] = "MIN", ["SUBSTRB"] = "SUBSTR", ["LENGTHB"] = "LENGTH",
        ["INSTRB"] = "INSTR", ["CHR"] = "CHAR", ["ASCII"] = "UNICODE", ["CEIL"] = "CEILING",
    };
    private static readonly HashSet<string> NotFunctions = new HashSet<string>
    {
        "IN", "EXISTS", "VALUES", "AS", "OVER", "USING", "KEY", "UNIQUE", "CHECK", "REFERENCES", "INTO", "TABLE", "FILTER", "ON", "JOIN",
        "WITHIN", "KEEP", "CAST", "ANY", "ALL", "SOME", "SELECT", "WHERE", "AND", "OR", "NOT", "THEN", "ELSE", "WHEN", "FROM", "PRIMARY",
        "FOREIGN", "BY", "IS", "LIKE", "BETWEEN", "CASE", "SET", "DISTINCT", "RETURNING", "UNION", "EXCEPT", "INTERSECT", "MINUS", "WITH",
    };
    private static readonly HashSet<string> NotAlias = new HashSet<string>
    {
        "AND", "OR", "NOT", "IS", "IN", "LIKE", "BETWEEN", "ELSE", "THEN", "WHEN", "CASE", "PRIOR", "DISTINCT", "ALL", "UNIQUE", "ESCAPE", "SELECT",
    };
    private static readonly HashSet<string> NotAliasWord = new HashSet<string> { "END", "NULL", "TRUE", "FALSE", "NEXTVAL", "CURRVAL", "SYSDATE", "SYSTIMESTAMP", "USER", "CURRENT_DATE", "CURRENT_TIMESTAMP", "LOCALTIMESTAMP" };

    private readonly Session m_Session;
    private readonly IBinder m_Binder;
    private readonly SqlMode m_Mode;
    private readonly string m_StripSchema;
    private bool m_BareCalls;
    private Dictionary<Tok, string> m_Labels;
    private static readonly Tok EndOfList = new Tok();
    private List<Tok> T;
    private readonly StringBuilder m_Sb = new StringBuilder();
    private readonly SqlText m_Out = new SqlText();

    private Translator(Session s, IBinder b, SqlMode mode, string stripSchema)
    {
        m_Session = s;
        m_Binder = b;
        m_Mode = mode;
        m_StripSchema = stripSchema;
    }

    public static SqlText Run(Session s, List<Tok> t, int from, int to, IBinder b, SqlMode mode, string prefix = null, string suffix = null, string stripSchema = null, bool bareCalls = false)
    {
        var tr = new Translator(s, b, mode, stripSchema) { m_BareCalls = bareCalls };
        var range = t.GetRange(from, to - from);
        tr.m_Labels = mode == SqlMode.Query ? Labels(range) : new Dictionary<Tok, string>();
        tr.T = Concat(range);
        tr.m_Sb.Append(prefix);
        tr.Emit();
        tr.m_Sb.Append(suffix);
        tr.m_Out.Sql = tr.m_Sb.ToString();
        return tr.m_Out;
    }

    private bool Nx(int i, string op) => i < T.Count && T[i].O(op);
    private bool NxW(int i, string w) => i < T.Count && T[i].W(w);
    private bool NxName(int i) => i < T.Count && T[i].IsName;

    private void Raw(string s)
    {
        if (m_Sb.Length > 0 && m_Sb[m_Sb.Length - 1] != '.' && m_Sb[m_Sb.Length - 1] != ' ') m_Sb.Append(' ');
        m_Sb.Append(s);
    }

    private void Ph(object v)
    {
        Raw("@B" + m_Out.Args.Count.ToString(CultureInfo.InvariantCulture));
        m_Out.Args.Add(v);
    }

    internal static string Quote(string name) => "\"" + name.Replace("\"", "\"\"") + "\"";

    /// <summary>
    /// Unqualified table references (after FROM, JOIN, INTO, UPDATE, or a comma of a FROM list) are pinned to the user's own
    /// file: SQLite would otherwise find a same-named table of another attached schema, where Oracle raises ORA-00942.
    /// </summary>
    private void Emit()
    {
        int AfterCols(int j) => Nx(j, "(") ? Lexer.Match(T, j) + 1 : j;
        var ctes = new HashSet<string>(T.Where((k, j) => k.IsName && j > 0 && (T[j - 1].W("WITH") || T[j - 1].W("RECURSIVE") || T[j - 1].O(","))
            && NxW(AfterCols(j + 1), "AS") && Nx(AfterCols(j + 1) + 1, "(")).Select(k => k.V));
        var selects = new HashSet<int>();
        int depth = 0, from = -1;
        bool table = false;
        for (int i = 0; i < T.Count; i++)
        {
            var t = T[i];
            if (m_Labels.TryGetValue(t, out var label)) Raw("AS " + Quote(label));
            if (table && t.IsName && m_StripSchema == null && m_Mode != SqlMode.Ddl && !Nx(i + 1, ".") && !Nx(i + 1, "(") && !ctes.Contains(t.V) && !m_Session.TempNames.Contains(t.V))
                m_Sb.Append((m_Sb.Length > 0 && m_Sb[^1] != ' ' ? " " : "") + m_Session.Alias(m_Binder?.Schema ?? m_Session.User) + ".");
            table = t.W("JOIN") || t.W("INTO") || (t.W("UPDATE") && i == 0) || (t.O(",") && depth == from) || (t.W("FROM") && selects.Contains(depth));
            if (t.W("FROM") && selects.Contains(depth)) from = depth;
            else if (t.W("SELECT") || t.W("DELETE")) selects.Add(depth);
            else if (t.O("(")) depth++;
            else if (t.O(")")) (selects, from) = (new HashSet<int>(selects.Where(d => d < depth)), from >= depth ? -1 : from);
            if (t.O(")")) depth--;
            if (t.K == TK.Word && depth == from && t.V is "WHERE" or "GROUP" or "ORDER" or "HAVING" or "UNION" or "INTERSECT" or "MINUS" or "EXCEPT" or "CONNECT" or "START" or "ON" or "USING") from = -1;
            switch (t.K)
            {
                case TK.Bind:
                    if (m_Binder == null) throw Ora.E(1008).At(t);
                    Ph(m_Binder.Bind(T, ref i));
                    break;
                case TK.Str:
                    Raw(t.V.Length == 0 ? "NULL" : "'" + t.V.Replace("'", "''") + "'");
                    break;
                case TK.Num:
                    Raw(t.V);
                    break;
                case TK.Op:
                    Op(ref i);
                    break;
                default:
                    Name(ref i);
                    break;
            }
        }
        if (m_Labels.TryGetValue(EndOfList, out var last)) Raw("AS " + Quote(last));
    }

    private void Op(ref int i)
    {
        var t = T[i];
        switch (t.V)
        {
            case ";":
                throw Ora.E(911).At(t);
            case "^=":
            case "~=":
                Raw("<>");
                return;
            case ".":
                m_Sb.Append('.');
                return;
            case "/":
                // The division then yields an SQLite REAL, which is a binary double, so 1/3 keeps
                // about 16 significant digits. Oracle returns a NUMBER of up to 38 digits.
                if (m_Mode != SqlMode.Ddl)
                {
                    Raw("* 1.0 /"); // Oracle divides numbers exactly; SQLite would divide integers
                    return;
                }
                break;
            case "*":
                if (m_Mode == SqlMode.Ddl && i > 0 && T[i - 1].O("(") && Nx(i + 1, ",")) { Raw("38"); return; }
                break;
        }
        Raw(t.V);
    }

    private bool IsSchema(Tok t) => t.IsName && (m_Session.Schemas.ContainsKey(t.V) || t.V == "SYS" || t.V == "PUBLIC");

    private void Name(ref int i)
    {
        var t = T[i];
        bool afterDot = i > 0 && T[i - 1].O(".");
        if (!afterDot)
        {
            if (TrySequence(ref i)) return;
            if (m_Binder != null && !Nx(i + 1, "(") && m_Binder.Var(T, ref i, out var v)) { Ph(v); return; }
            if (Nx(i + 1, "(") || (Nx(i + 1, ".") && NxName(i + 2) && (Nx(i + 3, "(") || (Nx(i + 3, ".") && NxName(i + 4) && Nx(i + 5, "(")))) || m_BareCalls)
            {
                if (TryFunction(ref i)) return;
            }
            if (Nx(i + 1, ".") && IsSchema(t))
            {
                if (t.V == m_StripSchema) { i++; return; }
                Raw(m_Session.Alias(t.V));
                return;
            }
            if (t.K == TK.Word && DateWords.Contains(t.V) && !Nx(i + 1, "(") && !Nx(i + 1, "."))
            {
                // SYSDATE and CURRENT_DATE both become SYSDATE(), and SYSTIMESTAMP,
                // CURRENT_TIMESTAMP and LOCALTIMESTAMP all become SYSTIMESTAMP(). In Oracle,
                // CURRENT_DATE, CURRENT_TIMESTAMP and LOCALTIMESTAMP follow the session time zone,
                // SYSDATE and SYSTIMESTAMP follow the database server's clock, and LOCALTIMESTAMP
                // carries no time zone.
                string f = t.V == "USER" ? "USER()" : t.V == "SYSDATE" || t.V == "CURRENT_DATE" ? "SYSDATE()" : "SYSTIMESTAMP()";
                Raw(i > 0 && T[i - 1].W("DEFAULT") ? "(" + f + ")" : f);
                return;
            }
        }
        if (t.K == TK.Quoted) { Raw(Quote(t.V)); return; }
        string w = t.V;
        // The DATE or TIMESTAMP keyword before a literal is dropped, and the literal is emitted as
        // a plain SQLite string. Oracle makes a datetime value from it, so comparisons and
        // arithmetic on such literals can behave differently here.
        if ((w == "DATE" || w == "TIMESTAMP") && i + 1 < T.Count && T[i + 1].K == TK.Str) return;
        if (m_Mode == SqlMode.Ddl)
        {
            // CHAR or BYTE length semantics after a length are removed, leaving VARCHAR2(10) for
            // VARCHAR2(10 CHAR). Below, the precision in TIMESTAMP(n) WITH ..., DAY(n) TO ... and
            // YEAR(n) TO ... is skipped. Oracle enforces these limits and precisions on stored
            // values.
            if ((w == "BYTE" || w == "CHAR") && i > 0 && T[i - 1].K == TK.Num && Nx(i + 1, ")")) return;
            if ((w == "TIMESTAMP" || w == "DAY" || w == "YEAR") && Nx(i + 1, "(") && Nx(i + 3, ")") && (NxW(i + 4, "WITH") || NxW(i + 4, "TO")))
            {
                Raw(w);
                i += 3;
                return;
            }
        }
        if (w == "MINUS") w = "EXCEPT";
        else if (w == "UNIQUE" && i > 0 && T[i - 1].W("SELECT")) w = "DISTINCT";
        else if (Nx(i + 1, "(") && !afterDot && Renames.TryGetValue(w, out var r)) w = r;
        Raw(w.IndexOf('#') >= 0 ? Quote(w) : w);
    }

    private bool TrySequence(ref int i)
    {
        string schema = null;
        int j = i;
        if (IsSchema(T[i]) && Nx(i + 1, ".") && NxName(i + 2) && Nx(i + 3, ".") && (NxW(i + 4, "NEXTVAL") || NxW(i + 4, "CURRVAL")))
        {
            schema = T[i].V;
            j = i + 2;
        }
        else if (!(T[i].IsName && Nx(i + 1, ".") && (NxW(i + 2, "NEXTVAL") || NxW(i + 2, "CURRVAL")))) return false;
        string alias = m_Session.Alias(schema ?? m_Binder?.Schema ?? m_Session.User);
        Raw("STANDIN_SEQ('" + alias.Trim('"') + "', '" + T[j].V.Replace("'", "''") + "', " + (T[j + 2].V == "NEXTVAL" ? "1" : "0") + ")");
        i = j + 2;
        return true;
    }

    private bool TryFunction(ref int i)
    {
        if (m_Mode == SqlMode.Ddl || T[i].K != TK.Word && T[i].K != TK.Quoted) return false;
        var parts = new List<string> { T[i].V };
        int j = i + 1;
        while (Nx(j, ".") && NxName(j + 1)) { parts.Add(T[j + 1].V); j += 2; }
        bool paren = Nx(j, "(");
        if ((!paren && !m_BareCalls) || parts.Count > 3 || (i > 0 && T[i - 1].O("."))) return false;
        if (parts.Count == 1 && (NotFunctions.Contains(parts[0]) || Renames.ContainsKey(parts[0]) || m_Session.IsBuiltinFunction(parts[0])))
            return false;
        if (i > 0 && (T[i - 1].W("INTO") || T[i - 1].W("TABLE") || T[i - 1].W("REFERENCES") || T[i - 1].W("AS") || T[i - 1].W("ON") || T[i - 1].W("VIEW") || T[i - 1].W("UPDATE") || T[i - 1].W("INDEX")))
            return false;
        string key = m_Binder != null ? m_Binder.Function(parts.ToArray()) : m_Session.ResolveUnit(parts.ToArray(), null, "FUNCTION");
        if (key == null) return false;
        Raw("STANDIN_CALL('" + key.Replace("'", "''") + "'");
        if (!paren) { m_Sb.Append(')'); i = j - 1; }
        else if (Nx(j + 1, ")")) { m_Sb.Append(')'); i = j + 1; }
        else { m_Sb.Append(','); i = j; }
        return true;
    }

    private static Dictionary<Tok, string> Labels(List<Tok> t)
    {
        var result = new Dictionary<Tok, string>();
        int s = Lexer.FindTop(t, 0, t.Count, k => k.W("SELECT"));
        if (s < 0) return result;
        s++;
        while (s < t.Count && (t[s].W("DISTINCT") || t[s].W("UNIQUE") || t[s].W("ALL"))) s++;
        int end = Lexer.FindTop(t, s, t.Count, k => k.W("FROM") || k.W("INTO"));
        end = end < 0 ? t.Count : end;
        foreach (var (b, e) in Lexer.SplitTop(t, s, end))
        {
            if (e > b && NeedsLabel(t, b, e - 1))
            {
                var sb = new StringBuilder();
                bool next = false;
                foreach (var k in t.GetRange(b, e - b).Where(k => !k.Syn))
                {
                    next = k.W("NEXTVAL") || k.W("CURRVAL");
                    sb.Append(k.K == TK.Str ? k.ToString().ToUpperInvariant() : k.ToString());
                }
                result[e < t.Count ? t[e] : EndOfList] = next && t[e - 2].O(".") ? t[e - 1].V : sb.ToString();
            }
            s = e + 1;
        }
        return result;
    }

    private static bool NeedsLabel(List<Tok> t, int s, int e)
    {
        var last = t[e];
        if (e > s)
        {
            var prev = t[e - 1];
            if (prev.W("AS")) return false;
            if (last.IsName && !last.Syn && !(last.K == TK.Word && NotAliasWord.Contains(last.V)) && !prev.O(".") &&
                (prev.K == TK.Quoted || prev.K == TK.Str || prev.K == TK.Num || prev.K == TK.Bind || prev.O(")") || (prev.K == TK.Word && !NotAlias.Contains(prev.V))))
            {
                return false;
            }
        }
        bool simple = true;
        for (int k = s; k <= e; k++)
        {
            bool even = (k - s) % 2 == 0;
            if (even ? !(t[k].IsName || (k == e && t[k].O("*"))) : !t[k].O(".")) simple = false;
        }
        simple &= (e - s) % 2 == 0 && e - s <= 4 && !(last.K == TK.Word && (DateWords.Contains(last.V) && e == s || last.V == "NEXTVAL" || last.V == "CURRVAL"));
        return !simple;
    }

    private static List<Tok> Concat(List<Tok> r)
    {
        for (int k = 0; k < r.Count; k++)
        {
            if (!r[k].O("||") || k == 0) continue;
            int a = Left(r, k - 1);
            var ops = new List<(int s, int e)> { (a, k - 1) };
            int e = k;
            while (e < r.Count && r[e].O("||") && e + 1 < r.Count) { int b = Right(r, e + 1); ops.Add((e + 1, b)); e = b + 1; }
            var rep = new List<Tok> { Tok.S(TK.Word, "CONCAT"), Tok.S(TK.Op, "(") };
            for (int o = 0; o < ops.Count; o++)
            {
                if (o > 0) rep.Add(Tok.S(TK.Op, ","));
                rep.AddRange(r.GetRange(ops[o].s, ops[o].e - ops[o].s + 1));
            }
            rep.Add(Tok.S(TK.Op, ")"));
            r.RemoveRange(a, e - a);
            r.InsertRange(a, rep);
            k = a + 1;
        }
        return r;
    }

    private static int Left(List<Tok> r, int j)
    {
        if (r[j].O(")"))
        {
            int d = 0;
            for (; j >= 0; j--)
            {
                if (r[j].O(")")) d++;
                else if (r[j].O("(") && --d == 0) break;
            }
            if (j > 0 && r[j - 1].IsName) j--;
        }
        else if (r[j].W("END"))
        {
            int d = 0;
            for (; j >= 0; j--)
            {
                if (r[j].W("END")) d++;
                else if (r[j].W("CASE") && --d == 0) break;
            }
        }
        while (j > 1 && r[j - 1].O(".") && (r[j - 2].IsName || r[j - 2].K == TK.Bind)) j -= 2;
        return Math.Max(j, 0);
    }

    private static int Right(List<Tok> r, int j)
    {
        if ((r[j].O("-") || r[j].O("+")) && j + 1 < r.Count) j++;
        if (r[j].W("CASE"))
        {
            int d = 0;
            for (; j < r.Count; j++)
            {
                if (r[j].W("CASE")) d++;
                else if (r[j].W("END") && --d == 0) return j;
            }
            return r.Count - 1;
        }
        if (r[j].O("(")) return Lexer.Match(r, j);
        while (j + 2 < r.Count && (r[j].IsName || r[j].K == TK.Bind) && r[j + 1].O(".") && r[j + 2].IsName) j += 2;
        if (r[j].IsName && j + 1 < r.Count && r[j + 1].O("(")) return Lexer.Match(r, j + 1);
        return j;
    }
}
