using Oracle.Management.Omo;

namespace ZalraNia.Services.DataExplorer.Contracts
{
    /// <summary>
    /// Represents Procedure or Function object inside Package Body
    /// </summary>
    public class PackageMethod : DatabaseObject
    {
        /// <summary>
        /// The Parent object name
        /// </summary>
        public string Parent { get; set; }

        /// <summary>
        /// The Id of method
        /// </summary>
        public uint? Id { get; set; }

        /// <summary>
        /// Indicates whether this method is Function or Procedure
        /// </summary>
        public bool? IsProcedure { get; set; }

        /// <summary>
        /// The concantenated string MethodName and Id.
        /// </summary>
        public string QualifiedName { get; set; }
    }
}
