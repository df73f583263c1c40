using Oracle.Management.Omo;
using System;

namespace ZalraNia.Services.DataExplorer.Contracts
{
    /// <summary>
    /// Represents Table Column object
    /// </summary>
    public class TableViewColumn : DatabaseObject
    {
        /// <summary>
        /// Name of Table
        /// </summary>
		public string Parent { get; set; }

        /// <summary>
        /// Ordinal value of Table column
        /// </summary>
		public Nullable<int> Ordinal { get; set; }

        /// <summary>
        /// Name of Table column DataType
        /// </summary>
		public string DataTypeName { get; set; }

        /// <summary>
        /// Modifiler of Table column DataType
        /// </summary>
		public string DataTypeModifier { get; set; }

        /// <summary>
        /// Owner of Table column DataType
        /// </summary>
		public string DataTypeOwner { get; set; }

        /// <summary>
        /// Length of Table column
        /// </summary>
		public Nullable<int> Length { get; set; }

        /// <summary>
        /// Precision of Table column
        /// </summary>
		public Nullable<int> Precision { get; set; }

        /// <summary>
        /// Scale of Table column
        /// </summary>
		public Nullable<int> Scale { get; set; }

        /// <summary>
        /// Nullable of Table column
        /// </summary>
        public string Nullable { get; set; }

        /// <summary>
        /// DataDefault of Table column
        /// </summary>
        public string DataDefault { get; set; }

        /// <summary>
        /// IdentityCol of Table column
        /// </summary>
        public string IdentityCol { get; set; }
    }
}
