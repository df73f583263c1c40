/*
 * Turns query results into SQL*Plus-style plain text or HTML tables. ColumnMetadata entries are
 * built either from a provider schema table, with one row per column, or from a DataTable's own
 * columns; each entry computes its display width and composite format string whenever they are
 * read. PrepareHeader walks the visible columns and produces two things: the heading block,
 * wrapped at the line size, and a matching record format with one indexed placeholder per visible
 * column. ProcessDataSet ties these together. It fills m_columnsMetadata, optionally prints a
 * header, formats each row through FormatFieldExt and ends with the feedback footer from
 * GetSelectStatementFooter. Session settings such as COLSEP, UNDERLINE, NULL, LONG, LOBOFFSET,
 * LINESIZE, FEEDBACK and MARKUP shape the output.
 */
namespace Oracle.VsDevTools
{
    using Oracle.Management.Omo;
    using Oracle.VsDevTools.ManagedSqlPlus;
    using Oracle.VsDevTools.ManagedSqlPlus.Commands;
    using ZalraNia.Infrastructure;
    using ZalraNia.ManagedSqlPlus;
    using ZalraNia.ManagedSqlPlus.Support;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Linq;
    using System.Text;

    /// <summary>
    /// Each instance holds the provider used for value conversion and the column metadata of the
    /// last data set it processed. The static helpers need only a column list and a session.
    /// </summary>
    class OracleUILTextQueryResult
    {
        /// <summary>
        /// Used to convert raw values for display and handed to every ColumnMetadata built by
        /// instance methods, so widths and alignment follow its notion of fixed-size types.
        /// </summary>
        protected DbProvider m_dbProvider;
        protected StringBuilder m_textResult;

        private object LockSyncObject = new object();
        protected DbDataReader m_dr;
        protected readonly int m_batchUpdateSize = 3000;

        private List<ColumnMetadata> m_columnsMetadata;
        private DataTable m_tblSchema;

        internal const string OracleRefCursorsSchemaTableName = "TableSchema";
        internal const string OracleRefCursorsDataTableName = "Tabledata";

        #region Public Methods
        public OracleUILTextQueryResult(DbProvider dbProvider)
        {
            m_textResult = new StringBuilder();
            m_dbProvider = dbProvider;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Drops the text buffer and disposes the reader and schema table if they are present. Each
        /// field is set to null, so a second call does nothing more.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_textResult != null)
                {
                    m_textResult = null;
                }
                if (m_dr != null)
                {
                    m_dr.Dispose();
                    m_dr = null;
                }

                if (m_tblSchema != null)
                {
                    m_tblSchema.Dispose();
                    m_tblSchema = null;
                }
            }
        }

        #endregion


        /// <summary>
        /// Converts the value with BFILEs fetched as queried and prints null or DBNull as the
        /// literal NULL rather than the session's NULL text. It then pads the value with the column
        /// format and adds one trailing space. Any exception is logged and rethrown unchanged.
        /// </summary>
        private string FormatField(ColumnMetadata column, object data, int initialFetchSize)
        {
            string formattedValue = string.Empty;
            try
            {
                // Convert database values to SQLPlus equivalent output
                object val = OracleUILQueryCommand.ConvertToValueFromOracleType(data,
                                                                                m_dbProvider,
                                                                                initialFetchSize,
                                                                                -1,
                                                                                OracleBFileFetchMode.SameAsQueried,
                                                                                false);

                if (val is DBNull || val == null)
                {
                    val = "NULL";
                }

                // Now pad the column with space to format it for printing
                formattedValue = string.Format(column.Format, val.ToString()) + " ";
            }
            catch (InvalidCastException ice)
            {
                Logger.Log(ice, "FormatField");
                throw;
            }
            catch (Exception ex)
            {
                Logger.Log(ex, "FormatField");
                throw;
            }
            return formattedValue;
        }

