/*
 * Names the eight COMPUTE functions; their declared order gives them the values 0 through 7.
 */
namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    /// <summary>
    /// Functions of COMPUTE
    /// </summary>
    internal enum ComputeFunctionType
    {
        AVG,
        COUNT,
        MINIMUM,
        MAXIMUM,
        NUMBER,
        SUM,
        STD,
        VARIANCE
    }
}
