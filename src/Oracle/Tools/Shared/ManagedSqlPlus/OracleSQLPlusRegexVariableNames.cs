/*
 * String constants whose values serve as regular-expression group names, so that pattern text and
 * the code reading match groups share one spelling. Some values line up with groups in the shown
 * patterns: variableName with the environment-variable patterns, and schema and object with
 * SCHEMA_OBJECT_NAME. The class has only constants and no behaviour.
 */
namespace Oracle.Tools.Shared.ManagedSqlPlus
{
    /// <summary>
    /// Holds the regular expression groupnames
    /// </summary>
    internal class OracleSQLPlusRegexVariableNames
    {
        /// <summary>
        /// CommandName and commandName name different groups. .NET group lookup is case-sensitive,
        /// so the casing used in the pattern decides which constant works.
        /// </summary>
        internal const string CommandName = "CommandName";
        internal const string exitArgs = "exitArgs";
        internal const string action = "action";
        /// <summary>
        /// Same text as the group in EnviornmentVariable_Windows and EnviornmentVariable_Unix, so
        /// one lookup reads either match.
        /// </summary>
        internal const string variableName = "variableName";
        /// <summary>
        /// dataType and the later datatype are distinct names; use the one spelled in the pattern
        /// being read.
        /// </summary>
        internal const string dataType = "dataType";
        internal const string format = "format";
        internal const string defaultValue = "defaultValue";
        internal const string promptRequired = "promptRequired";
        internal const string promptText = "promptText";
        internal const string hide = "hide";
        internal const string text = "text";
        internal const string proxyUser = "proxyUser";
        internal const string userName = "userName";
        /// <summary>
        /// The field is pword but the group it names is password; patterns must use the value, not
        /// the field name.
        /// </summary>
        internal const string pword = "password";
        internal const string connectionIdentifier = "connectionIdentifier";
        internal const string role = "role";
        internal const string variableValue = "variableValue";
        internal const string IsDefine = "IsDefine";
        internal const string schema = "schema";
        /// <summary>
        /// The field objectName holds 'object', the group SCHEMA_OBJECT_NAME fills for both plain
        /// and schema-qualified names.
        /// </summary>
        internal const string objectName = "object";
        internal const string commandName = "commandName";
        internal const string fileName = "fileName";
        internal const string filePath = "filePath";
        internal const string extension = "extension";
        internal const string args = "args";
        internal const string http = "http";
        internal const string ftp = "ftp";
        internal const string cmdarg = "cmdarg";
        internal const string variableNameList = "variableNameList";
        internal const string mode = "mode";
        internal const string commitCount = "commitCount";
        /// <summary>
        /// Distinct from mode above only by case.
        /// </summary>
        internal const string Mode = "Mode";
        internal const string Explain = "Explain";
        internal const string Statistics = "Statistics";
        internal const string setvalue = "setvalue";
        internal const string newcharacter = "newcharacter";
        internal const string arguments = "arguments";
        internal const string count = "count";
        internal const string size = "size";
        internal const string commandArgs = "commandArgs";
        internal const string objectType = "objectType";
        internal const string systemVariable = "systemVariable";
        internal const string fileMode = "fileMode";
        internal const string variableList = "variableList";
        internal const string command = "command";
        internal const string variable = "variable";
        internal const string datatype = "datatype";
        internal const string n = "n";
        internal const string m = "m";
        internal const string compiling = "compiling";
        internal const string compileUnit = "compileUnit";
        /// <summary>
        /// Differs from userName only in case, and connectIdentifier differs from
        /// connectionIdentifier in spelling; each must match its own pattern's group.
        /// </summary>
        internal const string username = "username";
        internal const string connectIdentifier = "connectIdentifier";
        internal const string CopyMethod = "CopyMethod";
        internal const string columnName = "columnName";
        internal const string query = "query";
        /// <summary>
        /// The trailing underscore is part of the group names from_ and to_.
        /// </summary>
        internal const string from_ = "from_";
        internal const string to_ = "to_";
        internal const string XquerybaseURI = "XquerybaseURI";
        internal const string XqueryOrderingMode = "XqueryOrderingMode";
        internal const string XqueryNode = "XqueryNode";
        internal const string XqueryContext = "XqueryContext";

        internal const string value = "value";
        /// <summary>
        /// The field SETkeyword holds lower-case setkeyword; the value is the group name.
        /// </summary>
        internal const string SETkeyword = "setkeyword";
        internal const string unknownToken = "unknownToken";

        //Terminator variable name
        internal const string terminator = "terminator";

        //TRISPOOL variable names.
        internal const string table = "table";
        internal const string tableName = "tableName";
        internal const string isIdentifierPresent = "isIdentifierPresent";
        internal const string identifierValue = "identifierValue";
        internal const string truncate = "truncate";

        //REPHEADER, REPFOOTER variable names.
        internal const string errors = "errors";
        internal const string depth = "depth";

        //LIST variables
        internal const string linenum = "linenum";
        internal const string indent = "indent";

        //CLEAR variables
        internal const string isAll = "isAll";

        //SAVE and CREATE variable names
        internal const string isUser = "isUser";

        //CHANGE variables
        internal const string oldtext = "oldtext";
        internal const string newtext = "newtext";
        internal const string newlinetext = "newlinetext";

        //SET MARKUP variables
        internal const string MarkUPHTML = "MarkUPHTML";
        /// <summary>
        /// The MarkUP values keep their mixed case, so lookups must use these constants rather than
        /// retyped text.
        /// </summary>
        internal const string MarkUPHead = "MarkUPHead";
        internal const string MarkUPBody = "MarkUPBody";
        internal const string MarkUPTable = "MarkUPTable";
        internal const string MarkUPENTMAP = "MarkUPENTMAP";
        internal const string MarkUPSpool = "MarkUPSpool";
        internal const string MarkUPPreFormat = "MarkUPPreFormat";

        //Column Commands variables
        internal const string commandgroup = "commandgroup";
        internal const string page = "page";
        internal const string bold = "bold";
        internal const string center = "center";
        internal const string col = "col";
        internal const string left = "left";
        internal const string right = "right";
        internal const string skip = "skip";
        internal const string tab = "tab";
        /// <summary>
        /// tabArg, skipArg, colArg and fmtArg are separate group names from tab, skip and col
        /// above.
        /// </summary>
        internal const string tabArg = "tabArg";
        internal const string skipArg = "skipArg";
        internal const string colArg = "colArg";
        internal const string fmtArg = "fmtArg";

        //BREAK Command variables
        internal const string nodup = "nodup";
        internal const string dup = "dup";
        internal const string row = "row";
        internal const string report = "report";

        //COMPUTE Command variables
        internal const string avg = "avg";
        internal const string min = "min";
        internal const string max = "max";
        internal const string sum = "sum";
        internal const string std = "std";
        /// <summary>
        /// var is allowed as a field name because it is only a contextual keyword in C#.
        /// </summary>
        internal const string var = "var";
        internal const string column = "column";

        //ErrorInfo AdditionalInfo
        internal const string additionalInfo = "additionalInfo";

        // Used by many commands in the instance the full syntax contains number in the dropdown list.  Used by DB Comment parsing.
        internal const string number = "number";

    }
}
