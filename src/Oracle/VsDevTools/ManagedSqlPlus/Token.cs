namespace Oracle.VsDevTools.ManagedSqlPlus
{
    /// <summary>
    /// A piece of text with its start and end position.
    /// </summary>
    class Token
    {
        public string Value { get; set; }

        public int Start { get; set; }

        public int End { get; set; }

        /// <summary>
        /// ToString returns Value unchanged, so a null Value gives null.
        /// </summary>
        public override string ToString()
        {
            return Value;
        }
    }
}
