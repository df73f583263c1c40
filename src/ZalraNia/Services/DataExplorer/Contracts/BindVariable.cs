using Oracle.Management.Omo;

namespace ZalraNia.Services.DataExplorer.Contracts
{
    /// <summary>
    /// A bind variable of a query: a parameter of a code object run, an OUT value, a ref cursor result
    /// </summary>
    public class BindVariable
    {
        /// <summary>
        /// Parameter name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// IN, OUT or IN/OUT
        /// </summary>
        public string Direction { get; set; }

        /// <summary>
        /// Type Name (or Type Modifier) for user defined data types
        /// </summary>
        public string DataType { get; set; }

        /// <summary>
        /// Oracle Data type
        /// </summary>
        public PLSQLType PLSQLDataType { get; set; }

        /// <summary>
        /// The value bound, or the value returned
        /// </summary>
        public object Value { get; set; }

        /// <summary>
        /// The parameter has a default value
        /// </summary>
        public bool HasDefault { get; set; }

        /// <summary>
        /// The parameter of the code object the variable binds
        /// </summary>
        public CodeObjectParameterBase Parameter { get; set; }

        /// <summary>
        /// The variable holds an implicit result set of the run
        /// </summary>
        public bool IsImplicitRefCursor { get; set; }

        /// <summary>
        /// The database uses the parameter's default value
        /// </summary>
        public bool UseDefaultValueForBinding { get; set; }

        /// <summary>
        /// NULL is bound
        /// </summary>
        public bool UseNullValueForBinding { get; set; }
    }
}
