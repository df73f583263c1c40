namespace Oracle.VsDevTools.ManagedSqlPlus
{
    /// <summary>
    /// Defines possible values for any given option.
    /// </summary>
    internal class OracleSQLPlusCommandOptionPossibleValue
    {
        /// <summary>
        /// Gets or Sets the value for this option as described by type.
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// Gets or Sets the type of this option.
        /// </summary>
        public OracleSQLPlusOptionType Type { get; set; }

        public int Minimum { get; set; }

        public int Maximum { get; set; }

        /// <summary>
        /// Set separately from Type; OracleSQLPlusCommandOption.IsBoolean reads only this flag,
        /// never Type.
        /// </summary>
        public bool IsBoolean { get; set; }
    }
}
