/*
 * Keeps command templates by key in insertion order. The string indexer returns a new copy of the
 * stored command, kept compound when the stored one is compound, so callers get a new object
 * rather than the stored instance.
 */
using System.Collections.Specialized;



namespace Oracle.VsDevTools.ManagedSqlPlus
{
    internal class OrderedSQLCommandInstanceProvider : OrderedDictionary
    {
        internal OracleSQLPlusSQLCommand this[string key]
        {
            get
            {
                var command = Contains(key) ?
                  (OracleSQLPlusSQLCommand)(base[key]) : null;

                // A missing key returns null instead of throwing.
                if (command == null) return null;
                if (command is OracleSQLPlusSQLCompoundCommand)
                    return new OracleSQLPlusSQLCompoundCommand(command);
                else
                    return new OracleSQLPlusSQLCommand(command);
            }
        }

    }
}
