// Stand-in for ODP.NET and the Oracle database, used because neither can be had here.
// OracleConnection, its connection-string builder and info messages; finding the database service
// (a folder under $ORACLE_STANDIN_ROOT) from an EZConnect string, a descriptor or a tnsnames.ora alias
// (this machine only), and the service's "users" file.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace Oracle.ManagedDataAccess.Client;
/// <summary>Handler of warnings sent by the database (e.g. ORA-24344 success with compilation error).</summary>
public delegate void OracleInfoMessageEventHandler(object sender, OracleInfoMessageEventArgs eventArgs);

/// <summary>A warning sent by the database.</summary>
public sealed class OracleInfoMessageEventArgs : EventArgs
{
    internal OracleInfoMessageEventArgs(string message, string source)
    {
        Message = message;
        Source = source;
    }

    public string Message { get; }

    public string Source { get; }

    public override string ToString() => Message;
}

/// <summary>A session with a (stand-in) Oracle database service.</summary>
public sealed class OracleConnection : DbConnection
{
    /// <summary>
    /// The version is fixed: ServerVersion reports this for every service, where ODP.NET reports
    /// the version of the database it is connected to.
    /// </summary>
    internal const string Version = "19.0.0.0.0";

    private string m_ConnectionString = "";
    private ConnectionState m_State = ConnectionState.Closed;
    private Session m_Session;

    public OracleConnection()
    {
    }

    public OracleConnection(string connectionString)
    {
        ConnectionString = connectionString;
    }

    public override string ConnectionString
    {
        get => m_ConnectionString;
        set
        {
            if (m_State != ConnectionState.Closed) throw new InvalidOperationException("The connection is open.");
            m_ConnectionString = value ?? "";
        }
    }

    public event OracleInfoMessageEventHandler InfoMessage;

    public string TnsAdmin { get; set; }

    public string WalletLocation { get; set; }

    /// <summary>The module the session's application registers (SYS_CONTEXT('USERENV', 'MODULE')).</summary>
    public string ModuleName { get; set; }

    public override string Database => m_Session?.Service ?? "";

    public override string DataSource => DataSourceOf(Parse());

    public override string ServerVersion => m_State == ConnectionState.Open ? Version : throw new InvalidOperationException("The connection is not open.");

    public override ConnectionState State => m_State;

    internal Session CurrentSession => m_Session;

    internal Session SessionOrThrow() => m_State == ConnectionState.Open && m_Session != null ? m_Session : throw Ora.E(3114);

    internal void MarkBroken() => SetState(ConnectionState.Broken);

    private void SetState(ConnectionState state)
    {
        var old = m_State;
        m_State = state;
        OnStateChange(new StateChangeEventArgs(old, state));
    }

    internal void RaiseInfo(string message) => InfoMessage?.Invoke(this, new OracleInfoMessageEventArgs(message, DataSource));

    private DbConnectionStringBuilder Parse()
    {
        try
        {
            return new DbConnectionStringBuilder { ConnectionString = m_ConnectionString };
        }
        catch (ArgumentException e)
        {
            throw new ArgumentException("Invalid connection string: " + e.Message, e);
        }
    }

    private static string Get(DbConnectionStringBuilder b, params string[] keys)
    {
        foreach (var k in keys)
        {
            if (b.TryGetValue(k, out var v) && v != null && v.ToString().Length > 0) return v.ToString();
        }
        return null;
    }

    private static string DataSourceOf(DbConnectionStringBuilder b) => Get(b, "Data Source", "DataSource") ?? "";

    private static string UserName(string s) => s == null ? null : s.StartsWith("\"", StringComparison.Ordinal) ? s.Trim('"') : s.ToUpperInvariant();

