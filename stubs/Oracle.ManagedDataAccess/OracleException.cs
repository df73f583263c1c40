// Stand-in for ODP.NET and the Oracle database, used because neither can be had here.
// OracleException, the ORA message texts the stand-in uses, and the mapping of SQLite's errors to them.
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace Oracle.ManagedDataAccess.Client;
/// <summary>An error reported by the database: ORA number, message ("ORA-00942: ..."), data source and error offset.</summary>
public sealed class OracleException : DbException
{
    /// <summary>
    /// Unlike ODP.NET's OracleException, this one has no Errors collection, so Number and Message
    /// describe only the single error raised.
    /// </summary>
    internal OracleException(int number, string message, int offset = -1) : base(message)
    {
        Number = number;
        ErrorOffset = offset;
    }

    public int Number { get; }

    public string DataSource { get; internal set; }

    public int ErrorOffset { get; internal set; }

    public override int ErrorCode => Number;

    internal object Tag;
    internal int Line;
    internal List<string> Trace = new List<string>();
}

/// <summary>ORA numbers and texts, and SQLite error mapping.</summary>
internal static class Ora
{
    private static readonly Dictionary<int, string> Texts = new Dictionary<int, string>
    {
        [1] = "unique constraint ({0}) violated",
        [54] = "resource busy and acquire with NOWAIT specified or timeout expired",
        [600] = "internal error code, arguments: [SQLite], [{0}]",
        [900] = "invalid SQL statement",
        [904] = "\"{0}\": invalid identifier",
        [909] = "invalid number of arguments",
        [911] = "invalid character",
        [918] = "column ambiguously defined",
        [921] = "unexpected end of SQL command",
        [922] = "missing or invalid option",
        [932] = "inconsistent datatypes",
        [933] = "SQL command not properly ended",
        [934] = "group function is not allowed here",
        [942] = "table or view does not exist",
        [955] = "name is already used by an existing object",
        [1005] = "null password given; logon denied",
        [1008] = "not all variables bound",
        [1013] = "user requested cancel of current operation",
        [1017] = "invalid username/password; logon denied",
        [1031] = "insufficient privileges",
        [1086] = "savepoint '{0}' never established in this session or is invalid",
        [1400] = "cannot insert NULL into ({0})",
        [1403] = "no data found",
        [1418] = "specified index does not exist",
        [1422] = "exact fetch returns more than requested number of rows",
        [1476] = "divisor is equal to zero",
        [1722] = "invalid number",
        [1732] = "data manipulation operation not legal on this view",
        [1789] = "query block has incorrect number of result columns",
        [1830] = "date format picture ends before converting entire input string",
        [1861] = "literal does not match format string",
        [1918] = "user '{0}' does not exist",
        [2003] = "invalid USERENV parameter",
        [2248] = "invalid option for ALTER SESSION",
        [2289] = "sequence does not exist",
        [2290] = "check constraint ({0}) violated",
        [2291] = "integrity constraint ({0}) violated - parent key not found",
        [2292] = "integrity constraint ({0}) violated - child record found",
        [3001] = "unimplemented feature",
        [3113] = "end-of-file on communication channel",
        [3114] = "not connected to ORACLE",
        [4043] = "object {0} does not exist",
        [4067] = "not executed, {0} does not exist",
        [6502] = "PL/SQL: numeric or value error",
        [6510] = "PL/SQL: unhandled user-defined exception",
        [6511] = "PL/SQL: cursor already open",
        [6512] = "at line {0}",
        [6550] = "line {0}, column {1}:\n{2}",
        [8002] = "sequence {0}.CURRVAL is not yet defined in this session",
        [8004] = "sequence {0}.NEXTVAL exceeds MAXVALUE and cannot be instantiated",
        [12154] = "TNS:could not resolve the connect identifier specified",
        [12514] = "TNS:listener does not currently know of service requested in connect descriptor",
        [12541] = "TNS:no listener",
        [12545] = "Connect failed because target host or object does not exist",
        [20000] = "{0}",
        [21000] = "error number argument to raise_application_error of {0} is out of range",
        [24344] = "success with compilation error",
    };

    public static string Msg(int n, params object[] args)
    {
        string text = Texts.TryGetValue(n, out var t) ? string.Format(CultureInfo.InvariantCulture, t, args) : (args.Length > 0 ? args[0]?.ToString() : "");
        return "ORA-" + n.ToString("00000", CultureInfo.InvariantCulture) + ": " + text;
    }

    public static OracleException E(int n, params object[] args) => new OracleException(n, Msg(n, args));

