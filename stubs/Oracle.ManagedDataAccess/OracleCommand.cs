// Stand-in for ODP.NET and the Oracle database, used because neither can be had here.
// OracleCommand, OracleParameter(+collection), the OracleDbType and OracleCollectionType enums,
// and the binding of a command's parameters to the placeholders of its text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Linq;

namespace Oracle.ManagedDataAccess.Client;
/// <summary>Oracle data types of parameters and columns.</summary>
public enum OracleDbType
{
    BFile = 1, Blob, Boolean, Byte, Char, Clob, Date, Decimal, Double, Int16, Int32, Int64, IntervalDS, IntervalYM, Long, LongRaw,
    NChar, NClob, NVarchar2, Raw, RefCursor, Single, TimeStamp, TimeStampLTZ, TimeStampTZ, Varchar2, XmlType, BinaryDouble, BinaryFloat,
}

/// <summary>Whether a parameter binds a PL/SQL associative array.</summary>
public enum OracleCollectionType
{
    None,
    PLSQLAssociativeArray,
}

/// <summary>A SQL statement, PL/SQL block or stored procedure call against an OracleConnection.</summary>
public sealed class OracleCommand : DbCommand
{
    private readonly OracleParameterCollection m_Parameters = new OracleParameterCollection();
    private string m_Text = "";
    private volatile bool m_Running;

    public OracleCommand()
    {
    }

    public OracleCommand(string commandText, OracleConnection connection)
    {
        CommandText = commandText;
        Connection = connection;
    }

    public override string CommandText
    {
        get => m_Text;
        set => m_Text = value ?? "";
    }

    public override int CommandTimeout { get; set; }

    public override CommandType CommandType { get; set; } = CommandType.Text;

    public override bool DesignTimeVisible { get; set; }

    public override UpdateRowSource UpdatedRowSource { get; set; }

    public new OracleConnection Connection { get; set; }

    protected override DbConnection DbConnection
    {
        get => Connection;
        set => Connection = (OracleConnection)value;
    }

    public new OracleParameterCollection Parameters => m_Parameters;

    protected override DbParameterCollection DbParameterCollection => m_Parameters;

    protected override DbTransaction DbTransaction { get; set; }

    public bool BindByName { get; set; }

    public int InitialLONGFetchSize { get; set; }

    public int InitialLOBFetchSize { get; set; }

    public bool AddToStatementCache { get; set; } = true;

    public long RowSize { get; private set; }

    public override void Cancel()
    {
        var s = Connection?.CurrentSession;
        if (m_Running && s != null) s.Interrupt();
    }

    public override void Prepare()
    {
    }

    protected override DbParameter CreateDbParameter() => new OracleParameter();

    public override int ExecuteNonQuery() => Execute().Affected;

    public override object ExecuteScalar()
    {
        var r = Execute();
        return r.Rows.Count > 0 && r.Cols.Count > 0 ? r.Rows[0][0] : null;
    }

    public new OracleDataReader ExecuteReader(CommandBehavior behavior)
    {
        var result = Execute();
        // Of a LONG column, only the first InitialLONGFetchSize characters are fetched (all for 0 or less)
        for (int i = 0; i < result.Cols.Count && InitialLONGFetchSize > 0; i++)
        {
            if (result.Cols[i].Type != OracleDbType.Long) continue;
            foreach (var row in result.Rows) if (row[i] is string s && s.Length > InitialLONGFetchSize) row[i] = s.Substring(0, InitialLONGFetchSize);
        }
        var reader = new OracleDataReader(result);
        // Every row of the result is already in result before the reader is made, and the
        // connection closes here, before the caller reads anything; in ODP.NET,
        // CommandBehavior.CloseConnection closes the connection only when the reader is closed,
        // and rows are fetched in batches as the reader advances.
        if ((behavior & CommandBehavior.CloseConnection) != 0) Connection.Close();
        return reader;
    }

    protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) => ExecuteReader(behavior);

    private Result Execute()
    {
        if (Connection == null) throw new InvalidOperationException("The command has no connection.");
        var s = Connection.SessionOrThrow();
        lock (s)
        {
            s.CancelRequested = false;
            m_Running = true;
            try
            {
                Result r;
                if (CommandType == CommandType.StoredProcedure) r = PlSql.CallCommand(s, this);
                else
                {
                    var toks = Lexer.Tokenize(CommandText);
                    bool plsql = toks.Count > 0 && (toks[0].W("BEGIN") || toks[0].W("DECLARE") || toks[0].W("CALL") || toks[0].O("<<"));
                    r = s.Run(CommandText, toks, new CommandBinds(s, m_Parameters, BindByName, plsql, toks), true);
                }
                RowSize = r.Cols.Sum(c => (long)Math.Max(c.Size, 1));
                s.Count(CommandText, r);
                return r;
            }
            catch (OracleException e)
            {
                e.DataSource = Connection.DataSource;
                e.ErrorOffset = Math.Max(e.ErrorOffset, 0); // as Oracle, an error of no position of its own is at the statement's start
                throw;
            }
            finally
            {
                m_Running = false;
                s.CancelRequested = false;
            }
        }
    }
}

