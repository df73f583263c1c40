using System.Collections.Generic;
using Oracle.VsDevTools.ManagedSqlPlus;
using ZalraNia.Contract;

namespace ZalraNia.Services.ScriptExecutionService.Contracts
{
    /// <summary>
    /// A column of a query result
    /// </summary>
    public class ColumnInfo
    {
        /// <summary>
        /// Heading of the column
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Name of the column as the database returned it
        /// </summary>
        public string OriginalName { get; set; }

        /// <summary>
        /// Database type name of the column
        /// </summary>
        public string DataType { get; set; }
    }

    /// <summary>
    /// The result of a query of a script run: its rows as data and as SQL*Plus text
    /// </summary>
    public class ScriptExecutionDataEventParams : IOutputItem
    {
        public string OwnerUri { get; set; }

        public string ExecutionId { get; set; }

        /// <summary>
        /// Statement of the run that produced the result.
        /// </summary>
        public string QueryId { get; set; }

        /// <summary>
        /// Identifier of the result within its query (script/saveQueryResult names it)
        /// </summary>
        public string QueryResultId { get; set; }

        /// <summary>
        /// Bind variable the result belongs to (PRINT, implicit result sets)
        /// </summary>
        public string BindVariableName { get; set; }

        /// <summary>
        /// True for an implicit result set of a run code object. These are numbered from 1 in the
        /// order returned.
        /// </summary>
        public bool IsImplicitRefCursor { get; set; }

        public List<ColumnInfo> Columns { get; set; }

        /// <summary>
        /// One string array per row.
        /// </summary>
        public List<string[]> Rows { get; set; }

        /// <summary>
        /// The rows laid out as SQL*Plus shows them: headings, records and the feedback line
        /// </summary>
        public string Text { get; set; }

        public string RequestMessageType { get; set; }
    }

    /// <summary>
    /// script/data event
    /// </summary>
    public class ScriptExecutionDataEvent
    {
        public static readonly EventStronglyTyped<ScriptExecutionDataEventParams> Event =
            EventStronglyTyped<ScriptExecutionDataEventParams>.GetInstance("script/data");
    }
}
