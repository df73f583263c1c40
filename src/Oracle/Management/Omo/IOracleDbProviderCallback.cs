/*
 * Callback contract with one method that returns a string from the host.
 */
namespace Oracle.Management.Omo
{
    public interface IOracleDbProviderCallback
    {
        string GetAppConfigforActiveProject();
    }
}