        /// <summary>
        /// Returns the heading text in Item1 and the record format in Item2. Both wrap at the same
        /// visible columns, so data rows break where the headings do. Example with lineSize 80,
        /// separator " " and three visible columns each 30 wide: the first starts a line, the
        /// second fits (30 + 30 + 1 = 61), and the third would make 92, so it starts a new line.
        /// </summary>
        private static Tuple<string, string> PrepareHeader(List<ColumnMetadata> columnsMetadata, string colseparator = " ", 
            string characterToPutUnderColumn = "-", int lineSize = Int32.MaxValue, bool isHtml = false)
        {
            string currentLine = string.Empty;
            string line = string.Empty;

            var lineFormat = new StringBuilder();
            // A null or empty underline string turns off the dashed line under each heading; the
            // headings themselves are still produced.
            bool bUnderLine = !string.IsNullOrEmpty(characterToPutUnderColumn);

            int formatIndex = 0;
            StringBuilder fullHeader = new StringBuilder();

            foreach (ColumnMetadata column in columnsMetadata)
            {
                if (column.Visible)
                {
                    var str = new StringBuilder();
                    string line_current = string.Empty;
                    if (bUnderLine)
                    {
                        // Repeats the underline string MaxLength times, and the column format then
                        // pads it to the heading's width. For example, width 10 with "-" gives ten
                        // dashes.
                        str.Insert(0, characterToPutUnderColumn, column.MaxLength);
                        line_current = string.Format(column.Format, str.ToString());
                    }
                    string nameWithFormat = string.Format(column.Format, column.Name);

                    if (currentLine.Length > 0)   // not the first column of the line
                    {
                        // The fit check counts one character for the gap between columns and
                        // compares the result with lineSize.
                        if (currentLine.Length + nameWithFormat.Length + 1 <= lineSize) //1 mean single space in between column
                        {
                            currentLine = currentLine + colseparator + nameWithFormat;

                            // In HTML each placeholder is its own table cell, so no separator goes
                            // between placeholders.
                            if (!isHtml)
                            {
                                lineFormat.Append(colseparator);
                            }

                            lineFormat.Append(column.GetFormatWithIndex(formatIndex, isHtml));
                            if (bUnderLine)
                            {
                                line = line + colseparator + line_current;
                            }
                        }
                        else
                        {
                            // Flushes the full heading line and its underline. The record format
                            // gets a line break at the same point.
                            fullHeader.Append(currentLine).AppendLine();
                            lineFormat.AppendLine();
                            if (bUnderLine)
                            {
                                fullHeader.Append(line).AppendLine();
                            }

                            // A heading no wider than the line starts the new line at its normal
                            // width and format.
                            if (nameWithFormat.Length <= lineSize)
                            {
                                currentLine = nameWithFormat;
                                if (bUnderLine)
                                {
                                    line = line_current;
                                }
                                lineFormat.Append(column.GetFormatWithIndex(formatIndex, isHtml));
                            }
                            else
                            {
                                // A heading wider than the whole line is cut to lineSize, and its
                                // placeholder takes lineSize as its width instead of the column
                                // width, so heading and data stay aligned.
                                currentLine = nameWithFormat.Substring(0, lineSize);
                                lineFormat.Append(GetFormat(lineSize, formatIndex, isHtml));
                                if (bUnderLine)
                                {
                                    line = line_current.Substring(0, lineSize);
                                }
                            }
                        }
                    }
                    else if (nameWithFormat.Length <= lineSize)
                    {
                        currentLine = nameWithFormat;

                        lineFormat.Append(column.GetFormatWithIndex(formatIndex, isHtml));
                        if (bUnderLine)
                        {
                            line = line_current;
                        }
                    }
                    else
                    {
                        currentLine = nameWithFormat.Substring(0, lineSize);

                        lineFormat.Append(GetFormat(lineSize, formatIndex, isHtml));

                        if (bUnderLine)
                        {
                            line = line_current.Substring(0, lineSize);
                        }
                    }
                    // Counts only visible columns, so the placeholders run {0}, {1} and so on in
                    // the order the visible values are later supplied.
                    formatIndex++;
                }
            }

            // Flushes the last, partly filled line. With no visible columns both results are empty
            // strings.
            if (currentLine.Length > 0)
            {
                fullHeader.Append(currentLine).AppendLine();
                if (bUnderLine)
                {
                    fullHeader.Append(line).AppendLine();
                }
            }

            return new Tuple<string, string>(fullHeader.ToString(), lineFormat.ToString());
        }

