namespace Oracle.VsDevTools.ManagedSqlPlus
{
    /// <summary>
    /// Where the text of a script comes from: the editor's text or a script file (@, @@, START)
    /// </summary>
    internal enum ScriptSourceType
    {
        /// <summary>
        /// Text is the zero value, so an unset source reads as editor text.
        /// </summary>
        Text,
        File
    }
}
