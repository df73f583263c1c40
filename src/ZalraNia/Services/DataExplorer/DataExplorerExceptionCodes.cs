/*
 * Holds numeric error codes as plain ints; the one shown is -1000.
 */
namespace ZalraNia.Services.DataExplorer
{
    public static class DataExplorerExceptionCodes
    {
        internal static int Error_NotConnectedToOracle = -1000;
    }
}
