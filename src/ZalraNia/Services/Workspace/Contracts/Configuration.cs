/*
 * Declares the workspace/didChangeConfiguration notification and its payload, which carries the
 * client's new language server settings to the handlers registered for it.
 */
using ZalraNia.Contract;

namespace ZalraNia.Services.Workspace.Contracts
{
    public class DidChangeConfigurationNotification
    {
        public static readonly EventStronglyTyped<DidChangeConfigurationParams> Type
              = EventStronglyTyped<DidChangeConfigurationParams>.GetInstance("workspace/didChangeConfiguration");
    }

    public class DidChangeConfigurationParams
    {
        public OracleLangServerSettings Settings { get; set; }
    }
}
