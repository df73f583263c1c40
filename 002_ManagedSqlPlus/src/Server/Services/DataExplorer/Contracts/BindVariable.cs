using Oracle.Management.Omo;

namespace ZalraNia.Services.DataExplorer.Contracts
{
    /// <summary>
    /// A bind variable of a query: a parameter of a code object run, an OUT value, a ref cursor result
    /// </summary>
    public class BindVariable
    {
        public string Name { get; set; }

        /// <summary>
        /// IN, OUT or IN/OUT
        /// </summary>
        public string Direction { get; set; }

        public string DataType { get; set; }

        public PLSQLType PLSQLDataType { get; set; }

        public object Value { get; set; }

        public bool HasDefault { get; set; }

        /// <summary>
        /// The parameter of the code object the variable binds
        /// </summary>
        public CodeObjectParameterBase Parameter { get; set; }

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
