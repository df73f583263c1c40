// Stand-in for ODP.NET and the Oracle database, used because neither can be had here.
// Results (fully read, so a reader outlives its command and several can be open at once), the data reader,
// ref cursors, CLOB values, the data adapter, and the conversions between SQLite values and Oracle-typed .NET values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace Oracle.ManagedDataAccess.Client;
/// <summary>A column of a result: its Oracle type and origin.</summary>
internal sealed class Col
{
    public string Name, Decl, BaseTable, BaseColumn, BaseSchema;
    public OracleDbType Type = OracleDbType.Varchar2;
    public Type Clr = typeof(string);
    public int Size;
    public short Prec, Scale;
    public bool Nullable = true, Key;

    public bool Apply(string decl)
    {
        var t = TypeInfo.Parse(decl);
        if (t.Type == null) return false;
        Type = t.Type.Value;
        Clr = TypeInfo.ClrType(Type);
        Size = Convert.ToInt32(TypeInfo.Part(decl, "L") ?? 0L, CultureInfo.InvariantCulture);
        Prec = Convert.ToInt16(TypeInfo.Part(decl, "P") ?? 0L, CultureInfo.InvariantCulture);
        Scale = Convert.ToInt16(TypeInfo.Part(decl, "S") ?? 0L, CultureInfo.InvariantCulture);
        return true;
    }
}

/// <summary>The outcome of one statement: rows (already converted) and the count of rows affected.</summary>
internal sealed class Result
{
    private static readonly HashSet<string> NumberNames = new HashSet<string>
    {
        "DATA_LENGTH", "DATA_PRECISION", "DATA_SCALE", "CHAR_LENGTH", "CHAR_COL_DECL_LENGTH", "COLUMN_ID", "NUM_ROWS", "NUM_DISTINCT", "DEFAULT_LENGTH",
        "OBJECT_ID", "DATA_OBJECT_ID", "SUBPROGRAM_ID", "POSITION", "SEQUENCE", "LINE", "MESSAGE_NUMBER", "DATA_LEVEL", "RADIX", "TEXT_LENGTH",
        "COLUMN_POSITION", "COLUMN_LENGTH", "USER_ID", "CON_ID", "DEST_ID", "LAST_NUMBER", "MIN_VALUE", "MAX_VALUE", "INCREMENT_BY", "CACHE_SIZE",
    };
    private static readonly HashSet<string> DateNames = new HashSet<string> { "CREATED", "LAST_DDL_TIME", "FIRST_TIME" };

    public List<Col> Cols = new List<Col>();
    public List<object[]> Rows = new List<object[]>();
    public int Affected = -1;

    public void Build(List<string> names, List<string> decls, Col[] meta, List<object[]> raw)
    {
        for (int i = 0; i < names.Count; i++)
        {
            var c = meta?[i] ?? new Col();
            c.Name = names[i];
            c.Decl ??= decls[i];
            if (!c.Apply(c.Decl))
            {
                object first = raw.Select(r => r[i]).FirstOrDefault(v => v != null && !(v is DBNull));
                c.Type = first is long || first is double ? OracleDbType.Decimal
                    : first is byte[] ? OracleDbType.Raw
                    : first is string ? (raw.All(r => !(r[i] is string s) || Conv.DateRx.IsMatch(s)) ? OracleDbType.Date : OracleDbType.Varchar2)
                    : NumberNames.Contains(c.Name) ? OracleDbType.Decimal : DateNames.Contains(c.Name) ? OracleDbType.Date : OracleDbType.Varchar2;
                c.Clr = TypeInfo.ClrType(c.Type);
                c.Size = c.Type == OracleDbType.Decimal ? 22 : c.Type == OracleDbType.Date ? 7
                    : Math.Max(1, raw.Select(r => r[i] is string s ? s.Length : r[i] is byte[] b ? b.Length : 0).DefaultIfEmpty(0).Max());
            }
            Cols.Add(c);
        }
        foreach (var r in raw)
        {
            for (int i = 0; i < r.Length; i++) r[i] = Conv.FromDb(r[i], Cols[i]);
            Rows.Add(r);
        }
    }
}

/// <summary>Oracle declared types: names, sizes, provider and .NET types.</summary>
internal static class TypeInfo
{
    private static readonly Regex Rx = new Regex(@"^\s*([A-Za-z_][A-Za-z_0-9 ]*?)\s*(?:\(\s*(\d+)\s*(?:,\s*(-?\d+)\s*)?\)\s*([A-Za-z ]*))?$");
    private static readonly string[] Storage = { "", "INTEGER", "REAL", "TEXT", "BLOB" };

