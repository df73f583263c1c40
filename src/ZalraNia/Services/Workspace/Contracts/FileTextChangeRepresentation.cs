namespace ZalraNia.Services.Workspace.Contracts
{
    /// <summary>
    /// An edit of a script file, with 1 based lines and characters
    /// </summary>
    public class FileTextChangeRepresentation
    {
        public int StartLine { get; set; }

        public int StartCharacter { get; set; }

        public int EndLine { get; set; }

        public int EndCharacter { get; set; }

        public int? RangeLength { get; set; }

        public string InsertString { get; set; }
    }
}
