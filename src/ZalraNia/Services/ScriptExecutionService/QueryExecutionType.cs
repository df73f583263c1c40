using Oracle.Management.Omo;

namespace ZalraNia.Services.ScriptExecutionService
{
    /// <summary>
    /// How a query is run: as a query, a statement, a call of a code object, or a DESCRIBE
    /// </summary>
    internal enum QueryExecutionType
    {
        /// <summary>
        /// The order of the members sets their numeric values, so moving one changes the value any
        /// stored or sent copy holds.
        /// </summary>
        Query,
        NonQuery,
        CodeObject,
        Desc
    }

    /// <summary>
    /// Database versions that change how queries are run
    /// </summary>
    internal static class DatabaseVersionUtils
    {
        /// <summary>
        /// From this version on, VARCHAR2 and RAW binds may be 32767 bytes (MAX_STRING_SIZE)
        /// </summary>
        internal const DatabaseVersion DB_12_MAXSTRING_VERSION = DatabaseVersion.Ora12g;
    }
}