    public static (OracleDbType? Type, string Name, long? A, long? B) Parse(string decl)
    {
        var m = decl == null ? null : Rx.Match(decl);
        if (m == null || !m.Success || Storage.Contains(decl.Trim().ToUpperInvariant())) return (null, null, null, null);
        string name = Regex.Replace((m.Groups[1].Value + " " + m.Groups[4].Value).Trim().ToUpperInvariant(), @"\s+", " ");
        long? a = m.Groups[2].Success ? long.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture) : null;
        long? b = m.Groups[3].Success ? long.Parse(m.Groups[3].Value, CultureInfo.InvariantCulture) : null;
        OracleDbType t = name switch
        {
            "NUMBER" or "NUMERIC" or "DECIMAL" or "DEC" or "INTEGER" or "INT" or "SMALLINT" or "FLOAT" or "REAL" or "DOUBLE PRECISION" or "BIGINT" or "PLS_INTEGER" or "BINARY_INTEGER" => OracleDbType.Decimal,
            "BINARY_DOUBLE" or "DOUBLE" => OracleDbType.BinaryDouble,
            "BINARY_FLOAT" => OracleDbType.BinaryFloat,
            "NVARCHAR2" or "NVARCHAR" => OracleDbType.NVarchar2,
            "CHAR" or "CHARACTER" => OracleDbType.Char,
            "NCHAR" => OracleDbType.NChar,
            "CLOB" => OracleDbType.Clob,
            "NCLOB" => OracleDbType.NClob,
            "LONG" => OracleDbType.Long,
            "DATE" or "DATETIME" => OracleDbType.Date,
            "TIMESTAMP" => OracleDbType.TimeStamp,
            "TIMESTAMP WITH TIME ZONE" => OracleDbType.TimeStampTZ,
            "TIMESTAMP WITH LOCAL TIME ZONE" => OracleDbType.TimeStampLTZ,
            "BLOB" => OracleDbType.Blob,
            "RAW" => OracleDbType.Raw,
            "LONG RAW" => OracleDbType.LongRaw,
            "BFILE" => OracleDbType.BFile,
            "BOOLEAN" => OracleDbType.Boolean,
            "XMLTYPE" or "SYS.XMLTYPE" => OracleDbType.XmlType,
            "INTERVAL DAY TO SECOND" => OracleDbType.IntervalDS,
            "INTERVAL YEAR TO MONTH" => OracleDbType.IntervalYM,
            _ => OracleDbType.Varchar2,
        };
        return (t, name, a, b);
    }

    public static Type ClrType(OracleDbType t) => t switch
    {
        OracleDbType.Decimal => typeof(decimal),
        OracleDbType.BinaryDouble or OracleDbType.Double => typeof(double),
        OracleDbType.BinaryFloat or OracleDbType.Single => typeof(float),
        OracleDbType.Int16 => typeof(short),
        OracleDbType.Int32 => typeof(int),
        OracleDbType.Int64 => typeof(long),
        OracleDbType.Byte => typeof(byte),
        OracleDbType.Boolean => typeof(bool),
        OracleDbType.Date or OracleDbType.TimeStamp or OracleDbType.TimeStampTZ or OracleDbType.TimeStampLTZ => typeof(DateTime),
        OracleDbType.Blob or OracleDbType.Raw or OracleDbType.LongRaw or OracleDbType.BFile => typeof(byte[]),
        _ => typeof(string),
    };

    public static object Part(string decl, string part)
    {
        var (t, name, a, b) = Parse(decl);
        if (t == null)
        {
            name = string.IsNullOrWhiteSpace(decl) || decl.Trim().ToUpperInvariant() == "TEXT" ? "VARCHAR2" : decl.Trim().ToUpperInvariant() == "BLOB" ? "BLOB" : "NUMBER";
            t = Parse(name).Type;
            a = name == "VARCHAR2" ? 4000 : null;
        }
        bool chars = t == OracleDbType.Varchar2 || t == OracleDbType.NVarchar2 || t == OracleDbType.Char || t == OracleDbType.NChar;
        bool integer = name is "INTEGER" or "INT" or "SMALLINT" or "BIGINT";
        switch (part)
        {
            case "T":
                return t switch
                {
                    OracleDbType.Decimal => name == "FLOAT" ? "FLOAT" : "NUMBER",
                    OracleDbType.TimeStamp => "TIMESTAMP(" + (a ?? 6) + ")",
                    OracleDbType.TimeStampTZ => "TIMESTAMP(" + (a ?? 6) + ") WITH TIME ZONE",
                    OracleDbType.TimeStampLTZ => "TIMESTAMP(" + (a ?? 6) + ") WITH LOCAL TIME ZONE",
                    OracleDbType.Varchar2 => "VARCHAR2",
                    _ => name,
                };
            case "L":
                return t switch
                {
                    OracleDbType.Decimal => 22L,
                    OracleDbType.Date => 7L,
                    OracleDbType.TimeStamp or OracleDbType.TimeStampLTZ => 11L,
                    OracleDbType.TimeStampTZ => 13L,
                    OracleDbType.BinaryDouble => 8L,
                    OracleDbType.BinaryFloat => 4L,
                    OracleDbType.NVarchar2 or OracleDbType.NChar => 2 * (a ?? 1),
                    OracleDbType.Long or OracleDbType.LongRaw => 0L,
                    _ when chars || t == OracleDbType.Raw => a ?? (t == OracleDbType.Char ? 1 : 4000),
                    _ => 4000L,
                };
            case "P":
                return t == OracleDbType.Decimal ? (name == "FLOAT" ? a ?? 126 : a) : null;
            case "S":
                return t == OracleDbType.Decimal ? (a != null ? b ?? 0 : integer ? 0 : (long?)null)
                    : t is OracleDbType.TimeStamp or OracleDbType.TimeStampTZ or OracleDbType.TimeStampLTZ ? a ?? 6 : null;
            case "C":
                return chars ? a ?? (t == OracleDbType.Char || t == OracleDbType.NChar ? 1 : 4000) : 0L;
            case "U":
                return chars ? (t == OracleDbType.NVarchar2 || t == OracleDbType.NChar ? "C" : "B") : null;
        }
        return null;
    }
}

