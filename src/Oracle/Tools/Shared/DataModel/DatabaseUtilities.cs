using Oracle.Management.Omo;
using Oracle.Tools.Shared.QueryContainer;
using System;
using System.Collections;
using System.Data;
using System.Data.Common;

namespace Oracle.Tools.Shared.DataModel
{
    /// <summary>
    /// Common methods class
    /// </summary>
    public class CommonMethods
    {
        
        /// <summary>
        /// Gets the Schema Object Type to be stores in database from a DDEX object type.
        /// </summary>
        /// <param name="ddexType">The type.</param>
        /// <returns>string appropriate for the type in the DB, else empty string on error.</returns>
        public static string GetSchemaObjectTypeFromDDEXType(OracleDDEXObjectTypes ddexType)
        {        
            // Types not listed fall through and return the empty string rather than throwing.
            // Several DDEX subtypes collapse to one value: every trigger kind gives TRIGGER, and
            // User and Schema both give USER. The text is matched against OBJECT_TYPE exactly,
            // including the space in PACKAGE BODY and MATERIALIZED VIEW.
            string typeString = string.Empty;
            switch (ddexType)
            {
                case OracleDDEXObjectTypes.OraDDEX_Table:
                case OracleDDEXObjectTypes.OraDDEX_RelationalTable:
                case OracleDDEXObjectTypes.OraDDEX_XMLTable:
                case OracleDDEXObjectTypes.OraDDEX_ObjectTable:
                   typeString = "TABLE";
                   break;

                case OracleDDEXObjectTypes.OraDDEX_MaterializedView:
                   typeString = "MATERIALIZED VIEW";
                   break;

                case OracleDDEXObjectTypes.OraDDEX_View:
                case OracleDDEXObjectTypes.OraDDEX_RelationalView:
                case OracleDDEXObjectTypes.OraDDEX_XMLView:
                case OracleDDEXObjectTypes.OraDDEX_ObjectView:
                   typeString = "VIEW";
                   break;

                case OracleDDEXObjectTypes.OraDDEX_Sequence:
                   typeString = "SEQUENCE";
                   break;

                case OracleDDEXObjectTypes.OraDDEX_Synonym:
                   typeString = "SYNONYM";
                   break;

                case OracleDDEXObjectTypes.OraDDEX_Role:
                   typeString = "ROLE";
                   break;

                case OracleDDEXObjectTypes.OraDDEX_User:
                case OracleDDEXObjectTypes.OraDDEX_Schema:
                   typeString = "USER";
                   break;

                case OracleDDEXObjectTypes.OraDDEX_Procedure:
                   typeString = "PROCEDURE";
                   break;

                case OracleDDEXObjectTypes.OraDDEX_Function:
                   typeString = "FUNCTION";
                   break;
                case OracleDDEXObjectTypes.OraDDEX_Package:
                   typeString = "PACKAGE";
                   break;
                case OracleDDEXObjectTypes.OraDDEX_PackageBody:
                   typeString = "PACKAGE BODY";
                   break;
                case OracleDDEXObjectTypes.OraDDEX_TableTriggerMain:
                case OracleDDEXObjectTypes.OraDDEX_ViewTriggerMain:
                case OracleDDEXObjectTypes.OraDDEX_DatabaseTriggerMain:
                case OracleDDEXObjectTypes.OraDDEX_SchemaTriggerMain:

                case OracleDDEXObjectTypes.OraDDEX_RelationalTableTrigger:
                case OracleDDEXObjectTypes.OraDDEX_XMLTableTrigger:
                case OracleDDEXObjectTypes.OraDDEX_ObjectTableTrigger:

                case OracleDDEXObjectTypes.OraDDEX_RelationalViewTrigger:
                case OracleDDEXObjectTypes.OraDDEX_XMLViewTrigger:
                case OracleDDEXObjectTypes.OraDDEX_ObjectViewTrigger:

                case OracleDDEXObjectTypes.OraDDEX_MaterializedViewTrigger:
                   typeString = "TRIGGER";
                   break;
            }/// end switch
            return typeString;
        }

