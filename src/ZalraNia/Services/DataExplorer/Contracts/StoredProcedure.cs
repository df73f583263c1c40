using Oracle.Management.Omo;
using System;

namespace ZalraNia.Services.DataExplorer.Contracts
{
    /// <summary>
    /// Represents code object containing status properties
    /// </summary>
    public class CodeObjectBase : DatabaseObject
    {
        /// <summary>
        /// The status is kept as the raw string, not parsed.
        /// </summary>
        public string Status { get; set; }
        /// <summary>
        /// This is null when the debug flag was not read.
        /// </summary>
        public Nullable<bool> IsCompiledWithDebug { get; set; }
    }

    /// <summary>
    /// Represents a Stored Procedure object
    /// </summary>
    public class StoredProcedure : CodeObjectBase
    {
    }
}