/// <summary>Conversions between SQLite storage values and Oracle-typed .NET values.</summary>
internal static class Conv
{
    public static readonly Regex DateRx = new Regex(@"^\d{4}-\d{2}-\d{2} \d{2}:\d{2}:\d{2}(\.\d{1,9})?$");
    private static readonly string[] DateFormats = { "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm:ss.FFFFFFF", "yyyy-MM-dd", "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-ddTHH:mm:ss.FFFFFFF" };

    public static string DbDate(DateTime d) =>
        d.ToString(d.Ticks % TimeSpan.TicksPerSecond == 0 ? "yyyy-MM-dd HH:mm:ss" : "yyyy-MM-dd HH:mm:ss.FFFFFFF", CultureInfo.InvariantCulture);

    public static bool TryDate(string s, out DateTime d) =>
        DateTime.TryParseExact(s?.Trim(), DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out d);

    public static object ToDb(object v)
    {
        switch (v)
        {
            case null:
            case DBNull _:
                return DBNull.Value;
            case decimal d:
                return d == decimal.Truncate(d) && d >= long.MinValue && d <= long.MaxValue ? (object)(long)d : (double)d;
            case double _:
            case float _:
                return Convert.ToDouble(v, CultureInfo.InvariantCulture);
            case bool b:
                return b ? 1L : 0L;
            case DateTime dt:
                return DbDate(dt);
            case DateTimeOffset dto:
                return DbDate(dto.DateTime);
            case string _:
            case byte[] _:
                return v;
            case Guid g:
                return g.ToByteArray();
            case TimeSpan ts:
                return ts.ToString();
            case char[] cs:
                return new string(cs);
            case Enum _:
            case IConvertible _ when v.GetType().IsPrimitive:
                return Convert.ToInt64(v, CultureInfo.InvariantCulture);
            case OracleRefCursor _:
                throw Ora.E(932);
        }
        return v.ToString();
    }

    public static decimal ToDec(double d)
    {
        try
        {
            return (decimal)d;
        }
        catch (OverflowException)
        {
            throw Ora.E(1426, "numeric overflow");
        }
    }