        /// <summary>
        /// Execute a query that fetches source of object in given object name, schema name and for given type 
        /// </summary>
        /// <param name="queryToExecute">Query to be executed</param>
        /// <param name="objName">object name in DDEX</param>
        /// <param name="objSchema">object schema in DDEX</param>
        /// <param name="ddexType">DDEX type for which source is to found out</param>
        /// <param name="conn">Connection to be used for fetch</param>
        /// <param name="provider">Provider object to be used to execute given query</param>
        /// <returns>Data reader object if successful else null</returns>
        public static DbDataReader ExecuteQueryForSrcTypes(string queryToExecute, 
                                                            string objName, 
                                                            string objSchema,
                                                            OracleDDEXObjectTypes ddexType,
                                                            DbConnection conn, 
                                                            DbProvider provider)
        {
            // The parameters are named NAME, SCHEMA and TYPE, so queryToExecute must use exactly
            // the binds :NAME, :SCHEMA and :TYPE.
            ArrayList paramList = new ArrayList();
            paramList.Add(new AdapterParameter("NAME", DbType.String, objName, ParameterDirection.Input));

	        paramList.Add(new AdapterParameter("SCHEMA", DbType.String, objSchema, ParameterDirection.Input));

            string objType = GetSchemaObjectTypeFromDDEXType(ddexType);

            paramList.Add(new AdapterParameter("TYPE", DbType.String, objType, ParameterDirection.Input));

            ConnectionAdapterBase baseObj = new ConnectionAdapterBase(conn, provider);
            DbDataReader reader = baseObj.ExecuteQueryAdapter(queryToExecute, paramList);
            if (paramList != null)
                paramList.Clear();
            paramList = null;

            // The reader is returned open. The caller owns it and must close it, as
            // GetBasicPropertiesFromDB does in its finally block.
            return reader;
        }

        /// <summary>
        /// Expects text that starts, after comments and whitespace, with PROCEDURE, FUNCTION,
        /// PACKAGE [BODY] or TYPE [BODY], in any case. Anything else, including a leading CREATE,
        /// returns false with nameIdx 0. Each keyword needs at least one character after it. For
        /// "PROCEDURE foo IS", nameIdx is 10 and the result is false, since IS follows the name
        /// rather than WRAPPED.
        /// </summary>
        internal static bool CheckPLSQLWrapped(string sourceText, out int nameIdx)
        {
            nameIdx = 0;
            bool wrapped = false;
            int sourceLen = sourceText.Length;
            // The result can be sourceLen + 1 when a line comment runs to the end without a
            // newline. Every later test uses < sourceLen, so such text is simply not matched.
            int startIndx = SkipAllComments(sourceText, sourceLen, 0);

            // reading the object type see if we have procedure function or package
            if (((startIndx + 9) < sourceLen) && (sourceText.Substring(startIndx, 9).ToUpper().CompareTo("PROCEDURE") == 0))
            {
                startIndx = startIndx + 9;
            }
            else if (((startIndx + 8) < sourceLen) && (sourceText.Substring(startIndx, 8).ToUpper().CompareTo("FUNCTION") == 0))
            {
                startIndx = startIndx + 8;
            }
            else if (((startIndx + 7) < sourceLen) && (sourceText.Substring(startIndx, 7).ToUpper().CompareTo("PACKAGE") == 0))
            {
                startIndx = startIndx + 7;
                // check for the body after skipping white spaces and comments
                startIndx = SkipWhiteSpaces(sourceText, sourceLen, startIndx);
                startIndx = SkipAllComments(sourceText, sourceLen, startIndx);
                if (((startIndx + 4) < sourceLen) && (sourceText.Substring(startIndx, 4).ToUpper().CompareTo("BODY") == 0))
                {
                    startIndx = startIndx + 4;
                }
            }
            else if (((startIndx + 4) < sourceLen) && (sourceText.Substring(startIndx, 4).ToUpper().CompareTo("TYPE") == 0))
            {
                // UDT/PLSQL Type
                startIndx = startIndx + 4;
               
                // check for the body after skipping white spaces and comments
                startIndx = SkipWhiteSpaces(sourceText, sourceLen, startIndx);
                startIndx = SkipAllComments(sourceText, sourceLen, startIndx);
                if (((startIndx + 4) < sourceLen) && (sourceText.Substring(startIndx, 4).ToUpper().CompareTo("BODY") == 0))
                {
                    startIndx = startIndx + 4;
                }
            }
            else
                return false;            
            if (startIndx < sourceLen)
            {
                // This also skips whitespace. That is what moves past the gap after PROCEDURE or
                // FUNCTION, since those branches don't call SkipWhiteSpaces.
                startIndx = SkipAllComments(sourceText, sourceLen, startIndx);

                if (startIndx < sourceLen)
                {
                    startIndx = SkipObjectName(sourceText, sourceLen, startIndx, out nameIdx);

                    // check whether we have the name section with WRAPPED keyword after the object name
                    if ((startIndx + 7) < sourceLen && sourceText.Substring(startIndx, 7).ToUpper().CompareTo("WRAPPED") == 0)
                    {
                        wrapped = true;
                    }
                }
            }
            return wrapped;
        }

