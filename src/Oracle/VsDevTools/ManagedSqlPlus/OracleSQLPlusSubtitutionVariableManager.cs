using System;
using System.Collections.Generic;
using ZalraNia.Localization;

namespace Oracle.VsDevTools.ManagedSqlPlus
{
    /// <summary>
    /// Keys are names upper-cased with the invariant culture, so lookups ignore case. Each stored
    /// variable keeps its own Name spelling.
    /// </summary>
    internal class OracleSQLPlusSubtitutionVariableManager
    {
        /// <summary>
        /// Internal storage.
        /// </summary>
        private Dictionary<string, OracleSQLPlusSubstitutionVariable> m_subsitutionVariables = new Dictionary<string, OracleSQLPlusSubstitutionVariable>();

        public OracleSQLPlusSubtitutionVariableManager(OracleSQLPlusUIServiceWrapper service)
        {
            UIService = service;
        }

        public OracleSQLPlusUIServiceWrapper UIService { get; private set; }

        /// <summary>
        /// Returns a collection of substitution variables
        /// </summary>
        /// <returns></returns>
        internal IEnumerable<OracleSQLPlusSubstitutionVariable> GetSubstitutionVariables()
        {
            return m_subsitutionVariables.Values;
        }

        /// <summary>
        /// Gets the value of a substitution variable.
        /// </summary>
        /// <param name="variableName">substitution variable name.Case is ingnored.</param>
        /// <returns>If substitution variable is defined, it returns substitution variable</returns>
        internal OracleSQLPlusSubstitutionVariable GetVariableValue(string variableName)
        {
            OracleSQLPlusSubstitutionVariable returnValue = null;
            if (IsVariableDefined(variableName))
            {
                returnValue = m_subsitutionVariables[variableName.ToUpperInvariant()];
            }

            return returnValue;
        }


        /// <summary>
        /// Remove a new variable
        /// </summary>
        /// <param name="variable"></param>
        internal void RemoveVariable(string variableName)
        {
            if (IsVariableDefined(variableName))
            {
                m_subsitutionVariables.Remove(variableName.ToUpperInvariant());
            }
        }

        /// <summary>
        /// Sets value of a substitution variable.
        /// </summary>
        /// <param name="value">To be stored substitution variable</param>
        internal void SetVariableValue(OracleSQLPlusSubstitutionVariable value)
        {
            // A name that differs only in case replaces the existing entry. For example, storing
            // "x" after "X" overwrites it.
            if (IsVariableDefined(value.Name))
            {
                m_subsitutionVariables[value.Name.ToUpperInvariant()] = value;
            }
            else
            {
                m_subsitutionVariables.Add(value.Name.ToUpperInvariant(), value);
            }

        }

