using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Oracle.Management.Omo;
using Oracle.Tools.Shared.Stackparser;
using ZalraNia.ManagedSqlPlus.Support;
using ZalraNia.Services.ScriptExecutionService.Contracts;

namespace ZalraNia.Services.ScriptExecutionService
{
    /// <summary>
    /// One result set of a query of a script: its columns and rows as read from the reader, and their SQL*Plus text layout
    /// (the headings and the record format that the SQL*Plus engine computed from SET LINESIZE, COLSEP, HEADING...)
    /// </summary>
    public class QueryResult : IDisposable
    {
        private readonly DbDataReader m_Reader;
        private readonly CancellationToken m_DataReadCancellationToken;
        private readonly int m_InitialLOBFetchSize;
        private readonly int m_LobOffset;
        private readonly DbProvider m_Provider;
        private readonly string m_NullText;
        private CancellationTokenSource m_SaveCancellation;
        private bool m_Disposed;

        /// <summary>
        /// Reads the result set of a reader
        /// </summary>
        public QueryResult(DbDataReader reader, CancellationToken queryExecutionCancellationToken, CancellationToken dataReadCancellationToken,
            QueryInfo queryInfo, int initialLOBFetchSize, string name, DbProvider provider, string nullText, int lobOffset = -1)
        {
            m_Reader = reader;
            m_DataReadCancellationToken = dataReadCancellationToken;
            m_InitialLOBFetchSize = initialLOBFetchSize;
            m_LobOffset = lobOffset;
            m_Provider = provider;
            // Nulls are shown as this text, so Rows never holds a null string and string.Format
            // gets "" when no NULL text is set.
            m_NullText = nullText ?? string.Empty;
            QueryInfo = queryInfo;
            Name = name;
            Columns = new List<ColumnInfo>();
            Rows = new List<string[]>();
            // Throws before any row is read; the reader then stays with the caller, since no
            // object is returned to dispose it.
            queryExecutionCancellationToken.ThrowIfCancellationRequested();
            // The whole result set is read here, so building a QueryResult blocks until the last
            // row and keeps every row in memory as text.
            Read();
        }

        /// <summary>
        /// The query the result belongs to
        /// </summary>
        public QueryInfo QueryInfo { get; }

        /// <summary>
        /// Name of the result: a bind variable or an implicit result set
        /// </summary>
        public string Name { get; }

        public List<ColumnInfo> Columns { get; }

        /// <summary>
        /// The rows, each value as text (the NULL text for nulls)
        /// </summary>
        public List<string[]> Rows { get; }

        /// <summary>
        /// Column headings in SQL*Plus layout; empty under SET HEADING OFF
        /// </summary>
        public string Header { get; set; } = string.Empty;

        /// <summary>
        /// Composite format of one record ({0,-10} {1,10} ...), with the breaks of SET LINESIZE
        /// </summary>
        public string RecordFormat { get; set; }

        /// <summary>
        /// The result in SQL*Plus text layout: headings and records
        /// </summary>
        public string GetText()
        {
            StringBuilder text = new StringBuilder(Header);
            foreach (string[] row in Rows)
            {
                // The string[] is passed as the format arguments, so {n} takes column n; an index
                // past the last column throws FormatException.
                string record = string.IsNullOrEmpty(RecordFormat) ? string.Join(" ", row) : string.Format(RecordFormat, row);
                // TrimEnd drops the padding of the last column; every record ends with a newline,
                // so a text with rows always ends with one.
                text.Append(record.TrimEnd()).Append(Environment.NewLine);
            }

            return text.ToString();
        }

        /// <summary>
        /// Writes the result in its text layout to a file (script/saveQueryResult, SPOOL); an existing file is appended to
        /// </summary>
        public async Task SaveDataToFile(SaveQueryResultRequestParams saveParams)
        {
            // A new source for each save, so CancelSaveOperation only reaches the latest save.
            m_SaveCancellation = new CancellationTokenSource();
            using (StreamWriter writer = new StreamWriter(saveParams.FilePath, true))
            {
                // Trailing line breaks are cut before the split, so no empty last line is written;
                // WriteLineAsync puts a newline back after each line.
                foreach (string line in GetText().TrimEnd(Environment.NewLine.ToCharArray()).Split(new[] { Environment.NewLine }, StringSplitOptions.None))
                {
                    // Checked between lines: the line being written finishes, and lines already
                    // appended stay in the file.
                    m_SaveCancellation.Token.ThrowIfCancellationRequested();
                    await writer.WriteLineAsync(line);
                }
            }
        }

        /// <summary>
        /// Stops a running save
        /// </summary>
        public void CancelSaveOperation()
        {
            m_SaveCancellation?.Cancel();
        }

        private void Read()
        {
            for (int i = 0; i < m_Reader.FieldCount; i++)
            {
                Columns.Add(new ColumnInfo
                {
                    Name = m_Reader.GetName(i),
                    OriginalName = m_Reader.GetName(i),
                    DataType = m_Reader.GetDataTypeName(i)
                });
            }

            while (m_Reader.Read())
            {
                // A cancel stops at a row boundary and the exception leaves the constructor, so no
                // partial result is kept.
                m_DataReadCancellationToken.ThrowIfCancellationRequested();
                string[] row = new string[m_Reader.FieldCount];
                for (int i = 0; i < row.Length; i++)
                {
                    object value = m_Reader.IsDBNull(i) ? null
                        : OracleUILQueryCommand.ConvertToValueFromOracleType(m_Provider.GetDbProviderValue(m_Reader, i), m_Provider, m_InitialLOBFetchSize, m_LobOffset, OracleBFileFetchMode.NoIO, false);
                    // The conversion may give DBNull as well as null; both become the NULL text.
                    row[i] = value == null || value is DBNull ? m_NullText : value.ToString();
                }

                Rows.Add(row);
            }
        }

        /// <summary>
        /// Closes the reader of the result
        /// </summary>
        public void Dispose()
        {
            // Safe to call twice; the reader is disposed only once.
            if (!m_Disposed)
            {
                m_Reader.Dispose();
                m_SaveCancellation?.Dispose();
                m_Disposed = true;
            }
        }
    }
}
