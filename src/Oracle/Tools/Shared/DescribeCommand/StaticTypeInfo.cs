namespace Oracle.Tools.Shared.DescribeCommand
{
    /// <summary>
    /// How DESCRIBE shows a data type that the database stores as another: its display name, precision and scale
    /// </summary>
    public class StaticTypeInfo
    {
        /// <summary>
        /// Name of the type as DESCRIBE shows it
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// Precision shown with the type
        /// </summary>
        public int Precision { get; set; }

        /// <summary>
        /// Scale shown with the type
        /// </summary>
        public int Scale { get; set; }
    }
}