        /// <summary>
        /// Substitites variables within a sql stirng by actual value present in the variable collection. 
        /// </summary>
        /// <param name="sql">sql statment</param>
        /// <param name="command">sqoplus command.For showing details</param>
        /// <param name="UIService">Operations any other related services</param>
        /// <returns>new sql statement by replacing variable name by actual value.</returns>
        internal void Substitute(OracleSQLPlusISQLCommand command, OracleSQLPlusSession session)
        {
            string originalSql = string.Empty;
            string newsql = string.Empty;
            // Each key is a piece of statement text, and its value lists that piece's variables in
            // order. Every piece is substituted on its own, and the results are joined with "\n".
            var listSubexpressions = command.substitutionVariables;
            var expCount = 0;
            var tempsql = string.Empty;
            foreach (KeyValuePair<string, List<OracleSQLPlusSubstitutionVariable>> expression in listSubexpressions)
            {
                expCount++;
                originalSql = expression.Key;
                // here we are doind this because some time note like T!T expect T should be substituted before looking for second &T expression.
                tempsql = expression.Key;
                var isNoVariableDefined = false;
                foreach (OracleSQLPlusSubstitutionVariable variable in expression.Value)
                {
                    // We need to store command substitution values in temp string and not in the command string as we do not want to modify the original value.
                    // If we tie this value with the statement the substituted values show up when the script is run again in the same session due to retry for ORA-04068 OR any other reason.
                    Tuple<int, int> indexLength = GetIndexAndLength(tempsql, variable.Name, session, variable.IsTerminatorPresent, session.SET_CONCAT.GetSubtitutionVariableTerminator(), variable.StoreValue);
                    OracleSQLPlusSubstitutionVariable var;
                    string sqlEnd;
                    // Since we store values after the very first substitution, the named variable could already be defined, USER CASE
                    if (!IsVariableDefined(variable.Name))
                    {
                        // We need to catch those predefined subsituion variables and it's value, handle case sensitiveness in the method
                        if (String.Equals("USER", variable.Name, StringComparison.OrdinalIgnoreCase))
                            session.SetPredefinedSubstitutionVariable_User();
                        else if (String.Equals("_O_VERSION", variable.Name, StringComparison.OrdinalIgnoreCase))
                            session.SetPredefinedSubstitutionVariable_OracleVersion();
                        // After setting the predefined varibale we check it again, this is duplicate logic to GetVariableValue
                        if (!IsVariableDefined(variable.Name))
                        {
                            // The prompt is echoed now, and the entered value is echoed once
                            // GetVariableValue returns.
                            string prompt = string.Format("Enter value for {0}: ", variable.Name);
                            session.DumpToOutputWindow(command, prompt, false, false, null);
                            isNoVariableDefined = true;
                        }
                    }

                    var = GetVariableValue(variable, command, session);
                    if (isNoVariableDefined)
                    {
                        var neline = var.Value.ToString();
                        neline += Environment.NewLine;
                        session.DumpToOutputWindow(command, neline, false, false, null);
                        isNoVariableDefined = false;
                    }

                    // For example, with tempsql "select &x from t", index 7, length 2 and value
                    // "1", the result is "select 1 from t".
                    var strBeforeVariable = tempsql.Substring(0, indexLength.Item1);
                    sqlEnd = tempsql.Substring(indexLength.Item1 + indexLength.Item2);
                    // A null value is replaced by nothing.
                    tempsql = strBeforeVariable + var.Value?.ToString() + sqlEnd;
                    // Only named variables marked StoreValue are kept in the manager for later
                    // statements.
                    if (!string.IsNullOrEmpty(var.Name) && var.StoreValue)
                    {
                        SetVariableValue(var);
                    }
                    if (session.CancelScriptExecution)
                        break;
                }
                // On cancel the loop stops before this piece is joined, so ModifiedSQL receives
                // only the pieces finished earlier.
                if (session.CancelScriptExecution)
                    break;
                // With VERIFY on, the old and new text are written for each piece that has
                // variables. Numbering starts at 1.
                if (((expression.Value).Count > 0) && session.SET_VERIFY.IsOn)
                {
                    string oldSql = string.Empty;
                    string newSql = string.Empty;
                    if (expCount == 0)
                    {
                        oldSql = String.Format(LocalizedResources.MsgOldSql + Environment.NewLine, expCount.ToString(), originalSql);
                        newSql = String.Format(LocalizedResources.MsgNewSql + Environment.NewLine, expCount.ToString(), tempsql);
                    }
                    else
                    {
                        oldSql = String.Format(LocalizedResources.MsgOldSql + Environment.NewLine, expCount.ToString(), originalSql);
                        newSql = String.Format(LocalizedResources.MsgNewSql + Environment.NewLine, expCount.ToString(), tempsql);
                    }
                    session.WriteToOutputWindow(command, oldSql, false, false, false);
                    session.WriteToOutputWindow(command, newSql, false, false, false);
                }

                // The first piece replaces newsql, and each later piece is appended after "\n".
                if (expCount == 1)
                {
                    newsql = tempsql;
                }
                else if (tempsql != null)
                {
                    newsql = newsql + "\n" + tempsql;
                }
                
            }


                // Only ModifiedSQL receives the substituted text. The keys of
                // command.substitutionVariables keep the original text.
                command.ModifiedSQL = newsql;
        }