        /// <summary>
        /// Skip the white spaces and the single and multi line comments starting at the given index
        /// </summary>
        /// <param name="str"></param>
        /// <param name="sourceLen"></param>
        /// <param name="stIndex"></param>
        /// <returns></returns>
        private static int SkipAllComments(string str, int sourceLen, int stIndex)
        {
            bool multlineOn = false;    // variable to indicate whether we are inside the multiline comment
            int idx = stIndex;

            while (true)
            {
                if (!multlineOn)
                {
                    // get the string from current index skipping all the white spaces
                    idx = SkipWhiteSpaces(str, sourceLen, idx);
                    if ((idx + 2) < sourceLen && str[idx] == '/' && str[idx+1] == '*')
                    {// whether we have multi line comment
                        multlineOn = true;
                        idx = idx + 2;
                    }
                    else if ((idx + 2) < sourceLen && str[idx] == '-' && str[idx+1] == '-')
                    {// single line comment
                        idx = idx + 2;
                        for (; (idx < sourceLen) && (str[idx] != '\n'); idx++) ;
                        // Steps past the newline. If there is none, idx becomes sourceLen + 1,
                        // which callers tolerate because they test idx < sourceLen.
                        idx++;
                    }
                    else
                    {
                        break;  // escape from while as there are no multine or slash line comments.
                    }
                }
                else
                {
                    if (((idx + 1 < sourceLen)) && (str[idx] == '*') && str[idx + 1] == '/')//if Multline comment is present then moveto idx +2;
                    {
                        multlineOn = false;
                        idx = idx + 2;
                    }
                    else if (idx < sourceLen)
                        idx++;
                    else
                        break;
                }
            }
            return idx;
        }

        private static int SkipWhiteSpaces(string str, int sourceLen, int workingIdx)
        {
            // Only space, tab, CR and LF are skipped; other whitespace characters end the run.
            for (; workingIdx < sourceLen && (str[workingIdx] == ' ' || str[workingIdx] == '\t' || str[workingIdx] == '\r' || str[workingIdx] == '\n'); workingIdx++) ;
            return workingIdx;
        }

