/*
 * Contract for a list of data readers that is exposed read-only, with add, remove, clear and an
 * existence check.
 */
using Oracle.VsDevTools.ManagedSqlPlus;
using System.Collections.Generic;
using System.Data.Common;

internal interface IImplictResultSet
{
    IReadOnlyList<DbDataReader> ImplicitResultSetList { get; }
    void AddResultSet(DbDataReader reader);
    void ClearResultSet();
    void RemoveResultSet(DbDataReader reader);
    bool ImplictResultExist();
}
