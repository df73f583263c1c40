using Oracle.Management.Omo;

namespace ZalraNia.Services.DataExplorer.Contracts
{
    /// <summary>
    /// Represents Trigger object for a Table or View
    /// </summary>
    public class TableViewTrigger : DatabaseObject
    {
        /// <summary>
        /// Parent object name
        /// </summary>
        public string Parent { get; set; }

        /// <summary>
        /// trigger Owner
        /// </summary>
        public string TriggerOwner { get; set; }

        /// <summary>
        /// Trigger status
        /// </summary>
        public string Status { get; set; }

        /// <summary>
        /// Compilation properties of the trigger:
        /// In 11g for existing unit (native vs interpreted) otherwise null.
		/// In 12 always native.
        /// </summary>
        public bool? IsCompiledWithDebug { get; set; }

        /// <summary>
        /// Refers to the base object type.
        /// In 12.1 this can also be 'ALTER SESSION'
        /// </summary>
        public string BaseObjectType { get; set; }
    }
}