        /// <summary>
        /// Builds a left-aligned placeholder exactly lineSize characters wide; for example, count 2
        /// and lineSize 80 give {2, -80}. In HTML mode that placeholder is wrapped in a td cell.
        /// </summary>
        private static String GetFormat(int lineSize, int count, bool isHtml)
        {
            // Format of any line size to support the header which may contain more then the possible lines that fit in the current screen.
            string format = "{" + count.ToString() + ", -" + lineSize.ToString() + "}";

            if (isHtml)
            {
                format = string.Format("<td>\r\n{0}\r\n</td>\r\n", format);
            }
            return format;
        }

        private List<ColumnMetadata> GetSchemaTable(DataTable tableMetadata, bool bShowRowNum, OracleSQLPlusSession session = null)
        {
            var provider = m_dbProvider;
            return PopulateSchemaTableData(tableMetadata, bShowRowNum, session, provider);
        }

        /// <summary>
        /// Reads a provider schema table in which each row describes one result column
        /// (ColumnOrdinal, ColumnName, DataType, ColumnSize and so on) and returns one
        /// ColumnMetadata per row. A null table gives an empty list.
        /// </summary>
        internal static List<ColumnMetadata> PopulateSchemaTableData(DataTable tableMetadata, bool bShowRowNum, 
                OracleSQLPlusSession session, DbProvider provider)
        {
            List<ColumnMetadata> columnMetadatas = new List<ColumnMetadata>();
            if (tableMetadata == null)
            {
                return columnMetadatas;
            }

            int count;
            // With row numbers, count is one more than the number of schema rows, and the loop
            // stops at count - 1. Every schema row is still read exactly once, and the extra entry
            // is the ROW NO. column added first at index 0.
            if (bShowRowNum)
            {
                count = tableMetadata.Rows.Count + 1;
            }
            else
            {
                count = tableMetadata.Rows.Count;
            }

            if (bShowRowNum)
            {
                // The synthetic row-number column is typed Int32 through the provider, so it gets
                // the provider's width and alignment for that type.
                ColumnMetadata columnMetadataForRowNumeber = new ColumnMetadata(provider);
                columnMetadataForRowNumeber.Name = "ROW NO.";
                columnMetadataForRowNumeber.Type = typeof(Int32);
                columnMetadataForRowNumeber.Ordinal = 0;
                columnMetadataForRowNumeber.ProviderType = provider.GetProviderDbType("Int32");
                columnMetadatas.Add(columnMetadataForRowNumeber);
            }

            for (int i = 0 ; i < count ; i++)
            {
                if (bShowRowNum && (i == count - 1))
                {
                    break;
                }

                ColumnMetadata columnMetadata = new ColumnMetadata(provider);
                int ordinal = (int)tableMetadata.Rows[i]["ColumnOrdinal"];
                columnMetadata.Ordinal = ordinal;
                columnMetadata.Name = tableMetadata.Rows[i]["ColumnName"] as string;
                columnMetadata.Type = tableMetadata.Rows[i]["DataType"] as Type;
                columnMetadata.ProviderType = tableMetadata.Rows[i]["ProviderType"];
                // When a session is given, the width is at least the length of the SET NULL text.
                // For example, ColumnSize 1 with a 6-character NULL text gives 6. The raw
                // ColumnSize is still kept in Size.
                columnMetadata.MaxLength = session == null ? (int)tableMetadata.Rows[i]["ColumnSize"] :
                    Math.Max((int)tableMetadata.Rows[i]["ColumnSize"], session.SET_NULL.NullText.Length); // To ensure NULL prints out.;
                columnMetadata.Size = (int)tableMetadata.Rows[i]["ColumnSize"];
                // DBNull precision and scale become 0, and the DBNull flags below become false.
                columnMetadata.NumericPrecision = (tableMetadata.Rows[i]["NumericPrecision"] == DBNull.Value) ? 0 : (short)tableMetadata.Rows[i]["NumericPrecision"];
                columnMetadata.NumericScale = (tableMetadata.Rows[i]["NumericScale"] == DBNull.Value) ? 0 : (short)tableMetadata.Rows[i]["NumericScale"];
                columnMetadata.IsUnique = (tableMetadata.Rows[i]["IsUnique"] != DBNull.Value) ? (bool)tableMetadata.Rows[i]["IsUnique"] : false;
                columnMetadata.IsKey = (tableMetadata.Rows[i]["IsKey"] != DBNull.Value) ? (bool)tableMetadata.Rows[i]["IsKey"] : false;
                columnMetadata.IsRowID = (tableMetadata.Rows[i]["IsRowID"] != DBNull.Value) ? (bool)tableMetadata.Rows[i]["IsRowID"] : false;
                columnMetadata.IsByteSemantic = (tableMetadata.Rows[i]["IsByteSemantic"] != DBNull.Value) ? (bool)tableMetadata.Rows[i]["IsByteSemantic"] : false;
                columnMetadata.AllowDBNull = (bool)tableMetadata.Rows[i]["AllowDBNull"];
                Logger.Log($"Column: ordinal={i}, size={columnMetadata.MaxLength}, type={columnMetadata.Type.ToString()}, ptype={provider.GetProviderDbTypeName(columnMetadata.ProviderType)}");
                columnMetadatas.Add(columnMetadata);
            }

            return columnMetadatas;
        }

