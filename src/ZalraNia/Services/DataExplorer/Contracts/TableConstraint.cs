using Oracle.Management.Omo;
using System;

namespace ZalraNia.Services.DataExplorer.Contracts
{
    /// <summary>
    /// Represents Table Constraint object
    /// </summary>
    public class TableConstraint : DatabaseObject
    {
        /// <summary>
        /// Owner of the parent object
        /// </summary>
        public string TableOwner { get; set; }

        /// <summary>
        /// Parent object name
        /// </summary>
        public string Parent { get; set; }

        /// <summary>
        /// [Detail] Type of Constraint
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// [Detail] Constraint status
        /// </summary>
		public string Status { get; set; }

        /// <summary>
        /// [Additional info]
        /// </summary>
		public string ColumnName { get; set; }

        /// <summary>
        /// [Additional info]
        /// </summary>
		public Nullable<int> Ordinal { get; set; }

        /// <summary>
        /// [Additional info]
        /// </summary>
        public string ReferencedTableOwner { get; set; }

        /// <summary>
        /// [Additional info]
        /// </summary>
        public string ReferencedTable { get; set; }

        /// <summary>
        /// [Additional info]
        /// </summary>
        public string ReferencedColumnName { get; set; }
    }
}
