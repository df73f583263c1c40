using Oracle.Management.Omo;

namespace ZalraNia.Services.DataExplorer.Contracts
{
    /// <summary>
    /// Represents Procedure or Function parameter object
    /// </summary>
    public class PackageMethodParameter : CodeObjectParameterBase
    {
        /// <summary>
        /// [PACKAGE] Package name.  Present in ALL_ARGUMENTS
        /// </summary>
        public string Package { get; set; }

        /// <summary>
        /// [OVERLOAD] Overload number.  Present in ALL_ARGUMENTS
        /// </summary>
        public uint Id { get; set; }

        /// <summary>
        /// The concantenated string Name and DataType.
        /// </summary>
        public string QualifiedName { get; set; }
    }
}