        /// <summary>
        /// Reads the reader's schema through dbProvider, logging whether the provider's fallback
        /// schema was used. The metadata itself is built with m_dbProvider and the session's NULL
        /// text.
        /// </summary>
        internal List<ColumnMetadata> GetColumnsFromReader(DbDataReader dataReader, DbProvider dbProvider, bool showRowNumber, OracleSQLPlusSession session)
        {
            DataTable dataTable = dbProvider.GetSchemaTable(dataReader, usingFallBack =>
            {
                Logger.Log($"Using fallback schema table = {usingFallBack}");
            });

            return GetSchemaTable(dataTable, showRowNumber, session);
        }

        /// <summary>
        /// Changes only values longer than LINESIZE: these are word-wrapped at that width and
        /// rejoined with the platform newline. Null, empty or shorter values come back unchanged.
        /// </summary>
        private static string HandleSETLONGGreaterThanSETLINESIZE(OracleSQLPlusSession session, string formattedValue)
        {
            if (!string.IsNullOrEmpty(formattedValue) && formattedValue.Length > session.SET_LINE_SIZE.LINE_SIZE)
            {
                formattedValue = string.Join(Environment.NewLine, OracleSQLPlusSetServerOutputCommand.GetWordWrappedOutput(formattedValue, session.SET_LINE_SIZE.LINE_SIZE));
            }
            return formattedValue;
        }

        /// <summary>
        /// With headings on, returns an HTML table opening with a header row, or the wrapped text
        /// heading with underline. The text heading uses COLSEP, UNDERLINE and LINESIZE.
        /// </summary>
        internal static string GetHeader(List<ColumnMetadata> columns, OracleSQLPlusSession session)
        {
            string header = string.Empty;
            //Initial Heading
            if (session.SET_COL_HEADING.IsOn)
            {
                if (session.SET_MARKUP.PrintInHTMLFormat)
                {
                    header = GetHTMLHeader(columns, session);
                }
                else
                {
                    header = PrepareHeader(columns, session.SET_COLSEP.Seprator, session.SET_UNDERLINE.SpecialCharacter,
                        session.SET_LINE_SIZE.LINE_SIZE).Item1;
                }
            }
            else
            {
                // With headings off, HTML output still needs the opening table tag, built from SET
                // MARKUP's table attributes or a default set; plain text gets no header.
                if (session.SET_MARKUP.PrintInHTMLFormat)
                {
                    string tableAttr = string.IsNullOrEmpty(session.SET_MARKUP.Table) ? " border='1' width='90%' align='center' summary='Script output'" : session.SET_MARKUP.Table;
                    header = string.Format("<table {0}>\r\n", tableAttr);
                }
            }

            return header;
        }

        internal static string GetDataRecordFormat(List<ColumnMetadata> columns, int lineSize, string colseparator = " ", string characterToPutUnderColumn = "-",bool isHtml = false)
        {
            var formatedHeader = PrepareHeader(columns, colseparator, characterToPutUnderColumn, lineSize, isHtml);
            return formatedHeader.Item2;
        }

