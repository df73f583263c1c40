using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;
using Oracle.ManagedDataAccess.Client;

namespace Oracle.Management.Omo.DbProviders
{
    /// <summary>
    /// The DbProvider of the managed ODP.NET driver (Oracle.ManagedDataAccess.Client): creates its connections,
    /// commands, parameters and adapters, and reads its connection strings, errors and type names.
    /// </summary>
    public class OracleManagedDataAccessDbProvider : DbProvider
    {
        /// <summary>
        /// Keys are matched case-insensitively by DbConnectionStringBuilder, so these also find
        /// "User Id" or "Data Source" as written in a connection string.
        /// </summary>
        private const string UserIdKey = "USER ID";
        private const string PasswordKey = "PASSWORD";
        private const string ProxyUserIdKey = "PROXY USER ID";
        private const string ProxyPasswordKey = "PROXY PASSWORD";
        private const string DbaPrivilegeKey = "DBA PRIVILEGE";
        private const string DataSourceKey = "DATA SOURCE";

        // DBMS_OUTPUT raises ORA-20000 with these errors when its buffer or a line is too long.
        private const int DbmsOutputErrorNumber = 20000;

        /// <summary>
        /// Creates the provider.
        /// </summary>
        public OracleManagedDataAccessDbProvider()
        {
            m_vProviderInvariantName = "Oracle.ManagedDataAccess.Client";
        }

        #region Connections

        /// <summary>
        /// Returns a new connection with the given connection string, TNS admin folder and wallet location.
        /// </summary>
        public override DbConnection CreateDbProviderConnection(string connectionString, string tnsAdmin, string walletLocation)
        {
            // TnsAdmin and WalletLocation are set only when given, so a null or empty argument
            // leaves the connection's own values.
            OracleConnection connection = new OracleConnection(connectionString);
            if (!string.IsNullOrEmpty(tnsAdmin))
            {
                connection.TnsAdmin = tnsAdmin;
            }
            if (!string.IsNullOrEmpty(walletLocation))
            {
                connection.WalletLocation = walletLocation;
            }
            return connection;
        }

        /// <summary>
        /// Returns a new connection that logs on with the given credential.
        /// </summary>
        public override DbConnection CreateDbProviderConnection(string connectionString, DBCredential credential, string tnsAdmin, string walletLocation)
        {
            // The builder starts from the parsed connection string. A credential value overwrites
            // the same key, and a null or empty one (see SetKey) keeps the key's value from the
            // string.
            DbConnectionStringBuilder builder = CreateDbProviderConnectionStringBuilder(connectionString);
            if (credential != null)
            {
                SetKey(builder, UserIdKey, credential.UserName);
                SetKey(builder, PasswordKey, ToPlainText(credential.LblServer));
                SetKey(builder, ProxyUserIdKey, credential.ProxyUserName);
                SetKey(builder, ProxyPasswordKey, ToPlainText(credential.LblServer2));
                // None writes nothing, so a DBA PRIVILEGE given in the connection string stays.
                // Other values go in by enum name, "SYSDBA" or "SYSOPER".
                if (credential.DBAPrivilege != DBAPrivilege.None)
                {
                    SetKey(builder, DbaPrivilegeKey, credential.DBAPrivilege.ToString());
                }
            }
            // The builder writes the connection string back out, and the first overload then
            // applies the TNS admin folder and wallet.
            return CreateDbProviderConnection(builder.ConnectionString, tnsAdmin, walletLocation);
        }

        /// <summary>
        /// Returns a new connection without a connection string.
        /// </summary>
        public override DbConnection CreateDbProviderConnection()
        {
            return new OracleConnection();
        }

        /// <summary>
        /// Returns a connection string builder that knows the Oracle connection string keys.
        /// </summary>
        public override DbConnectionStringBuilder CreateDbProviderConnectionStringBuilder(string connectionString)
        {
            // A null or empty string gives an empty builder rather than parsing it.
            return string.IsNullOrEmpty(connectionString) ? new OracleConnectionStringBuilder() : new OracleConnectionStringBuilder(connectionString);
        }

