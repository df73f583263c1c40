using System.Collections.Generic;

namespace Oracle.VsDevTools.ManagedSqlPlus
{
    /// <summary>
    /// This class provides heper methods around bind variables.
    /// </summary>
    internal class OracleSQLPlusBindVariableManager
    {
        // Bind variable indexed by name.
        private Dictionary<string, OracleSQLPlusBindVariable> m_BindVariables = new Dictionary<string, OracleSQLPlusBindVariable>();

        /// <summary>
        /// Gets a bind variable by name.
        /// </summary>
        /// <param name="variableName">Name of an already defined bind variable.</param>
        /// <returns>The requested bind variable.</returns>
        internal OracleSQLPlusBindVariable GetVariable(string variableName)
        {
            if (this.IsVariableDefined(variableName))
            {
                // Names are matched in upper case with the invariant culture, as every write
                // stores them, so "total" and "TOTAL" are one variable.
                return this.m_BindVariables[variableName.ToUpperInvariant()];
            }

            // An undefined name gives null rather than an exception, so callers must check the
            // result.
            return null;
        }

        /// <summary>
        /// Gets all bind variables.
        /// </summary>
        /// <returns>All bind variables currently defined. Empty array is returned if none is defined.</returns>
        internal IEnumerable<OracleSQLPlusBindVariable> GetVariables()
        {
            // This is the dictionary's live value collection. It reflects later adds and removes,
            // and enumerating it while the manager changes throws InvalidOperationException.
            return this.m_BindVariables.Values;
        }

        /// <summary>
        /// Tells whether a given bind variable is defined.
        /// </summary>
        /// <param name="variableName">The name of the variable to query.</param>
        /// <returns>True if defined, false if not.</returns>
        internal bool IsVariableDefined(string variableName)
        {
            bool result = false;

            // A null name throws here, since ToUpperInvariant is called on it before the lookup.
            if (this.m_BindVariables.ContainsKey(variableName.ToUpperInvariant()))
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Sets the value of a bind variable. If the variable is already defined, it will be updated.
        /// </summary>
        /// <param name="variable">The bind variable.</param>
        internal void SetVariableValue(OracleSQLPlusBindVariable variable)
        {
            if (this.IsVariableDefined(variable.Name))
            {
                // The new instance replaces the stored one, so references obtained earlier still
                // point at the old object.
                this.m_BindVariables[variable.Name.ToUpperInvariant()] = variable;
            }
            else
            {
                this.m_BindVariables.Add(variable.Name.ToUpperInvariant(), variable);
            }
        }

        /// <summary>
        /// Sets the value of the variable if it exists.
        /// </summary>
        /// <param name="variableName">Name of the bind variable.</param>
        /// <param name="variableValue">The desired value of the bind variable. This may be null.</param>
        internal void SetVariableValue(string variableName, object variableValue)
        {
            OracleSQLPlusBindVariable variable = this.GetVariable(variableName);
            if (variable != null)
            {
                // The value is set on the stored instance, so references returned earlier by
                // GetVariable see the change. Unknown names are skipped.
                variable.Value = variableValue;
            }
        }

        /// <summary>
        /// Removes a variable definition if it exists.
        /// </summary>
        /// <param name="variableName">The variable name.</param>
        internal void RemoveVariable(string variableName)
        {
            if (this.IsVariableDefined(variableName))
            {
                OracleSQLPlusBindVariable variable;
                this.m_BindVariables.TryGetValue(variableName.ToUpperInvariant(), out variable);
                // The stored instance is disposed before it leaves the dictionary, so a removed
                // variable must not be used afterwards.
                variable.Dispose();
                this.m_BindVariables.Remove(variableName.ToUpperInvariant());
            }
        }
    }
}