        private static string GetHTMLHeader(List<ColumnMetadata> columnsMetadata, OracleSQLPlusSession session)
        {
            StringBuilder headerBuilder = new StringBuilder();
            StringBuilder th = new StringBuilder();
            string tableAttr = string.IsNullOrEmpty(session.SET_MARKUP.Table) ? " border='1' width='90%' align='center' summary='Script output'" : session.SET_MARKUP.Table;
            headerBuilder.Append(string.Format("<table {0}>\r\n", tableAttr));
            foreach (ColumnMetadata column in columnsMetadata)
            {
                if (column.Visible)
                {
                    th.Append(string.Format("<th scope=\"col\">\r\n{0}\r\n</th>\r\n", column.Name));
                }
            }

            headerBuilder.Append(string.Format("<tr>\r\n{0}</tr>\r\n", th.ToString()));
            return headerBuilder.ToString();
        }

        /// <summary>
        /// Builds the row-count line that ends a query's output, including its newline.
        /// </summary>
        internal static string GetSelectStatementFooter(OracleSQLPlusSession session, int rowCount)
        {
            string footer = string.Empty;
            //Output message - "no rows selected" or "no row selected" or "1 row selected" or "n rows selected"
            if (rowCount > 0)
            {
                // Feedback shows only when it is on and the count reaches the FEEDBACK threshold.
                // For example, a threshold of 6 with 5 rows gives an empty footer.
                if (session.SET_FEEDBACK.IsOn && (rowCount >= session.SET_FEEDBACK.RecordCount))
                {
                    string format = string.Empty;
                    if (rowCount > 1)
                    {
                        format = OracleSQLPlusConstants.NO_OF_ROWS_SELECTED;
                    }
                    else
                    {
                        format = OracleSQLPlusConstants.ONE_ROW_SELECTED;
                    }

                    footer = string.Format(format + Environment.NewLine, rowCount);
                }
            }
            else
            {
                // Zero rows always reports no rows selected, even with feedback off.
                footer = OracleSQLPlusConstants.NO_ROWS_SELECTED + Environment.NewLine;
            }
            return footer;
        }

        internal string ProcessDataSet(OracleSQLPlusSession session, DataSet dataSet, bool showRowNumers, bool includeHeader = true)
        {
            List<string> cols = new List<string>();
            // The empty column list leaves every column visible.
            return ProcessDataSet(session, dataSet, showRowNumers, cols, includeHeader).ToString();
        }


        /// <summary>
        /// Writes a leading line break, then an optional header, one line per data row and the
        /// footer. It also stores the column metadata in m_columnsMetadata.
        /// </summary>
        internal StringBuilder ProcessDataSet(OracleSQLPlusSession session, DataSet dataSet, bool showRowNumber,
             List<string> visibleColumns, bool includeHeader)
        {
            StringBuilder outputBuilder = new StringBuilder();
            int count = 0;
            string colsep = session.SET_COLSEP.Seprator;

            outputBuilder.Append("\r\n");
            // Iterate through all reference cursors (tables)
            string schemaTableName = OracleRefCursorsDataTableName;
            string dataTableName = "Table";

            if (dataSet.Tables != null && (dataSet.Tables[0] != null || dataSet.Tables[schemaTableName] != null))
            {
                DataTable dataTable = dataSet.Tables[schemaTableName] ?? dataSet.Tables[0];
                DataTable setTable = dataSet.Tables[dataTableName] ?? dataSet.Tables[0];

                // When the metadata table is a different table that has rows, it is read as a
                // schema table whose rows describe columns. Otherwise the metadata comes from the
                // DataColumns of that table itself.
                if (setTable != dataTable && setTable.Rows.Count > 0)
                {
                    m_columnsMetadata = GetSchemaTable(setTable, showRowNumber, session);
                }
                else
                {
                    m_columnsMetadata = GetMetadata(setTable, showRowNumber, session);
                }

                // Columns whose names are not in visibleColumns, matched exactly, are hidden. A
                // null or empty list hides nothing.
                if (visibleColumns != null && visibleColumns.Count > 0)
                {
                    foreach (var column in m_columnsMetadata)
                    {
                        if (!visibleColumns.Contains(column.Name))
                        {
                            column.Visible = false;
                        }
                    }
                }

                if (includeHeader)
                {
                    // The header here never wraps, because the line size passed is int.MaxValue;
                    // GetHeader uses LINESIZE instead.
                    string header = PrepareHeader(m_columnsMetadata, colsep, session.SET_UNDERLINE.SpecialCharacter, int.MaxValue).Item1;
                    outputBuilder.Append(header);
                }

                //Write Row
                for (int row = 0; row < dataTable.Rows.Count; row++)
                {
                    StringBuilder rowBuilder = new StringBuilder();
                    int metadataIndex = 0;
                    // When row numbers are on, metadata entry 0 is the ROW NO. column, and the
                    // displayed number is one-based.
                    if (showRowNumber && m_columnsMetadata[0].Visible)
                    {
                        rowBuilder.Append(string.Format(m_columnsMetadata[0].Format, (row + 1).ToString()));
                    }
                    for (int col = 0; col < dataTable.Columns.Count; col++)
                    {
                        // Data column col maps to metadata entry col + 1 when row numbers are on
                        // and to entry col otherwise.
                        metadataIndex = col + (showRowNumber ? 1 : 0);
                        if (!m_columnsMetadata[metadataIndex].Visible)
                        {
                            continue;
                        }

                        // The separator goes only after text already in the row, so the first
                        // written value has none before it.
                        if (rowBuilder.Length > 0)
                        {
                            rowBuilder.Append(colsep);
                        }

                        // Each value is converted with the session's LONG and LOBOFFSET values and
                        // padded to its column format. Null values print as the SET NULL text.
                        rowBuilder.Append(FormatFieldExt(m_columnsMetadata[metadataIndex], dataTable.Rows[row][col], session.SET_LONG.Value, session.SET_LOBOFFSET.Value,
                            session.SET_NULL.NullText));
                    }
                    // The record text passes through the session's RECSEP setting before its line
                    // break is added.
                    outputBuilder.Append(session.SET_RECSEP.AppendRecordSeprator(rowBuilder.ToString(), session));
                    outputBuilder.AppendLine();
                }

                // count stays 0 when the table check above fails, so the footer then reports no
                // rows selected.
                count = dataTable.Rows.Count;
            }

            outputBuilder.Append(GetSelectStatementFooter(session, count)); // Add footer for select statement

            return outputBuilder;
        }

