/*
 * Turns database parameter values into a form for display or binding.
 * GetDataSetFromOracleRefCursor reads a ref cursor through a DbProvider into a two-table DataSet:
 * a copy of the cursor's schema table, and a string-typed data table with one column per schema
 * row, where DBNull becomes the localized NullStr text. SetOracleParamSizeAndValue prepares a
 * parameter before execution: it sizes string and binary outputs by server version and turns hex
 * text inputs into bytes for Blob and Raw types. OracleUILPLSQLParameter.GetParamOutputValue reads
 * values after execution and routes ref cursors to the DataSet builder. PlanTableDDF holds
 * PLAN_TABLE column names and localized captions for plan columns.
 */
using Oracle.Management.Omo;
using ZalraNia.Localization;
using ZalraNia.Services.ConnectionManager;
using ZalraNia.Infrastructure;
using System;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Text;

namespace ZalraNia.ManagedSqlPlus.Support
{
    /// <summary>
    ///  A set of helper functions to handle parameters in SqlPlus
    /// </summary>
    public class OracleUILParameter
    {
        /// <summary>
        /// Name given to the schema table, which is the first table of the DataSet built from a ref
        /// cursor.
        /// </summary>
        internal const string OracleRefCursorsSchemaTableName = "TableSchema";

        /// <summary>
        /// Name given to the rows table, which is the second table of that DataSet.
        /// </summary>
        internal const string OracleRefCursorsDataTableName = "Tabledata";

        /// <summary>
        /// Text shown in place of DBNull in ref cursor rows; the static constructor sets it once to
        /// the localized NULL word wrapped in angle brackets.
        /// </summary>
        internal static string NullStr;

        static OracleUILParameter()
        {
            StringBuilder oStringBuilder = new StringBuilder();
            oStringBuilder.Append("<");
            oStringBuilder.Append(LocalizedResources.NULL);
            oStringBuilder.Append(">");
            NullStr = oStringBuilder.ToString();
        }

        /// <summary>
        /// Returns null when the cursor is null or the provider yields no reader. Otherwise the
        /// DataSet holds the schema table at index 0 and the rows table at index 1, and every cell
        /// of the rows table is a string column value or NullStr.
        /// </summary>
        internal static DataSet GetDataSetFromOracleRefCursor(
            object oracleRefCursor,
            DbConnection conn,
            DbProvider dbProvider)
        {

            DataSet ds = null;
            if (oracleRefCursor != null)
            {
                int commandId = 0;
                DbDataReader dr = dbProvider.GetDataReaderFromRefCursor(oracleRefCursor);
                if (dr == null)
                {
                    return null;
                }

                // Fill the dataset
                ds = new DataSet();
                // Specify that any insensitive comparison is disabled for this DataSet
                ds.CaseSensitive = true;

                // First resultset = Column headers
                DataTable columnHeaders = dbProvider.GetSchemaTableEx(dr);
                
                // Make a copy from the original, so the original does not get changes
                DataTable columnHeaders2 = new DataTable();
                // The copy is what gets renamed and added, because a DataTable can belong to only
                // one DataSet and the provider's own schema table must keep its name.
                columnHeaders2 = columnHeaders.Copy();
                columnHeaders2.TableName = OracleRefCursorsSchemaTableName;
                ds.Tables.Add(columnHeaders2);
                // Create the data table
                DataTable rowsTable = ds.Tables.Add();
                rowsTable.TableName = OracleRefCursorsDataTableName;
                // setup the column headers to the new data table
                int cnt2 = columnHeaders2.Rows.Count;
                // Each schema row describes one cursor column, so its ColumnName becomes a data
                // column name, in cursor order; a cursor with three columns yields three string
                // columns.
                for (int ColumnIndex = 0; ColumnIndex < cnt2; ColumnIndex++)
                {
                    DataColumn columnToAdd = new DataColumn();
                    columnToAdd.ColumnName =
                        columnHeaders2.Rows[ColumnIndex]["ColumnName"]
                        as string;

                    columnToAdd.DataType = typeof(string);
                    columnToAdd.ReadOnly = true;

                    // Add the column to the column
                    rowsTable.Columns.Add(columnToAdd);
                }

                // Add the rows
                DataRow dataRow = null;  // data row

                string colName = string.Empty;
                // Builds one DataRow per cursor row. Reader field i is paired with schema row i by
                // position, so the reader's field order has to match the schema table's row order.
                while (dr.Read())
                {
                    dataRow = rowsTable.NewRow();
                    for (int i = 0; i < dr.FieldCount; i++)
                    {
                        try
                        {
                            // Each field goes through the provider's conversion with MaxFetchSize,
                            // the lob offset argument -1 and no BFILE fetching, before it is
                            // stored.
                            object value = dbProvider.ConvertToValueFromOracleType(
                                dbProvider.GetDbProviderValue(dr, i), 
                                OracleUILQueryCommand.MaxFetchSize, 
                                -1, 
                                OracleBFileFetchMode.NONE,
                                false);
                                

                            // DBNull is replaced by NullStr so that null cells show as text
                            // instead of blank.
                            if (value is DBNull)
                            {
                                value = NullStr;
                            }

                            colName = columnHeaders2.Rows[i]["ColumnName"] as string;  
                            dataRow[colName] = value;  

                        }
                        catch (InvalidCastException castException)
                        {
                            // A field that fails to convert or store is logged and skipped; its
                            // cell stays unset, and the row is still added with its other values.
                            ZalraNia.Infrastructure.Logger.Error("OracleUILTextQueryResult.FormatField"
                            + "Exception when doing type-specific formatting to display the results. InvalidCast Exception. "
                            + 0
                            + castException);
                        }
                        catch (Exception e)
                        {
                            ZalraNia.Infrastructure.Logger.Error("OracleUILTextQueryResult.FormatField"
                            + "Exception when doing type-specific formatting to display the results. Generic Exception. "
                            + 0
                            + e);
                        }
                    }
                    if (dataRow != null)
                    {
                        rowsTable.Rows.Add(dataRow);
                    }
                }
                // Accept the changes
                ds.AcceptChanges();
                ++commandId;

            }
            return ds;
        }

