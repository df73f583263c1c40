/*
 * Describes the environment that script execution runs against. It runs a script, gives the
 * request parameters and owner URI for that execution, and gives the command objects for the
 * SQL*Plus SET options that control how script text is split and substituted. Implementations own
 * these objects, and callers only read them through the getters.
 */
using System;
using Oracle.VsDevTools.ManagedSqlPlus.Commands;
using ZalraNia.Contract;
using ZalraNia.Services;
using ZalraNia.Services.ScriptExecutionService;
using ZalraNia.Services.ScriptExecutionService.Contracts;
using ZalraNia.Utilities;
using System.Data.Common;

interface IEnviornmentProvider
{
    /// <summary>
    /// The script text goes with its source type and the request source, so an implementation can
    /// treat script kinds and callers differently.
    /// </summary>
    void ExecuteScript(String script, Oracle.VsDevTools.ManagedSqlPlus.ScriptSourceType text, ZalraNia.Services.ScriptExecutionService.ScriptExecutionRequestSource requestSource);
    ZalraNia.Services.ScriptExecutionService.Contracts.ScriptExecutionRequestParams ExecutionRequestParams { get; }
    /// <summary>
    /// Each SET_ property returns the command object for one SQL*Plus SET option of this
    /// environment.
    /// </summary>
    OracleSQLPlusSetCmdsepCommand SET_CMDSEP { get; }
    OracleSQLPlusSetSQLTerminatorCommand SET_SQLTERMINATOR { get; }
    OracleSQLPlusSetSQLBlanklinesCommand SET_SQLBLANKLINES { get; }
    OracleSQLPlusSetBlockTerminatorCommand SET_BLOCKTERMINATOR { get; }
    OracleSQLPlusSetSQLPrefixCommand SET_SQLPREFIX { get; }
    OracleSQLPlusSetDefineCommand SET_DEFINE { get; }
    OracleSQLPlusSetEscapeCommand SET_ESCAPE { get; }
    OracleSQLPlusSetConcatCommand SET_CONCAT { get; }
    String OwnerUri { get; }
}
