/*
 * Disposable holder of a payload and its command, with implicit result sets that can be read and
 * set from another container.
 */
using System;

namespace Oracle.VsDevTools.ManagedSqlPlus
{
    internal interface OracleSQLPlusIResultContainer : IDisposable
    { 
        object Payload { get; set; }
        OracleSQLPlusISQLCommand Command { get; set; }
        IImplictResultSet ImplicitResults { get; }

        void SetImplictResultSet(OracleSQLPlusIResultContainer implicitResults);

    }
}
