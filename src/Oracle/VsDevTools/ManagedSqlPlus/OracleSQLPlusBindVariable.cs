using System;
using System.Data;
using System.Data.Common;
using Oracle.Management.Omo;
using Oracle.VsDevTools.ManagedSqlPlus;
using ZalraNia.ManagedSqlPlus;
using ZalraNia.ManagedSqlPlus.Support;

namespace Oracle.VsDevTools.ManagedSqlPlus
{
    /// <summary>
    /// Represents a SQL*Plus bind variable.
    /// </summary>
    internal class OracleSQLPlusBindVariable
    {
        private PLSQLType m_DataType;

        private string m_Name;

        private object m_OracleDBType;

        /// <summary>
        /// Command is assigned before Initialize because Initialize sets Value, and the Value
        /// setter can read Command for ref cursors.
        /// </summary>
        public OracleSQLPlusBindVariable(OracleSQLPlusSession session, string name, string dataType, OracleSQLPlusISQLCommand command, int size = 0, VariableLengthSemantics lengthSemantics = VariableLengthSemantics.None)
        {
            Command = command;
            this.Initialize(session, name, dataType, size, lengthSemantics);
        }

        /// <summary>
        /// Gets the Oracle database parameter from OMO.
        /// </summary>
        public DbParameter DBParameter { get; private set; }

        /// <summary>
        /// Gets the formatted value of this variable.
        /// If this is a ref cursor this will be shown as a DataTable.
        /// </summary>
        public string FormattedValue
        {
            get
            {
                object value = null;
                // A ref cursor with no value yields the localized error text naming the variable.
                // Other types are formatted using the session's SET LONG and SET LOBOFFSET values.
                if (this.PLSQLType == PLSQLType.plsql_Refcursor)
                {
                    if (this.Value == null || this.Value is DBNull)
                    {
                        return string.Format(ZalraNia.Localization.LocalizedResources.OracleSqlPlusPrintCommandErrorPrintingVariable, this.Name);
                    }

                    OracleUILTextQueryResult formatter = new OracleUILTextQueryResult(this.Session.Provider);
                    DataSet cursor = OracleUILParameter.GetDataSetFromOracleRefCursor(this.DBParameter.Value, this.Session.UilConn, this.Session.Provider);
                    value = formatter.ProcessDataSet(this.Session, cursor, false, true);
                    formatter.Dispose();
                }
                else
                {
                    value = OracleUILPLSQLParameter.GetParamOutputValue(this.PLSQLType, this.DBParameter, this.Session.UilConn, this.Session.SET_LONG.Value, this.Session.SET_LOBOFFSET.Value, this.Session.Provider, true);
                }

                // A null formatted value prints as an empty string.
                if (value == null)
                {
                    return string.Empty;
                }

                return value.ToString();
            }
        }

        /// <summary>
        /// Gets the Name of this variable.
        /// </summary>
        public string Name
        {
            get
            {
                return this.m_Name;
            }

            set
            {
                this.m_Name = value;
            }
        }

        /// <summary>
        /// Gets Oracle database parameter type.
        /// </summary>
        public object OracleDBType
        {
            get
            {
                return this.m_OracleDBType;
            }

            set
            {
                this.m_OracleDBType = value;
            }
        }

        private OracleSQLPlusSession Session { get; set; }

        /// <summary>
        /// Gets the size of this variable.
        /// </summary>
        public int Size
        {
            // Read from DBParameter, so this is valid only after Initialize.
            get
            {
                return this.DBParameter.Size;
            }
        }

        /// <summary>
        /// Gets the value of this variable.
        /// </summary>
        public object Value
        {
            get
            {
                return this.DBParameter.Value;
            }

            set
            {
                // A non-null ref cursor is registered with the results manager under the command's
                // LinkQueryInfo, and the new result id is kept. A null value skips this.
                if (this.PLSQLType == PLSQLType.plsql_Refcursor && value != null)
                {
                    DbDataReader reader = Session.Provider.GetDataReaderFromRefCursor(value);

                    if (reader != null)
                    {
                        // To prepare a recordset based on the data reader
                        OracleUILTextQueryResult formatter = new OracleUILTextQueryResult(this.Session.Provider);
                        string format = formatter.GetDataRecordFormat(Command, reader, this.Session.Provider, false, this.Session);
                        string header = OracleUILTextQueryResult.GetHeader(formatter.GetColumnsFromReader(reader, Session.Provider, false, Session), Session);

                        this.CurrentResultSetId = this.Session.QueryResultsManager.AddQueryAndResults(this.Command.LinkQueryInfo, reader, Session.SET_LONG.Value, header, format, Session.Provider, Session.SET_NULL.NullText);
                    }
                }

                // The parameter takes the value whether or not a reader was registered.
                this.DBParameter.Value = value;
            }
        }

        /// <summary>
        /// Gets the Data Type description of this variable to be displayed in sqlplus.
        /// </summary>
        public string DisplayDataType
        {
            get
            {
                string datatypeName = UtilsBase.GetPLSQLType(this.PLSQLType);

                if (this.PLSQLType == PLSQLType.plsql_Refcursor)
                {
                    // This species a corresponding database type in SQL Related to a PL/SQL REF CURSOR type.
                    datatypeName = "REFCURSOR";
                }

                // Example: VARCHAR2 declared with 30 CHAR passes "30 CHAR"; with byte semantics it
                // passes "30".
                if (this.IsUserSpecifiedParamSize())
                {
                    return string.Format(OracleSQLPlusConstants.BIND_VARIABLE_OUTPUT_FORMAT, datatypeName, this.LengthSemantics == VariableLengthSemantics.Char ? this.Size + " " + this.LengthSemantics.ToString().ToUpperInvariant() : this.Size.ToString());
                }

                return datatypeName;
            }
        }

