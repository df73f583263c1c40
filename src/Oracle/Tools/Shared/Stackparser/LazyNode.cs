using System;

namespace Oracle.Tools.Shared.Stackparser
{
    /// <summary>
    /// Node of the stack parser; holds the keywords that open DML statements.
    /// </summary>
    public class LazyNode
    {
        /// <summary>Keyword of an INSERT statement, in lower case.</summary>
        public const String m_strInsert = "insert";

        /// <summary>Keyword of an UPDATE statement, in lower case.</summary>
        public const String m_strUpdate = "update";

        /// <summary>Keyword of a DELETE statement, in lower case.</summary>
        public const String m_strDelete = "delete";
    }
}