        /// <summary>
        /// Reads the reader's schema and builds metadata using the session's NULL text. It returns
        /// only the record-format part of PrepareHeader, wrapped at LINESIZE and made of table
        /// cells when HTML markup is on.
        /// </summary>
        internal string GetDataRecordFormat(OracleSQLPlusISQLCommand sqlCommand, DbDataReader dataReader, DbProvider provider, bool showRowNumber, OracleSQLPlusSession session)
        {
            DataTable dataTable = provider.GetSchemaTable(dataReader, usingFallBack =>
            {
                Logger.Log($"Using fallback schema table = {usingFallBack}");
            });

            bool isHtml = session.SET_MARKUP.PrintInHTMLFormat;
            return GetDataRecordFormat(GetSchemaTable(dataTable, showRowNumber, session), session.SET_LINE_SIZE.LINE_SIZE,
                session.SET_COLSEP.Seprator, session.SET_UNDERLINE.SpecialCharacter, isHtml);

        }

        /// <summary>
        /// Pads the display text from GetFieldValue to the column's format width, which is
        /// left-aligned for variable-size types and right-aligned for fixed-size ones. Exceptions
        /// are logged and rethrown.
        /// </summary>
        private string FormatFieldExt(ColumnMetadata column, object data, int initialFetchSize, int lobOffset, string NullStr)
        {
            string formatedValue = string.Empty;

            try
            {
                string unformatedValue = GetFieldValue(data, initialFetchSize, lobOffset, NullStr);

                formatedValue = string.Format(column.Format, unformatedValue);
            }
            catch (InvalidCastException ice)
            {
                Logger.Log(ice, "FormatFieldExt");
                throw;
            }
            catch (Exception ex)
            {
                Logger.Log(ex, "FormatFieldExt");
                throw;
            }

            return formatedValue;
        }

        private string GetFieldValue(object data, int initialFetchSize, int lobOffset, string NullStr)
        {
            // Converts with BFILE fetch mode NoIO and the given LOB offset and fetch size; null or
            // DBNull yields NullStr.
            object val = OracleUILQueryCommand.ConvertToValueFromOracleType(data,
                                                                          m_dbProvider,
                                                                         initialFetchSize,
                                                                         lobOffset,
                                                                         OracleBFileFetchMode.NoIO,
                                                                         false);

            if ((val is DBNull || val == null))
            {
                return NullStr;
            }

            return val.ToString();
        }

