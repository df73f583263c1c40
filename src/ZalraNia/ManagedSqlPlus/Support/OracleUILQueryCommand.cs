/*
 * Builds and runs explain plans, and classifies statement text by its tokens. GetExecutionPlan
 * drives the plan path. CleanPlanData deletes earlier rows for the statement id on older servers.
 * CreateExecutionPlan runs EXPLAIN PLAN tagged 'STMTID<n>'. FetchExecutionPlanData reads the rows
 * either as a hierarchical column query or as DBMS_XPLAN text. The rows are then cleaned again.
 * Each step reuses one DbCommand by overwriting its CommandText. GetCommandType maps the first
 * token to a QueryType, which also decides whether an explain plan is supported.
 * CheckValidityOfDescCommand splits a desc or describe command into schema and object names.
 */
using Oracle.Management.Omo;
using ZalraNia.Localization;
using ZalraNia.Services;
using ZalraNia.Infrastructure;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;
using Oracle.Tools.Shared.Stackparser;
using OracleUILQueryCommandType = Oracle.Tools.Shared.Stackparser.QueryType;

namespace ZalraNia.ManagedSqlPlus.Support
{
    /// <summary>
    /// This is a class for running queries
    /// </summary>
    public class OracleUILQueryCommand
    {
        #region Constant
        /// <summary>
        /// The two spellings of the describe command; they are compared against lowercased first
        /// tokens.
        /// </summary>
        private const string m_strDesc1 = "desc";
        private const string m_strDesc2 = "describe";
        private const string m_strDoubleQuote = "\"";
        private const string m_strSelect = "select";
        private const string m_strWith = "with";
        internal const string m_strDataTableName = "TableData";
        /// <summary>
        /// Fetch size also used for every field read from a ref cursor in OracleUILParameter.
        /// </summary>
        public const int MaxFetchSize = 4000;
        internal const string m_strHeaderRowNum = "ROW NO.";
        #endregion

        private static int g_explainPlanStmtId = 1;

        /// <summary>
        /// Plan rows are deleted only on servers at Ora9iR2 or older, and for newer versions this
        /// method does nothing. A failed delete is logged and swallowed, so the plan run continues.
        /// </summary>
        private static void CleanPlanData(DatabaseVersion dbVersion, DbCommand cmd, int explainPlanStmtId)
        {
            if (dbVersion <= DatabaseVersion.Ora9iR2)
            {
                string strSql = string.Empty;
                // For id 7 this yields DELETE FROM PLAN_TABLE WHERE STATEMENT_ID = 'STMTID7',
                // which matches the tag that CreateExecutionPlan writes.
                strSql = string.Format("DELETE FROM {0} WHERE {1} = 'STMTID{2}'",
                    PlanTableDDF.TABLE_NAME,
                    PlanTableDDF.STATEMENT_ID,
                    explainPlanStmtId.ToString());

                cmd.CommandText = strSql;
                try
                {
                    cmd.ExecuteNonQuery();
                }
                catch (Exception generalException)
                {
                    Logger.Log(generalException);
                    Logger.Error("OracleUILQueryCommand.ExecuteExplainPlanUsingDataSet"
                    + "Exception when cleaning up Explain Plan table in an Oracle 9.2.x or earlier versions of database. ");
                }
            }
        }
        
        /// <summary>
        /// Loads the plan into ds under strDataTableName and marks the DataSet case-sensitive. The
        /// formatted flag selects the DBMS_XPLAN.DISPLAY text instead of the column query built
        /// from the plan table.
        /// </summary>
        private static DataSet FetchExecutionPlanData(
            DatabaseVersion dbVersion, 
            DbProvider dbProvider,
            DbCommand cmd, DataSet ds, 
            int explainPlanStmtId,
            string strDataTableName,
            bool formatted = false)
        {
            String txtSql = "SELECT * FROM table(DBMS_XPLAN.DISPLAY)";

            string fetchSql = !formatted ? GetFetchExecutionPlanQuery(dbVersion, explainPlanStmtId) : txtSql;
            cmd.CommandText = fetchSql;

            DbDataAdapter da = dbProvider.CreateDbProviderDataAdapter(cmd); // Creating Oracle Data adapter
            da.FillSchema(ds, SchemaType.Source);
            da.Fill(ds, strDataTableName); // Filling the table Data

            // Make the dataset Case sensitive.
            ds.CaseSensitive = true;
           
            return ds;
        }

