using Oracle.Management.Omo;

namespace ZalraNia.Services.DataExplorer.Contracts
{
    /// <summary>
    /// Represents a Synonym object
    /// </summary>
    public class Synonym : DatabaseObject
    {
        /// <summary>
        /// Property: ReferencedOwner
        /// Oracle type: VARCHAR2(128 byte)
        /// Is nullable: YES
        /// </summary>
        public string ReferencedOwner { get; set; }

        /// <summary>
        /// Property: ReferencedName
        /// Oracle type: VARCHAR2(128 byte)
        /// Is nullable: YES
        /// </summary>
		public string ReferencedName { get; set; }

        /// <summary>
        /// Property: ReferencedDBLink
        /// Oracle type: VARCHAR2(128 byte)
        /// Is nullable: YES
        /// </summary>
		public string ReferencedDBLink { get; set; }

        /// <summary>
        /// Property: ReferencedType
        /// Oracle type: VARCHAR2(19 byte)
        /// Is nullable: YES
        /// </summary>
		public string ReferencedType { get; set; }
    }
}