        /// <summary>
        /// Reads the user, proxy user, password, DBA privilege and data source of a connection string
        /// (empty strings for those it does not set).
        /// </summary>
        public override void GetConnectionInfoFromConnectionString(string connectionstring, out string userid,
                                                                   out string proxyUserId, out string password,
                                                                   out string dbaprivilege, out string datasource)
        {
            // A plain builder keeps every key as written, including ones the Oracle builder does
            // not define.
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            // Null reads as an empty string, so every out value is then "".
            builder.ConnectionString = connectionstring ?? string.Empty;
            userid = GetKey(builder, UserIdKey);
            proxyUserId = GetKey(builder, ProxyUserIdKey);
            password = GetKey(builder, PasswordKey);
            dbaprivilege = GetKey(builder, DbaPrivilegeKey);
            datasource = GetKey(builder, DataSourceKey);
        }

        /// <summary>
        /// Returns the TNS admin folder of a connection.
        /// </summary>
        public override string GetTnsAdminLocation(DbConnection dbconn)
        {
            // The cast fails for a connection of another provider. A TnsAdmin that was never set
            // reads as "".
            return ((OracleConnection)dbconn).TnsAdmin ?? string.Empty;
        }

        /// <summary>
        /// Returns the wallet location of a connection.
        /// </summary>
        public override string GetWalletLocation(DbConnection dbconn)
        {
            return ((OracleConnection)dbconn).WalletLocation ?? string.Empty;
        }

        /// <summary>
        /// Registers the application of a connection's session as its module (SET APPINFO).
        /// </summary>
        public override void SetAppInfo(string appinfo, DbConnection dbconn)
        {
            ((OracleConnection)dbconn).ModuleName = appinfo;
        }

        /// <summary>
        /// Passes the warnings of a connection (for example "created with compilation errors") to objToNotify.
        /// </summary>
        public override void SetDbProviderConnectionInfoMessageHandler(DbConnection conn, IOracleDbProviderNotify objToNotify)
        {
            ((OracleConnection)conn).InfoMessage += (sender, args) => objToNotify.SetWarningMessage(args.Message);
        }

        /// <summary>
        /// Returns the aliases of a tnsnames.ora file (the keys) with their connect descriptors (the values);
        /// the files it includes with IFILE are read too. Returns an empty table if the file does not exist.
        /// </summary>
        public override Hashtable GetDbProviderDataSources(string filePath)
        {
            // Aliases are case-insensitive: "ORCL" and "orcl" are one entry.
            Hashtable dataSources = new Hashtable(StringComparer.OrdinalIgnoreCase);
            // Full paths of files already read, shared through the IFILE recursion, so a file that
            // includes itself or a file that includes it back is read only once.
            ReadTnsNames(filePath, dataSources, new HashSet<string>(StringComparer.Ordinal));
            return dataSources;
        }

        #endregion

        #region Commands, parameters and adapters

        /// <summary>
        /// Returns a new command with the given text on the given connection.
        /// </summary>
        public override DbCommand CreateDbProviderCommand(string cmdText, DbConnection conn)
        {
            return new OracleCommand(cmdText, (OracleConnection)conn);
        }

        /// <summary>
        /// Returns a new command with the given text, connection and initial LONG fetch size.
        /// </summary>
        public override DbCommand CreateDbProviderCommand(string cmdText, DbConnection conn, long fetchSize)
        {
            OracleCommand command = new OracleCommand(cmdText, (OracleConnection)conn);
            // Clamps to int, e.g. 5000000000 becomes 2147483647. A negative size passes through
            // unchanged.
            command.InitialLONGFetchSize = (int)Math.Min(fetchSize, int.MaxValue);
            return command;
        }

        /// <summary>
        /// Returns a new command without text and connection.
        /// </summary>
        public override DbCommand CreateDbProviderCommand()
        {
            return new OracleCommand();
        }

        /// <summary>
        /// Sets whether a command binds its parameters by name (true) or by position (false).
        /// </summary>
        public override void SetDbProviderCommandBindByName(DbCommand cmd, bool value)
        {
            ((OracleCommand)cmd).BindByName = value;
        }

        /// <summary>
        /// Sets how much of a LONG column a command fetches with its rows.
        /// </summary>
        public override void SetDbProviderCommandInitialLongFetchSize(DbCommand cmd, int size)
        {
            ((OracleCommand)cmd).InitialLONGFetchSize = size;
        }