        /// <summary>
        /// Gets the sql to fetch explain plan from plan table
        /// </summary>
        /// <param name="dbVersion">Oracle server version</param>
        /// <param name="explainPlanStmtId">Explain plan statement id to obtain data for</param>
        /// <returns>Sql query to fetch plan table data as text</returns>
        private static String GetFetchExecutionPlanQuery(DatabaseVersion dbVersion, int explainPlanStmtId)
        {
            // Produces a tree-ordered query. For id 3 on a version below Ora9iR1 it reads: SELECT
            // ID,PARENT_ID,OPERATION||' '||OPTIONS||' '||OBJECT_NAME
            // OPERATION,OPTIMIZER,COST,CARDINALITY,BYTES,PARTITION_START,PARTITION_STOP FROM
            // PLAN_TABLE CONNECT BY prior ID=PARENT_ID AND prior STATEMENT_ID=STATEMENT_ID START
            // WITH ID = 0 AND STATEMENT_ID = 'STMTID3' ORDER BY ID
            StringBuilder fetchPlanSqlBuilder = new StringBuilder();
            
            fetchPlanSqlBuilder.Append("SELECT");
            fetchPlanSqlBuilder.Append(" ");
            fetchPlanSqlBuilder.Append(PlanTableDDF.ID);                            // ID
            fetchPlanSqlBuilder.Append(",");
            fetchPlanSqlBuilder.Append(PlanTableDDF.PARENT_ID);
            fetchPlanSqlBuilder.Append(",");
            fetchPlanSqlBuilder.Append(PlanTableDDF.OPERATION);
            // Operation, options and object name are joined with single spaces into one column
            // aliased OPERATION.
            fetchPlanSqlBuilder.Append("||' '||");
            fetchPlanSqlBuilder.Append(PlanTableDDF.OPTIONS);
            fetchPlanSqlBuilder.Append("||' '||");
            fetchPlanSqlBuilder.Append(PlanTableDDF.OBJECT_NAME);
            fetchPlanSqlBuilder.Append(" ");
            fetchPlanSqlBuilder.Append("OPERATION");                                // OPERATION
            fetchPlanSqlBuilder.Append(",");
            fetchPlanSqlBuilder.Append(PlanTableDDF.OPTIMIZER);                     // OPTIMIZER
            fetchPlanSqlBuilder.Append(",");
            fetchPlanSqlBuilder.Append(PlanTableDDF.COST);                          // COST
            fetchPlanSqlBuilder.Append(",");
            fetchPlanSqlBuilder.Append(PlanTableDDF.CARDINALITY);                   // CARDINALITY
            fetchPlanSqlBuilder.Append(",");
            fetchPlanSqlBuilder.Append(PlanTableDDF.BYTES);                         // BYTES
            fetchPlanSqlBuilder.Append(",");
            fetchPlanSqlBuilder.Append(PlanTableDDF.PARTITION_START);               // PARTITION_START
            fetchPlanSqlBuilder.Append(",");
            fetchPlanSqlBuilder.Append(PlanTableDDF.PARTITION_STOP);                // PARTITION_STOP           

            // These columns are only supported in Oracle 9.0 and higher...
            if (dbVersion >= DatabaseVersion.Ora9iR1)
            {
                // From Ora9iR1 on, four cost and predicate columns are appended, and from Ora10g
                // on TIME as well, so the number of result columns depends on the server version.
                fetchPlanSqlBuilder.Append(",");
                fetchPlanSqlBuilder.Append(PlanTableDDF.CPU_COST);
                fetchPlanSqlBuilder.Append(",");
                fetchPlanSqlBuilder.Append(PlanTableDDF.IO_COST);
                fetchPlanSqlBuilder.Append(",");
                fetchPlanSqlBuilder.Append(PlanTableDDF.ACCESS_PREDICATES);
                fetchPlanSqlBuilder.Append(",");
                fetchPlanSqlBuilder.Append(PlanTableDDF.FILTER_PREDICATES);
            }

            if (dbVersion >= DatabaseVersion.Ora10g)
            {
                fetchPlanSqlBuilder.Append(",");
                fetchPlanSqlBuilder.Append(PlanTableDDF.TIME);
            }

            fetchPlanSqlBuilder.Append(" ");
            fetchPlanSqlBuilder.Append("FROM");
            fetchPlanSqlBuilder.Append(" ");
            fetchPlanSqlBuilder.Append(PlanTableDDF.TABLE_NAME);
            fetchPlanSqlBuilder.Append(" ");
            // CONNECT BY walks from the root step with ID 0 down through PARENT_ID links while
            // staying on the same statement id, and START WITH picks the root carrying this
            // statement's tag.
            fetchPlanSqlBuilder.Append("CONNECT BY prior");
            fetchPlanSqlBuilder.Append(" ");
            fetchPlanSqlBuilder.Append(PlanTableDDF.ID);
            fetchPlanSqlBuilder.Append("=");
            fetchPlanSqlBuilder.Append(PlanTableDDF.PARENT_ID);
            fetchPlanSqlBuilder.Append(" ");
            fetchPlanSqlBuilder.Append("AND prior");
            fetchPlanSqlBuilder.Append(" ");
            fetchPlanSqlBuilder.Append(PlanTableDDF.STATEMENT_ID);
            fetchPlanSqlBuilder.Append("=");
            fetchPlanSqlBuilder.Append(PlanTableDDF.STATEMENT_ID);
            fetchPlanSqlBuilder.Append(" ");
            fetchPlanSqlBuilder.Append("START WITH");
            fetchPlanSqlBuilder.Append(" ");
            fetchPlanSqlBuilder.Append(PlanTableDDF.ID);
            fetchPlanSqlBuilder.Append(" = 0");
            fetchPlanSqlBuilder.Append(" ");
            fetchPlanSqlBuilder.Append("AND");
            fetchPlanSqlBuilder.Append(" ");
            fetchPlanSqlBuilder.Append(PlanTableDDF.STATEMENT_ID);
            fetchPlanSqlBuilder.Append(" = 'STMTID");
            fetchPlanSqlBuilder.Append(explainPlanStmtId.ToString());
            fetchPlanSqlBuilder.Append("'");
            fetchPlanSqlBuilder.Append(" ");
            fetchPlanSqlBuilder.Append("ORDER BY");
            fetchPlanSqlBuilder.Append(" ");
            fetchPlanSqlBuilder.Append(PlanTableDDF.ID);

            return fetchPlanSqlBuilder.ToString();
        }

