using Oracle.VsDevTools.ManagedSqlPlus;

namespace ZalraNia.ManagedSqlPlus
{
    /// <summary>
    /// The user input the SQL*Plus session asks for (ACCEPT, PASSWORD, the user name and password of CONNECT)
    /// </summary>
    partial class OracleSQLPlusIntegrator
    {
        /// <summary>
        /// Asks the editor for a value; a cancelled answer cancels the run
        /// </summary>
        private void GetUserInput(object sender, OracleSQLPlusUIOperationArgs<string, OracleSQLPlusVariableUserInputEventArg> args)
        {
            // Command may be null, so GetQuery can receive a null id.
            var query = session.QueryResultsManager.GetQuery(args.PayLoad.Command?.Id);
            (object response, bool cancelled) = session.QueryResultsManager.TakeSubstitutionVariableInput(query, args.PayLoad.OperationName, args.PayLoad.InputVariable).Result;
            // Result blocks the SQL*Plus thread until the editor answers or the prompt is
            // cancelled.
            if (cancelled)
            {
                CancelScriptRun();
            }

            // The response is still handed back after a cancel. A null response becomes a null
            // string.
            args.ResultProcessor?.Invoke(response?.ToString());
        }
    }
}