        /// <summary>
        /// Builds metadata from a DataTable's own columns rather than from schema rows. A null
        /// table gives an empty list. The row-number handling and loop bound work as in
        /// PopulateSchemaTableData.
        /// </summary>
        private List<ColumnMetadata> GetMetadata(DataTable dataTable, bool bShowRowNum, OracleSQLPlusSession session = null)
        {
            List<ColumnMetadata> columnMetadatas = new List<ColumnMetadata>();
            if (dataTable == null)
            {
                return columnMetadatas;
            }

            int count;
            if (bShowRowNum)
            {
                count = dataTable.Columns.Count + 1;
            }
            else
            {
                count = dataTable.Columns.Count;
            }

            if (bShowRowNum)
            {
                ColumnMetadata columnMetadataForRowNumeber = new ColumnMetadata(m_dbProvider);
                columnMetadataForRowNumeber.Name = "ROW NO.";
                columnMetadataForRowNumeber.Type = typeof(Int32);
                columnMetadataForRowNumeber.ProviderType = m_dbProvider.GetProviderDbType("Int32");
                columnMetadatas.Add(columnMetadataForRowNumeber);
            }

            for (int i = 0 ; i < count ; i++)
            {
                if (bShowRowNum && (i == count - 1))
                {
                    break;
                }

                ColumnMetadata columnMetadata = new ColumnMetadata(m_dbProvider);
                columnMetadata.Name = dataTable.Columns[i].ColumnName;
                columnMetadata.Type = dataTable.Columns[i].DataType;
                // The provider type is derived from the upper-cased CLR type name through
                // UtilsBase.GetPLSQLType, so fixed-size alignment follows that mapping.
                PLSQLType plsqlType = UtilsBase.GetPLSQLType(columnMetadata.Type.Name.ToUpperInvariant());
                object providerType = m_dbProvider.GetProviderDbType(plsqlType);
                columnMetadata.ProviderType = providerType;

                // DataColumn.MaxLength is -1 for columns without a length limit, and GetMaxLength
                // later raises such widths to at least 6.
                columnMetadata.MaxLength = dataTable.Columns[i].MaxLength; 

                Logger.Log($"Column: ordinal={i}, size={columnMetadata.MaxLength}, type={columnMetadata.Type.ToString()}, ptype={m_dbProvider.GetProviderDbTypeName(columnMetadata.ProviderType)}");
                columnMetadatas.Add(columnMetadata);

            }
            return columnMetadatas;
        }

