namespace Oracle.VsDevTools.ManagedSqlPlus
{
    internal class OracleSQLPlusCommandContainer
    {
        private string m_Usage;
        private OracleSQLPlusStmtSubType category;

        /// <summary>
        /// A call with only a syntax binds here rather than to the overload with an optional flag,
        /// so the command is unsupported.
        /// </summary>
        public OracleSQLPlusCommandContainer(string syntax) : this(syntax, null, false){ }

        /// <summary>
        /// Passes a null usage, so Usage falls back to "Usage: " plus the syntax.
        /// </summary>
        public OracleSQLPlusCommandContainer(string syntax, bool supported = false) : this(syntax, null, supported)
        { }

        public OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType parserStmtSubType, string syntax, bool supported = false) : this(syntax, null, supported)
        {
            ParserStatementSubType = parserStmtSubType;
        }

        public OracleSQLPlusCommandContainer(string syntax, string usage, bool supported = false)
        {
            Syntax = syntax;
            Usage = usage;
            Supported = supported;
        }

        public OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType parserStmtSubType, string syntax, string usage, bool supported = false)
        {
            Syntax = syntax;
            Usage = usage;
            Supported = supported;
            ParserStatementSubType = parserStmtSubType;
        }

        public string Syntax { get; set; }
        public OracleSQLPlusCommandDescription Description { get; set; }

        /// <summary>
        /// Only Description decides emptiness, so a container with Syntax but no Description counts
        /// as empty.
        /// </summary>
        internal bool IsEmpty()
        {
            if (Description != null)
                return false;

            return true;
        }

        // This is the string to be used in an error message.  The user had typed something
        // we didn't understand.  Therefore, in the error message we could note that the command
        // syntax was unexpected. When no usage was given, it is built as "Usage: " followed by
        // the syntax.
        public string Usage
        {
            get
            {
                // Null or empty usage is replaced once and stored, so changing Syntax after the
                // first read leaves Usage unchanged.
                if (string.IsNullOrEmpty(m_Usage))
                    m_Usage = "Usage: " + Syntax; ;
                return m_Usage;
            }
            private set
            {
                m_Usage = value;
            }
        }

        /// <summary>
        /// No constructor sets this, so it stays at the enum's default until assigned.
        /// </summary>
        public OracleSQLPlusStmtSubType Category
        {
            get
            {
                return category;
            }
            set
            {
                category = value;
            }
        }

        public bool Supported { get; private set; }

        // The below field is used particularly for SQL*Plus commands that can be hosted only within one 
        // ParserStatementSubType eventhough multiple commands are handled in one method.
        public OracleSQLPlusStmtSubType ParserStatementSubType { get; }

        // For Certain statements (of group None), the parser can still return a StatementType
        // which isn't Sqlplus command. This flag is used by the handler to treat such statements
        // as Sqlplus commands
        public bool RunUnsuportedCommandDetection { get; internal set; }
    }
}