        /// <summary>
        /// Sets how much of a LOB column a command fetches with its rows.
        /// </summary>
        public override void SetDbProviderCommandInitialLOBFetchSize(DbCommand cmd, int size)
        {
            ((OracleCommand)cmd).InitialLOBFetchSize = size;
        }

        /// <summary>
        /// Returns how much of a LOB column a command fetches with its rows.
        /// </summary>
        public override int GetDbProviderCommandInitialLOBFetchSize(DbCommand cmd)
        {
            return ((OracleCommand)cmd).InitialLOBFetchSize;
        }

        /// <summary>
        /// Sets whether a command's statement is kept in the statement cache.
        /// </summary>
        public override void SetDbProviderCommandAddToStatementCache(DbCommand cmd, bool flag)
        {
            ((OracleCommand)cmd).AddToStatementCache = flag;
        }

        /// <summary>
        /// Sets the number of bytes a reader fetches from the database at a time.
        /// </summary>
        public override void SetFetchSize(DbDataReader reader, long fetchSize)
        {
            ((OracleDataReader)reader).FetchSize = fetchSize;
        }

        /// <summary>
        /// Returns the size in bytes of a row of the command's result.
        /// </summary>
        public override long GetRowSize(DbCommand command)
        {
            return ((OracleCommand)command).RowSize;
        }

        /// <summary>
        /// Returns a new parameter.
        /// </summary>
        public override DbParameter CreateDbProviderParameter()
        {
            return new OracleParameter();
        }

        /// <summary>
        /// Returns a new parameter of the given OracleDbType.
        /// </summary>
        public override DbParameter CreateDbProviderParameter(string name, object providerDbType)
        {
            return new OracleParameter(name, (OracleDbType)providerDbType);
        }

        /// <summary>
        /// Returns a new parameter of the named type, with a value and a direction.
        /// </summary>
        public override DbParameter CreateDbProviderParameter(string name, string providerDbType, object value, ParameterDirection direction)
        {
            OracleParameter parameter = new OracleParameter(name, (OracleDbType)GetProviderDbType(providerDbType));
            parameter.Value = value;
            parameter.Direction = direction;
            return parameter;
        }

        /// <summary>
        /// Returns a new parameter of the named type with a direction.
        /// </summary>
        public override DbParameter CreateDbProviderParameter(string name, string providerDbType, ParameterDirection direction)
        {
            return CreateDbProviderParameter(name, providerDbType, null, direction);
        }

        /// <summary>
        /// Returns a new parameter with the name, direction and type of a parameter of a code object.
        /// </summary>
        public override DbParameter GetODPParamFromOmoParam(CodeObjectParameterBase omoParam)
        {
            OracleParameter parameter = new OracleParameter { ParameterName = omoParam.Name, Direction = omoParam.DbDirection };
            SetDBType(parameter, omoParam.StronglyTypedDataType);
            return parameter;
        }

        /// <summary>
        /// Returns a data adapter over a command.
        /// </summary>
        public override DbDataAdapter CreateDbProviderDataAdapter(object cmd)
        {
            return new OracleDataAdapter((OracleCommand)cmd);
        }

        /// <summary>
        /// Returns the name of the OracleDbType of a parameter.
        /// </summary>
        public override string GetParameterProviderDbTypeName(DbParameter param)
        {
            return ((OracleParameter)param).OracleDbType.ToString();
        }

        /// <summary>
        /// Returns the OracleDbType of parameters whose type is not known.
        /// </summary>
        public override object GetDefaultProviderDbType()
        {
            return OracleDbType.Varchar2;
        }

        /// <summary>
        /// Returns the OracleDbType of a type name: an OracleDbType name (such as "Int32") or an Oracle type
        /// name (such as "NUMBER"); the default type for other names.
        /// </summary>
        public override object GetProviderDbType(string typeName)
        {
            OracleDbType type;
            // TryParse ignores case and also accepts a number such as "3". IsDefined then turns
            // away numbers and combinations that name no OracleDbType member.
            if (!string.IsNullOrEmpty(typeName) && Enum.TryParse(typeName.Trim(), true, out type) && Enum.IsDefined(typeof(OracleDbType), type))
            {
                return type;
            }
            // Only names that are no OracleDbType member reach the PL/SQL type list. NotExists
            // there gives the default type.
            PLSQLType plsqlType = UtilsBase.GetPLSQLType(UtilsBase.RemoveSpaceBrackets(typeName));
            return plsqlType == PLSQLType.NotExists ? GetDefaultProviderDbType() : GetProviderDbType(plsqlType);
        }

