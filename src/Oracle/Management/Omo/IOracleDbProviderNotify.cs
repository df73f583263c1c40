/*
 * Contract with one method that passes a warning message string to a receiver.
 */
namespace Oracle.Management.Omo
{
    public interface IOracleDbProviderNotify
    {
        void SetWarningMessage(string msg);
    }
}