        /// <summary>
        /// Tags the plan rows with 'STMTID&lt;n&gt;' so that cleanup and fetch can find them.
        /// queryText is appended exactly as given, and any database error propagates to the caller.
        /// </summary>
        private static void CreateExecutionPlan(string queryText, DbCommand cmd, int explainPlanStmtId)
        {
            StringBuilder sb = new StringBuilder();
            
            sb.Append("Explain Plan set statement_id = 'STMTID");
            sb.Append(explainPlanStmtId.ToString());
            sb.Append("' for ");
            sb.Append(queryText);
            cmd.CommandText = sb.ToString();
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Executes explain plan and gets results in the form of a dataset.
        /// </summary>
        /// <param name="queryText">Text for which plan has to be obtained</param>
        /// <param name="dbVersion">Oracle server version</param>
        /// <param name="explainPlanStmtId">Statement id to identify the plan for the query</param>
        /// <returns>Explain plan as a dataset</returns>
        public static DataSet GetExecutionPlan(
            string queryText, 
            DatabaseVersion dbVersion,
            DbProvider dbProvider,
            DbCommand cmd, 
            int explainPlanStmtId,
            bool formatted = false)
        {
            // The steps run in a fixed order on the same cmd: clean, explain, fetch, clean. If
            // explain or fetch throws, the trailing cleanup does not run.
            DataSet retPlanData = new DataSet();
            // Clean old plan data
            CleanPlanData(dbVersion, cmd, explainPlanStmtId);
            // Create this explain plan
            CreateExecutionPlan(queryText, cmd, explainPlanStmtId);
            // Fetch the plan data
            using (DataSet planData = new DataSet())
            {
                FetchExecutionPlanData(dbVersion, dbProvider, cmd, planData, explainPlanStmtId, m_strDataTableName, formatted);
                retPlanData = planData;
            }

            // On older servers this removes the rows just read, so the next run with the same id
            // starts from an empty plan.
            CleanPlanData(dbVersion, cmd, explainPlanStmtId);
            return retPlanData;
        }

        /// <summary>
        /// inList must hold at least one token. Returns an empty list unless the first token is
        /// desc or describe. Otherwise it returns that token, followed by the tokens from the first
        /// non-whitespace one after it through the last one before any trailing whitespace and
        /// semicolons; whitespace inside that span is kept. For "desc emp ;" the result is desc,
        /// emp. Two or more trailing semicolons, as in "desc emp;;", give an empty list, which
        /// callers treat as invalid.
        /// </summary>
        internal static List<LexerToken> PreProcessTokenList(List<LexerToken> inList)
        {
            // Why did we do this preprocessing? To remove repetitions.. This is simply removing 
            // extraneous semicolons.
            List<LexerToken> tokList = new List<LexerToken>();
            string firstWord = inList[0].content.Trim().ToLower();
            if ((firstWord != m_strDesc1) && (firstWord != m_strDesc2))
            {
                return tokList;                
            }
            else
            {
                tokList.Add(inList[0]);   // copies desc|describe token
                int beginIndex = 1;
                for (; beginIndex < inList.Count; beginIndex++)
                {
                    if (inList[beginIndex].type != Token.WS)
                    {
                        break;
                    }
                }
                int endIndex = inList.Count - 1; 
                int commaCount = 0;
                // Walks backward from the end over whitespace and ';' operator tokens, counting
                // the semicolons, and stops at the first token of any other kind.
                for (; endIndex >= beginIndex; )
                {
                    if (inList[endIndex].type == Token.WS)
                    {
                        endIndex--;
                        continue;
                    }
                    if ((inList[endIndex].type == Token.OPERATION) && inList[endIndex].content.Equals(";"))
                    {
                        endIndex--;
                        commaCount++;
                    }
                    else
                    {
                        break;
                    }
                }
                if (commaCount > 1)
                {
                    tokList.Clear();
                    return tokList;
                }
                for (; beginIndex <= endIndex; beginIndex++)
                {
                    tokList.Add(inList[beginIndex]);
                }
            }
            return tokList;
        }

        /// <summary>
        /// Null is invalid. A double-quoted token must start and end with a quote and be longer
        /// than one character, so a lone quote fails. Any other kind of token is valid.
        /// </summary>
        internal static bool IsValidToken(LexerToken token)
        {
            if (token == null)
            {
                return false;
            }
            if (token.type == Token.DQUOTED_STRING)
            {
                if (token.content.StartsWith(m_strDoubleQuote) &&
                    token.content.EndsWith(m_strDoubleQuote) &&
                    (token.content.Length > 1))
                {
                    return true;
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the type of a query
        /// </summary>
        /// <param name="query">query string</param>
        /// <returns>OracleUILQueryCommandType</returns>
        internal static OracleUILQueryCommandType GetCommandType(string query)
        {
            // Defaults to Other when the text has no tokens or the first token matches no rule.
            // Block statements are tested first: CREATE gives PlsqlBlock and anything else
            // AnonymousPlSqlBlock. Then come @, desc or describe, select or with, an opening brace
            // followed by select, then insert, update, delete, and finally a leading line comment.
            OracleUILQueryCommandType type = OracleUILQueryCommandType.Other;
            List<Oracle.Tools.Shared.Stackparser.LexerToken> tokens = Oracle.Tools.Shared.Stackparser.LexerToken.parse(query, true);
            int tokenCount = tokens.Count;
            if (tokenCount > 0)
            {
                string tokenContent = tokens[0].content.ToLower();
                if (Oracle.Tools.Shared.Stackparser.StackParser.IsBlockStatement(0, tokenCount - 1, tokens))
                {
                    if (tokenContent.Equals("CREATE", StringComparison.OrdinalIgnoreCase))
                    {
                        type = OracleUILQueryCommandType.PlsqlBlock;
                    }
                    else
                    {
                        type = OracleUILQueryCommandType.AnonymousPlSqlBlock;
                    }
                }
                else if (tokenContent.Equals("@"))
                {
                    type = OracleUILQueryCommandType.At;
                }
                else if (tokenContent.Equals(m_strDesc1) || tokenContent.Equals(m_strDesc2))
                {
                    type = OracleUILQueryCommandType.Desc;
                }
                else if (tokenContent.Equals(m_strSelect) ||
                            (tokenContent.Equals(StackParser.m_strOpenBrace) && (tokenCount > 1 && tokens[1].content.ToLower().Equals(m_strSelect))) ||
                            tokenContent.Equals(m_strWith)
                        )
                {
                    type = OracleUILQueryCommandType.Select;
                }
                else if (tokenContent.Equals(Oracle.Tools.Shared.Stackparser.LazyNode.m_strInsert))
                {
                    type = OracleUILQueryCommandType.Insert;
                }
                else if (tokenContent.Equals(Oracle.Tools.Shared.Stackparser.LazyNode.m_strUpdate))
                {
                    type = OracleUILQueryCommandType.Update;
                }
                else if (tokenContent.Equals(Oracle.Tools.Shared.Stackparser.LazyNode.m_strDelete))
                {
                    type = OracleUILQueryCommandType.Delete;
                }
                else if (tokens[0].type == Token.LINE_COMMENT)
                {
                    type = OracleUILQueryCommandType.Comment;
                }

            }
            return type;
        }

        /// <summary>
        /// Only Select, Insert, Update and Delete can be explained; queryText itself is not
        /// examined here.
        /// </summary>
        private static bool IsExplainPlanSupported(string queryText, OracleUILQueryCommandType cmdType)
        {

            bool result = false;
            switch (cmdType)
            {
                case OracleUILQueryCommandType.Select:
                case OracleUILQueryCommandType.Insert:
                case OracleUILQueryCommandType.Update:
                case OracleUILQueryCommandType.Delete:

                    {
                        result = true;
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
            return result;
        }

        /// <summary>
        /// Tells if a query can be explain-plan'ed or not
        /// </summary>
        /// <param name="queryText">Query text</param>
        /// <returns>If a query can be explain-planed or not</returns>
        public static bool IsExplainPlanSupported(string queryText)
        {
            // Classifies the text with GetCommandType first, so "desc emp", classified as Desc, is
            // reported as not supported.
            OracleUILQueryCommandType type = GetCommandType(queryText);
            return IsExplainPlanSupported(queryText, type);
        }
        /// <summary>
        /// Checks if the desc command input string is var or not.
        /// If it is valid, retrieves the segment names
        /// If invalid returns false, and sets the error msg.
        /// </summary>
        /// <param name="query">Sql query to check</param>
        /// <param name="errorMesg">Returned valid error msg if the query is not valid/</param>
        /// <param name="schemaName">schema segment</param>
        /// <param name="objectName">object segment</param>
        /// <param name="dblink">dblink/alias segment</param>
        /// <returns>If the query is valid or not</returns>

        public static bool CheckValidityOfDescCommand(
            string query,
            out string schemaName,
            out string objectName,
            out string dblink,
            out string errorMesg)
        {
            // All outputs start empty and errorMesg starts as the usage text, so each false return
            // reports usage unless a branch replaces it.
            schemaName = string.Empty;
            objectName = string.Empty;
            dblink = string.Empty;

            errorMesg = LocalizedResources.MsgDescUsage;


            if (string.IsNullOrEmpty(query))
            {
                return false;
            }
            List<LexerToken> tokList = LexerToken.ParseWithSpacesWithoutComments(query.Trim());
            if (tokList.Count == 0)
            {
                return false;
            }
            // After this step the list holds the desc token followed by the name tokens; an empty
            // list means the text was not a describe command or had repeated trailing semicolons.
            tokList = PreProcessTokenList(tokList);
            if (tokList.Count == 0)
            {
                return false;
            }
            // Two shapes are accepted after the desc token: a single name, where "desc emp" gives
            // objectName emp, and name.name, where "desc scott.emp" gives schemaName scott and
            // objectName emp. Positions count every token kept by PreProcessTokenList, including
            // any whitespace between the name parts.
            if (tokList.Count > 1 && IsValidToken(tokList[1]))
            {
                if (tokList.Count > 2)
                {
                    if (tokList[2].content.Equals(".") &&
                        tokList.Count > 3 && IsValidToken(tokList[3]) )
                    {
                        if (tokList.Count > 4)
                        {
                            if (tokList[4].content.Equals("@") &&
                                tokList.Count > 5 && IsValidToken(tokList[5]))
                            {
                                // name.name@name with nothing after it is rejected with the
                                // message that db links are not supported in desc. Extra tokens
                                // after the link, or anything other than @name after name.name,
                                // leave the usage message.
                                if (tokList.Count > 6)
                                {
                                    return false;
                                }
                                else
                                {
                                    errorMesg = LocalizedResources.NoSupportForDbLinkInDesc;
                                }
                            }
                           
                            return false;
                        }
                        else
                        {
                            objectName = tokList[3].content;
                            schemaName = tokList[1].content;
                            return true;
                        }
                    }
                    else if (tokList[2].content.Equals(".") && tokList.Count == 3)
                    {
                        StringBuilder errorMesgBd = new StringBuilder();
                        errorMesgBd.Append(LocalizedResources.MsgQueryError).Append(":").Append("\r\n");
                        errorMesgBd.Append(LocalizedResources.ErrMissingIdentifier);
                        errorMesgBd.Append("\r\n");
                        errorMesg = errorMesgBd.ToString();
                    }
                    return false;
                }
                else
                {
                     // Only the object name is set for a single name; schemaName stays empty.
                     objectName = tokList[1].content;
                     return true;
                }
                
            }
            return false;
        }

        /// <summary>
        /// Converts the input parameters to a value that can be understood by the Table adapter.
        /// The caller SHOULD use the DbProvider to convert a type to a srveropdmodel type before calling this method.
        /// </summary>
        /// <param name="dataType">parameter type</param>
        /// <returns>Converted value</returns>
        internal static object ConvertToValueFromOracleType(
            object dataType, 
            DbProvider dbProvider,
            int initialFetchSize,
            int lobOffset, 
            OracleBFileFetchMode mode,
            bool seekToBegining)
        {
            // Forwards the same arguments to the provider's conversion and returns its result.
            return dbProvider.ConvertToValueFromOracleType(
                dataType,
                initialFetchSize,
                lobOffset, 
                mode,
                seekToBegining);
        }

    }
}