        /// <summary>
        /// Returns the OracleDbType of a PL/SQL type.
        /// </summary>
        public override object GetProviderDbType(PLSQLType plsqlType)
        {
            switch (plsqlType)
            {
                case PLSQLType.NVarchar2:
                    return OracleDbType.NVarchar2;
                case PLSQLType.Char:
                    return OracleDbType.Char;
                case PLSQLType.NChar:
                    return OracleDbType.NChar;
                case PLSQLType.Long:
                    return OracleDbType.Long;
                case PLSQLType.Raw:
                    return OracleDbType.Raw;
                case PLSQLType.LongRaw:
                    return OracleDbType.LongRaw;
                case PLSQLType.Number:
                case PLSQLType.Float:
                    // NUMBER and FLOAT bind as Decimal, not Double.
                    return OracleDbType.Decimal;
                case PLSQLType.BinaryInteger:
                case PLSQLType.PlsInteger:
                    return OracleDbType.Int32;
                case PLSQLType.BinaryFloat:
                    return OracleDbType.BinaryFloat;
                case PLSQLType.BinaryDouble:
                    return OracleDbType.BinaryDouble;
                case PLSQLType.Boolean:
                    return OracleDbType.Boolean;
                case PLSQLType.Date:
                    return OracleDbType.Date;
                case PLSQLType.Timestamp:
                // TIME has no OracleDbType of its own and binds as TimeStamp, as TIME WITH TIME
                // ZONE binds as TimeStampTZ.
                case PLSQLType.Time:
                    return OracleDbType.TimeStamp;
                case PLSQLType.TimestampTimeZone:
                case PLSQLType.TimeTimeZone:
                    return OracleDbType.TimeStampTZ;
                case PLSQLType.TimestampLocalTimeZone:
                    return OracleDbType.TimeStampLTZ;
                case PLSQLType.IntervalYearToMonth:
                    return OracleDbType.IntervalYM;
                case PLSQLType.IntervalDayToSec:
                    return OracleDbType.IntervalDS;
                case PLSQLType.Clob:
                    return OracleDbType.Clob;
                case PLSQLType.NClob:
                    return OracleDbType.NClob;
                case PLSQLType.Blob:
                    return OracleDbType.Blob;
                case PLSQLType.BFile:
                    return OracleDbType.BFile;
                case PLSQLType.RefCursor:
                case PLSQLType.STANDARD_REF:
                    return OracleDbType.RefCursor;
                case PLSQLType.OpaqueXMLType:
                    return OracleDbType.XmlType;
                // Every PL/SQL type not listed, VARCHAR2 included, binds as Varchar2, the same as
                // GetDefaultProviderDbType.
                default:
                    return OracleDbType.Varchar2;
            }
        }

        /// <summary>
        /// Returns the name of an OracleDbType.
        /// </summary>
        public override string GetProviderDbTypeName(object value)
        {
            // Null gives null rather than throwing.
            return value == null ? null : value.ToString();
        }

        /// <summary>
        /// Sets the OracleDbType of a parameter to the one of a PL/SQL type.
        /// </summary>
        public override void SetDBType(DbParameter dbParam, PLSQLType plsqlType)
        {
            ((OracleParameter)dbParam).OracleDbType = (OracleDbType)GetProviderDbType(plsqlType);
        }

        // Width of a number column, as SQL*Plus's NUMWIDTH
        private const int NumberColumnWidth = 10;

