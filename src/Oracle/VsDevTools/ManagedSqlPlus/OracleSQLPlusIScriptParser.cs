/*
 * Script parser that turns script text into commands, optionally tagged with a source type, and
 * also produces symbol information. It is disposable, and Next returns a single command.
 */
using ZalraNia.Services.CodeNavigation.Contracts;
using System;
using System.Collections.Generic;

namespace Oracle.VsDevTools.ManagedSqlPlus
{
    internal interface OracleSQLPlusIScriptParser : IDisposable
    {
        List<OracleSQLPlusISQLCommand> Parse(string script);
        List<OracleSQLPlusISQLCommand> Parse(string script, ScriptSourceType source);

        List<SymbolInformationResponse> SymbolParse(string scriptContents);
        WorkingMode WorkingMode { get; set; }
        OracleSQLPlusISQLCommand Next();
    }
}