/// <summary>Binds a command's parameters: by position (each placeholder in SQL, each distinct name in PL/SQL) or by name.</summary>
internal sealed class CommandBinds : IBinder, IAssign
{
    private readonly Session m_Session;
    private readonly IList<OracleParameter> m_Params;
    private readonly bool m_ByName;
    private readonly Dictionary<string, OracleParameter> m_Map;
    private int m_Next;

    public CommandBinds(Session s, OracleParameterCollection ps, bool byName, bool plsql, List<Tok> toks)
    {
        m_Session = s;
        m_Params = ps.Cast<OracleParameter>().ToList();
        m_ByName = byName;
        if (!byName && plsql)
        {
            m_Map = new Dictionary<string, OracleParameter>();
            foreach (var t in toks.Where(t => t.K == TK.Bind))
            {
                if (!m_Map.ContainsKey(t.V) && m_Map.Count < m_Params.Count) m_Map[t.V] = m_Params[m_Map.Count];
            }
        }
    }

    public CommandBinds(Session s, Dictionary<string, OracleParameter> map)
    {
        m_Session = s;
        m_Map = map;
    }

    private OracleParameter Param(Tok t)
    {
        if (m_Map != null) return m_Map.TryGetValue(t.V, out var p) ? p : throw Ora.E(1008).At(t);
        if (m_ByName)
            return m_Params.FirstOrDefault(p => string.Equals(p.ParameterName.TrimStart(':'), t.V, StringComparison.OrdinalIgnoreCase)) ?? throw Ora.E(1008).At(t);
        return m_Next < m_Params.Count ? m_Params[m_Next++] : throw Ora.E(1008).At(t);
    }

    public object Bind(List<Tok> t, ref int i)
    {
        var p = Param(t[i]);
        return p.Direction == ParameterDirection.Output || p.Direction == ParameterDirection.ReturnValue || p.Value is DBNull ? null : p.Value is OracleClob c ? c.Value : p.Value;
    }

    public bool Var(List<Tok> t, ref int i, out object value)
    {
        value = null;
        return false;
    }

    public string Function(string[] parts) => m_Session.ResolveUnit(parts, null, "FUNCTION");

    public void Assign(List<Tok> t, int i, object value)
    {
        var p = Param(t[i]);
        if (p.Direction == ParameterDirection.Input) return;
        p.Value = Conv.ToParam(value, p);
        if (value is string[] lines) p.ArrayBindSize = lines.Select(l => l?.Length ?? 0).ToArray();
    }
}

/// <summary>A parameter of an OracleCommand.</summary>
public sealed class OracleParameter : DbParameter
{
    private OracleDbType m_Type = OracleDbType.Varchar2;
    private object m_Value;
    private string m_Name = "";

    internal bool TypeSet;

    public OracleParameter()
    {
    }

    public OracleParameter(string parameterName, OracleDbType type)
    {
        ParameterName = parameterName;
        OracleDbType = type;
    }

    public OracleParameter(string parameterName, OracleDbType type, ParameterDirection direction)
        : this(parameterName, type)
    {
        Direction = direction;
    }

    public OracleParameter(string parameterName, OracleDbType type, object value, ParameterDirection direction)
        : this(parameterName, type, direction)
    {
        Value = value;
    }

    public OracleDbType OracleDbType
    {
        get => m_Type;
        set
        {
            m_Type = value;
            TypeSet = true;
        }
    }

