/*
 * Builds, once per process during type initialization, static lookup tables that map the opening
 * text of an SQL, PL/SQL or SQL*Plus statement to a command object carrying a statement type,
 * subtype and result type. Symbol starts go in NoSpaceRequiredTokens, editor hint comments in
 * HintTokens, and keywords with each accepted shortened spelling in SpaceRequiredTokens. SET
 * options go in the ordered SetCommands, multi-word starts joined without spaces in MultiToken,
 * and their bare first words in HalfRecognizedMultiToken. TerminatorTokens reuses two SET option
 * keys for terminator-character subtypes. No member of this class reads the tables; all the work
 * is done in the static constructor.
 */
namespace Oracle.VsDevTools.ManagedSqlPlus
{
  /// <summary>
  /// Holds only static data. The static constructor fills each readonly field with a provider and
  /// its entries, and the fields are internal so other code in the assembly can look them up. The
  /// class has no instance members, so an instance would give nothing beyond the statics.
  /// </summary>
  internal class OracleSQLPlusSQLStatementTypes
  {
    /// <summary>
    /// Key of the catch-all create entry in MultiToken. Every other MultiToken key runs its words
    /// together, but this one contains a space. It can therefore never equal a joined key such as
    /// "createtable". Being a const, its value is compiled into each place that uses it.
    /// </summary>
    private const string CREATE_UNKNOWN = "create unknown";
    /// <summary>
    /// Set by its field initializer, which runs before the static constructor body. It holds zero
    /// elements, so a loop over it does nothing.
    /// </summary>
    internal static readonly string[] sqlCreate = new string[]{};

    /// <summary>
    /// The runtime runs this constructor once, on a single thread, before any static member of the
    /// class is first used. It fills seven providers in turn, and entries reach each provider in
    /// the order of the Add calls below, which matters most for the ordered SetCommands. An
    /// exception from any Add here surfaces as a TypeInitializationException. After that, every
    /// table of this class stays unreachable for the rest of the process.
    /// </summary>
    static OracleSQLPlusSQLStatementTypes()
    {
      // 非空白を前提とするトークン
      // non-whitespace tokens
      NoSpaceRequiredTokens = new OracleSQLPlusSQLCommandInstanceProvider();

      // The only word key in a table of punctuation keys. It names the G_C_EMPTYLINE kind, with an
      // unknown subtype and no result type, so an empty line has a classification of its own.
      NoSpaceRequiredTokens.Add("emptyline", 
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_EMPTYLINE,
          OracleSQLPlusStmtSubType.G_S_UNKNOWN,
          OracleSQLPlusStmtResultType.G_R_NONE));

      NoSpaceRequiredTokens.Add("--",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_COMMENT,
          OracleSQLPlusStmtSubType.G_S_COMMENT_PLUS,
          OracleSQLPlusStmtResultType.G_R_NONE));