        /// <summary>
        /// Returns (index, length) of the first matching reference, including its prefix, or (0, 0)
        /// when none is found.
        /// </summary>
        private static Tuple<int, int> GetIndexAndLength(string sql, String variableName, OracleSQLPlusSession session , bool isVariableTerminatorPresent,
        string terminator, bool storeValue)
        {
            int index = 0;
            int length = 0;
            if (isVariableTerminatorPresent)
            {
                // The terminator is counted in the replaced span. For example, with a
                // one-character define prefix, X and terminator "." give "&X." of length 3.
                variableName += terminator;
            }

            // For subs variables this order is opite of SQL. Hence we need to look for & first and if not found then only try &&
            int indexOfDefine = sql.IndexOf(session.SET_DEFINE.DefineSubstitutionCharacter + variableName);
            int indexOfSubs = sql.IndexOf(session.SET_DEFINE.SubtitutionCharacter + variableName);
            // Stored variables match only the define prefix, taken as two characters long.
            // Non-stored variables match only the single prefix.
            if (indexOfDefine > -1 & storeValue)
            {
                index = indexOfDefine;
                length = 2 + variableName.Length;
            }
            else if (indexOfSubs > -1 && !storeValue)
            {
                index = indexOfSubs;
                length = 1 + variableName.Length;
            }
            return new Tuple<int, int>(index, length);
        }

        /// <summary>
        /// Gets substitution variable i.e. value and store mode.
        /// </summary>
        /// <param name="variableName">Variable name</param>
        /// <param name="value">value</param>
        /// <param name="VariableMode">mode to store the value</param>
        /// <param name="index">start index in the command string having substitution variable</param>
        /// <param name="command">command object</param>
        /// <param name="commandorService">To get the UIservice as well as this can be used as a source of population data</param>
        /// <returns></returns>
        private OracleSQLPlusSubstitutionVariable GetVariableValue(OracleSQLPlusSubstitutionVariable variable, OracleSQLPlusISQLCommand command, OracleSQLPlusSession session)
        {
            // A defined name returns the stored instance. Otherwise the passed variable itself is
            // filled in and returned, not a copy.
            OracleSQLPlusSubstitutionVariable returnValue = null;
            if (IsVariableDefined(variable.Name))
            {
                returnValue = m_subsitutionVariables[variable.Name.ToUpperInvariant()];
            }
            else
            {
                if (variable == null)
                {
                    returnValue = new OracleSQLPlusSubstitutionVariable();
                }
                else
                {
                    returnValue = variable;
                }

                returnValue.Name = variable.Name;

                OracleSQLPlusSubstitutionUserInputEventArg args = new OracleSQLPlusSubstitutionUserInputEventArg();
                args.Command = command;
                args.StartIndex = variable.postion;
                args.Variable = returnValue;
                // Value is stored user input object
                var value = UIService.DoOperation<Object, OracleSQLPlusSubstitutionUserInputEventArg>(OracleSQLPlusOperationNames.PopulateSubstitutionVariable, args, true);

                // Input that fails validation or is empty falls back to the variable's default.
                if (args.Validate(value).Item1 && value.ToString().Length > 0)
                {
                    returnValue.Value = value;
                }
                else
                {
                    returnValue.SetDefault();
                }
            }

            return returnValue;
        }

        internal bool IsVariableDefined(string variableName)
        {
            bool returnValue = false;
            // The name must not be null, because ToUpperInvariant is called on it.
            if (m_subsitutionVariables.ContainsKey(variableName.ToUpperInvariant()))
            {
                returnValue = true;
            }
            return returnValue;
        }
    }

}
