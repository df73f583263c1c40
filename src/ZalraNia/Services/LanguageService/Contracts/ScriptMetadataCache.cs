using System.Threading.Tasks;
using Oracle.Tools.Shared.Intellisense;

namespace ZalraNia.Services.LanguageService.Contracts
{
    /// <summary>
    /// What the language service keeps for a connected script: the metadata of its connection and the fetch of it
    /// that runs after the connect
    /// </summary>
    public class ScriptMetadataCache
    {
        /// <summary>
        /// The connection's metadata, through which completion asks the database
        /// </summary>
        public IntellisenseMetadata Metadata { get; set; }

        /// <summary>
        /// The schema of the connected user, in which names without a schema are looked up
        /// </summary>
        public string ConnectedUser { get; set; }

        /// <summary>
        /// The fetch that sends the intellisense/* events; completion waits for it as both use the same connection
        /// </summary>
        public Task FetchTask { get; set; }
    }
}