        private bool IsUserSpecifiedParamSize()
        {
            // Sizes 0 and 1 count as defaults, since SetSize raises 0 to 1 for CHAR and BLOB. A
            // declared size of 1 is therefore not shown.
            return this.Size != 1 && this.Size != 0;
        }

        internal PLSQLType PLSQLType
        {
            get
            {
                return this.m_DataType;
            }

            set
            {
                this.m_DataType = value;
            }
        }

        internal VariableLengthSemantics LengthSemantics { get; set; }

        public OracleSQLPlusISQLCommand Command { get; }

        /// <summary>
        /// Gets the query result identifier for the result set added as Ref cursor.
        /// </summary>
        public string CurrentResultSetId { get; private set; }

        /// <summary>
        /// Gets a value indicating whether this variable can print.
        /// </summary>
        /// <value>true/false</value>
        public bool CanPrint
        {
            get
            {
                if (this.PLSQLType == PLSQLType.plsql_Refcursor && (this.Value == null || this.Value is DBNull))
                {
                    // there is nothing to print.
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Returns only the type name. "VARCHAR2(30 CHAR)" splits into VARCHAR2, 30 and CHAR, and
        /// only VARCHAR2 is kept.
        /// </summary>
        private static string GetSizeAndType(string dataType)
        {
            string[] typeAndSize = dataType.Split(new[] { OracleSQLPlusConstants.SPACE, '(', ')' }, StringSplitOptions.RemoveEmptyEntries);
            string dataTypeName = typeAndSize[0];

            // Only the exact upper-case spelling is rewritten here. Initialize upper-cases the
            // name before its own check.
            if (typeAndSize[0].Equals("REFCURSOR"))
            {
                dataTypeName = "REF CURSOR";
            }

            return dataTypeName;
        }

        private void Initialize(OracleSQLPlusSession session, string name, string dataType, int size, VariableLengthSemantics varLenSemantic)
        {
            // Runs before any state is set, so a failed check leaves the variable unset.
            OracleSQLPlusHelper.ValidateConnection(session);

            // Default the dataType to Varchar2 if not provided.
            if (string.IsNullOrEmpty(dataType))
            {
                dataType = "Varchar2";
            }

            string dataTypeName = GetSizeAndType(dataType);

            this.Session = session;
            this.Name = name;
            LengthSemantics = varLenSemantic;

            if (dataTypeName.ToUpperInvariant() == "REFCURSOR")
            {
                dataTypeName = "REF CURSOR";
            }

            PLSQLType = UtilsBase.GetPLSQLType(dataTypeName.ToUpperInvariant());

            // CHAR and BLOB are capped at 2000, and the error chosen depends on length semantics.
            // The check runs before any parameter is created.
            if (PLSQLType == PLSQLType.plsql_Blob || PLSQLType == PLSQLType.plsql_Char)
            {
                if (size > 2000)
                {
                    if (this.LengthSemantics == VariableLengthSemantics.Char)
                    {
                        throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.BIND_VARIABLE_LENGTH_TOO_LONG_CHARS);
                    }
                    else
                    {
                        throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.BIND_VARIABLE_LENGTH_TOO_LONG);
                    }
                }
            }

            this.OracleDBType = session.Provider.GetProviderDbType(PLSQLType);
            this.DBParameter = session.Provider.CreateDbProviderParameter(Name, OracleDBType);
            // InputOutput lets the same parameter carry a value into the statement and return the
            // value the statement sets.
            this.DBParameter.Direction = ParameterDirection.InputOutput;
            session.Provider.SetDBType(this.DBParameter, this.PLSQLType);

            // The variable starts as DBNull before its size is applied.
            this.Value = DBNull.Value;
            this.SetSize(session, size);
        }

        /// <summary>
        /// Sets the size of this parameter.
        /// </summary>
        /// <param name="session">The SQLPlus session.</param>
        /// <param name="size">The size of this parameter.</param>
        private void SetSize(OracleSQLPlusSession session, int size)
        {
            // A zero size becomes 1 for CHAR and BLOB. Other types with a zero or negative size
            // are sized by SetOracleParamSizeAndValue, using the connection's database version.
            if (size == 0)
            {
                if (this.PLSQLType == PLSQLType.plsql_Char || this.PLSQLType == PLSQLType.plsql_Blob)
                {
                    // Minimum size 1 as we need to bind echars correctly.
                    size = 1;
                }
            }

            if (size > 0)
            {
                this.DBParameter.Size = size;
            }
            else
            {
                OracleUILParameter.SetOracleParamSizeAndValue(this.DBParameter, session.UilConn, session.UilConn.DBVersion());
            }
        }

        /// <summary>
        /// Disposes the objects created under the hood along with this bind variable.
        /// </summary>
        internal void Dispose()
        {
            // Release the resourceful objects like reader within the parameter.
            if (this.PLSQLType == PLSQLType.plsql_Refcursor)
            {
                ZalraNia.Services.ScriptExecutionService.Query internalCursor = this.Session.QueryResultsManager.GetQuery(Command.Id);

                if (internalCursor != null)
                {
                    // Relase query
                    internalCursor.Dispose();
                    internalCursor = null;
                }
            }
        }

        /// <summary>
        /// Resets the data of this bind variable.
        /// </summary>
        internal void Reset()
        {
            // A null value skips ref cursor registration in the Value setter. The stored result id
            // is cleared as well.
            this.Value = null;
            CurrentResultSetId = null;
        }
    }
}