    public static object FromDb(object v, Col c)
    {
        if (v == null || v is DBNull) return DBNull.Value;
        if (c.Clr == typeof(decimal))
        {
            if (v is long || v is double) return FromDbLoose(v);
            return v is string s && decimal.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var ds) ? ds : v;
        }
        if (c.Clr == typeof(DateTime)) return v is string s && TryDate(s, out var dt) ? dt : v;
        if (c.Clr == typeof(string)) return v is string ? v : v is byte[] ? v : Text(FromDbLoose(v));
        if (c.Clr == typeof(double) || c.Clr == typeof(float))
            return v is long || v is double ? (c.Clr == typeof(double) ? (object)Convert.ToDouble(v, CultureInfo.InvariantCulture) : Convert.ToSingle(v, CultureInfo.InvariantCulture)) : v;
        if (c.Clr == typeof(bool)) return v is long b ? b != 0 : v;
        return v;
    }

    public static object FromDbLoose(object v) => v switch
    {
        DBNull _ => null,
        long l => (decimal)l,
        double d => double.IsNaN(d) || double.IsInfinity(d) || Math.Abs(d) > 7.9e28 ? d : ToDec(d),
        _ => v,
    };

    public static decimal Dec(object v)
    {
        switch (v)
        {
            case decimal d: return d;
            case long l: return l;
            case double db: return ToDec(db);
            case bool b: return b ? 1 : 0;
            case string s:
                return decimal.TryParse(s.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out var r) ? r : throw Ora.E(1722);
            case null: throw Ora.E(6502);
        }
        try
        {
            return Convert.ToDecimal(v, CultureInfo.InvariantCulture);
        }
        catch (Exception e) when (e is InvalidCastException || e is FormatException)
        {
            throw Ora.E(1722);
        }
    }

    public static DateTime Date(object v) =>
        v is DateTime d ? d : v is string s && TryDate(s, out var r) ? r : throw Ora.E(1861);

    public static string Text(object v)
    {
        switch (v)
        {
            case null: return null;
            case decimal d:
                string s = d.ToString(CultureInfo.InvariantCulture);
                if (s.Contains('.')) s = s.TrimEnd('0').TrimEnd('.');
                return s.StartsWith("0.", StringComparison.Ordinal) ? s.Substring(1) : s.StartsWith("-0.", StringComparison.Ordinal) ? "-" + s.Substring(2) : s;
            case double db: return db.ToString("R", CultureInfo.InvariantCulture);
            case DateTime dt: return DbDate(dt);
            case bool b: return b ? "TRUE" : "FALSE";
        }
        return Convert.ToString(v, CultureInfo.InvariantCulture);
    }

    public static int Compare(object a, object b)
    {
        if ((a is long || a is double || a is decimal) && (b is long || b is double || b is decimal)) return Dec(a).CompareTo(Dec(b));
        return string.CompareOrdinal(Convert.ToString(a, CultureInfo.InvariantCulture), Convert.ToString(b, CultureInfo.InvariantCulture));
    }

    public static object ToParam(object v, OracleParameter p)
    {
        if (v == null || v is DBNull) return DBNull.Value;
        if (v is OracleRefCursor || v is Array && !(v is byte[]) || !p.TypeSet) return FromDbLoose(v);
        try
        {
            switch (p.OracleDbType)
            {
                case OracleDbType.Decimal: return Dec(v);
                case OracleDbType.Int16: return (short)Dec(v);
                case OracleDbType.Int32: return (int)Dec(v);
                case OracleDbType.Int64: return (long)Dec(v);
                case OracleDbType.Byte: return (byte)Dec(v);
                case OracleDbType.Double: case OracleDbType.BinaryDouble: return (double)Dec(v);
                case OracleDbType.Single: case OracleDbType.BinaryFloat: return (float)Dec(v);
                case OracleDbType.Boolean: return Dec(v) != 0;
                case OracleDbType.Date: case OracleDbType.TimeStamp: case OracleDbType.TimeStampTZ: case OracleDbType.TimeStampLTZ: return Date(v);
                case OracleDbType.Blob: case OracleDbType.Raw: case OracleDbType.LongRaw: return v as byte[] ?? v;
                case OracleDbType.RefCursor: return v;
                case OracleDbType.Clob: case OracleDbType.NClob: return new OracleClob(v as string ?? Text(FromDbLoose(v)));
            }
        }
        catch (OverflowException)
        {
            throw Ora.E(6502);
        }
        return v is string ? v : v is byte[] ? v : Text(FromDbLoose(v));
    }
}

/// <summary>Reads a fully fetched result; closing it or its command's disposal do not affect other readers.</summary>
public sealed class OracleDataReader : DbDataReader
{
    private readonly Result m_Result;
    private int m_Row = -1;
    private bool m_Closed;

