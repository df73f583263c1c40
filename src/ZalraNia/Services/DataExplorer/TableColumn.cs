/*
 * Plain field holder describing one table column, with no logic of its own.
 */
namespace ZalraNia.Services.DataExplorer
{
    public class TableColumn
    {
        public string ColumnName;
        public bool NotNull;
        public string Datatype;
        public bool StringDatatype;
    }
}
