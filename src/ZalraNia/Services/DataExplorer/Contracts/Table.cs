using Oracle.Management.Omo;

namespace ZalraNia.Services.DataExplorer.Contracts
{
    /// <summary>
    /// Represents properties shared by Table and View objects
    /// </summary>
    public class TableViewBase : DatabaseObject
    {
        /// <summary>
        /// Kind, TypeOwner and TypeName are shared by Table and View. The type fields apply to
        /// object tables and views.
        /// </summary>
        public string Kind { get; set; }

        public string TypeOwner { get; set; }

        public string TypeName { get; set; }
    }

    /// <summary>
    /// Represents a Table object
    /// </summary>
    public class Table : TableViewBase
    {
        /// <summary>
        /// This is a string, not a bool, so the raw value is passed through.
        /// </summary>
        public string Temporary { get; set; }
    }

    /// <summary>
    /// Represents a View object
    /// </summary>
    public class View : TableViewBase
    {
        public View()
        {
        }
    }

    /// <summary>
    /// Represents a Materialized View object
    /// </summary>
    public class MaterializedView : DatabaseObject
    {
    }
}
