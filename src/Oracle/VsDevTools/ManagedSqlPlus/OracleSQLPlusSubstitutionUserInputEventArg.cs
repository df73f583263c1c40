using System;


namespace Oracle.VsDevTools.ManagedSqlPlus
{
    /// <summary>
    /// Event Arg type for operation UpdateSubstitutionValue.
    /// </summary>
    internal class OracleSQLPlusSubstitutionUserInputEventArg
    {
        // Data Validator
        private Func<Object, Type,string, Tuple<bool, string>> DataValidator;

        /// <summary>
        /// Associted command.
        /// </summary>
        public OracleSQLPlusISQLCommand Command { get; set; }

        /// <summary>
        /// Length of the substitution variable 
        /// </summary>
        private int m_Length;
        public int Length
        {
            get
            {
                return m_Length;
            }
            set
            {
                m_Length = value;
            }
        }

        /// <summary>
        /// Ask user this while asking for the value of substitution variable.
        /// </summary>
        public string PromptText { get; set; }

        /// <summary>
        /// Start Index in the command string.
        /// </summary>
        private int m_StartIndex;
        public int StartIndex
        {
            get
            {
                return m_StartIndex;
            }
            set
            {
                m_StartIndex = value;
            }
        }

        private OracleSQLPlusSubstitutionVariable m_Variable;

        /// <summary>
        /// Substitution variable.
        /// </summary>
        public OracleSQLPlusSubstitutionVariable Variable
        {
            get
            {
                return m_Variable;
            }
            set
            {
                m_Variable = value;
                if (value != null)
                {
                    // The validator is attached only when a non-null variable is assigned.
                    // Assigning null later does not remove it.
                    DataValidator = new Func<Object, Type, string, Tuple<bool, string>>(OracleSQLPlusSubstitutionVariable.Validate);
                }
            }
        }

        /// <summary>
        /// Allow validation to consumer of the operation
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        internal Tuple<bool, string > Validate(Object value)
        {
            // If no variable was ever assigned, the result is (false, empty), so callers treat the
            // input as invalid.
            Tuple<bool, string> returnValue = new Tuple<bool,string>(false,string.Empty);
            if (DataValidator != null)
            {
                // The check follows the variable's declared Type and SQL*Plus data type.
                returnValue = DataValidator(value, m_Variable.Type,m_Variable.SQLPlusDataType);
            }
            return returnValue;

        }

    }
}