    public override void Open()
    {
        if (m_State == ConnectionState.Open) throw new InvalidOperationException("The connection is already open.");
        var b = Parse();
        string user = UserName(Get(b, "User Id", "UserId", "UID")), password = Get(b, "Password", "PWD");
        string proxy = UserName(Get(b, "Proxy User Id")), proxyPassword = Get(b, "Proxy Password");
        string privilege = Get(b, "DBA Privilege"), dataSource = DataSourceOf(b);
        try
        {
            var (folder, service) = Services.Find(dataSource, TnsAdmin);
            var users = UsersFile.Read(folder);
            // User Id=/ never logs on in this stub: UsersFile only accepts a NAME before a slash
            // at position 1 or later, so "/" is never a key and the check below ends in ORA-01017,
            // whereas ODP.NET treats "/" as operating-system authentication.
            if (proxy != null)
            {
                if (!users.TryGetValue(proxy, out var pp) || pp != proxyPassword || user == null || !users.ContainsKey(user)) throw Ora.E(1017);
            }
            else if (string.IsNullOrEmpty(password) && user != null && user != "/") throw Ora.E(1005);
            else if (user == null || !users.TryGetValue(user, out var pw) || pw != password) throw Ora.E(1017);
            m_Session = new Session(this, folder, service, user, privilege, users.Keys);
        }
        catch (OracleException e)
        {
            e.DataSource = dataSource;
            throw;
        }
        m_State = ConnectionState.Open;
        OnStateChange(new StateChangeEventArgs(ConnectionState.Closed, ConnectionState.Open));
    }

    /// <summary>
    /// Every Close rolls back and ends the session outright; ODP.NET, whose Pooling is on by
    /// default, returns a pooled connection to its pool instead.
    /// </summary>
    public override void Close()
    {
        if (m_Session != null)
        {
            try
            {
                m_Session.Rollback();
            }
            catch (OracleException)
            {
            }
            m_Session.Dispose();
            m_Session = null;
        }
        if (m_State != ConnectionState.Closed) SetState(ConnectionState.Closed);
    }

    public override void ChangeDatabase(string databaseName) => throw new NotSupportedException();

    /// <summary>
    /// ODP.NET's BeginTransaction returns an OracleTransaction; here BeginTransaction always
    /// throws.
    /// </summary>
    protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) => throw new NotSupportedException("Use COMMIT and ROLLBACK statements.");

    public new OracleCommand CreateCommand() => new OracleCommand { Connection = this };

    protected override DbCommand CreateDbCommand() => CreateCommand();

    protected override void Dispose(bool disposing)
    {
        if (disposing) Close();
        base.Dispose(disposing);
    }
}

/// <summary>Builds and reads Oracle connection strings; any key is accepted.</summary>
public sealed class OracleConnectionStringBuilder : DbConnectionStringBuilder
{
    public OracleConnectionStringBuilder()
    {
    }

    public OracleConnectionStringBuilder(string connectionString)
    {
        ConnectionString = connectionString;
    }
}

/// <summary>Finds a service folder from a data source; only this machine is ever reached.</summary>
internal static class Services
{
    public static (string Folder, string Service) Find(string dataSource, string tnsAdmin)
    {
        string root = Environment.GetEnvironmentVariable("ORACLE_STANDIN_ROOT");
        if (string.IsNullOrEmpty(root) || !Directory.Exists(root)) throw Ora.E(12541);
        string ds = (dataSource ?? "").Trim();
        if (ds.Length == 0) throw Ora.E(12154);
        string host, service;
        if (ds.StartsWith("(", StringComparison.Ordinal)) (host, service) = Descriptor(ds);
        else if (ds.Contains('/'))
        {
            var m = Regex.Match(ds, @"^(?:[a-z]+://)?/*(\[[^\]]*\]|[^:/\[]+)(?::\d+)?/([^:/?]*)", RegexOptions.IgnoreCase);
            if (!m.Success) throw Ora.E(12154);
            host = m.Groups[1].Value;
            service = m.Groups[2].Value;
        }
        else (host, service) = Descriptor(Alias(ds, tnsAdmin ?? Environment.GetEnvironmentVariable("TNS_ADMIN")) ?? throw Ora.E(12154));
        if (!Local(host)) throw Ora.E(12545);
        var dirs = Directory.GetDirectories(root);
        string folder = dirs.FirstOrDefault(d => string.Equals(Path.GetFileName(d), service, StringComparison.OrdinalIgnoreCase))
            ?? dirs.FirstOrDefault(d => string.Equals(Path.GetFileName(d), service.Split('.')[0], StringComparison.OrdinalIgnoreCase))
            ?? throw Ora.E(12514);
        return (folder, Path.GetFileName(folder).ToUpperInvariant());
    }