      NoSpaceRequiredTokens.Add("/*",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_MULTILINECOMMENT,
          OracleSQLPlusStmtSubType.G_S_COMMENT_PLUS,
          OracleSQLPlusStmtResultType.G_R_NONE));

      // "@@" and the next key "@" share their first character but map to different subtypes:
      // G_S_ATNESTED for the double form and G_S_AT for the single one.
      NoSpaceRequiredTokens.Add("@@",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_ATNESTED,
          OracleSQLPlusStmtResultType.G_R_NONE));

      // Uses the five-argument constructor with a trailing true. In this table only "@", "(" and
      // "<<" pass that extra argument.
      NoSpaceRequiredTokens.Add("@",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_AT,
          OracleSQLPlusStmtResultType.G_R_NONE,
          true));

      // A lone slash is classed as a SQL*Plus command with G_S_SLASH. This is distinct from "." at
      // the end of this block, which gets G_S_BLOCKTERMINATOR.
      NoSpaceRequiredTokens.Add("/",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_SLASH,
          OracleSQLPlusStmtResultType.G_R_NONE));

      // "!" and "$" are two keys with one meaning: both map to G_S_HOSTALIAS. That subtype is
      // separate from G_S_HOST, which the "ho", "hos" and "host" keys in SpaceRequiredTokens use.
      NoSpaceRequiredTokens.Add("!",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_HOSTALIAS,
          OracleSQLPlusStmtResultType.G_R_NONE));

      // Same triple as "!" above, so changing one alias without the other makes the two disagree.
      NoSpaceRequiredTokens.Add("$",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_HOSTALIAS,
          OracleSQLPlusStmtResultType.G_R_NONE));

      // "?" shares G_S_HELP with the "help" keyword in SpaceRequiredTokens, so both starts lead to
      // the same subtype.
      NoSpaceRequiredTokens.Add("?",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_HELP,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      // An opening parenthesis gets the same SQL, G_S_SELECT, G_R_QUERY triple and true flag as
      // the "select" keyword. A statement that starts with a bracketed subquery is therefore
      // classed as a query.
      NoSpaceRequiredTokens.Add("(",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQL,
          OracleSQLPlusStmtSubType.G_S_SELECT,
          OracleSQLPlusStmtResultType.G_R_QUERY,
          true));

      // "<<" is the only PL/SQL start in this table. It gets G_S_PLSQLLABEL, a subtype of its own,
      // rather than the G_S_BEGIN that "begin" and "declare" share.
      NoSpaceRequiredTokens.Add("<<",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_PLSQL,
          OracleSQLPlusStmtSubType.G_S_PLSQLLABEL,
          OracleSQLPlusStmtResultType.G_R_NONE,
          true));
      
      // "." maps to G_S_BLOCKTERMINATOR. TerminatorTokens later gives the SET option key "blo" the
      // related G_S_BLOCKTERMINATOR_CHAR subtype.
      NoSpaceRequiredTokens.Add(".",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_BLOCKTERMINATOR,
          OracleSQLPlusStmtResultType.G_R_NONE));


      // Client hint describing the kind of the statement

      HintTokens = new OracleSQLPlusSQLCommandInstanceProvider();

      HintTokens.Add("/*sqldev:query*/",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQL,
          OracleSQLPlusStmtSubType.G_S_SELECT,
          OracleSQLPlusStmtResultType.G_R_QUERY,
          true));
      
      // Forces G_S_CREATE_UNKNOWN with no result type. That is the same subtype as the catch-all
      // create entries in MultiToken and HalfRecognizedMultiToken. It still passes the true flag
      // that the query hint passes.
      HintTokens.Add("/*sqldev:stmt*/",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQL,
          OracleSQLPlusStmtSubType.G_S_CREATE_UNKNOWN,
          OracleSQLPlusStmtResultType.G_R_NONE,
          true));


      // 空白を前提とするトークン
      // space required tokens
      SpaceRequiredTokens = new OracleSQLPlusSQLCommandInstanceProvider();
      
      // Every key in this table is a single lower-case word with no trailing space. "with" gets
      // the same G_C_SQL type, G_R_QUERY result and flag as "select", so the two differ only in
      // subtype (G_S_WITH against G_S_SELECT).
      SpaceRequiredTokens.Add("with",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQL,
          OracleSQLPlusStmtSubType.G_S_WITH,
          OracleSQLPlusStmtResultType.G_R_QUERY,
          true));

      // One of three starts, with "(" and the query hint, that give G_S_SELECT with G_R_QUERY.
      SpaceRequiredTokens.Add("select",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQL,
          OracleSQLPlusStmtSubType.G_S_SELECT,
          OracleSQLPlusStmtResultType.G_R_QUERY,
          true));

      // "bridge" is the only key in these tables with the G_R_SCRIPTEDQUERY result type.
      SpaceRequiredTokens.Add("bridge",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQL,
          OracleSQLPlusStmtSubType.G_S_BRIDGE,
          OracleSQLPlusStmtResultType.G_R_SCRIPTEDQUERY,
          true));

      // insert, update, delete and merge form the G_R_DML group, each with its own subtype and the
      // true flag. Changing how DML is reported means touching all four entries.
      SpaceRequiredTokens.Add("insert",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQL,
          OracleSQLPlusStmtSubType.G_S_INSERT,
          OracleSQLPlusStmtResultType.G_R_DML,
          true));
      
      SpaceRequiredTokens.Add("update",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQL,
          OracleSQLPlusStmtSubType.G_S_UPDATE,
          OracleSQLPlusStmtResultType.G_R_DML,
          true));
      
      // "delete" is a different entry from the SQL*Plus key "del" further down, which maps to
      // G_S_DEL_PLUS with no result type.
      SpaceRequiredTokens.Add("delete",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQL,
          OracleSQLPlusStmtSubType.G_S_DELETE,
          OracleSQLPlusStmtResultType.G_R_DML,
          true));
      
      SpaceRequiredTokens.Add("merge",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQL,
          OracleSQLPlusStmtSubType.G_S_MERGE,
          OracleSQLPlusStmtResultType.G_R_DML,
          true));
      
      // drop, alter, truncate, purge and analyze share G_R_THREE_WORD, each with its own subtype
      // and the flag. "rename" alone has G_R_ONE_WORD, and grant and revoke have G_R_PERMISSION,
      // so the result type groups these keywords independently of their subtypes.
      SpaceRequiredTokens.Add("drop",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQL,
          OracleSQLPlusStmtSubType.G_S_DROP,
          OracleSQLPlusStmtResultType.G_R_THREE_WORD,
          true));
      
      SpaceRequiredTokens.Add("alter",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQL,
          OracleSQLPlusStmtSubType.G_S_ALTER,
          OracleSQLPlusStmtResultType.G_R_THREE_WORD,
          true));
      
      SpaceRequiredTokens.Add("truncate",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQL,
          OracleSQLPlusStmtSubType.G_S_TRUNCATE,
          OracleSQLPlusStmtResultType.G_R_THREE_WORD,
          true));
      
      SpaceRequiredTokens.Add("purge",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQL,
          OracleSQLPlusStmtSubType.G_S_PURGE,
          OracleSQLPlusStmtResultType.G_R_THREE_WORD,
          true));
      
      SpaceRequiredTokens.Add("analyze",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQL,
          OracleSQLPlusStmtSubType.G_S_ANALYZE,
          OracleSQLPlusStmtResultType.G_R_THREE_WORD,
          true));
      
      // The only key anywhere in these tables with G_R_ONE_WORD.
      SpaceRequiredTokens.Add("rename",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQL,
          OracleSQLPlusStmtSubType.G_S_RENAME,
          OracleSQLPlusStmtResultType.G_R_ONE_WORD,
          true));
      
      // grant and revoke are the two keys with G_R_PERMISSION.
      SpaceRequiredTokens.Add("grant",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQL,
          OracleSQLPlusStmtSubType.G_S_GRANT,
          OracleSQLPlusStmtResultType.G_R_PERMISSION,
          true));
      
      SpaceRequiredTokens.Add("revoke",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQL,
          OracleSQLPlusStmtSubType.G_S_REVOKE,
          OracleSQLPlusStmtResultType.G_R_PERMISSION,
          true));

      // From here through "expand", the SQL keywords get G_R_NONE, and only "commit" and
      // "rollback" keep the true flag. flashback, call, lock, explain, validate, savepoint, audit,
      // noaudit, associate, disassociate and expand use the four-argument form.
      SpaceRequiredTokens.Add("flashback",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQL,
          OracleSQLPlusStmtSubType.G_S_FLASHBACK,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      SpaceRequiredTokens.Add("commit",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQL,
          OracleSQLPlusStmtSubType.G_S_COMMIT,
          OracleSQLPlusStmtResultType.G_R_NONE,
          true));
      
      // Only the full spelling "rollback" is a SQL entry, with G_S_ROLLBACK_SQL and the flag. The
      // shorter "roll" through "rollbac" further down are SQL*Plus entries with G_S_ROLLBACK_PLUS
      // and no flag, so "rollbac" and "rollback" are classed differently.
      SpaceRequiredTokens.Add("rollback",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQL,
          OracleSQLPlusStmtSubType.G_S_ROLLBACK_SQL,
          OracleSQLPlusStmtResultType.G_R_NONE,
          true));
      
      SpaceRequiredTokens.Add("call",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQL,
          OracleSQLPlusStmtSubType.G_S_CALL,
          OracleSQLPlusStmtResultType.G_R_NONE));

      SpaceRequiredTokens.Add("lock",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQL,
          OracleSQLPlusStmtSubType.G_S_LOCK,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      SpaceRequiredTokens.Add("explain",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQL,
          OracleSQLPlusStmtSubType.G_S_EXPLAIN,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      SpaceRequiredTokens.Add("validate",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQL,
          OracleSQLPlusStmtSubType.G_S_VALIDATE,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      SpaceRequiredTokens.Add("savepoint",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQL,
          OracleSQLPlusStmtSubType.G_S_SAVEPOINT,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      SpaceRequiredTokens.Add("audit",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQL,
          OracleSQLPlusStmtSubType.G_S_AUDIT,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      SpaceRequiredTokens.Add("noaudit",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQL,
          OracleSQLPlusStmtSubType.G_S_NOAUDIT,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      SpaceRequiredTokens.Add("associate",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQL,
          OracleSQLPlusStmtSubType.G_S_ASSOCIATE,
          OracleSQLPlusStmtResultType.G_R_NONE));

      SpaceRequiredTokens.Add("disassociate",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQL,
          OracleSQLPlusStmtSubType.G_S_DISASSOCIATE,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      SpaceRequiredTokens.Add("expand",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQL,
          OracleSQLPlusStmtSubType.G_S_EXPAND,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      // "comment" is the SQL COMMENT statement: G_S_COMMENT_SQL under G_C_SQL, with the flag. It
      // is separate from the SQL*Plus remark keys ("rem" and its longer forms), which use
      // G_S_COMMENT_PLUS.
      SpaceRequiredTokens.Add("comment",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQL,
          OracleSQLPlusStmtSubType.G_S_COMMENT_SQL,
          OracleSQLPlusStmtResultType.G_R_NONE,
          true));
      
      // "begin" and "declare" both map to G_C_PLSQL with subtype G_S_BEGIN and the flag, so the
      // two ways to open an anonymous block classify alike.
      SpaceRequiredTokens.Add("begin",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_PLSQL,
          OracleSQLPlusStmtSubType.G_S_BEGIN,
          OracleSQLPlusStmtResultType.G_R_NONE,
          true));
      
      SpaceRequiredTokens.Add("declare",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_PLSQL,
          OracleSQLPlusStmtSubType.G_S_BEGIN,
          OracleSQLPlusStmtResultType.G_R_NONE,
          true));
      
      // Typed G_C_PLSQL here with G_S_XQUERY. The same word is also a SetCommands key mapping to
      // G_S_SET_XQUERY, so which triple applies depends on which table is consulted.
      SpaceRequiredTokens.Add("xquery",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_PLSQL,
          OracleSQLPlusStmtSubType.G_S_XQUERY,
          OracleSQLPlusStmtResultType.G_R_NONE));

      // From here on, each accepted shortened spelling of a SQL*Plus command is its own key,
      // shortest first within most groups; "acc", "acce", "accep" and "accept" all give
      // G_S_ACCEPT. A spelling that is not written out, such as "ac", has no entry in this table.
      SpaceRequiredTokens.Add("acc",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_ACCEPT,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      SpaceRequiredTokens.Add("acce",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_ACCEPT,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      SpaceRequiredTokens.Add("accep",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_ACCEPT,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      SpaceRequiredTokens.Add("accept",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_ACCEPT,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      // Opens the remark group, which goes on with "rema", "remar" and "remark" further down. All
      // four map to G_C_SQLPLUS with G_S_COMMENT_PLUS.
      SpaceRequiredTokens.Add("rem",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_COMMENT_PLUS,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      // "col" through "column" give G_S_COLUMN. The shortest CLEAR key is "cl", a separate group
      // further down.
      SpaceRequiredTokens.Add("col",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_COLUMN,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      SpaceRequiredTokens.Add("colu",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_COLUMN,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      SpaceRequiredTokens.Add("colum",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_COLUMN,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      SpaceRequiredTokens.Add("column",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_COLUMN,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      // Six spellings, "var" to "variable", map to G_S_VARIABLE. The "variabl" entry differs from
      // its neighbours only in indentation.
      SpaceRequiredTokens.Add("var",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_VARIABLE,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      SpaceRequiredTokens.Add("vari",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_VARIABLE,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      SpaceRequiredTokens.Add("varia",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_VARIABLE,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      SpaceRequiredTokens.Add("variab",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_VARIABLE,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      SpaceRequiredTokens.Add("variabl",
          new OracleSQLPlusSQLCommand(
            OracleSQLPlusStmtType.G_C_SQLPLUS,
            OracleSQLPlusStmtSubType.G_S_VARIABLE,
            OracleSQLPlusStmtResultType.G_R_NONE));
      
      SpaceRequiredTokens.Add("variable",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_VARIABLE,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      // "pro" to "prompt" give G_S_PROMPT.
      SpaceRequiredTokens.Add("pro",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_PROMPT,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      SpaceRequiredTokens.Add("prom",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_PROMPT,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      SpaceRequiredTokens.Add("promp",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_PROMPT,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      SpaceRequiredTokens.Add("prompt",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_PROMPT,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      // "exec" to "execute" and "sta" to "start" are the only SQL*Plus command groups in this
      // table that pass the true flag.
      SpaceRequiredTokens.Add("exec",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_EXECUTE,
          OracleSQLPlusStmtResultType.G_R_NONE,
          true));
      
      SpaceRequiredTokens.Add("execu",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_EXECUTE,
          OracleSQLPlusStmtResultType.G_R_NONE,
          true));
      
      SpaceRequiredTokens.Add("execut",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_EXECUTE,
          OracleSQLPlusStmtResultType.G_R_NONE,
          true));
      
      SpaceRequiredTokens.Add("execute",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_EXECUTE,
          OracleSQLPlusStmtResultType.G_R_NONE,
          true));
      
      // "sho" and "show" give G_S_SHOW. "show" is also a SetCommands key, where it maps to
      // G_S_SET_SHOWMODE.
      SpaceRequiredTokens.Add("sho",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_SHOW,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      SpaceRequiredTokens.Add("show",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_SHOW,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      // "whenever" has a single key and no shortened forms.
      SpaceRequiredTokens.Add("whenever",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_WHENEVER,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      // "spo" to "spool" give G_S_SPOOL. SetCommands separately maps "spool" to G_S_SET_SPOOL.
      SpaceRequiredTokens.Add("spo",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_SPOOL,
          OracleSQLPlusStmtResultType.G_R_NONE));

      SpaceRequiredTokens.Add("spoo",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_SPOOL,
          OracleSQLPlusStmtResultType.G_R_NONE));

      SpaceRequiredTokens.Add("spool",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_SPOOL,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      // "def" to "define" give G_S_DEFINE. "def" is also a SetCommands key, where it maps to
      // G_S_SET_DEFINE.
      SpaceRequiredTokens.Add("def",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_DEFINE,
          OracleSQLPlusStmtResultType.G_R_NONE));

      SpaceRequiredTokens.Add("defi",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_DEFINE,
          OracleSQLPlusStmtResultType.G_R_NONE));

      SpaceRequiredTokens.Add("defin",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_DEFINE,
          OracleSQLPlusStmtResultType.G_R_NONE));

      SpaceRequiredTokens.Add("define",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_DEFINE,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      // "sta", "star" and "start" give G_S_START with the flag. "startup" further down is a
      // separate key for G_S_STARTUP without the flag, so "start" and "startup" have to stay
      // distinct entries.
      SpaceRequiredTokens.Add("sta",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_START,
          OracleSQLPlusStmtResultType.G_R_NONE,
          true));
      
      SpaceRequiredTokens.Add("star",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_START,
          OracleSQLPlusStmtResultType.G_R_NONE,
          true));
      
      SpaceRequiredTokens.Add("start",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_START,
          OracleSQLPlusStmtResultType.G_R_NONE,
          true));
      
      // "bre" to "break" give G_S_BREAK.
      SpaceRequiredTokens.Add("bre",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_BREAK,
          OracleSQLPlusStmtResultType.G_R_NONE));

      SpaceRequiredTokens.Add("brea",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_BREAK,
          OracleSQLPlusStmtResultType.G_R_NONE));

      SpaceRequiredTokens.Add("break",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_BREAK,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      // "comp" to "compute" give G_S_COMPUTE. These share their opening letters with the separate
      // SQL keys "comment" and "commit" above, and each is a distinct key in the same table.
      SpaceRequiredTokens.Add("comp",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_COMPUTE,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      SpaceRequiredTokens.Add("compu",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_COMPUTE,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      SpaceRequiredTokens.Add("comput",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_COMPUTE,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      SpaceRequiredTokens.Add("compute",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_COMPUTE,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      // "conn" is the shortest CONNECT key. "con" appears only in SetCommands, where it maps to
      // G_S_SET_CONCAT.
      SpaceRequiredTokens.Add("conn",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_CONNECT,
          OracleSQLPlusStmtResultType.G_R_NONE));

      SpaceRequiredTokens.Add("conne",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_CONNECT,
          OracleSQLPlusStmtResultType.G_R_NONE));

      SpaceRequiredTokens.Add("connec",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_CONNECT,
          OracleSQLPlusStmtResultType.G_R_NONE));

      SpaceRequiredTokens.Add("connect",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_CONNECT,
          OracleSQLPlusStmtResultType.G_R_NONE));

      // "exit" and "quit" are single keys with separate subtypes, G_S_EXIT and G_S_QUIT.
      SpaceRequiredTokens.Add("exit",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_EXIT,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      SpaceRequiredTokens.Add("quit",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_QUIT,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      // "desc" to "describe" give G_S_DESCRIBE. SetCommands reuses "describe" for
      // G_S_SET_DESCRIBE.
      SpaceRequiredTokens.Add("desc",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_DESCRIBE,
          OracleSQLPlusStmtResultType.G_R_NONE));

      SpaceRequiredTokens.Add("descr",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_DESCRIBE,
          OracleSQLPlusStmtResultType.G_R_NONE));

      SpaceRequiredTokens.Add("descri",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_DESCRIBE,
          OracleSQLPlusStmtResultType.G_R_NONE));

      SpaceRequiredTokens.Add("describ",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_DESCRIBE,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      SpaceRequiredTokens.Add("describe",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_DESCRIBE,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      // "copy" has one key. SetCommands holds the related "copyc" and "copytypecheck" options.
      SpaceRequiredTokens.Add("copy",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_COPY,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      // Seven spellings from "disc" to "disconnect" give G_S_DISCONNECT.
      SpaceRequiredTokens.Add("disc",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_DISCONNECT,
          OracleSQLPlusStmtResultType.G_R_NONE));

      SpaceRequiredTokens.Add("disco",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_DISCONNECT,
          OracleSQLPlusStmtResultType.G_R_NONE));
          
      SpaceRequiredTokens.Add("discon",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_DISCONNECT,
          OracleSQLPlusStmtResultType.G_R_NONE));

      SpaceRequiredTokens.Add("disconn",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_DISCONNECT,
          OracleSQLPlusStmtResultType.G_R_NONE));

      SpaceRequiredTokens.Add("disconne",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_DISCONNECT,
          OracleSQLPlusStmtResultType.G_R_NONE));

      SpaceRequiredTokens.Add("disconnec",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_DISCONNECT,
          OracleSQLPlusStmtResultType.G_R_NONE));

      SpaceRequiredTokens.Add("disconnect",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_DISCONNECT,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      // "timi" to "timing" give G_S_TIMING. SetCommands maps "timi" to G_S_SET_TIMING and the
      // shorter "ti" to G_S_SET_TIME.
      SpaceRequiredTokens.Add("timi",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_TIMING,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      SpaceRequiredTokens.Add("timin",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_TIMING,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      SpaceRequiredTokens.Add("timing",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_TIMING,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      // "get" has one key.
      SpaceRequiredTokens.Add("get",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_GET,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      // "help" shares G_S_HELP with "?" in NoSpaceRequiredTokens.
      SpaceRequiredTokens.Add("help",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_HELP,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      // The PRINT group is written longest first: "print", "prin", "pri". All three map to
      // G_S_PRINT.
      SpaceRequiredTokens.Add("print",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_PRINT,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      SpaceRequiredTokens.Add("prin",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_PRINT,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      SpaceRequiredTokens.Add("pri",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_PRINT,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      // "undef" is the shortest UNDEFINE key, followed by "undefi", "undefin" and "undefine".
      SpaceRequiredTokens.Add("undef",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_UNDEFINE,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      SpaceRequiredTokens.Add("undefi",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_UNDEFINE,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      SpaceRequiredTokens.Add("undefin",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_UNDEFINE,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      SpaceRequiredTokens.Add("undefine",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_UNDEFINE,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      // "tti" to "ttitle" give G_S_TTITLE. The parallel group "bti" to "btitle" gives G_S_BTITLE.
      SpaceRequiredTokens.Add("tti",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_TTITLE,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      SpaceRequiredTokens.Add("ttit",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_TTITLE,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      SpaceRequiredTokens.Add("ttitl",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_TTITLE,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      SpaceRequiredTokens.Add("ttitle",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_TTITLE,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      SpaceRequiredTokens.Add("bti",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_BTITLE,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      SpaceRequiredTokens.Add("btit",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_BTITLE,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      SpaceRequiredTokens.Add("btitl",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_BTITLE,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      SpaceRequiredTokens.Add("btitle",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_BTITLE,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      // Six spellings from "repf" to "repfooter" give G_S_REPFOOTER. The REPHEADER group below
      // mirrors it, from "reph" to "repheader".
      SpaceRequiredTokens.Add("repf",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_REPFOOTER,
          OracleSQLPlusStmtResultType.G_R_NONE));

      SpaceRequiredTokens.Add("repfo",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_REPFOOTER,
          OracleSQLPlusStmtResultType.G_R_NONE));

      SpaceRequiredTokens.Add("repfoo",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_REPFOOTER,
          OracleSQLPlusStmtResultType.G_R_NONE));

      SpaceRequiredTokens.Add("repfoot",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_REPFOOTER,
          OracleSQLPlusStmtResultType.G_R_NONE));

      SpaceRequiredTokens.Add("repfoote",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_REPFOOTER,
          OracleSQLPlusStmtResultType.G_R_NONE));

      SpaceRequiredTokens.Add("repfooter",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_REPFOOTER,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      SpaceRequiredTokens.Add("reph",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_REPHEADER,
          OracleSQLPlusStmtResultType.G_R_NONE));

      SpaceRequiredTokens.Add("rephe",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_REPHEADER,
          OracleSQLPlusStmtResultType.G_R_NONE));

      SpaceRequiredTokens.Add("rephea",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_REPHEADER,
          OracleSQLPlusStmtResultType.G_R_NONE));

      SpaceRequiredTokens.Add("rephead",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_REPHEADER,
          OracleSQLPlusStmtResultType.G_R_NONE));

      SpaceRequiredTokens.Add("repheade",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_REPHEADER,
          OracleSQLPlusStmtResultType.G_R_NONE));

      SpaceRequiredTokens.Add("repheader",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_REPHEADER,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      // "attr" to "attribute" give G_S_ATTRIBUTE.
      SpaceRequiredTokens.Add("attr",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_ATTRIBUTE,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      SpaceRequiredTokens.Add("attri",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_ATTRIBUTE,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      SpaceRequiredTokens.Add("attrib",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_ATTRIBUTE,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      SpaceRequiredTokens.Add("attribu",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_ATTRIBUTE,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      SpaceRequiredTokens.Add("attribut",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_ATTRIBUTE,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      SpaceRequiredTokens.Add("attribute",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_ATTRIBUTE,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      // "store" has one key.
      SpaceRequiredTokens.Add("store",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_STORE,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      // "r", "ru" and "run" give G_S_RUN. "r" is one of five single-letter keys in this table,
      // with "a", "c", "i" and "l".
      SpaceRequiredTokens.Add("r",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_RUN,
          OracleSQLPlusStmtResultType.G_R_NONE));

      SpaceRequiredTokens.Add("ru",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_RUN,
          OracleSQLPlusStmtResultType.G_R_NONE));

      SpaceRequiredTokens.Add("run",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_RUN,
          OracleSQLPlusStmtResultType.G_R_NONE));

      // "sav" and "save" give G_S_SAVE. The SQL key "savepoint" above is a separate entry.
      SpaceRequiredTokens.Add("sav",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_SAVE,
          OracleSQLPlusStmtResultType.G_R_NONE));

      SpaceRequiredTokens.Add("save",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_SAVE,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      // "oradebug" has one key.
      SpaceRequiredTokens.Add("oradebug",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_ORADEBUG,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      // "passw" to "password" give G_S_PWORD.
      SpaceRequiredTokens.Add("passw",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_PWORD,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      SpaceRequiredTokens.Add("passwo",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_PWORD,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      SpaceRequiredTokens.Add("passwor",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_PWORD,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      SpaceRequiredTokens.Add("password",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_PWORD,
          OracleSQLPlusStmtResultType.G_R_NONE));

      // "pau" to "pause" give G_S_PAUSE. SetCommands maps "pau" to G_S_SET_PAUSE.
      SpaceRequiredTokens.Add("pau",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_PAUSE,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      SpaceRequiredTokens.Add("paus",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_PAUSE,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      SpaceRequiredTokens.Add("pause",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_PAUSE,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      // Completes the remark group begun with "rem". These keys are listed apart from it but carry
      // the same G_C_SQLPLUS, G_S_COMMENT_PLUS triple.
      SpaceRequiredTokens.Add("rema",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_COMMENT_PLUS,
          OracleSQLPlusStmtResultType.G_R_NONE));

      SpaceRequiredTokens.Add("remar",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_COMMENT_PLUS,
          OracleSQLPlusStmtResultType.G_R_NONE));

      SpaceRequiredTokens.Add("remark",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_COMMENT_PLUS,
          OracleSQLPlusStmtResultType.G_R_NONE));

      // "ho" to "host" give G_S_HOST, which is distinct from the G_S_HOSTALIAS that "!" and "$"
      // use.
      SpaceRequiredTokens.Add("ho",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_HOST,
          OracleSQLPlusStmtResultType.G_R_NONE));

      SpaceRequiredTokens.Add("hos",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_HOST,
          OracleSQLPlusStmtResultType.G_R_NONE));

      SpaceRequiredTokens.Add("host",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_HOST,
          OracleSQLPlusStmtResultType.G_R_NONE));

      // "hist" to "history" give G_S_HISTORY.
      SpaceRequiredTokens.Add("hist",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_HISTORY,
          OracleSQLPlusStmtResultType.G_R_NONE));

      SpaceRequiredTokens.Add("histo",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_HISTORY,
          OracleSQLPlusStmtResultType.G_R_NONE));

      SpaceRequiredTokens.Add("histor",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_HISTORY,
          OracleSQLPlusStmtResultType.G_R_NONE));

      SpaceRequiredTokens.Add("history",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_HISTORY,
          OracleSQLPlusStmtResultType.G_R_NONE));

      // "ed" to "edit" give G_S_EDIT.
      SpaceRequiredTokens.Add("ed",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_EDIT,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      SpaceRequiredTokens.Add("edi",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_EDIT,
          OracleSQLPlusStmtResultType.G_R_NONE));

      SpaceRequiredTokens.Add("edit",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_EDIT,
          OracleSQLPlusStmtResultType.G_R_NONE));

      // "a" to "append" give G_S_APPEND: six keys, the first a single letter.
      SpaceRequiredTokens.Add("a",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_APPEND,
          OracleSQLPlusStmtResultType.G_R_NONE));

      SpaceRequiredTokens.Add("ap",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_APPEND,
          OracleSQLPlusStmtResultType.G_R_NONE));

      SpaceRequiredTokens.Add("app",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_APPEND,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      SpaceRequiredTokens.Add("appe",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_APPEND,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      SpaceRequiredTokens.Add("appen",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_APPEND,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      SpaceRequiredTokens.Add("append",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_APPEND,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      // "c" to "change" give G_S_CHANGE.
      SpaceRequiredTokens.Add("c",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_CHANGE,
          OracleSQLPlusStmtResultType.G_R_NONE));

      SpaceRequiredTokens.Add("ch",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_CHANGE,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      SpaceRequiredTokens.Add("cha",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_CHANGE,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      SpaceRequiredTokens.Add("chan",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_CHANGE,
          OracleSQLPlusStmtResultType.G_R_NONE));

      SpaceRequiredTokens.Add("chang",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_CHANGE,
          OracleSQLPlusStmtResultType.G_R_NONE));

      SpaceRequiredTokens.Add("change",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_CHANGE,
          OracleSQLPlusStmtResultType.G_R_NONE));

      // "cl" to "clear" give G_S_CLEAR.
      SpaceRequiredTokens.Add("cl",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_CLEAR,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      SpaceRequiredTokens.Add("cle",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_CLEAR,
          OracleSQLPlusStmtResultType.G_R_NONE));

      SpaceRequiredTokens.Add("clea",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_CLEAR,
          OracleSQLPlusStmtResultType.G_R_NONE));

      SpaceRequiredTokens.Add("clear",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_CLEAR,
          OracleSQLPlusStmtResultType.G_R_NONE));

      // "i" to "input" give G_S_INPUT. The key "in" belongs to this group, not to "insert", which
      // is a separate DML key above.
      SpaceRequiredTokens.Add("i",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_INPUT,
          OracleSQLPlusStmtResultType.G_R_NONE));

      SpaceRequiredTokens.Add("in",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_INPUT,
          OracleSQLPlusStmtResultType.G_R_NONE));

      SpaceRequiredTokens.Add("inp",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_INPUT,
          OracleSQLPlusStmtResultType.G_R_NONE));

      SpaceRequiredTokens.Add("inpu",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_INPUT,
          OracleSQLPlusStmtResultType.G_R_NONE));

      SpaceRequiredTokens.Add("input",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_INPUT,
          OracleSQLPlusStmtResultType.G_R_NONE));

      // "l" to "list" give G_S_LIST.
      SpaceRequiredTokens.Add("l",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_LIST,
          OracleSQLPlusStmtResultType.G_R_NONE));

      SpaceRequiredTokens.Add("li",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_LIST,
          OracleSQLPlusStmtResultType.G_R_NONE));

      SpaceRequiredTokens.Add("lis",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_LIST,
          OracleSQLPlusStmtResultType.G_R_NONE));

      SpaceRequiredTokens.Add("list",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_LIST,
          OracleSQLPlusStmtResultType.G_R_NONE));

      // "del" alone gives G_S_DEL_PLUS. The SQL "delete" key above is a different entry with
      // G_R_DML.
      SpaceRequiredTokens.Add("del",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_DEL_PLUS,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      // "archive" has one key.
      SpaceRequiredTokens.Add("archive",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_ARCHIVE,
          OracleSQLPlusStmtResultType.G_R_NONE));

      // The SHUTDOWN group gives G_S_SHUTDOWN for each of its spellings.
      SpaceRequiredTokens.Add("shu",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_SHUTDOWN,
          OracleSQLPlusStmtResultType.G_R_NONE));

      SpaceRequiredTokens.Add("shut",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_SHUTDOWN,
          OracleSQLPlusStmtResultType.G_R_NONE));

      SpaceRequiredTokens.Add("shutd",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_SHUTDOWN,
          OracleSQLPlusStmtResultType.G_R_NONE));

      SpaceRequiredTokens.Add("shutdow",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_SHUTDOWN,
          OracleSQLPlusStmtResultType.G_R_NONE));

      SpaceRequiredTokens.Add("shutdown",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_SHUTDOWN,
          OracleSQLPlusStmtResultType.G_R_NONE));

      // "startup" is a separate key from the "sta", "star" and "start" group. It maps to
      // G_S_STARTUP without the flag.
      SpaceRequiredTokens.Add("startup",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_STARTUP,
          OracleSQLPlusStmtResultType.G_R_NONE));

      // "recover" has one key.
      SpaceRequiredTokens.Add("recover",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_RECOVER,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      // "roll" to "rollbac" give the SQL*Plus G_S_ROLLBACK_PLUS. The full "rollback" stays with
      // the SQL entry above.
      SpaceRequiredTokens.Add("roll",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_ROLLBACK_PLUS,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      SpaceRequiredTokens.Add("rollb",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_ROLLBACK_PLUS,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      SpaceRequiredTokens.Add("rollba",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_ROLLBACK_PLUS,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      SpaceRequiredTokens.Add("rollbac",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_ROLLBACK_PLUS,
          OracleSQLPlusStmtResultType.G_R_NONE));

      // "newpage" is the NEWPAGE command key here. SetCommands uses "newp" for G_S_SET_NEWPAGE.
      SpaceRequiredTokens.Add("newpage",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_NEWPAGE,
          OracleSQLPlusStmtResultType.G_R_NONE));

      // "doc" to "document" are the only entries with statement type G_C_OLDCOMMENT, and they use
      // G_S_COMMENT_PLUS as subtype.
      SpaceRequiredTokens.Add("doc",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_OLDCOMMENT,
          OracleSQLPlusStmtSubType.G_S_COMMENT_PLUS,
          OracleSQLPlusStmtResultType.G_R_NONE));

      SpaceRequiredTokens.Add("docu",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_OLDCOMMENT,
          OracleSQLPlusStmtSubType.G_S_COMMENT_PLUS,
          OracleSQLPlusStmtResultType.G_R_NONE));

      SpaceRequiredTokens.Add("docum",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_OLDCOMMENT,
          OracleSQLPlusStmtSubType.G_S_COMMENT_PLUS,
          OracleSQLPlusStmtResultType.G_R_NONE));

      SpaceRequiredTokens.Add("docume",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_OLDCOMMENT,
          OracleSQLPlusStmtSubType.G_S_COMMENT_PLUS,
          OracleSQLPlusStmtResultType.G_R_NONE));

      SpaceRequiredTokens.Add("documen",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_OLDCOMMENT,
          OracleSQLPlusStmtSubType.G_S_COMMENT_PLUS,
          OracleSQLPlusStmtResultType.G_R_NONE));

      SpaceRequiredTokens.Add("document",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_OLDCOMMENT,
          OracleSQLPlusStmtSubType.G_S_COMMENT_PLUS,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      // "setloglevel" and "loadqueryfile" are typed G_C_SQL, unlike the SQL*Plus keys around them.
      // Each has its own subtype and no result type.
      SpaceRequiredTokens.Add("setloglevel",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQL,
          OracleSQLPlusStmtSubType.G_S_SETLOGLEVEL,
          OracleSQLPlusStmtResultType.G_R_NONE));

      SpaceRequiredTokens.Add("loadqueryfile",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQL,
          OracleSQLPlusStmtSubType.G_S_LOADQUERYFILE,
          OracleSQLPlusStmtResultType.G_R_NONE));


      //
      // set commands
      //
      SetCommands = new OrderedSQLCommandInstanceProvider();
      
      // SetCommands is the only table built on the ordered provider type. Each option has one key,
      // often a short form such as "feed" or "serverout", rather than the run of spellings
      // SpaceRequiredTokens lists. The G_C_SQL forms come first: "constraint" and "constraints"
      // both give G_S_SET_CONSTRAINT.
      SetCommands.Add(
        "constraint",
        new OracleSQLPlusSQLCommand(
            OracleSQLPlusStmtType.G_C_SQL,
            OracleSQLPlusStmtSubType.G_S_SET_CONSTRAINT,
            OracleSQLPlusStmtResultType.G_R_NONE));

      SetCommands.Add(
        "constraints",
        new OracleSQLPlusSQLCommand(
            OracleSQLPlusStmtType.G_C_SQL,
            OracleSQLPlusStmtSubType.G_S_SET_CONSTRAINT,
            OracleSQLPlusStmtResultType.G_R_NONE));

      // "role" and "transaction" complete the G_C_SQL options. Every later option in this table is
      // G_C_SQLPLUS except "worksheetname".
      SetCommands.Add(
        "role",
        new OracleSQLPlusSQLCommand(
            OracleSQLPlusStmtType.G_C_SQL,
            OracleSQLPlusStmtSubType.G_S_SET_ROLE,
            OracleSQLPlusStmtResultType.G_R_NONE));

      SetCommands.Add(
        "transaction",
        new OracleSQLPlusSQLCommand(
            OracleSQLPlusStmtType.G_C_SQL,
            OracleSQLPlusStmtSubType.G_S_SET_TRANSACTION,
            OracleSQLPlusStmtResultType.G_R_NONE));

      // "appi" is the first SQL*Plus option and gives G_S_SET_APPINFO.
      SetCommands.Add(
        "appi",
        new OracleSQLPlusSQLCommand(
            OracleSQLPlusStmtType.G_C_SQLPLUS,
            OracleSQLPlusStmtSubType.G_S_SET_APPINFO,
            OracleSQLPlusStmtResultType.G_R_NONE));
      
      // "autorecovery", "autot" and "autop" all begin with "auto" and are added before it.
      SetCommands.Add(
        "autorecovery",
        new OracleSQLPlusSQLCommand(
            OracleSQLPlusStmtType.G_C_SQLPLUS,
            OracleSQLPlusStmtSubType.G_S_SET_AUTORECOVERY,
            OracleSQLPlusStmtResultType.G_R_NONE));
      
      // Several pairs put the key that begins with another key first: "longc" before "long",
      // "heads" before "hea", "numf" before "num", "recsepchar" before "recsep", "trims" before
      // "trim", "timi" before "ti", and "constraint" before "con". Moving an entry within this
      // block changes the order in which the ordered provider receives it.
      SetCommands.Add(
        "autot",
        new OracleSQLPlusSQLCommand(
            OracleSQLPlusStmtType.G_C_SQLPLUS,
            OracleSQLPlusStmtSubType.G_S_SET_AUTOTRACE,
            OracleSQLPlusStmtResultType.G_R_NONE));

      SetCommands.Add(
        "autop",
        new OracleSQLPlusSQLCommand(
            OracleSQLPlusStmtType.G_C_SQLPLUS,
            OracleSQLPlusStmtSubType.G_S_SET_AUTOPRINT,
            OracleSQLPlusStmtResultType.G_R_NONE));
      
      // "auto" maps to G_S_SET_AUTOCOMMIT, while the longer "autot" and "autop" map to the
      // AUTOTRACE and AUTOPRINT subtypes.
      SetCommands.Add(
        "auto",
        new OracleSQLPlusSQLCommand(
            OracleSQLPlusStmtType.G_C_SQLPLUS,
            OracleSQLPlusStmtSubType.G_S_SET_AUTOCOMMIT,
            OracleSQLPlusStmtResultType.G_R_NONE));
      
      // "copytypecheck" and "copyc" both begin with "copy" but differ in subtype:
      // G_S_SET_COPYTYPECHECK and G_S_SET_COPYCOMMIT.
      SetCommands.Add(
        "copytypecheck",
        new OracleSQLPlusSQLCommand(
            OracleSQLPlusStmtType.G_C_SQLPLUS,
            OracleSQLPlusStmtSubType.G_S_SET_COPYTYPECHECK,
            OracleSQLPlusStmtResultType.G_R_NONE));
      
      SetCommands.Add(
        "copyc",
        new OracleSQLPlusSQLCommand(
            OracleSQLPlusStmtType.G_C_SQLPLUS,
            OracleSQLPlusStmtSubType.G_S_SET_COPYCOMMIT,
            OracleSQLPlusStmtResultType.G_R_NONE));
      
      // "esc" gives G_S_SET_ESCAPE. "escchar", near the end of the block, gives G_S_SET_ESCCHAR.
      SetCommands.Add(
        "esc",
        new OracleSQLPlusSQLCommand(
            OracleSQLPlusStmtType.G_C_SQLPLUS,
            OracleSQLPlusStmtSubType.G_S_SET_ESCAPE,
            OracleSQLPlusStmtResultType.G_R_NONE));
      
      // "feed" gives G_S_SET_FEEDBACK.
      SetCommands.Add(
        "feed",
        new OracleSQLPlusSQLCommand(
            OracleSQLPlusStmtType.G_C_SQLPLUS,
            OracleSQLPlusStmtSubType.G_S_SET_FEEDBACK,
            OracleSQLPlusStmtResultType.G_R_NONE));
      
      SetCommands.Add(
        "owa",
        new OracleSQLPlusSQLCommand(
            OracleSQLPlusStmtType.G_C_SQLPLUS,
            OracleSQLPlusStmtSubType.G_S_SET_OWA,
            OracleSQLPlusStmtResultType.G_R_NONE));
      
      // "pau" here is the SET PAUSE option. The same key in SpaceRequiredTokens is the PAUSE
      // command.
      SetCommands.Add(
        "pau",
        new OracleSQLPlusSQLCommand(
            OracleSQLPlusStmtType.G_C_SQLPLUS,
            OracleSQLPlusStmtSubType.G_S_SET_PAUSE,
            OracleSQLPlusStmtResultType.G_R_NONE));
      
      SetCommands.Add(
        "getpage",
        new OracleSQLPlusSQLCommand(
            OracleSQLPlusStmtType.G_C_SQLPLUS,
            OracleSQLPlusStmtSubType.G_S_SET_GETPAGE,
            OracleSQLPlusStmtResultType.G_R_NONE));
      
      // "serverout" gives G_S_SET_SERVEROUTPUT.
      SetCommands.Add(
        "serverout",
        new OracleSQLPlusSQLCommand(
            OracleSQLPlusStmtType.G_C_SQLPLUS,
            OracleSQLPlusStmtSubType.G_S_SET_SERVEROUTPUT,
            OracleSQLPlusStmtResultType.G_R_NONE));
      
      // "spool" here gives G_S_SET_SPOOL. In SpaceRequiredTokens the same word gives G_S_SPOOL.
      SetCommands.Add(
        "spool",
        new OracleSQLPlusSQLCommand(
            OracleSQLPlusStmtType.G_C_SQLPLUS,
            OracleSQLPlusStmtSubType.G_S_SET_SPOOL,
            OracleSQLPlusStmtResultType.G_R_NONE));
      
      SetCommands.Add(
        "term",
        new OracleSQLPlusSQLCommand(
            OracleSQLPlusStmtType.G_C_SQLPLUS,
            OracleSQLPlusStmtSubType.G_S_SET_TERM,
            OracleSQLPlusStmtResultType.G_R_NONE));
      
      // "def" here gives G_S_SET_DEFINE, and "scan" below has its own G_S_SET_SCAN subtype.
      SetCommands.Add(
        "def",
        new OracleSQLPlusSQLCommand(
            OracleSQLPlusStmtType.G_C_SQLPLUS,
            OracleSQLPlusStmtSubType.G_S_SET_DEFINE,
            OracleSQLPlusStmtResultType.G_R_NONE));
      
      SetCommands.Add(
        "scan",
        new OracleSQLPlusSQLCommand(
            OracleSQLPlusStmtType.G_C_SQLPLUS,
            OracleSQLPlusStmtSubType.G_S_SET_SCAN,
            OracleSQLPlusStmtResultType.G_R_NONE));
      
      SetCommands.Add(
        "null",
        new OracleSQLPlusSQLCommand(
            OracleSQLPlusStmtType.G_C_SQLPLUS,
            OracleSQLPlusStmtSubType.G_S_SET_NULL,
            OracleSQLPlusStmtResultType.G_R_NONE));
      
      // "xquery" here gives G_S_SET_XQUERY under G_C_SQLPLUS. SpaceRequiredTokens types the same
      // word G_C_PLSQL with G_S_XQUERY.
      SetCommands.Add(
        "xquery",
        new OracleSQLPlusSQLCommand(
            OracleSQLPlusStmtType.G_C_SQLPLUS,
            OracleSQLPlusStmtSubType.G_S_SET_XQUERY,
            OracleSQLPlusStmtResultType.G_R_NONE));
      
      SetCommands.Add(
        "timi",
        new OracleSQLPlusSQLCommand(
            OracleSQLPlusStmtType.G_C_SQLPLUS,
            OracleSQLPlusStmtSubType.G_S_SET_TIMING,
            OracleSQLPlusStmtResultType.G_R_NONE));
      
      // "ti" gives G_S_SET_TIME, while "timi" above it gives G_S_SET_TIMING.
      SetCommands.Add(
        "ti",
        new OracleSQLPlusSQLCommand(
            OracleSQLPlusStmtType.G_C_SQLPLUS,
            OracleSQLPlusStmtSubType.G_S_SET_TIME,
            OracleSQLPlusStmtResultType.G_R_NONE));
      
      SetCommands.Add(
        "echo",
        new OracleSQLPlusSQLCommand(
            OracleSQLPlusStmtType.G_C_SQLPLUS,
            OracleSQLPlusStmtSubType.G_S_SET_ECHO,
            OracleSQLPlusStmtResultType.G_R_NONE));
      
      // The only SET option typed G_C_USERDEFINED. "createconn" in MultiToken is the only other
      // G_C_USERDEFINED entry in these tables.
      SetCommands.Add(
        "worksheetname",
        new OracleSQLPlusSQLCommand(
            OracleSQLPlusStmtType.G_C_USERDEFINED,
            OracleSQLPlusStmtSubType.G_S_SET_WORKSHEETNAME,
            OracleSQLPlusStmtResultType.G_R_NONE));

      // "pages" and "lin" give the page size and line size subtypes.
      SetCommands.Add(
        "pages",
        new OracleSQLPlusSQLCommand(
            OracleSQLPlusStmtType.G_C_SQLPLUS,
            OracleSQLPlusStmtSubType.G_S_SET_PAGESIZE,
            OracleSQLPlusStmtResultType.G_R_NONE));
      
      SetCommands.Add(
        "lin",
        new OracleSQLPlusSQLCommand(
            OracleSQLPlusStmtType.G_C_SQLPLUS,
            OracleSQLPlusStmtSubType.G_S_SET_LINESIZE,
            OracleSQLPlusStmtResultType.G_R_NONE));
      
      SetCommands.Add(
        "longc",
        new OracleSQLPlusSQLCommand(
            OracleSQLPlusStmtType.G_C_SQLPLUS,
            OracleSQLPlusStmtSubType.G_S_SET_LONGCHUNKSIZE,
            OracleSQLPlusStmtResultType.G_R_NONE));
      
      // "long" gives G_S_SET_LONG. "longc", added just before it, gives G_S_SET_LONGCHUNKSIZE.
      SetCommands.Add(
        "long",
        new OracleSQLPlusSQLCommand(
            OracleSQLPlusStmtType.G_C_SQLPLUS,
            OracleSQLPlusStmtSubType.G_S_SET_LONG,
            OracleSQLPlusStmtResultType.G_R_NONE));
      
      SetCommands.Add(
        "lobof",
        new OracleSQLPlusSQLCommand(
            OracleSQLPlusStmtType.G_C_SQLPLUS,
            OracleSQLPlusStmtSubType.G_S_SET_LOBOFFSET,
            OracleSQLPlusStmtResultType.G_R_NONE));
      
      SetCommands.Add(
        "colsep",
        new OracleSQLPlusSQLCommand(
            OracleSQLPlusStmtType.G_C_SQLPLUS,
            OracleSQLPlusStmtSubType.G_S_SET_COLSEP,
            OracleSQLPlusStmtResultType.G_R_NONE));
      
      SetCommands.Add(
        "heads",
        new OracleSQLPlusSQLCommand(
            OracleSQLPlusStmtType.G_C_SQLPLUS,
            OracleSQLPlusStmtSubType.G_S_SET_HEADINGSEP,
            OracleSQLPlusStmtResultType.G_R_NONE));
      
      // "hea" gives G_S_SET_HEADING. "heads", added just before it, gives G_S_SET_HEADINGSEP.
      SetCommands.Add(
        "hea",
        new OracleSQLPlusSQLCommand(
            OracleSQLPlusStmtType.G_C_SQLPLUS,
            OracleSQLPlusStmtSubType.G_S_SET_HEADING,
            OracleSQLPlusStmtResultType.G_R_NONE));
      
      SetCommands.Add(
        "wra",
        new OracleSQLPlusSQLCommand(
            OracleSQLPlusStmtType.G_C_SQLPLUS,
            OracleSQLPlusStmtSubType.G_S_SET_WRAP,
            OracleSQLPlusStmtResultType.G_R_NONE));
      
      SetCommands.Add(
        "numf",
        new OracleSQLPlusSQLCommand(
            OracleSQLPlusStmtType.G_C_SQLPLUS,
            OracleSQLPlusStmtSubType.G_S_SET_NUMBERFORMAT,
            OracleSQLPlusStmtResultType.G_R_NONE));
      
      // "num" gives G_S_SET_NUMBERWIDTH. "numf", added just before it, gives G_S_SET_NUMBERFORMAT.
      SetCommands.Add(
        "num",
        new OracleSQLPlusSQLCommand(
            OracleSQLPlusStmtType.G_C_SQLPLUS,
            OracleSQLPlusStmtSubType.G_S_SET_NUMBERWIDTH,
            OracleSQLPlusStmtResultType.G_R_NONE));
      
      SetCommands.Add(
        "exitc",
        new OracleSQLPlusSQLCommand(
            OracleSQLPlusStmtType.G_C_SQLPLUS,
            OracleSQLPlusStmtSubType.G_S_SET_EXITC,
            OracleSQLPlusStmtResultType.G_R_NONE));
      
      SetCommands.Add(
        "verify",
        new OracleSQLPlusSQLCommand(
            OracleSQLPlusStmtType.G_C_SQLPLUS,
            OracleSQLPlusStmtSubType.G_S_SET_VERIFY,
            OracleSQLPlusStmtResultType.G_R_NONE));
      
      // "sqlp" gives G_S_SET_SQLPROMPT. Several later keys also begin with "sql", such as
      // "sqlcase", "sqlbl", "sqlco" and "sqlnumber", each with its own subtype.
      SetCommands.Add(
        "sqlp",
        new OracleSQLPlusSQLCommand(
            OracleSQLPlusStmtType.G_C_SQLPLUS,
            OracleSQLPlusStmtSubType.G_S_SET_SQLPROMPT,
            OracleSQLPlusStmtResultType.G_R_NONE));
      
      SetCommands.Add(
        "recsepchar",
        new OracleSQLPlusSQLCommand(
            OracleSQLPlusStmtType.G_C_SQLPLUS,
            OracleSQLPlusStmtSubType.G_S_SET_RECSEPCHAR,
            OracleSQLPlusStmtResultType.G_R_NONE));
      
      // "recsep" gives G_S_SET_RECSEP. "recsepchar", added just before it, gives
      // G_S_SET_RECSEPCHAR.
      SetCommands.Add(
        "recsep",
        new OracleSQLPlusSQLCommand(
            OracleSQLPlusStmtType.G_C_SQLPLUS,
            OracleSQLPlusStmtSubType.G_S_SET_RECSEP,
            OracleSQLPlusStmtResultType.G_R_NONE));
      
      SetCommands.Add(
        "sqlcase",
        new OracleSQLPlusSQLCommand(
            OracleSQLPlusStmtType.G_C_SQLPLUS,
            OracleSQLPlusStmtSubType.G_S_SET_SQLCASE,
            OracleSQLPlusStmtResultType.G_R_NONE));
      
      SetCommands.Add(
        "suf",
        new OracleSQLPlusSQLCommand(
            OracleSQLPlusStmtType.G_C_SQLPLUS,
            OracleSQLPlusStmtSubType.G_S_SET_SUFFIX,
            OracleSQLPlusStmtResultType.G_R_NONE));
      
      // "escchar" gives G_S_SET_ESCCHAR, separate from the G_S_SET_ESCAPE given to "esc".
      SetCommands.Add(
        "escchar",
        new OracleSQLPlusSQLCommand(
            OracleSQLPlusStmtType.G_C_SQLPLUS,
            OracleSQLPlusStmtSubType.G_S_SET_ESCCHAR,
            OracleSQLPlusStmtResultType.G_R_NONE));
      
      // "show" here gives G_S_SET_SHOWMODE, unlike the SHOW command key in SpaceRequiredTokens.
      SetCommands.Add(
        "show",
        new OracleSQLPlusSQLCommand(
            OracleSQLPlusStmtType.G_C_SQLPLUS,
            OracleSQLPlusStmtSubType.G_S_SET_SHOWMODE,
            OracleSQLPlusStmtResultType.G_R_NONE));
      
      SetCommands.Add(
        "sqlbl",
        new OracleSQLPlusSQLCommand(
            OracleSQLPlusStmtType.G_C_SQLPLUS,
            OracleSQLPlusStmtSubType.G_S_SET_SQLBLANKLINES,
            OracleSQLPlusStmtResultType.G_R_NONE));
      
      // "sqlT" and "blo" are also the two keys of TerminatorTokens, where they map to
      // G_S_SQLTERMINATOR_CHAR and G_S_BLOCKTERMINATOR_CHAR. Renaming a key in only one of the two
      // tables leaves them unmatched.
      SetCommands.Add(
        "sqlT",
        new OracleSQLPlusSQLCommand(
            OracleSQLPlusStmtType.G_C_SQLPLUS,
            OracleSQLPlusStmtSubType.G_S_SET_SQLTERMINATOR,
            OracleSQLPlusStmtResultType.G_R_NONE));
      
      SetCommands.Add(
        "blo",
        new OracleSQLPlusSQLCommand(
            OracleSQLPlusStmtType.G_C_SQLPLUS,
            OracleSQLPlusStmtSubType.G_S_SET_BLOCKTERMINATOR,
            OracleSQLPlusStmtResultType.G_R_NONE));
      
      SetCommands.Add(
        "flagger",
        new OracleSQLPlusSQLCommand(
            OracleSQLPlusStmtType.G_C_SQLPLUS,
            OracleSQLPlusStmtSubType.G_S_SET_FLAGGER,
            OracleSQLPlusStmtResultType.G_R_NONE));
      
      // "con" gives G_S_SET_CONCAT. "constraint" and "constraints" at the top of the block begin
      // with it.
      SetCommands.Add(
        "con",
        new OracleSQLPlusSQLCommand(
            OracleSQLPlusStmtType.G_C_SQLPLUS,
            OracleSQLPlusStmtSubType.G_S_SET_CONCAT,
            OracleSQLPlusStmtResultType.G_R_NONE));
      
      SetCommands.Add(
        "errorl",
        new OracleSQLPlusSQLCommand(
            OracleSQLPlusStmtType.G_C_SQLPLUS,
            OracleSQLPlusStmtSubType.G_S_SET_ERRORLOGGING,
            OracleSQLPlusStmtResultType.G_R_NONE));
      
      // "describe" here gives G_S_SET_DESCRIBE, unlike the DESCRIBE command key in
      // SpaceRequiredTokens.
      SetCommands.Add(
        "describe",
        new OracleSQLPlusSQLCommand(
            OracleSQLPlusStmtType.G_C_SQLPLUS,
            OracleSQLPlusStmtSubType.G_S_SET_DESCRIBE,
            OracleSQLPlusStmtResultType.G_R_NONE));
      
      // "mark" gives G_S_SET_MARKUP.
      SetCommands.Add(
        "mark",
        new OracleSQLPlusSQLCommand(
            OracleSQLPlusStmtType.G_C_SQLPLUS,
            OracleSQLPlusStmtSubType.G_S_SET_MARKUP,
            OracleSQLPlusStmtResultType.G_R_NONE));
      
      SetCommands.Add(
        "xmloptimizationcheck",
        new OracleSQLPlusSQLCommand(
            OracleSQLPlusStmtType.G_C_SQLPLUS,
            OracleSQLPlusStmtSubType.G_S_SET_XMLOPTIMIZATIONCHECK,
            OracleSQLPlusStmtResultType.G_R_NONE));
      
      SetCommands.Add(
        "colinvisible",
        new OracleSQLPlusSQLCommand(
            OracleSQLPlusStmtType.G_C_SQLPLUS,
            OracleSQLPlusStmtSubType.G_S_SET_COLINVISIBLE,
            OracleSQLPlusStmtResultType.G_R_NONE));
      
      SetCommands.Add(
        "sqlnumber",
        new OracleSQLPlusSQLCommand(
            OracleSQLPlusStmtType.G_C_SQLPLUS,
            OracleSQLPlusStmtSubType.G_S_SET_SQLNUMBER,
            OracleSQLPlusStmtResultType.G_R_NONE));
      
      SetCommands.Add(
        "trims",
        new OracleSQLPlusSQLCommand(
            OracleSQLPlusStmtType.G_C_SQLPLUS,
            OracleSQLPlusStmtSubType.G_S_SET_TRIMS,
            OracleSQLPlusStmtResultType.G_R_NONE));
      
      // "trim" gives G_S_SET_TRIM. "trims", added just before it, gives G_S_SET_TRIMS.
      SetCommands.Add(
        "trim",
        new OracleSQLPlusSQLCommand(
            OracleSQLPlusStmtType.G_C_SQLPLUS,
            OracleSQLPlusStmtSubType.G_S_SET_TRIM,
            OracleSQLPlusStmtResultType.G_R_NONE));
      
      SetCommands.Add(
        "sqlco",
        new OracleSQLPlusSQLCommand(
            OracleSQLPlusStmtType.G_C_SQLPLUS,
            OracleSQLPlusStmtSubType.G_S_SET_SQLCONTINUE,
            OracleSQLPlusStmtResultType.G_R_NONE));
      
      SetCommands.Add(
        "underline",
        new OracleSQLPlusSQLCommand(
            OracleSQLPlusStmtType.G_C_SQLPLUS,
            OracleSQLPlusStmtSubType.G_S_SET_UNDERLINE,
            OracleSQLPlusStmtResultType.G_R_NONE));
      
      SetCommands.Add(
        "sqlpluscompatibility",
        new OracleSQLPlusSQLCommand(
            OracleSQLPlusStmtType.G_C_SQLPLUS,
            OracleSQLPlusStmtSubType.G_S_SET_SQLPLUSCOMPATIBILITY,
            OracleSQLPlusStmtResultType.G_R_NONE));
      
      SetCommands.Add(
        "instance",
        new OracleSQLPlusSQLCommand(
            OracleSQLPlusStmtType.G_C_SQLPLUS,
            OracleSQLPlusStmtSubType.G_S_SET_INSTANCE,
            OracleSQLPlusStmtResultType.G_R_NONE));
      
      SetCommands.Add(
        "newp",
        new OracleSQLPlusSQLCommand(
            OracleSQLPlusStmtType.G_C_SQLPLUS,
            OracleSQLPlusStmtSubType.G_S_SET_NEWPAGE,
            OracleSQLPlusStmtResultType.G_R_NONE));
      
      SetCommands.Add(
        "emb",
        new OracleSQLPlusSQLCommand(
            OracleSQLPlusStmtType.G_C_SQLPLUS,
            OracleSQLPlusStmtSubType.G_S_SET_EMBEDDED,
            OracleSQLPlusStmtResultType.G_R_NONE));
      
      SetCommands.Add(
        "sqlpre",
        new OracleSQLPlusSQLCommand(
            OracleSQLPlusStmtType.G_C_SQLPLUS,
            OracleSQLPlusStmtSubType.G_S_SET_SQLPREFIX,
            OracleSQLPlusStmtResultType.G_R_NONE));
      
      // "cmds" is the last SET option added and gives G_S_SET_CMDSEP.
      SetCommands.Add(
        "cmds",
        new OracleSQLPlusSQLCommand(
            OracleSQLPlusStmtType.G_C_SQLPLUS,
            OracleSQLPlusStmtSubType.G_S_SET_CMDSEP,
            OracleSQLPlusStmtResultType.G_R_NONE));


      // 空白が必要なトークン
      // space required tokens
      MultiToken = new OracleSQLPlusSQLCommandInstanceProvider();
      
      // "set" is the only MultiToken entry built as an OracleSQLPlusSQLCompoundCommand, typed
      // G_C_SQL with G_S_SET. HalfRecognizedMultiToken holds a plain "set" entry typed G_C_SQLPLUS
      // with G_S_SET_UNKNOWN.
      MultiToken.Add("set",
        new OracleSQLPlusSQLCompoundCommand(
          OracleSQLPlusStmtType.G_C_SQL,
          OracleSQLPlusStmtSubType.G_S_SET,
          OracleSQLPlusStmtResultType.G_R_NONE));

      // The remaining keys are CREATE statements written as their opening words joined with no
      // spaces. For example, "create or replace editionable package body" becomes
      // "createorreplaceeditionablepackagebody", which gives G_C_PLSQL with
      // G_S_CREATE_PACKAGE_BODY. This key and "createorreplacepackage" both give the header
      // subtype.
      MultiToken.Add("createorreplacepackageheader",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_PLSQL,
          OracleSQLPlusStmtSubType.G_S_CREATE_PACKAGE_HEADER,
          OracleSQLPlusStmtResultType.G_R_NONE));

      // A key that stops at "package" gives G_S_CREATE_PACKAGE_HEADER, while the same words
      // followed by "body" give G_S_CREATE_PACKAGE_BODY. The shorter key is a prefix of the longer
      // one.
      MultiToken.Add("createorreplacepackage",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_PLSQL,
          OracleSQLPlusStmtSubType.G_S_CREATE_PACKAGE_HEADER,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      MultiToken.Add("createorreplaceeditionablepackage",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_PLSQL,
          OracleSQLPlusStmtSubType.G_S_CREATE_PACKAGE_HEADER,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      MultiToken.Add("createorreplacenoneditionablepackage",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_PLSQL,
          OracleSQLPlusStmtSubType.G_S_CREATE_PACKAGE_HEADER,
          OracleSQLPlusStmtResultType.G_R_NONE));

      // The package header forms without "or replace": plain, editionable and noneditionable, all
      // giving G_S_CREATE_PACKAGE_HEADER.
      MultiToken.Add("createpackage",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_PLSQL,
          OracleSQLPlusStmtSubType.G_S_CREATE_PACKAGE_HEADER,
          OracleSQLPlusStmtResultType.G_R_NONE));

      MultiToken.Add("createeditionablepackage",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_PLSQL,
          OracleSQLPlusStmtSubType.G_S_CREATE_PACKAGE_HEADER,
          OracleSQLPlusStmtResultType.G_R_NONE));

      MultiToken.Add("createnoneditionablepackage",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_PLSQL,
          OracleSQLPlusStmtSubType.G_S_CREATE_PACKAGE_HEADER,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      // There are six package body keys in all: the "or replace" forms here and the plain forms
      // further down, each in plain, editionable and noneditionable variants.
      MultiToken.Add("createorreplacepackagebody",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_PLSQL,
          OracleSQLPlusStmtSubType.G_S_CREATE_PACKAGE_BODY,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      MultiToken.Add("createorreplaceeditionablepackagebody",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_PLSQL,
          OracleSQLPlusStmtSubType.G_S_CREATE_PACKAGE_BODY,
          OracleSQLPlusStmtResultType.G_R_NONE));

      MultiToken.Add("createorreplacenoneditionablepackagebody",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_PLSQL,
          OracleSQLPlusStmtSubType.G_S_CREATE_PACKAGE_BODY,
          OracleSQLPlusStmtResultType.G_R_NONE));

      // Procedure, trigger, function and type all follow one pattern. Each has three "or replace"
      // keys here (plain, editionable, noneditionable) and three matching keys without "or
      // replace" after "createpackagebody", six per kind.
      MultiToken.Add("createorreplaceprocedure",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_PLSQL,
          OracleSQLPlusStmtSubType.G_S_CREATE_PROCEDURE,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      MultiToken.Add("createorreplaceeditionableprocedure",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_PLSQL,
          OracleSQLPlusStmtSubType.G_S_CREATE_PROCEDURE,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      MultiToken.Add("createorreplacenoneditionableprocedure",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_PLSQL,
          OracleSQLPlusStmtSubType.G_S_CREATE_PROCEDURE,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      MultiToken.Add("createorreplacetrigger",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_PLSQL,
          OracleSQLPlusStmtSubType.G_S_CREATE_TRIGGER,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      MultiToken.Add("createorreplaceeditionabletrigger",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_PLSQL,
          OracleSQLPlusStmtSubType.G_S_CREATE_TRIGGER,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      MultiToken.Add("createorreplacenoneditionabletrigger",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_PLSQL,
          OracleSQLPlusStmtSubType.G_S_CREATE_TRIGGER,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      MultiToken.Add("createorreplacefunction",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_PLSQL,
          OracleSQLPlusStmtSubType.G_S_CREATE_FUNCTION ,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      MultiToken.Add("createorreplaceeditionablefunction",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_PLSQL,
          OracleSQLPlusStmtSubType.G_S_CREATE_FUNCTION, 
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      MultiToken.Add("createorreplacenoneditionablefunction",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_PLSQL,
          OracleSQLPlusStmtSubType.G_S_CREATE_FUNCTION, 
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      MultiToken.Add("createorreplacetype",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_PLSQL,
          OracleSQLPlusStmtSubType.G_S_CREATE_TYPE,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      MultiToken.Add("createorreplaceeditionabletype",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_PLSQL,
          OracleSQLPlusStmtSubType.G_S_CREATE_TYPE,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      MultiToken.Add("createorreplacenoneditionabletype",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_PLSQL,
          OracleSQLPlusStmtSubType.G_S_CREATE_TYPE,
          OracleSQLPlusStmtResultType.G_R_NONE));

      // "createpackageheader" is a second header key alongside "createpackage"; neither has "or
      // replace".
      MultiToken.Add("createpackageheader",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_PLSQL,
          OracleSQLPlusStmtSubType.G_S_CREATE_PACKAGE_HEADER,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      MultiToken.Add("createpackagebody",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_PLSQL,
          OracleSQLPlusStmtSubType.G_S_CREATE_PACKAGE_BODY,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      MultiToken.Add("createeditionablepackagebody",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_PLSQL,
          OracleSQLPlusStmtSubType.G_S_CREATE_PACKAGE_BODY,
          OracleSQLPlusStmtResultType.G_R_NONE));

      MultiToken.Add("createnoneditionablepackagebody",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_PLSQL,
          OracleSQLPlusStmtSubType.G_S_CREATE_PACKAGE_BODY,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      MultiToken.Add("createprocedure",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_PLSQL,
          OracleSQLPlusStmtSubType.G_S_CREATE_PROCEDURE,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      MultiToken.Add("createeditionableprocedure",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_PLSQL,
          OracleSQLPlusStmtSubType.G_S_CREATE_PROCEDURE,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      MultiToken.Add("createnoneditionableprocedure",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_PLSQL,
          OracleSQLPlusStmtSubType.G_S_CREATE_PROCEDURE,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      MultiToken.Add("createtrigger",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_PLSQL,
          OracleSQLPlusStmtSubType.G_S_CREATE_TRIGGER,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      MultiToken.Add("createeditionabletrigger",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_PLSQL,
          OracleSQLPlusStmtSubType.G_S_CREATE_TRIGGER,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      MultiToken.Add("createnoneditionabletrigger",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_PLSQL,
          OracleSQLPlusStmtSubType.G_S_CREATE_TRIGGER,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      MultiToken.Add("createfunction",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_PLSQL,
          OracleSQLPlusStmtSubType.G_S_CREATE_FUNCTION ,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      MultiToken.Add("createeditionablefunction",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_PLSQL,
          OracleSQLPlusStmtSubType.G_S_CREATE_FUNCTION, 
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      MultiToken.Add("createnoneditionablefunction",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_PLSQL,
          OracleSQLPlusStmtSubType.G_S_CREATE_FUNCTION, 
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      MultiToken.Add("createtype",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_PLSQL,
          OracleSQLPlusStmtSubType.G_S_CREATE_TYPE,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      MultiToken.Add("createeditionabletype",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_PLSQL,
          OracleSQLPlusStmtSubType.G_S_CREATE_TYPE,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      MultiToken.Add("createnoneditionabletype",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_PLSQL,
          OracleSQLPlusStmtSubType.G_S_CREATE_TYPE,
          OracleSQLPlusStmtResultType.G_R_NONE));

      // The six library keys list the forms without "or replace" first, then the "or replace"
      // ones. All give G_S_CREATE_LIBRARY under G_C_PLSQL.
      MultiToken.Add("createlibrary",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_PLSQL,
          OracleSQLPlusStmtSubType.G_S_CREATE_LIBRARY,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      MultiToken.Add("createeditionablelibrary",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_PLSQL,
          OracleSQLPlusStmtSubType.G_S_CREATE_LIBRARY,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      MultiToken.Add("createnoneditionablelibrary",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_PLSQL,
          OracleSQLPlusStmtSubType.G_S_CREATE_LIBRARY,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      MultiToken.Add("createorreplacelibrary",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_PLSQL,
          OracleSQLPlusStmtSubType.G_S_CREATE_LIBRARY,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      MultiToken.Add("createorreplaceeditionablelibrary",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_PLSQL,
          OracleSQLPlusStmtSubType.G_S_CREATE_LIBRARY,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      MultiToken.Add("createorreplacenoneditionablelibrary",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_PLSQL,
          OracleSQLPlusStmtSubType.G_S_CREATE_LIBRARY,
          OracleSQLPlusStmtResultType.G_R_NONE));

      // "createtable" is the only table key and has no "or replace" or editionable form. Like the
      // database link and database keys that follow, it is typed G_C_SQL, not G_C_PLSQL.
      MultiToken.Add("createtable",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQL,
          OracleSQLPlusStmtSubType.G_S_CREATE_TABLE,
          OracleSQLPlusStmtResultType.G_R_NONE));

      MultiToken.Add("createsharedpublicdatabaselink ",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQL,
          OracleSQLPlusStmtSubType.G_S_CREATE_DATABASE_LINK,
          OracleSQLPlusStmtResultType.G_R_NONE));

      // "createpublicdatabaselink" and "createdatabaselink" give G_S_CREATE_DATABASE_LINK, the
      // same subtype as the shared public form above.
      MultiToken.Add("createpublicdatabaselink",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQL,
          OracleSQLPlusStmtSubType.G_S_CREATE_DATABASE_LINK,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      MultiToken.Add("createdatabaselink",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQL,
          OracleSQLPlusStmtSubType.G_S_CREATE_DATABASE_LINK,
          OracleSQLPlusStmtResultType.G_R_NONE));

      // "createdatabase" is a prefix of "createdatabaselink" but gives its own subtype,
      // G_S_CREATE_DATABASE.
      MultiToken.Add("createdatabase",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQL,
          OracleSQLPlusStmtSubType.G_S_CREATE_DATABASE,
          OracleSQLPlusStmtResultType.G_R_NONE));

      MultiToken.Add(CREATE_UNKNOWN,
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQL,
          OracleSQLPlusStmtSubType.G_S_CREATE_UNKNOWN,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      // All twelve Java keys give G_C_PLSQL with G_S_CREATE_JAVA. They cover every combination of
      // optional "or replace", optional "and resolve" or "and compile", and optional "noforce" (2
      // × 3 × 2 = 12). For example, "create or replace and compile noforce java" becomes
      // "createorreplaceandcompilenoforcejava". Java has no editionable forms here.
      MultiToken.Add("createjava",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_PLSQL,
          OracleSQLPlusStmtSubType.G_S_CREATE_JAVA,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      MultiToken.Add("createorreplacejava",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_PLSQL,
          OracleSQLPlusStmtSubType.G_S_CREATE_JAVA,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      MultiToken.Add("createnoforcejava",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_PLSQL,
          OracleSQLPlusStmtSubType.G_S_CREATE_JAVA,
          OracleSQLPlusStmtResultType.G_R_NONE));

      MultiToken.Add("createorreplacenoforcejava",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_PLSQL,
          OracleSQLPlusStmtSubType.G_S_CREATE_JAVA,
          OracleSQLPlusStmtResultType.G_R_NONE));

      MultiToken.Add("createorreplaceandresolvejava",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_PLSQL,
          OracleSQLPlusStmtSubType.G_S_CREATE_JAVA,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      MultiToken.Add("createorreplaceandcompilejava",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_PLSQL,
          OracleSQLPlusStmtSubType.G_S_CREATE_JAVA,
          OracleSQLPlusStmtResultType.G_R_NONE));
          
      MultiToken.Add("createorreplaceandresolvenoforcejava",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_PLSQL,
          OracleSQLPlusStmtSubType.G_S_CREATE_JAVA,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      MultiToken.Add("createorreplaceandcompilenoforcejava",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_PLSQL,
          OracleSQLPlusStmtSubType.G_S_CREATE_JAVA,
          OracleSQLPlusStmtResultType.G_R_NONE));

      MultiToken.Add("createandresolvejava",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_PLSQL,
          OracleSQLPlusStmtSubType.G_S_CREATE_JAVA,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      MultiToken.Add("createandcompilejava",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_PLSQL,
          OracleSQLPlusStmtSubType.G_S_CREATE_JAVA,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      MultiToken.Add("createandresolvenoforcejava",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_PLSQL,
          OracleSQLPlusStmtSubType.G_S_CREATE_JAVA,
          OracleSQLPlusStmtResultType.G_R_NONE));
      
      MultiToken.Add("createandcompilenoforcejava",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_PLSQL,
          OracleSQLPlusStmtSubType.G_S_CREATE_JAVA,
          OracleSQLPlusStmtResultType.G_R_NONE));

      // "createconn" is typed G_C_USERDEFINED with G_S_CREATE_CONN. It is the only create key
      // outside G_C_SQL and G_C_PLSQL.
      MultiToken.Add("createconn",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_USERDEFINED,
          OracleSQLPlusStmtSubType.G_S_CREATE_CONN,
          OracleSQLPlusStmtResultType.G_R_NONE));


      // Every MultiToken key either is "set" or starts with "create". This table holds exactly
      // those two first words, each mapped to an UNKNOWN subtype, so the first word alone has a
      // classification of its own.
      HalfRecognizedMultiToken = new OracleSQLPlusSQLCommandInstanceProvider();
      // Same triple as the CREATE_UNKNOWN entry in MultiToken.
      HalfRecognizedMultiToken.Add("create",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQL,
          OracleSQLPlusStmtSubType.G_S_CREATE_UNKNOWN,
          OracleSQLPlusStmtResultType.G_R_NONE));
      // Unlike the compound "set" entry in MultiToken, which is G_C_SQL with G_S_SET, this one is
      // G_C_SQLPLUS with G_S_SET_UNKNOWN.
      HalfRecognizedMultiToken.Add("set",
        new OracleSQLPlusSQLCommand(
          OracleSQLPlusStmtType.G_C_SQLPLUS,
          OracleSQLPlusStmtSubType.G_S_SET_UNKNOWN,
          OracleSQLPlusStmtResultType.G_R_NONE));

      // Holds the two SET option keys "sqlT" and "blo" again. Here they map to subtypes for the
      // terminator characters themselves, not to the SET_ subtypes that SetCommands gives them.
      TerminatorTokens = new OracleSQLPlusSQLCommandInstanceProvider();
      TerminatorTokens.Add("sqlT",
                           new OracleSQLPlusSQLCommand(
                               OracleSQLPlusStmtType.G_C_SQLPLUS,
                               OracleSQLPlusStmtSubType.G_S_SQLTERMINATOR_CHAR,
                               OracleSQLPlusStmtResultType.G_R_NONE));

      // Pairs with the "." entry in NoSpaceRequiredTokens, which gives G_S_BLOCKTERMINATOR, while
      // this entry gives G_S_BLOCKTERMINATOR_CHAR.
      TerminatorTokens.Add("blo",
                           new OracleSQLPlusSQLCommand(
                               OracleSQLPlusStmtType.G_C_SQLPLUS,
                               OracleSQLPlusStmtSubType.G_S_BLOCKTERMINATOR_CHAR,
                               OracleSQLPlusStmtResultType.G_R_NONE));
    }
  
    /// <summary>
    /// These fields are declared after the static constructor but are assigned only inside it.
    /// Because they are readonly, none can be pointed at another provider afterwards, though that
    /// does not fix what each provider holds.
    /// </summary>
    internal static readonly OracleSQLPlusSQLCommandInstanceProvider NoSpaceRequiredTokens;
    internal static readonly OracleSQLPlusSQLCommandInstanceProvider HintTokens;
    internal static readonly OracleSQLPlusSQLCommandInstanceProvider SpaceRequiredTokens;
    /// <summary>
    /// The only field of the ordered provider type. The other six fields all use
    /// OracleSQLPlusSQLCommandInstanceProvider.
    /// </summary>
    internal static readonly OrderedSQLCommandInstanceProvider   SetCommands;
    /// <summary>
    /// Holds an OracleSQLPlusSQLCompoundCommand for "set" alongside plain OracleSQLPlusSQLCommand
    /// entries, so code reading it meets both types.
    /// </summary>
    internal static readonly OracleSQLPlusSQLCommandInstanceProvider MultiToken;
    internal static readonly OracleSQLPlusSQLCommandInstanceProvider HalfRecognizedMultiToken;
    internal static readonly OracleSQLPlusSQLCommandInstanceProvider TerminatorTokens;
  }
}
