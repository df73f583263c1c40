namespace ZalraNia.Services.ScriptExecutionService.Contracts
{
    /// <summary>
    /// The selected part of a script, with 0 based lines and columns as the editor sends them
    /// </summary>
    public class ScriptSelection
    {
        public int StartLine { get; set; }

        public int StartColumn { get; set; }

        public int EndLine { get; set; }

        /// <summary>
        /// Column where the selection ends, counted on EndLine.
        /// </summary>
        public int EndColumn { get; set; }
    }
}