    public static OracleException At(this OracleException e, Tok t)
    {
        if (t != null && t.Pos >= 0 && e.ErrorOffset < 0) e.ErrorOffset = t.Pos;
        return e;
    }

    public static Tok Find(List<Tok> toks, string name)
    {
        if (toks == null || string.IsNullOrEmpty(name)) return null;
        foreach (var t in toks)
        {
            if (!t.Syn && string.Equals(t.V, name, StringComparison.OrdinalIgnoreCase)) return t;
        }
        return null;
    }

    public static OracleException From(SqliteException e, List<Tok> toks, string owner, bool delete)
    {
        var mm = Regex.Match(e.Message, "^SQLite Error \\d+: '(.*)'\\.$", RegexOptions.Singleline);
        string m = mm.Success ? mm.Groups[1].Value : e.Message;
        var ora = Regex.Match(m, @"ORA-(\d{5}): ");
        if (ora.Success) return new OracleException(int.Parse(ora.Groups[1].Value, CultureInfo.InvariantCulture), m.Substring(ora.Index));
        int code = e.SqliteErrorCode;
        if (code == 9 || m == "interrupted") return E(1013);
        if (code == 5 || code == 6) return E(54);
        if (code == 10 || code == 11 || code == 14 || code == 26) return E(3113);
        Match x;
        string Last(string s) => s.Substring(s.LastIndexOf('.') + 1);
        if ((x = Regex.Match(m, @"^no such (?:table|view): (\S+)$")).Success) return E(942).At(Find(toks, Last(x.Groups[1].Value)));
        if ((x = Regex.Match(m, @"^no such (?:column|function): (\S+)$")).Success)
        {
            string name = Last(x.Groups[1].Value);
            return E(904, name.ToUpperInvariant()).At(Find(toks, name));
        }
        if ((x = Regex.Match(m, @"^near ""(.*)"": syntax error$", RegexOptions.Singleline)).Success)
        {
            var t = Find(toks, x.Groups[1].Value);
            return E(t != null && toks.IndexOf(t) == 0 ? 900 : 933).At(t);
        }
        if ((x = Regex.Match(m, @"^(?:UNIQUE|PRIMARY KEY) constraint failed: (\S+?)\.")).Success) return E(1, owner + "." + x.Groups[1].Value);
        if ((x = Regex.Match(m, @"^NOT NULL constraint failed: (\S+)\.(\S+)$")).Success)
            return E(1400, "\"" + owner + "\".\"" + x.Groups[1].Value + "\".\"" + x.Groups[2].Value + "\"");
        if (m.StartsWith("FOREIGN KEY constraint failed", StringComparison.Ordinal)) return E(delete ? 2292 : 2291, owner + ".FOREIGN_KEY");
        if ((x = Regex.Match(m, @"^CHECK constraint failed: (.*)$")).Success) return E(2290, owner + "." + x.Groups[1].Value);
        if ((x = Regex.Match(m, @"^(?:table|index|view|trigger) (\S+) already exists$")).Success)
            return E(955).At(Find(toks, Last(x.Groups[1].Value)));
        if ((x = Regex.Match(m, @"^unknown database (\S+)$")).Success)
            return E(1918, x.Groups[1].Value.Trim('"').ToUpperInvariant()).At(Find(toks, x.Groups[1].Value.Trim('"')));
        if ((x = Regex.Match(m, @"^ambiguous column name: (\S+)$")).Success) return E(918).At(Find(toks, Last(x.Groups[1].Value)));
        if ((x = Regex.Match(m, @"^no such savepoint: (\S+)$")).Success) return E(1086, x.Groups[1].Value);
        if ((x = Regex.Match(m, @"^no such index: (\S+)$")).Success) return E(1418);
        if ((x = Regex.Match(m, @"^unrecognized token: ""(.*)""$")).Success) return E(911).At(Find(toks, x.Groups[1].Value));
        if ((x = Regex.Match(m, @"^wrong number of arguments to function (\S+)\(\)$")).Success) return E(909).At(Find(toks, x.Groups[1].Value));
        if (m == "incomplete input") return E(921);
        if (m.StartsWith("cannot modify", StringComparison.Ordinal)) return E(1732);
        if (m.Contains("cannot reference objects in database")) return E(1031);
        if (m.Contains("do not have the same number of result columns")) return E(1789);
        if (m.StartsWith("misuse of aggregate", StringComparison.Ordinal)) return E(934);
        if (m == "datatype mismatch") return E(932);
        return E(600, m);
    }
}
