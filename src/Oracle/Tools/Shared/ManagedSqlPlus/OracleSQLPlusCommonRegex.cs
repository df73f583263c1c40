/*
 * Pattern pieces and templates for matching Oracle SQL script text: object-type alternations,
 * schema-qualified names, quoted strings, bind variables and environment-variable references.
 * ALTER_REGEX, CREATE_REGEX and DROP_REGEX only become usable patterns after String.Format puts a
 * type alternation such as OBJECT_TYPES or ALTER_OBJECT_TYPES into {0} and a group name such as
 * OBJECT_TYPE_NAME into {1}. TRUNCATE_REGEX, ANALYZE_REGEX and the Java source pattern hard-code
 * that same ObjectType group, so a single group lookup reads either kind of match.
 */
namespace Oracle.Tools.Shared.ManagedSqlPlus
{
    internal class OracleSQLPlusCommonRegex
    {
        /// <summary>
        /// Matches a double-quoted body with no double quote, or a single-quoted body with neither
        /// quote character; each body needs at least one character, so '' does not match.
        /// </summary>
        internal const string QUOTED_STRING =
            @"(""[^""]+"")|('[^'""]+')";

        internal const string OneOrMoreSpaces = @"\s+";

        internal const string AnyNoOfSpaces = @"\s*";

        /// <summary>
        /// Holds the OBJECT_TYPES entries plus JAVA CLASS, JAVA SOURCE, RESOURCE COST, SESSION and
        /// SYSTEM. Alternation tries branches left to right, so DATABASE\s+LINK, placed before
        /// DATABASE, captures 'DATABASE LINK' whole.
        /// </summary>
        internal const string ALTER_OBJECT_TYPES =
            @"(CLUSTER)|
                              (CONTEXT)|
                              (CONTROLFILE)|
                              (DATABASE\s+LINK)|
                              (PUBLIC\s+DATABASE\s+LINK)|
                              (DATABASE)|
                              (DIMENSION)|
                              (DIRECTORY)|
                              (DISKGROUP)|
                              (FUNCTION)|
                              (INDEX)|
                              (INDEXTYPE)|
                              (JAVA)|
                              (LIBRARY)|
                              (MATERIALIZED\s+VIEW\s+LOG)|
                              (MATERIALIZED\s+VIEW)|
                              (NOFORCE\s+VIEW)|
                              (OPERATOR)|
                              (OUTLINE)|
                              (PACKAGE\s+BODY)|
                              (PACKAGE)|
                              (PFILE)|
                              (PROCEDURE)|
                              (PROFILE)|
                              (RESTORE\s+POINT)|
                              (ROLE)|
                              (ROLLBACK\s+SEGMENT)|
                              (SCHEMA)|
                              (SEQUENCE)|
                              (SPFILE)|
                              (SYNONYM)|
                              (PUBLIC\s+SYNONYM)|
                              (TABLESPACE)|
                              (TABLE)|
                              (TRIGGER)|
                              (TYPE\s+BODY)|
                              (TYPE)|
                              (USER)|
                              (VIEW)|
                              (SNAPSHOT\s+LOG)|
                            (SNAPSHOT)|(JAVA\s+CLASS)|
                                  (JAVA\s+SOURCE)|
                                  (RESOURCE\s+COST)|
                                  (SESSION)|
                                  (SYSTEM)";

        //ObjectType Name has to be used while calling this Regex.
        internal const string ALTER_REGEX = @"ALTER(\s+)?(?<{1}>({0}))";

        /// <summary>
        /// OR, REPLACE and each gap are optional on their own, so both 'CREATE VIEW' and 'CREATE OR
        /// REPLACE VIEW' reach the type group named by {1}.
        /// </summary>
        internal const string CREATE_REGEX = @"CREATE\s+(or)?(\s+)?(REPLACE)?(\s+)?(?<{1}>({0}))";

        internal const string OBJECT_TYPE_NAME = "ObjectType";