        /// <summary>
        /// Tells whether values of an OracleDbType (or its number) are shown at a width of their type rather than of their
        /// column: numbers, shown NUMWIDTH wide and right-aligned.
        /// </summary>
        public override bool IsStaticallyDefinedSizeType(object dbType, out int length)
        {
            length = 0;
            // Null and other non-convertible objects are never numbers.
            if (!(dbType is IConvertible))
            {
                return false;
            }
            // Accepts an OracleDbType or its number. A string must hold a number to convert.
            switch ((OracleDbType)Convert.ToInt32(dbType))
            {
                case OracleDbType.Byte:
                case OracleDbType.Decimal:
                case OracleDbType.Double:
                case OracleDbType.Int16:
                case OracleDbType.Int32:
                case OracleDbType.Int64:
                case OracleDbType.Single:
                case OracleDbType.BinaryDouble:
                case OracleDbType.BinaryFloat:
                    // A number such as 12345 is shown right-aligned in 10 columns, whatever the
                    // column's declared precision.
                    length = NumberColumnWidth;
                    return true;
                default:
                    return false;
            }
        }

        #endregion

        #region Readers

        /// <summary>
        /// Returns the provider-specific value of a column of the current row.
        /// </summary>
        public override object GetDbProviderValue(DbDataReader rdr, int index)
        {
            return rdr.GetProviderSpecificValue(index);
        }

        /// <summary>
        /// Returns the reader of a REF CURSOR value; null for a value that is no cursor (an unset variable's DBNull).
        /// </summary>
        public override DbDataReader GetDataReaderFromRefCursor(object refCursor)
        {
            // A DBNull, for a cursor variable never opened, gives null instead of a cast error.
            return (refCursor as OracleRefCursor)?.GetDataReader();
        }

        /// <summary>
        /// Returns the schema table of a reader and reports that it comes from the provider.
        /// </summary>
        public override DataTable GetSchemaTable(DbDataReader rdr, Action<bool> notifySchemaSource)
        {
            DataTable schemaTable = rdr.GetSchemaTable();
            // The callback gets true only when a schema table came back. It may be null.
            notifySchemaSource?.Invoke(schemaTable != null);
            return schemaTable;
        }

        /// <summary>
        /// Returns the schema table of a reader.
        /// </summary>
        public override DataTable GetSchemaTableEx(DbDataReader rdr)
        {
            return rdr.GetSchemaTable();
        }

        /// <summary>
        /// Returns the value of a parameter after its command ran; the provider's values are .NET values.
        /// </summary>
        public override object GetValueFromODPParam(PLSQLType omoType, DbParameter dpParameter)
        {
            return dpParameter.Value;
        }

        /// <summary>
        /// Returns the .NET value of a value read from the provider: a CLOB's or NCLOB's text from the LOB offset (1 for none),
        /// at most the fetch size of characters (all for none); other values are .NET values already.
        /// </summary>
        public override object ConvertToValueFromOracleType(object dataType, int initialFetchSize, int lobOffset, OracleBFileFetchMode mode, bool seekToBegining)
        {
            // OracleClob covers both CLOB and NCLOB. Anything else is returned unchanged.
            if (!(dataType is OracleClob clob))
            {
                return dataType;
            }

            // The whole LOB is read into one string before it is cut.
            string text = clob.Value;
            // lobOffset is 1-based, and values below 1 count as 1. For "abcdef", offset 3 starts
            // at index 2, and offset 10 starts at 6, the end, giving "".
            int start = Math.Min(text.Length, Math.Max(lobOffset, 1) - 1);
            // The fetch size is clamped to what remains: "abcdef", offset 3 and size 2 give "cd";
            // size 50 gives "cdef". A size of 0 or less gives the rest.
            return initialFetchSize > 0 ? text.Substring(start, Math.Min(initialFetchSize, text.Length - start)) : text.Substring(start);
        }

        #endregion

        #region DBMS_OUTPUT

        // Lines asked of DBMS_OUTPUT.GET_LINES at a time, and the longest line it gives
        private const int DbmsOutputLinesPerCall = 1000;
        /// <summary>
        /// The longest VARCHAR2 value PL/SQL holds.
        /// </summary>
        private const int DbmsOutputMaxLineLength = 32767;

