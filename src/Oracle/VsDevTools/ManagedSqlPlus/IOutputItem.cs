/*
 * Base output item contract with a settable request message type string.
 */
namespace Oracle.VsDevTools.ManagedSqlPlus
{
    public interface IOutputItem
    {
        string RequestMessageType { get; set; }
    }
}
