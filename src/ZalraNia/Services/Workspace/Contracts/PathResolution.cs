namespace ZalraNia.Services.Workspace.Contracts
{
    /// <summary>
    /// This class is used to return attribute about the physical
    /// path that is loaded given the orginal URI path.
    /// </summary>
    internal class ScriptPathResolvedAttributes
    {
        public ScriptPathResolvedAttributes(string filePath, bool existsOnDisk)
        {
            LocalFilePath = filePath;
            FileResidesOnDisk = existsOnDisk;
        }

        public string LocalFilePath { get; private set; }

        public bool FileResidesOnDisk { get; private set; }

        /// <summary>
        /// Null when LocalFilePath is null; otherwise a lower-cased form of the path.
        /// </summary>
        public string LowercaseFilePath => LocalFilePath?.ToLower();
    }
}