        /// <summary>
        /// Adds the lines that DBMS_OUTPUT holds for the connection's session to the list, until it has no more.
        /// </summary>
        public override void GetDBMSOutPut(ArrayList OutPutLines, DbConnection connection)
        {
            using (DbCommand command = CreateDbProviderCommand("BEGIN DBMS_OUTPUT.GET_LINES(:LINES, :NUMLINES); END;", connection))
            {
                // The parameters are matched to :LINES and :NUMLINES by name, not by the order
                // they were added.
                SetDbProviderCommandBindByName(command, true);
                int read;
                do
                {
                    // Refilled each round: NUMLINES is IN OUT and comes back holding the count
                    // read, so it must be set to 1000 again before the next call.
                    FillParametersOfDBMSOutput(DbmsOutputLinesPerCall, command);
                    command.ExecuteNonQuery();
                    // Index 1 is NUMLINES and index 0 is LINES, the order
                    // FillParametersOfDBMSOutput adds them.
                    read = Convert.ToInt32(command.Parameters[1].Value);
                    Array lines = command.Parameters[0].Value as Array;
                    // Only the first "read" elements hold lines. A null array adds nothing.
                    for (int i = 0; lines != null && i < read && i < lines.Length; i++)
                    {
                        OutPutLines.Add(Convert.ToString(lines.GetValue(i)));
                    }
                }
                while (read == DbmsOutputLinesPerCall);
            }
        }

        /// <summary>
        /// Sets the binds of DBMS_OUTPUT.GET_LINES on a command: the lines, an OUT associative array of VARCHAR2,
        /// and the number of lines, IN OUT.
        /// </summary>
        public override void FillParametersOfDBMSOutput(int linesToRead, DbCommand command)
        {
            // Clears the binds of the previous round so they do not pile up across calls.
            command.Parameters.Clear();
            // Every element of the array may take a line of the longest length.
            int[] lineSizes = new int[linesToRead];
            Array.Fill(lineSizes, DbmsOutputMaxLineLength);
            // For an associative array, Size is the number of elements, not a length in
            // characters.
            command.Parameters.Add(new OracleParameter("LINES", OracleDbType.Varchar2, ParameterDirection.Output)
            {
                CollectionType = OracleCollectionType.PLSQLAssociativeArray,
                Size = linesToRead,
                ArrayBindSize = lineSizes
            });
            // The IN value is the most lines GET_LINES may return. The OUT value is how many it
            // did.
            command.Parameters.Add(new OracleParameter("NUMLINES", OracleDbType.Int32, linesToRead, ParameterDirection.InputOutput));
        }

        #endregion

        #region Errors

        /// <summary>
        /// Returns whether an exception comes from the provider (an OracleException).
        /// </summary>
        public override bool IsDbProviderException(Exception ex)
        {
            return ex is OracleException;
        }

        /// <summary>
        /// Returns the Oracle error number of an exception, -1 if it is no OracleException.
        /// </summary>
        public override int GetErrorNumber(Exception ex)
        {
            OracleException oracleException = ex as OracleException;
            // Same as GetDbProviderExceptionNumber except that a non-Oracle exception gives -1
            // here and 0 there.
            return oracleException == null ? -1 : oracleException.Number;
        }

        /// <summary>
        /// Returns the Oracle error number of an exception, 0 if it is no OracleException.
        /// </summary>
        public override int GetDbProviderExceptionNumber(Exception ex)
        {
            OracleException oracleException = ex as OracleException;
            return oracleException == null ? 0 : oracleException.Number;
        }

        /// <summary>
        /// Returns the offset in the statement text where the database found the error, -1 if it gave none.
        /// </summary>
        public override int GetErrorOffset(Exception ex)
        {
            OracleException oracleException = ex as OracleException;
            return oracleException == null ? -1 : oracleException.ErrorOffset;
        }

        /// <summary>
        /// Returns whether an exception is DBMS_OUTPUT's buffer overflow (ORU-10027) or line length overflow (ORU-10028).
        /// </summary>
        public override bool IsBufferOverFlow_ORU_10027OrLineLengthOverFlow_ORU_10028(Exception ex)
        {
            OracleException oracleException = ex as OracleException;
            // 20000 is the number RAISE_APPLICATION_ERROR gives user errors in general, so the ORU
            // code in the message tells DBMS_OUTPUT's two errors from any other.
            return oracleException != null && oracleException.Number == DbmsOutputErrorNumber
                && (oracleException.Message.Contains("ORU-10027") || oracleException.Message.Contains("ORU-10028"));
        }

