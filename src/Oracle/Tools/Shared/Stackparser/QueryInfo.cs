using System;
using System.Collections.Generic;
using System.Linq;
using ZalraNia.Services.DataExplorer.Contracts;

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

        /// <summary>Bind variables of the query, by name.</summary>
        public Dictionary<string, BindVariable> BindVariables { get; set; } = new Dictionary<string, BindVariable>();

        /// <summary>The query binds the return value of a function.</summary>
        public bool HasReturnValue => GetReturnValueParameter() != null;

        /// <summary>
        /// The bind variable of the function's return value, or null
        /// </summary>
        public BindVariable GetReturnValueParameter()
        {
            // Null when BindVariables is null or no variable has a return-value parameter.
            // Variables without a Parameter are skipped.
            return BindVariables?.Values.FirstOrDefault(variable => variable.Parameter != null && variable.Parameter.IsReturnValue);
        }
    }
}