    internal OracleDataReader(Result result)
    {
        m_Result = result;
    }

    /// <summary>
    /// FetchSize is stored but never read here, because the result is already fully fetched; in
    /// ODP.NET it sets how many bytes each round trip to the server fetches.
    /// </summary>
    public long FetchSize { get; set; } = 131072;

    public override int FieldCount => m_Result.Cols.Count;

    public override bool HasRows => m_Result.Rows.Count > 0;

    public override bool IsClosed => m_Closed;

    public override int RecordsAffected => m_Result.Affected;

    public override int Depth => 0;

    public override object this[int ordinal] => GetValue(ordinal);

    public override object this[string name] => GetValue(GetOrdinal(name));

    public override bool Read()
    {
        if (m_Closed) throw new InvalidOperationException("The reader is closed.");
        if (m_Row + 1 < m_Result.Rows.Count) { m_Row++; return true; }
        m_Row = m_Result.Rows.Count;
        return false;
    }

    /// <summary>
    /// Always false in this stub, so a command's further result sets are never reached; ODP.NET's
    /// NextResult moves on to the next result set when a command returns more than one.
    /// </summary>
    public override bool NextResult() => false;

    public override void Close() => m_Closed = true;

    private object[] Current => m_Row >= 0 && m_Row < m_Result.Rows.Count && !m_Closed ? m_Result.Rows[m_Row] : throw new InvalidOperationException("No current row.");

    public override object GetValue(int ordinal) => Current[ordinal];

    // As ODP.NET, a CLOB or NCLOB column's provider-specific value is an OracleClob
    public override object GetProviderSpecificValue(int ordinal) =>
        m_Result.Cols[ordinal].Type is OracleDbType.Clob or OracleDbType.NClob && Current[ordinal] is string s ? new OracleClob(s) : Current[ordinal];

    public override int GetValues(object[] values)
    {
        int n = Math.Min(values.Length, FieldCount);
        Array.Copy(Current, values, n);
        return n;
    }

    public override bool IsDBNull(int ordinal) => Current[ordinal] is DBNull;

    public override string GetName(int ordinal) => m_Result.Cols[ordinal].Name;