        /// <summary>
        /// Sets the size and value of output/input parameters
        /// </summary>
        /// <param name="orclParam">Odp\Oledb parameter</param>
        /// <param name="conn">oracle connection</param>
        /// <param name="dbVersion">Oracle server server version</param>
        public static void SetOracleParamSizeAndValue(DbParameter orclParam, DbConnection conn, DatabaseVersion dbVersion)
        {
            // String and binary parameters that return data need a buffer size before execution.
            // The size is 4000 for servers older than Ora12g and 32767 otherwise, so a
            // DbType.String output on an Ora12g server gets 32767.
            if ((orclParam.Direction == ParameterDirection.Output) ||
                    (orclParam.Direction == ParameterDirection.InputOutput) ||
                    (orclParam.Direction == ParameterDirection.ReturnValue))
            {
                if ((orclParam.DbType == DbType.String) ||
                     (orclParam.DbType == DbType.StringFixedLength) ||
                     (orclParam.DbType == DbType.AnsiStringFixedLength) ||
                     (orclParam.DbType == DbType.Binary) ||
                     (orclParam.DbType == DbType.AnsiString))
                {
                    if (dbVersion < DatabaseVersion.Ora12g)
                    {
                        orclParam.Size = 4000;
                    }
                    else
                    {
                        orclParam.Size = 32767;
                    }
                }
            }

            // For input parameters the type name is always taken from the managed provider,
            // whichever provider the caller is using.
            if ((orclParam.Direction == ParameterDirection.Input) ||
                    (orclParam.Direction == ParameterDirection.InputOutput))
            {
                DbProvider provider =
                    ConnectionServiceProvider.GetProvider(OracleDBProviderType.Managed);
                string dbTypeName = provider.GetParameterProviderDbTypeName(orclParam);
                // Blob and Raw inputs arrive as hexadecimal text and are replaced by their bytes,
                // two characters per byte: "0AFF" becomes {0x0A, 0xFF}. With an odd length the
                // last character is dropped, because Length/2 rounds down, and a non-hex pair
                // makes byte.Parse throw FormatException. DBNull values are left unchanged.
                if (dbTypeName.Equals("Blob") || dbTypeName.Equals("Raw"))
                {
                    if (orclParam.Value != DBNull.Value)
                    {
                        string orclValue = orclParam.Value.ToString();
                        byte[] newValue = new byte[(orclValue.Length/2)];
                        for (int i = 0; i <newValue.Length; i++)
                        {
                            string hex = orclValue.Substring(i*2, 2);
                            newValue[i] = byte.Parse(hex, System.Globalization.NumberStyles.HexNumber);
                        }

                        orclParam.Value = newValue;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Adds reading of PL/SQL parameter values after the command has run.
    /// </summary>
    public class OracleUILPLSQLParameter : OracleUILParameter
    {
        /// <summary>
        /// Gets the parameter output for a PLSQL parameter
        /// </summary>
        /// <param name="paramType">Type of the parameter</param>
        /// <param name="orclparam">Oracle parameter</param>
        /// <param name="conn">Oracle connection</param>
        /// <param name="maxFetchSize">Lob fetch size</param>
        /// <param name="lobOffset">Lob offset position</param>
        /// <param name="dbProvider">Odp or Oledb</param>
        /// <param name="seekToBegining">True if lob offset should be at the begining</param>
        /// <returns>Parameter output value</returns>
        public static object GetParamOutputValue(
            PLSQLType paramType, 
            DbParameter orclparam,
            DbConnection conn, 
            int maxFetchSize, 
            int lobOffset, 
            DbProvider dbProvider, 
            bool seekToBegining)
        {
            object objValue = null;
            
            // Pure input parameters are returned exactly as bound, with no conversion.
            if (orclparam.Direction == ParameterDirection.Input)
            {
                objValue = orclparam.Value;
                
                return objValue;
            }
            
            // A ref cursor is recognized by the runtime type name of the value, and only for
            // parameters typed RefCursor or Boolean; such a value becomes the two-table DataSet.
            // Every other output is read from the parameter through the provider.
            if ((paramType == PLSQLType.PLSQLType_RefCursor ||
                        paramType == PLSQLType.PLSQLType_Boolean) &&
                orclparam.Value != DBNull.Value &&
                orclparam.Value.GetType().Name.Equals("OracleRefCursor"))
            {
                objValue = GetDataSetFromOracleRefCursor(orclparam.Value, conn, dbProvider);
            }
            else
            {
                objValue = dbProvider.GetValueFromODPParam(paramType, orclparam);
            }
            // Both paths end in the provider's conversion, using the caller's fetch size, lob
            // offset and seek flag.
            return dbProvider.ConvertToValueFromOracleType(objValue, maxFetchSize, lobOffset, OracleBFileFetchMode.NONE, seekToBegining); ;
        }
    }

    /// <summary>
    /// Contains PLAN_TABLE structures that is similar for all Oracle versions.
    /// </summary>
    internal class PlanTableDDF
    {
        public PlanTableDDF()
        {
        }

        #region PLAN_TABLE definition
        /// <summary>
        /// Table and column names that are spliced verbatim into the SQL that deletes, reads and
        /// orders plan rows.
        /// </summary>
        internal static readonly string TABLE_NAME = "PLAN_TABLE";
        internal static readonly string STATEMENT_ID = "STATEMENT_ID";
        internal static readonly string PLAN_ID = "PLAN_ID";
        internal static readonly string TIMESTAMP = "TIMESTAMP";
        internal static readonly string REMARKS = "REMARKS";
        internal static readonly string OPERATION = "OPERATION";
        internal static readonly string OPTIONS = "OPTIONS";
        internal static readonly string OBJECT_NODE = "OBJECT_NODE";
        internal static readonly string OBJECT_OWNER = "OBJECT_OWNER";
        internal static readonly string OBJECT_NAME = "OBJECT_NAME";
        internal static readonly string OBJECT_ALIAS = "OBJECT_ALIAS";
        internal static readonly string OBJECT_INSTANCE = "OBJECT_INSTANCE";
        internal static readonly string OBJECT_TYPE = "OBJECT_TYPE";
        internal static readonly string OPTIMIZER = "OPTIMIZER";
        internal static readonly string SEARCH_COLUMNS = "SEARCH_COLUMNS";
        internal static readonly string ID = "ID";
        internal static readonly string PARENT_ID = "PARENT_ID";
        internal static readonly string DEPTH = "DEPTH";
        internal static readonly string POSITION = "POSITION";
        internal static readonly string COST = "COST";
        internal static readonly string CARDINALITY = "CARDINALITY";
        internal static readonly string BYTES = "BYTES";
        internal static readonly string OTHER_TAG = "OTHER_TAG";
        internal static readonly string PARTITION_START = "PARTITION_START";
        internal static readonly string PARTITION_STOP = "PARTITION_STOP";
        internal static readonly string PARTITION_ID = "PARTITION_ID";
        internal static readonly string OTHER = "OTHER";
        internal static readonly string OTHER_XML = "OTHER_XML";
        internal static readonly string DISTRIBUTION = "DISTRIBUTION";
        internal static readonly string CPU_COST = "CPU_COST";
        internal static readonly string IO_COST = "IO_COST";
        internal static readonly string TEMP_SPACE = "TEMP_SPACE";
        internal static readonly string ACCESS_PREDICATES = "ACCESS_PREDICATES";
        internal static readonly string FILTER_PREDICATES = "FILTER_PREDICATES";
        internal static readonly string PROJECTION = "PROJECTION";
        internal static readonly string TIME = "TIME";
        internal static readonly string QBLOCK_NAME = "QBLOCK_NAME";
        #endregion

        /// <summary>
        /// Localized display captions for the plan columns; they are read from the resources when
        /// the nested class is first used.
        /// </summary>
        internal class ColumnHeader
        {
            public ColumnHeader()
            {
            }

            internal static readonly string OPERATION = LocalizedResources.CaptionExpPlanOperation;
            internal static readonly string OPTIMIZER = LocalizedResources.CaptionExpPlanOptimizer;
            internal static readonly string COST = LocalizedResources.CaptionExpPlanCost;
            internal static readonly string CARDINALITY = LocalizedResources.CaptionExpPlanCardinality;
            internal static readonly string BYTES = LocalizedResources.CaptionExpPlanBytes;
            internal static readonly string CPU_COST = LocalizedResources.CaptionExpPlanCPUCost;
            internal static readonly string IO_COST = LocalizedResources.CaptionExpPlanIOCost;
            internal static readonly string PARTITION_START = LocalizedResources.CaptionExpPlanPartitionStart;
            internal static readonly string PARTITION_STOP = LocalizedResources.CaptionExpPlanPartitionStop;
            internal static readonly string ACCESS_PREDICATES = LocalizedResources.CaptionExpPlanAccessPredicates;
            internal static readonly string FILTER_PREDICATES = LocalizedResources.CaptionExpPlanFilterPredicates;
            internal static readonly string TIME = LocalizedResources.CaptionExpPlanTime;
        }
    }
}