        readonly static char[] hexDigits = { '0', '1', '2', '3', '4', '5', '6', '7',
                '8', '9', 'A', 'B', 'C', 'D', 'E', 'F' };
    }

    /// <summary>
    /// Display width and format are recomputed on every read from the provider, ProviderType, Name
    /// and the stored length. Changing any of these changes the output.
    /// </summary>
    class ColumnMetadata
    {
        private int maxLength;
        private string format;
        private DbProvider Provider;
        private static int MAX_COLUMN_WIDTH = Int32.MaxValue;

        public ColumnMetadata()
        {
            this.Visible = true;
            this.maxLength = 6;
        }

        public ColumnMetadata(DbProvider m_dbProvider)
            : this()
        {
            this.Provider = m_dbProvider;
        }

        public string Name { get; set; }


        public Type Type { get; set; }

        public object ProviderType { get; set; }

        /// <summary>
        /// The getter returns the computed display width, not the stored value. For a fixed-size
        /// provider type, a stored 10 reads back as the larger of 6, the provider's size and the
        /// name length.
        /// </summary>
        public int MaxLength
        {
            get
            {
                return GetMaxLength(this.Provider);
            }
            set
            {
                this.maxLength = value;
            }
        }
        /// <summary>
        /// Always a text placeholder at index 0 of the computed width, such as {0,-20}.
        /// </summary>
        public string Format
        {
            get
            {
                return GetFormat(this.Provider, this.MaxLength);
            }
            private set
            {
                format = value;
            }
        }

        // Trade offs between performance and wasted space
        private int GetEffectiveColumnWidth(DbProvider dbProvider)
        {
            var columnWidth = GetMaxLength(dbProvider);

            if (this.Name.Length > MAX_COLUMN_WIDTH)
            {
                columnWidth = this.Name.Length;
            }
            else if (columnWidth > MAX_COLUMN_WIDTH)
            {
                columnWidth = MAX_COLUMN_WIDTH;
            }

            return columnWidth;
        }

        /// <summary>
        /// Fixed-size types use the larger of 6, the provider's byte size and the name length; for
        /// example, size 22 and name ID give 22. Other types use the stored length raised to at
        /// least 6 and to the name length, capped at 1024. For example, a stored length of 10 with
        /// the name DESCRIPTION gives 11.
        /// </summary>
        private int GetMaxLength(DbProvider dbProvider)
        {
            int columnWidth = 0;

            // This is similar to the way SQL*Plus calculates the column width.
            // When max data length <= column name length, defaults to column name length.
            // When column datatype is fixed length, the defaults to the maximum length of 
            // the datatype. i.e. for CHAR datatype, defaults to 2000.
            // Otherwise defaults to the column name length.
            //
            int nInitColumnWidth = 6;  // 6 is the default column name length

            int sizeInByte;
            if (dbProvider.IsStaticallyDefinedSizeType(this.ProviderType, out sizeInByte))
            {
                nInitColumnWidth = Math.Max(nInitColumnWidth, sizeInByte);
                columnWidth = Math.Max(nInitColumnWidth, this.Name.Length);
            }
            else
            {
                nInitColumnWidth = this.maxLength;
                nInitColumnWidth = Math.Max(nInitColumnWidth, 6);
                // Byte array widths are doubled, so 16 bytes gives 32. Lengths of 1073741823 or
                // more are left as they are, which keeps the doubled value within int range.
                if (this.Type == Type.GetType("System.Byte[]") && (nInitColumnWidth < 1073741823))  // when raw, max length is in bytes.
                    nInitColumnWidth = nInitColumnWidth * 2;
                nInitColumnWidth = Math.Max(nInitColumnWidth, Name.Length);
                columnWidth = Math.Min(nInitColumnWidth, 1024);
            }

            return columnWidth;
        }

        private string GetFormat(DbProvider dbProvider, int columnWidth, string dataFormat = "")
        {
            int formatIndex = 0;
            return GetFormatWithIndex(dbProvider, columnWidth, dataFormat, formatIndex, false);
        }

        internal string GetFormatWithIndex(int index, bool isHtml)
        {
            return GetFormatWithIndex(this.Provider, this.MaxLength, string.Empty, index, isHtml);
        }

        /// <summary>
        /// Fixed-size provider types are right-aligned: no minus sign in text, align="right" in
        /// HTML. Other types are left-aligned: a minus sign, or align="left". HTML cells carry no
        /// width.
        /// </summary>
        private string GetFormatWithIndex(DbProvider dbProvider, int columnWidth, string dataFormat, int fieldIndex, bool isHtml = false)
        {
            int sizeInBytes;
            string left;
            string rigth = string.Empty;
            string format;

            if (isHtml)
            {
                rigth = "right";
                left = "left";
            }
            else
            {
                left = "-";
            }

            if (dbProvider.IsStaticallyDefinedSizeType(this.ProviderType, out sizeInBytes))
            {
                format = rigth;
            }
            else
            {
                format = left;
            }

            string fieldFormat;
            if (isHtml)
            {
                fieldFormat = string.Format("<td align=\"{1}\">\r\n{0}\r\n</td>\r\n","{" + fieldIndex.ToString() + "}", format);
            }
            else
            {
                // Index 1 with width 12 gives {1,-12} for a variable-size type and {1,12} for a
                // fixed-size one. Any dataFormat is appended after the width.
                string formatDetail = fieldIndex.ToString() + "," + format + columnWidth.ToString() + dataFormat;
                fieldFormat = "{" + formatDetail + "}";
            }
            return fieldFormat;
        }

        /// <summary>
        /// Hidden columns are skipped by the header, the record format and row output.
        /// </summary>
        public bool Visible { get; set; }

        public int Ordinal { get; set; }

        public decimal Size { get; set; }

        public decimal NumericPrecision { get; set; }

        public decimal NumericScale { get; set; }

        public bool IsUnique { get; set; }

        public bool IsKey { get; set; }

        public bool IsRowID { get; set; }

        public bool IsByteSemantic { get; set; }

        public bool AllowDBNull { get; set; }
    }
}