    public override DbType DbType
    {
        get => m_Type switch
        {
            OracleDbType.Decimal => DbType.Decimal,
            OracleDbType.Int16 => DbType.Int16,
            OracleDbType.Int32 => DbType.Int32,
            OracleDbType.Int64 => DbType.Int64,
            OracleDbType.Double or OracleDbType.BinaryDouble => DbType.Double,
            OracleDbType.Single or OracleDbType.BinaryFloat => DbType.Single,
            OracleDbType.Byte => DbType.Byte,
            OracleDbType.Boolean => DbType.Boolean,
            OracleDbType.Date => DbType.Date,
            OracleDbType.TimeStamp or OracleDbType.TimeStampLTZ => DbType.DateTime,
            OracleDbType.TimeStampTZ => DbType.DateTimeOffset,
            OracleDbType.Raw or OracleDbType.Blob or OracleDbType.LongRaw or OracleDbType.BFile => DbType.Binary,
            OracleDbType.Char => DbType.AnsiStringFixedLength,
            OracleDbType.NChar => DbType.StringFixedLength,
            OracleDbType.RefCursor or OracleDbType.IntervalDS or OracleDbType.IntervalYM => DbType.Object,
            _ => DbType.String,
        };
        set => OracleDbType = value switch
        {
            DbType.AnsiStringFixedLength => OracleDbType.Char,
            DbType.StringFixedLength => OracleDbType.NChar,
            DbType.Binary or DbType.Guid => OracleDbType.Raw,
            DbType.Boolean => OracleDbType.Boolean,
            DbType.Byte => OracleDbType.Byte,
            DbType.Currency or DbType.Decimal or DbType.VarNumeric or DbType.UInt64 => OracleDbType.Decimal,
            DbType.Date or DbType.DateTime => OracleDbType.Date,
            DbType.DateTime2 => OracleDbType.TimeStamp,
            DbType.DateTimeOffset => OracleDbType.TimeStampTZ,
            DbType.Time => OracleDbType.IntervalDS,
            DbType.Double => OracleDbType.Double,
            DbType.Single => OracleDbType.Single,
            DbType.Int16 or DbType.SByte => OracleDbType.Int16,
            DbType.Int32 or DbType.UInt16 => OracleDbType.Int32,
            DbType.Int64 or DbType.UInt32 => OracleDbType.Int64,
            DbType.Xml => OracleDbType.XmlType,
            _ => OracleDbType.Varchar2,
        };
    }

    public override void ResetDbType()
    {
        m_Type = OracleDbType.Varchar2;
        TypeSet = false;
    }

    public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;

    public override bool IsNullable { get; set; }

    public override string ParameterName
    {
        get => m_Name;
        set => m_Name = value ?? "";
    }

    public override int Size { get; set; }

    public override string SourceColumn { get; set; } = "";

    public override bool SourceColumnNullMapping { get; set; }

    public override object Value
    {
        get => m_Value;
        set
        {
            m_Value = value;
            if (!TypeSet)
            {
                m_Type = value switch
                {
                    decimal _ => OracleDbType.Decimal,
                    int _ => OracleDbType.Int32,
                    long _ => OracleDbType.Int64,
                    short _ => OracleDbType.Int16,
                    double _ => OracleDbType.Double,
                    float _ => OracleDbType.Single,
                    byte _ => OracleDbType.Byte,
                    bool _ => OracleDbType.Boolean,
                    DateTime _ => OracleDbType.Date,
                    TimeSpan _ => OracleDbType.IntervalDS,
                    byte[] _ => OracleDbType.Raw,
                    OracleRefCursor _ => OracleDbType.RefCursor,
                    _ => m_Type,
                };
            }
        }
    }

    public OracleCollectionType CollectionType { get; set; }

    public int[] ArrayBindSize { get; set; }

    public override string ToString() => m_Name;
}

/// <summary>The parameters of an OracleCommand.</summary>
public sealed class OracleParameterCollection : DbParameterCollection
{
    private readonly List<OracleParameter> m_List = new List<OracleParameter>();

    public override int Count => m_List.Count;

    public override object SyncRoot => m_List;

    private static string Norm(string n) => (n ?? "").TrimStart(':');

    private int IndexOfOrThrow(string name)
    {
        int i = IndexOf(name);
        return i >= 0 ? i : throw new IndexOutOfRangeException(name);
    }

    public override int Add(object value)
    {
        m_List.Add((OracleParameter)value);
        return m_List.Count - 1;
    }

    public override void AddRange(Array values)
    {
        foreach (var v in values) Add(v);
    }

    public override void Clear() => m_List.Clear();

    public override bool Contains(object value) => m_List.Contains(value as OracleParameter);

    public override bool Contains(string value) => IndexOf(value) >= 0;

    public override void CopyTo(Array array, int index) => ((ICollection)m_List).CopyTo(array, index);

    public override IEnumerator GetEnumerator() => m_List.GetEnumerator();

    public override int IndexOf(object value) => m_List.IndexOf(value as OracleParameter);

    public override int IndexOf(string parameterName) =>
        m_List.FindIndex(p => string.Equals(Norm(p.ParameterName), Norm(parameterName), StringComparison.OrdinalIgnoreCase));

    public override void Insert(int index, object value) => m_List.Insert(index, (OracleParameter)value);

    public override void Remove(object value) => m_List.Remove(value as OracleParameter);

    public override void RemoveAt(int index) => m_List.RemoveAt(index);

    public override void RemoveAt(string parameterName) => m_List.RemoveAt(IndexOfOrThrow(parameterName));

    protected override DbParameter GetParameter(int index) => m_List[index];

    protected override DbParameter GetParameter(string parameterName) => m_List[IndexOfOrThrow(parameterName)];

    protected override void SetParameter(int index, DbParameter value) => m_List[index] = (OracleParameter)value;

    protected override void SetParameter(string parameterName, DbParameter value) => m_List[IndexOfOrThrow(parameterName)] = (OracleParameter)value;
}