    private static (string, string) Descriptor(string d)
    {
        var host = Regex.Matches(d, @"\(\s*HOST\s*=\s*([^)\s]+)\s*\)", RegexOptions.IgnoreCase).Select(m => m.Groups[1].Value).ToList();
        var svc = Regex.Match(d, @"\(\s*(?:SERVICE_NAME|SID)\s*=\s*([^)\s]+)\s*\)", RegexOptions.IgnoreCase);
        if (host.Count == 0 || !svc.Success) throw Ora.E(12154);
        return (host.FirstOrDefault(Local) ?? host[0], svc.Groups[1].Value);
    }

    private static bool Local(string host)
    {
        string h = host.Trim('[', ']').ToLowerInvariant();
        return h == "localhost" || h.StartsWith("localhost.", StringComparison.Ordinal) || h.StartsWith("127.", StringComparison.Ordinal) || h == "::1"
            || string.Equals(h, Environment.MachineName, StringComparison.OrdinalIgnoreCase) || string.Equals(h, Dns.GetHostName(), StringComparison.OrdinalIgnoreCase);
    }

    private static string Alias(string alias, string folder)
    {
        string file = folder == null ? null : Path.Combine(folder, "tnsnames.ora");
        if (file == null || !File.Exists(file)) return null;
        string text = Regex.Replace(File.ReadAllText(file), "#[^\n]*", "");
        int i = 0;
        while (i < text.Length)
        {
            int eq = text.IndexOf('=', i);
            if (eq < 0) break;
            var names = text.Substring(i, eq - i).Split(',').Select(n => n.Trim()).ToList();
            int s = text.IndexOf('(', eq), d = 0, e = s;
            if (s < 0) break;
            for (; e < text.Length; e++)
            {
                d += text[e] == '(' ? 1 : text[e] == ')' ? -1 : 0;
                if (d == 0) break;
            }
            if (names.Any(n => string.Equals(n, alias, StringComparison.OrdinalIgnoreCase) || string.Equals(n.Split('.')[0], alias, StringComparison.OrdinalIgnoreCase)))
                return text.Substring(s, Math.Min(e + 1, text.Length) - s);
            i = e + 1;
        }
        return null;
    }
}

/// <summary>
/// The "users" file of a service folder: one "NAME/PASSWORD" per line; NAME is case-insensitive,
/// PASSWORD is case-sensitive and runs to the end of the line; blank lines and lines starting with '#' are ignored.
/// </summary>
internal static class UsersFile
{
    /// <summary>The NAME (upper case) and PASSWORD of a line; Name is null for a blank, comment or other line.</summary>
    private static (string Name, string Password) Entry(string raw)
    {
        string line = raw.Trim();
        int slash = line.IndexOf('/');
        return line.Length > 0 && line[0] != '#' && slash > 0 ? (line.Substring(0, slash).Trim().ToUpperInvariant(), line.Substring(slash + 1)) : default;
    }

    public static Dictionary<string, string> Read(string folder)
    {
        var users = new Dictionary<string, string>();
        string file = Path.Combine(folder, "users");
        if (!File.Exists(file)) return users;
        foreach (var (name, password) in File.ReadAllLines(file).Select(Entry))
        {
            if (name != null) users[name] = password;
        }
        return users;
    }

    public static bool SetPassword(string folder, string user, string password)
    {
        string file = Path.Combine(folder, "users");
        var lines = File.Exists(file) ? File.ReadAllLines(file).ToList() : new List<string>();
        int i = lines.FindIndex(l => Entry(l).Name == user);
        if (i < 0) return false;
        lines[i] = user + "/" + password;
        File.WriteAllLines(file, lines, new UTF8Encoding(false));
        return true;
    }
}
