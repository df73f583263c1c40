using System;

namespace Oracle.Tools.Shared.Stackparser
{
    /// <summary>
    /// One query of a script: its id, its kind, its text and the lines it spans.
    /// </summary>
    public class QueryInfo
    {
        /// <summary>Id of the command the query comes from.</summary>
        public string Id { get; set; }

        /// <summary>Kind of the query.</summary>
        public QueryType QueryType { get; set; }

        /// <summary>Text of the query.</summary>
        public string QueryString { get; set; }

        /// <summary>Line of the script where the query begins.</summary>
        public int BeginPos { get; set; }

        /// <summary>Line of the script where the query ends.</summary>
        public int EndPos { get; set; }
    }
}