        internal const string OBJECT_TYPES =
            @"(CLUSTER)|
                              (CONTEXT)|
                              (CONTROLFILE)|
                              (DATABASE\s+LINK)|
                              (PUBLIC\s+DATABASE\s+LINK)|
                              (DATABASE)|
                              (DIMENSION)|
                              (DIRECTORY)|
                              (DISKGROUP)|
                              (FUNCTION)|
                              (INDEX)|
                              (INDEXTYPE)|
                              (JAVA)|
                              (LIBRARY)|
                              (MATERIALIZED\s+VIEW\s+LOG)|
                              (MATERIALIZED\s+VIEW)|
                              (NOFORCE\s+VIEW)|
                              (OPERATOR)|
                              (OUTLINE)|
                              (PACKAGE\s+BODY)|
                              (PACKAGE)|
                              (PFILE)|
                              (PROCEDURE)|
                              (PROFILE)|
                              (RESTORE\s+POINT)|
                              (ROLE)|
                              (ROLLBACK\s+SEGMENT)|
                              (SCHEMA)|
                              (SEQUENCE)|
                              (SPFILE)|
                              (SYNONYM)|
                              (PUBLIC\s+SYNONYM)|
                              (TABLESPACE)|
                              (TABLE)|
                              (TRIGGER)|
                              (TYPE\s+BODY)|
                              (TYPE)|
                              (USER)|
                              (VIEW)|
                              (SNAPSHOT\s+LOG)|
                            (SNAPSHOT)";

        /// <summary>
        /// Needs leading whitespace, then tries schema.object before a bare name: ' hr.emp' gives
        /// schema 'hr' and object 'emp', while ' emp' fills only object. Both branches declare the
        /// object group, which .NET allows.
        /// </summary>
        internal const string SCHEMA_OBJECT_NAME =
            @"\s+((((?<schema>([""'][^\""']+[""'])|([\w_\$#]+))) \s*\. \s*((?<object>([""'][^\""']+[""'])|([\w_\$#]+)))) | ((?<object>([""'][^\""']+[""'])|([\w_\$#]+))))";

        internal static string Schema_Object_Naming_Rule = "(\"[^\"]+\")|('[^'\"]+')|([\\w_$#]+)";

        /// <summary>
        /// The bare-word branch takes only word characters and underscore, so unlike
        /// Schema_Object_Naming_Rule it stops at $ or #.
        /// </summary>
        internal static string P_Regex = @"(""[^""]+"")|('[^'""]+')|([\w_]+)";

        /// <summary>
        /// The group name here equals OBJECT_TYPE_NAME, so callers read the target the same way as
        /// with the templates.
        /// </summary>
        internal const string TRUNCATE_REGEX = @"TRUNCATE\s+(?<ObjectType>((TABLE)|(CLUSTER)))";

        internal const string ANALYZE_REGEX = @"Analyze\s+(?<ObjectType>((TABLE)|(INDEX)|(CLUSTER)))";

        internal const string BIND_VARIABLE_NAME = "bindVariableName";

        /// <summary>
        /// A colon, one letter, then up to 29 more word characters, $, # or _, giving names of 1 to
        /// 30 characters. ':1abc' does not match because the first character must be a letter.
        /// </summary>
        internal const string BIND_VARIABLE_REGEX = @":(?<bindVariableName>(\p{L}((\w)|([$#_])){0,29}))";

        internal static string Non_Empty_String = @"(""[^""]+"")|('[^'""]+')|([^\s]+)";

        internal const string DROP_REGEX = @"DROP(\s+)?(?<{1}>({0}))";

        /// <summary>
        /// Whitespace or hyphens may separate the keywords. The match must end at NAMED and
        /// captures JAVA SOURCE or JAVA RESOURCE.
        /// </summary>
        internal const string JAVASOURCE_RESOURCE_EXPRESSION =
            @"CREATE[\s-]+ (OR[\s-]+ REPLACE)?[\s-]+ (AND[\s-]+( (RESOLVE)|(COMPILE)))?[\s-]*(NOFORCE)?[\s-]*(?<ObjectType>(JAVA [\s-]+((SOURCE)|(RESOURCE)))) [\s-]+(NAMED)";

        internal const string At = "@";

        /// <summary>
        /// '% HOME %' yields variableName 'HOME'.
        /// </summary>
        internal const string EnviornmentVariable_Windows = @"%\s*(?<variableName>[^\s\\/]+)\s*%";

        /// <summary>
        /// The name stops at whitespace or a slash, so '?HOME/sql' yields 'HOME'.
        /// </summary>
        internal const string EnviornmentVariable_Unix = @"\?\s*(?<variableName>[^\s\\/]+)";
    }
}