    public override int GetOrdinal(string name)
    {
        int i = m_Result.Cols.FindIndex(c => c.Name == name);
        i = i >= 0 ? i : m_Result.Cols.FindIndex(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase));
        return i >= 0 ? i : throw new IndexOutOfRangeException(name);
    }

    public override Type GetFieldType(int ordinal) => m_Result.Cols[ordinal].Clr;

    public override string GetDataTypeName(int ordinal)
    {
        var c = m_Result.Cols[ordinal];
        return TypeInfo.Parse(c.Decl).Type != null ? (string)TypeInfo.Part(c.Decl, "T") : c.Type == OracleDbType.Decimal ? "NUMBER" : c.Type == OracleDbType.Date ? "DATE" : c.Type == OracleDbType.Raw ? "RAW" : "VARCHAR2";
    }

    public override bool GetBoolean(int ordinal) => Convert.ToBoolean(GetValue(ordinal), CultureInfo.InvariantCulture);
    public override byte GetByte(int ordinal) => Convert.ToByte(GetValue(ordinal), CultureInfo.InvariantCulture);
    public override char GetChar(int ordinal) => GetString(ordinal)[0];
    public override DateTime GetDateTime(int ordinal) => GetValue(ordinal) is DateTime d ? d : Conv.Date(GetValue(ordinal));
    public override decimal GetDecimal(int ordinal) => Convert.ToDecimal(GetValue(ordinal), CultureInfo.InvariantCulture);
    public override double GetDouble(int ordinal) => Convert.ToDouble(GetValue(ordinal), CultureInfo.InvariantCulture);
    public override float GetFloat(int ordinal) => Convert.ToSingle(GetValue(ordinal), CultureInfo.InvariantCulture);
    public override Guid GetGuid(int ordinal) => GetValue(ordinal) is byte[] b ? new Guid(b) : Guid.Parse(GetString(ordinal));
    public override short GetInt16(int ordinal) => Convert.ToInt16(GetValue(ordinal), CultureInfo.InvariantCulture);
    public override int GetInt32(int ordinal) => Convert.ToInt32(GetValue(ordinal), CultureInfo.InvariantCulture);
    public override long GetInt64(int ordinal) => Convert.ToInt64(GetValue(ordinal), CultureInfo.InvariantCulture);
    public override string GetString(int ordinal) => GetValue(ordinal) is string s ? s : throw new InvalidCastException("Column " + ordinal + " is not a string.");

    public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length)
    {
        var b = (byte[])GetValue(ordinal);
        if (buffer == null) return b.Length;
        int n = (int)Math.Max(0, Math.Min(length, b.Length - dataOffset));
        Array.Copy(b, dataOffset, buffer, bufferOffset, n);
        return n;
    }

    public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length)
    {
        string s = GetString(ordinal);
        if (buffer == null) return s.Length;
        int n = (int)Math.Max(0, Math.Min(length, s.Length - dataOffset));
        s.CopyTo((int)dataOffset, buffer, bufferOffset, n);
        return n;
    }

    public override IEnumerator GetEnumerator() => new DbEnumerator(this, false);

    public override DataTable GetSchemaTable()
    {
        var t = new DataTable("SchemaTable");
        t.Columns.Add("ColumnName", typeof(string));
        t.Columns.Add("ColumnOrdinal", typeof(int));
        t.Columns.Add("ColumnSize", typeof(int));
        t.Columns.Add("NumericPrecision", typeof(short));
        t.Columns.Add("NumericScale", typeof(short));
        t.Columns.Add("IsUnique", typeof(bool));
        t.Columns.Add("IsKey", typeof(bool));
        t.Columns.Add("IsRowID", typeof(bool));
        t.Columns.Add("BaseColumnName", typeof(string));
        t.Columns.Add("BaseSchemaName", typeof(string));
        t.Columns.Add("BaseTableName", typeof(string));
        t.Columns.Add("DataType", typeof(Type));
        t.Columns.Add("ProviderType", typeof(int));
        t.Columns.Add("AllowDBNull", typeof(bool));
        t.Columns.Add("IsAliased", typeof(bool));
        t.Columns.Add("IsByteSemantic", typeof(bool));
        t.Columns.Add("IsExpression", typeof(bool));
        t.Columns.Add("IsHidden", typeof(bool));
        t.Columns.Add("IsReadOnly", typeof(bool));
        t.Columns.Add("IsLong", typeof(bool));
        for (int i = 0; i < FieldCount; i++)
        {
            var c = m_Result.Cols[i];
            bool isLong = c.Type is OracleDbType.Clob or OracleDbType.NClob or OracleDbType.Blob or OracleDbType.Long or OracleDbType.LongRaw;
            t.Rows.Add(c.Name, i, c.Size, c.Prec, c.Scale, c.Key && m_Result.Cols.Count(x => x.Key && x.BaseTable == c.BaseTable) == 1, c.Key, false,
                c.BaseColumn ?? c.Name, c.BaseSchema, c.BaseTable, c.Clr, (int)c.Type, c.Nullable,
                c.BaseColumn != null && c.BaseColumn != c.Name, c.Type != OracleDbType.NVarchar2 && c.Type != OracleDbType.NChar,
                c.BaseColumn == null, false, c.BaseTable == null, isLong);
        }
        return t;
    }
}

/// <summary>A cursor returned through a REF CURSOR OUT parameter (OPEN :c FOR ...).</summary>
public sealed class OracleRefCursor : IDisposable
{
    private readonly Result m_Result;

    internal OracleRefCursor(Result result)
    {
        m_Result = result;
    }

    public OracleDataReader GetDataReader() => new OracleDataReader(m_Result);

    /// <summary>
    /// Releases nothing in this stub; ODP.NET's Dispose frees the resources the ref cursor holds.
    /// </summary>
    public void Dispose()
    {
    }
}

/// <summary>A CLOB or NCLOB value of a column or a parameter.</summary>
public sealed class OracleClob
{
    /// <summary>
    /// Only wraps a string here, unlike ODP.NET's OracleClob, which is a Stream bound to an
    /// OracleConnection and reads the LOB data from the database.
    /// </summary>
    internal OracleClob(string value)
    {
        Value = value;
    }

    public string Value { get; }
}

/// <summary>Fills DataSets and DataTables from an OracleCommand.</summary>
public sealed class OracleDataAdapter : DbDataAdapter
{
    public OracleDataAdapter(OracleCommand selectCommand)
    {
        SelectCommand = selectCommand;
    }

    public new OracleCommand SelectCommand
    {
        get => (OracleCommand)base.SelectCommand;
        set => base.SelectCommand = value;
    }
}
