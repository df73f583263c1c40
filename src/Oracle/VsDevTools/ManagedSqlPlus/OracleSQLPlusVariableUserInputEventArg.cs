using ZalraNia.Services.DataExplorer.Contracts;


namespace Oracle.VsDevTools.ManagedSqlPlus
{
    /// <summary>
    /// Event Arg type for operations asking the user for a variable value.
    /// </summary>
    internal class OracleSQLPlusVariableUserInputEventArg
    {
        /// <summary>
        /// Backing field. The setter replaces the whole InputVariable object.
        /// </summary>
        private InputVariable inputVariable;

        /// <summary>
        /// Variable the user is asked for.
        /// </summary>
        public InputVariable InputVariable
        {
            get
            {
                return inputVariable;
            }
            set
            {
                inputVariable = value;
            }
        }

        /// <summary>
        /// Associted command.
        /// </summary>
        public OracleSQLPlusISQLCommand Command { get; set; }

        /// <summary>
        /// Operation that raised the request.
        /// </summary>
        public OperationName OperationName { get; internal set; }
    }
}