        private static int SkipObjectName(string str, int sourceLen, int stIndex, out int nameIdx)
        {
            
            int idx = stIndex;
            idx = SkipWhiteSpaces(str, sourceLen, idx);
            // nameIdx marks the first character of the name after leading whitespace. A quoted
            // name runs to its closing quote, which is stepped over; an unquoted one stops at
            // space, tab, LF or a dot.
            nameIdx = idx;
            // go through the object name
            if (idx < sourceLen && str[idx] == '"')
            {
                // escape the double quote first
                idx++;
                // now go through all characters in the string until we reach the ending double quote
                for (; idx < sourceLen && str[idx] != '\"'; idx++);
                idx++;
            }
            else
            {
                for (; idx < sourceLen && !(str[idx] == ' ' || str[idx] == '\t' || str[idx] == '\n' || str[idx] == '.'); idx++);
            }

            // we are not done yet, as the characters with the double quotes are also 
            // allowed for the schema names. So read more
            if ((idx < sourceLen) && (str[idx] == '.'))
            {
                // skip the dot
                idx++;
                // A dot means the name is schema-qualified, so nameIdx is reset to 0 and
                // GetBodyText returns the text unchanged.
                nameIdx = 0;
                if (idx < sourceLen && str[idx] == '\"')
                {
                    // escape the double quote first
                    idx++;
                    // now go through all characters in the string until we reach the ending double quote
                    for (; idx < sourceLen && str[idx] != '\"'; idx++);
                    idx++;
                }
                else
                {
                    for (; idx < sourceLen && !(str[idx] == ' ' || str[idx] == '\t' || str[idx] == '\n'); idx++);
                }
            }

            // Trailing whitespace is skipped so the WRAPPED test in the caller starts at the next
            // token.
            return SkipWhiteSpaces(str, sourceLen, idx);
        }

        internal static string GetBodyText(string sourceText, OracleDDEXObjectTypes ddexType, string objectSchema, string connectionSchema)
        {
			string retSourceText = string.Empty;
            // no processing needed if its trigger
            // trigger's grammer is entirely different from the rest of the package related constructs
            // so we need to depend upon the underlying provider no fiddling with the DB body being
            // done here
            if ((ddexType == OracleDDEXObjectTypes.OraDDEX_TableTriggerMain) ||
                (ddexType == OracleDDEXObjectTypes.OraDDEX_ViewTriggerMain) ||
                (ddexType == OracleDDEXObjectTypes.OraDDEX_SchemaTriggerMain) ||
                (ddexType == OracleDDEXObjectTypes.OraDDEX_DatabaseTriggerMain))
            {
                retSourceText = sourceText;
            }
            else
            {
                int nameIndex = 0;
                if (!CheckPLSQLWrapped(sourceText, out nameIndex))        
                {
					// nameIndex is 0 both when the text was not recognized and when the name is
					// already schema-qualified; either way the source is returned as is.
					if (nameIndex > 0)
					{
						// listitem.Source points to the DB body
						// format the DDL by appending the particular schema name before passing the BODY

						// get the head 
						string head = sourceText.Substring(0, nameIndex).Trim(new char[] { ' ' ,'\t'});
						// Trimming removes spaces and tabs only, so a newline at the end of head
						// is kept and decides below whether a joining space is added.
						string body = sourceText.Substring(nameIndex, (sourceText.Length - nameIndex)).Trim(new char[] { ' ' ,'\t'});
						// The schema prefix is added only when CompareTo, which is case-sensitive,
						// finds the schemas different; objectSchema must not be null here. For
						// example, "PROCEDURE foo IS" becomes "PROCEDURE " +
						// AddQuotes(objectSchema) + ".foo IS".
						if (objectSchema.CompareTo(connectionSchema) != 0)
						{
							// we dont append the double quotes if the source DDL of the non-quoted object contains the quote already. 
							if (head.EndsWith("\n"))
							{
								retSourceText = head + UtilsBase.AddQuotes(objectSchema) + "." + body;
							}
							else
							{
								retSourceText = head + " " + UtilsBase.AddQuotes(objectSchema) + "." + body;
							}
						}
						else
						{
							// Even with the same schema the text is rebuilt. Runs of spaces or
							// tabs around the split shrink to one space, and outer spaces and tabs
							// are dropped.
							if (head.EndsWith("\n"))
							{
								retSourceText = head + body;
							}
							else
							{
								retSourceText =  head + " " + body;
							}
						}
					}
					else
					{
						retSourceText = sourceText;
					}
                }
                else
                {
                    // the item has been recognized as a wrapped one so give back its 
                    // listitem.Source as is
                    retSourceText = sourceText;
                }
            }
            return retSourceText;
        }
    }
}
