/*
 * Option kinds with explicit values; NONE is 7, so the default value 0 matches no member.
 */
namespace Oracle.VsDevTools.ManagedSqlPlus
{
    internal enum OracleSQLPlusOptionType
    {
        NONE = 7,
        FIXED = 1,
        FIXED_WITH_SHORTCUT = 2,
        INTEGER = 3,
        TEXT = 5,
        CHAR = 4,
        DATABASE_OBJECT_NAME = 6
    }
}