        #endregion

        /// <summary>
        /// A null or empty value leaves the key as it was.
        /// </summary>
        private static void SetKey(DbConnectionStringBuilder builder, string key, string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                builder[key] = value;
            }
        }

        private static string GetKey(DbConnectionStringBuilder builder, string key)
        {
            object value;
            // A missing key and a null value both read as "".
            return builder.TryGetValue(key, out value) && value != null ? value.ToString() : string.Empty;
        }

        private static string ToPlainText(SecureString secure)
        {
            if (secure == null)
            {
                return null;
            }
            // The finally block zeroes and frees the unmanaged copy on every path, also when
            // reading it throws.
            IntPtr text = Marshal.SecureStringToGlobalAllocUnicode(secure);
            try
            {
                return Marshal.PtrToStringUni(text);
            }
            finally
            {
                Marshal.ZeroFreeGlobalAllocUnicode(text);
            }
        }

        // Reads the entries "alias[, alias] = (description)" of a tnsnames.ora file, without its # comments.
        // "IFILE = file" includes another file (relative to the including one).
        private static void ReadTnsNames(string filePath, Hashtable dataSources, HashSet<string> filesRead)
        {
            // A null, empty or missing path adds nothing. A file already read returns at once,
            // which ends IFILE cycles.
            if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath) || !filesRead.Add(Path.GetFullPath(filePath)))
            {
                return;
            }

            StringBuilder text = new StringBuilder();
            foreach (string line in File.ReadAllLines(filePath))
            {
                // Everything after the first '#' on a line is dropped.
                int comment = line.IndexOf('#');
                // ReadAllLines strips the line endings, so a '\n' is put back for ReadTnsValue to
                // find where an unbracketed value ends.
                text.Append(comment < 0 ? line : line.Substring(0, comment)).Append('\n');
            }

            string content = text.ToString();
            int position = 0;
            while (position < content.Length)
            {
                // The names of an entry run from the end of the previous value to the next '='. An
                // '=' inside a bracketed value is consumed with that value.
                int equals = content.IndexOf('=', position);
                if (equals < 0)
                {
                    break;
                }
                string names = content.Substring(position, equals - position).Trim();
                // Moves position past the value so the next entry starts after it.
                string value = ReadTnsValue(content, equals + 1, out position);
                if (string.Equals(names, "IFILE", StringComparison.OrdinalIgnoreCase))
                {
                    string included = value.Trim().Trim('"');
                    // A relative IFILE path is taken from the folder of the including file, not
                    // the working folder.
                    ReadTnsNames(Path.IsPathRooted(included) ? included : Path.Combine(Path.GetDirectoryName(Path.GetFullPath(filePath)), included), dataSources, filesRead);
                    // IFILE itself is no alias.
                    continue;
                }
                // "a, b = (...)" gives both a and b the same descriptor.
                foreach (string name in names.Split(','))
                {
                    if (name.Trim().Length > 0)
                    {
                        // A later entry with the same alias, also one from a file included later,
                        // overwrites the earlier one.
                        dataSources[name.Trim()] = value.Trim();
                    }
                }
            }
        }

        // Reads the value that starts at start: a bracketed descriptor up to its closing bracket, or the rest of the line.
        private static string ReadTnsValue(string content, int start, out int end)
        {
            int position = start;
            while (position < content.Length && char.IsWhiteSpace(content[position]))
            {
                position++;
            }
            // A bracketed descriptor may span lines, so it ends at its matching ')' and not at a
            // line end.
            if (position < content.Length && content[position] == '(')
            {
                int depth = 0;
                end = position;
                // Depth counts open brackets. Unbalanced brackets run the value to the end of the
                // content.
                do
                {
                    if (content[end] == '(')
                    {
                        depth++;
                    }
                    else if (content[end] == ')')
                    {
                        depth--;
                    }
                    end++;
                }
                while (end < content.Length && depth > 0);
                return content.Substring(position, end - position);
            }
            // An unbracketed value, e.g. "IFILE = extra.ora", ends at the line end.
            end = content.IndexOf('\n', position);
            end = end < 0 ? content.Length : end;
            return content.Substring(position, end - position);
        }
    }
}
