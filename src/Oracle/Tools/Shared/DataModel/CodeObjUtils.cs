using System.Data.Common;
///Namespace for all intial Object Management Classes.
using Oracle.Management.Omo;
using System.Data;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Oracle.Tools.Shared.QueryContainer;
using Oracle.Tools.Shared.ManagedSqlPlus;

namespace Oracle.Tools.Shared.DataModel
{

	#region DataFetchedInfo

	/// <summary>
	/// Type-safe enumeration of various types of metadata that can be fetched or refetched.
	/// Not all of the available options are supported for DDEX managed provider
	/// </summary>
	internal class DataFetchedInfo
	{        
        private bool m_bObjectsFetched;
        private bool m_bObjectNamesFetched;
        private bool m_bDependenciesFetched;        
        private bool m_bDebugFlagsFetched;

        internal bool Objects
        {
            get { return m_bObjectsFetched; }
            set { m_bObjectsFetched = value; }
        }

        internal bool ObjectNames
        {
            get { return m_bObjectNamesFetched; }
            set { m_bObjectNamesFetched = value; }
        }

        internal bool Dependencies
        {
            get { return m_bDependenciesFetched; }
            set { m_bDependenciesFetched = value; }
        }

        internal bool DebugFlags
        {
            get { return m_bDebugFlagsFetched; }
            set { m_bDebugFlagsFetched = value; }
        }

        /// <summary>
        /// A DataToFetch value without its own flag here returns false, so it reads as not fetched.
        /// All flags start false until set.
        /// </summary>
        internal bool IsFetched(DataToFetch dataToFetch)
        {
            bool bRet = false;
            switch (dataToFetch)
            {
                case DataToFetch.Objects:
                    bRet = m_bObjectsFetched;
                    break;
                case DataToFetch.ObjectNames:
                    bRet = m_bObjectNamesFetched;
                    break;
                case DataToFetch.Dependencies:
                    bRet = m_bDependenciesFetched;
                    break;
                case DataToFetch.DebugFlags:
                    bRet = m_bDebugFlagsFetched;
                    break;
                default:
                    break;
            }
            return bRet;
        }
	}

	#endregion DataFetchedInfo

	#region OracleDDEXRestriction class

	/// <summary>
	/// Represents a restriction to apply to a collection retrieval.  This class contains a member
	/// indicating the type of restriction, along with a member holding the to-be-applied restriction.
	/// </summary>
	/// <seealso cref="OracleDDEXRestrictionType"/>
	public class OracleDDEXRestriction
	{
        /// <summary>
        /// Type of the restriction
        /// </summary>
        public OracleDDEXRestrictionType m_vRestrictionType;

        /// <summary>
        /// Specific restriction object
        /// </summary>
        public object m_vRestriction;

        /// <summary>
		/// Constructs a restriction using the specified restriction type and restriction object.
		/// </summary>
		/// <param name="type">The type of the restriction.</param>
		/// <param name="restriction">The restriction object.</param>
		public OracleDDEXRestriction(OracleDDEXRestrictionType type, object restriction)
		{
            // Both values are stored as given, with no check. The restriction object is shared by
            // reference with the caller.
            m_vRestrictionType = type;
            m_vRestriction      = restriction;
		}

	}

	#endregion OracleDDEXRestriction class

    #region OraError class

	/// <summary>
	/// Represents the object returned by the <c>OraBase.Errors property</c>.
	/// An branch object that collects information about source text errors.
	/// This object is never instantiated by the user, and the reference to a 
	/// <c>Error</c> object is only returned by the
	/// <c>OraBase.Errors</c> property.
	/// </summary>
	/// <remarks>
	/// <p>
	/// <c>Error</c> objects are not serializable.
	/// </p>
	/// </remarks>
	/// <seealso cref="ErrorCollection"/>
	/// <seealso cref="OracleDDEXDataProvider"/>
	public class Error
	{      
        private decimal m_sequence;
        private decimal m_lineNumber;
        private decimal m_ColumnNumber;
        private string m_errorText;
        private ErrorType m_errorType;
        private string m_objectType;
        private decimal m_messageNumber;

        /// <summary>
        /// Strings start as String.Empty rather than null, and the severity starts as Error.
        /// </summary>
        internal Error()
        {
            m_sequence      = default(Decimal);
            m_lineNumber    = default(Decimal);
            m_ColumnNumber  = default(Decimal);
            m_errorText     = String.Empty;
            m_messageNumber = default(Decimal);
            m_errorType     = ErrorType.Error;
			m_objectType    = String.Empty;
        }

        internal Error( decimal sequence,
                        decimal lineNo,
                        decimal columnNo,
                        string errorTxt,
                        decimal messageNo,
                        ErrorType errType,
						string objType)
		{
			m_sequence			= sequence;
			m_lineNumber		= lineNo;
			m_ColumnNumber		= columnNo;
			m_errorText			= errorTxt;
			m_messageNumber		= messageNo;
			m_errorType			= errType;
			m_objectType		= objType;
		}
        
        /// <summary>
        /// Relative sequence number when multiple errors were encountered while
        /// processing the source of an individual source object.
        /// </summary>
        public decimal Sequence
        {
            get
            {
                return m_sequence;
            }
        }

        /// <summary>
        /// Line number of where the syntax error occurred.  A negative
        /// number will indicate a file (or unknown) reference for the error.
        /// </summary>
        public decimal  LineNumber
        {
            get
            {
                return m_lineNumber;
            }
        }

        /// <summary>
        /// Column number of where the syntax error occurred.
        /// </summary>
        public decimal  ColumnNumber
        {
            get
            {
                return m_ColumnNumber;
            }
        }

        /// <summary>
        /// Actual text of the error message that describes the syntax error.
        /// </summary>
        public string   Message
        {
            get
            {
                return m_errorText;
            }
        }

        /// <summary>
        /// Internal message number for the error.
        /// </summary>
        public decimal  MessageNumber
        {
            get
            {
                return m_messageNumber;
            }
        }

        /// <summary>
        /// Severity of the compilation error encountered.
        /// </summary>
        public ErrorType    ErrorType
        {
            get
            {
                return m_errorType;
            }
        }

        /// <summary>
        /// Returns the type of object for which the error was encountered.
        /// </summary>
		public string ObjectType
		{
			get
			{
				return m_objectType;
			}
		}

        #region ICloneable Members

        /// <summary>
        /// Copies each of the seven fields one by one. A field added to Error must be added here
        /// too, or clones will carry its default. The strings are shared between the copies.
        /// </summary>
        internal object Clone()
        {
            Error errorObj = new Error();
            errorObj.m_sequence = this.m_sequence;
            errorObj.m_lineNumber = this.m_lineNumber;
            errorObj.m_ColumnNumber = this.m_ColumnNumber;
            errorObj.m_errorText = this.m_errorText;
            errorObj.m_errorType = this.m_errorType;
            errorObj.m_objectType = this.m_objectType;
            errorObj.m_messageNumber = this.m_messageNumber;
            return errorObj;
        }

        #endregion
    }

    #endregion OraError class

	/// <summary>
	/// Code object related utility methods
	/// </summary>
	public static class CodeObjectUtilities
	{
        /// <summary>
        /// GetErrors reads result columns by these exact names, so the error query must return them
        /// under these names. ERR_TEXT is also the ALL_SOURCE column read by GetSourceFromDB.
        /// ERR_TYPE doubles as a parameter name and as the SourceColumn of TYPE1 in FetchErrors.
        /// </summary>
        internal const string ERR_TYPE = "TYPE";
        internal const string ERR_SEQUENCE = "SEQUENCE";
        internal const string ERR_LINE = "LINE";
        internal const string ERR_POSITION = "POSITION";
        internal const string ERR_TEXT = "TEXT";
        internal const string ERR_ATTRIBUTE = "ATTRIBUTE";
        internal const string ERR_MESSAGE_NUMBER = "MESSAGE_NUMBER";


        /// <summary>
		/// Gets the source text from the database.
		/// </summary>
		/// <param name="objectName">The name of the object for which source text needs to be fetched.</param>
		/// <param name="objType">The object type.</param>
		/// <returns>Returns null if the source text for the object was not found.</returns>
		public static  string GetSourceFromDB(OracleDDEXObjectTypes objType, string objectName, string objectSchema, DbConnection conn, DbProvider provider, string connectionSchema)
        {
            // Joins the TEXT of every ALL_SOURCE row for the object in LINE order, with no
            // separator added between rows. Rows with a null TEXT are skipped. The reader is
            // closed even when the query or a read throws.
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            System.Data.Common.DbDataReader reader = null;
            try
            {
                object txt = null;

                
                reader = CommonMethods.ExecuteQueryForSrcTypes(
                                "SELECT  OWNER,\r\n" +
                                "        NAME,\r\n" +
                                "        LINE,\r\n" +
                                "        TEXT \r\n" +
                                "FROM    ALL_SOURCE \r\n" +
                                "WHERE   NAME = :NAME \r\n" +
                                "AND     OWNER = :SCHEMA\r\n" +
                                "AND     TYPE = :TYPE ORDER BY LINE",
                                objectName,
                                objectSchema,
                                objType, conn, provider);

                int numRows = 0;
                while (reader.Read())
                {
                    ++numRows;
                    txt = reader[ERR_TEXT];
                    if (!(txt is System.DBNull))
                    {
                        sb.Append((string)txt);
                    }
                }
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                    reader.Dispose();
                }
            }
          // When no rows are found, an empty string is passed to GetBodyText.
          return CommonMethods.GetBodyText(sb.ToString(), objType, objectSchema, connectionSchema); 
		}

		/// <summary>
		/// Determines if program text in IVsTextBuffer is same as stored in the branch object. This helps
        /// determine if we are creating a program that is already created.  
		/// </summary>
		/// <param name="m_newTextData">The new text typed in document.</param>
		/// <param name="objectTypeInNode">Type of the object in explorer.</param>
		/// <param name="schemanameInNode">Schema of the object in explorer.</param>
		/// <param name="objectnameInNode">Object name of the object in explorer.</param>
		/// <param name="ownerSchemaName">Owner Schema of the current object</param>
		/// <returns>True if the text is same, false otherwise.</returns>
        public static bool CreatingSameObject(string m_newTextData, OracleDDEXObjectTypes objectTypeInNode, string schemanameInNode, string objectnameInNode, string ownerSchemaName)
        {
            string objectTypeInText;
            string schemaNameInText;
            string objectNameInText;

            // Parsers are tried in order: Java source or resource, then CREATE, then ALTER. The
            // first one that yields a non-empty object name supplies the type, schema and name
            // together. If none does, all three become empty, and IsValidText returns false
            // because no type matches an empty string.
            Tuple<string, string, string> result = Oracle.VsDevTools.ManagedSqlPlus.OracleSQLPlusScriptParser.ParseJavaSourceOrResource(m_newTextData);
            objectNameInText = result.Item3;
            if (String.IsNullOrEmpty(objectNameInText))
            {
                result = OracleSQLPlusHelper.ParseCreate(m_newTextData);
                objectNameInText = result.Item3;
                if (String.IsNullOrEmpty(objectNameInText))
                {
                    result = OracleSQLPlusHelper.ParseAlter(m_newTextData);
                    objectNameInText = result.Item3;
                    if (String.IsNullOrEmpty(objectNameInText))
                    {
                        result = new Tuple<string, string, string>(String.Empty, String.Empty, String.Empty);
                    }
                }
            }

            objectTypeInText = result.Item1;
            schemaNameInText = result.Item2;
            objectNameInText = result.Item3;

            // The schema name might not be defined in typed script, that means the object is being
            // creaed in current owner schema, if this schema name is not defined in the typed DDL
            if (String.IsNullOrEmpty(schemaNameInText))
            {
                schemaNameInText = ownerSchemaName;
            }

	        //Modified exiting code to split by \r since there was issues with \r\n in same string
	        //works for both unix and windows

            schemaNameInText = OracleSQLPlusHelper.PreProcessName(schemaNameInText);
            objectNameInText = OracleSQLPlusHelper.PreProcessName(objectNameInText);

            // Only the type is upper-cased. Schema and name keep their case, because
            // IsObjectNameMatch compares them case-sensitively.
            objectTypeInText = OracleSQLPlusHelper.ReplaceTabWithSpace(objectTypeInText).ToUpper();
            schemaNameInText = OracleSQLPlusHelper.ReplaceTabWithSpace(schemaNameInText);
            objectNameInText = OracleSQLPlusHelper.ReplaceTabWithSpace(objectNameInText);
	  
	        // Splitting on "\r" and joining the parts drops every carriage return. For example,
	        // "A\r\nB" becomes "A\nB", and text separated by a lone "\r" is joined with nothing
	        // between.
	        string [] delimiter = {"\r"};
	        string [] lines = m_newTextData.Split(delimiter, System.StringSplitOptions.None); 
			StringBuilder builder = new StringBuilder(1024);
			foreach (string oneLine in lines)
			{
				builder.Append(oneLine);
			}
			m_newTextData = builder.ToString();

            if (!IsValidText(m_newTextData, objectTypeInNode, schemanameInNode, objectnameInNode, objectTypeInText, schemaNameInText, objectNameInText))
            {
                return false;
            }

            return true;
        }		

        /// <summary>
        /// State of given text whether it is valid or not
        /// </summary>
        /// <param name="text"></param>
        /// <param name="objectTypeInNode"></param>
        /// <param name="schemaNameInNode"></param>
        /// <param name="objectNameInNode"></param>
        /// <param name="objectTypeInText"></param>
        /// <param name="schemaNameInText"></param>
        /// <param name="objectNameInText"></param>
        /// <returns></returns>
        private static bool IsValidText(string text, OracleDDEXObjectTypes objectTypeInNode, string schemaNameInNode, string objectNameInNode, string objectTypeInText, string schemaNameInText, string objectNameInText)
        {            
            bool bRet = false;

            // Node types not listed here leave bRet false, so the text is never taken as the same
            // object for them. Every trigger node kind accepts only "TRIGGER". Type keywords match
            // case-insensitively.
            switch (objectTypeInNode)
            {
                case OracleDDEXObjectTypes.OraDDEX_Procedure:
                    bRet = (string.Compare(objectTypeInText, "PROCEDURE", true) == 0);
                    break;
                case OracleDDEXObjectTypes.OraDDEX_Function:
                    bRet = (string.Compare(objectTypeInText, "FUNCTION", true) == 0);
                    break;
                case OracleDDEXObjectTypes.OraDDEX_Package:
                    bRet = (string.Compare(objectTypeInText, "PACKAGE", true) == 0);
                    break;
                case OracleDDEXObjectTypes.OraDDEX_PackageBody:
                    bRet = (string.Compare(objectTypeInText, "PACKAGE BODY", true) == 0);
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
                    bRet = (string.Compare(objectTypeInText, "TRIGGER", true) == 0);
                    break;

                case OracleDDEXObjectTypes.OraDDEX_UserDataType:
                    bRet = (string.Compare(objectTypeInText, "TYPE", true) == 0);
                    break;
                case OracleDDEXObjectTypes.OraDDEX_UDTTypeBody:
                    bRet = (string.Compare(objectTypeInText, "TYPE BODY", true) == 0);
                    break;
            }

            if (!bRet) return false;

            // Both the schema and the object name must match. A matching type alone returns false.
            return IsObjectNameMatch(schemaNameInText, schemaNameInNode) && IsObjectNameMatch(objectNameInText, objectNameInNode);            
        }

        /// <summary>
        /// Removes the comment in the source text at the beginning.
        /// Returns two variables:
        ///     1. First literal's start index
        ///     2. First literal's length
        /// </summary>
        private static void RemoveCommentsAtStrtReturnFirstToken(string InputStringPrm, 
                                                            int StartIndex,
                                                            out int FirstLiteralStart, 
                                                            out int FirstLiteralLen)
        {
            char commentChar = '-';
            char commentChar2 = '*';
            char backSlash = '/';
            char lineFeed = '\n';
            char valueMarker = '"';
            // '#', '$' and '_' never end a token, so a name like A_B#1 stays one token even where
            // char.IsPunctuation reports the character.
            char nonDelimiter = '#';
            char nonDelimiter2 = '$';            
            char nonDelimiter3 = '_';
            string multilineCommentEnd = "*/";
            
            int charCount = 0;

            bool removeSingleLineComment = false;
            bool removeMultilineComment = false;

            int nonCommentStart = 0;

            FirstLiteralStart = 0;
            FirstLiteralLen = 0;

            int idx;

            ArrayList outLiteralList = null;

            try
            {
                string InputString   = InputStringPrm;

                charCount            = InputString.Length;
                idx                  = StartIndex;
                while (idx < charCount)
                {
                    // Find the first non-whitespace character - make sure not to reach charCount
                    int temp = idx;
                    while (temp < charCount)
                    {
                        if (!char.IsWhiteSpace(InputString[temp]))
                            break;
                        ++ temp;
                    }

                    if (temp < charCount)
                        idx = temp;
                    else
                        idx = charCount - 1;

                    nonCommentStart = idx;

                    // Check if it is a single line comment
                    if (InputString[idx] == commentChar &&
                        idx+1 <= charCount && 
                        InputString[idx+1] == commentChar)
                    {
                        removeSingleLineComment = true;
                    }

                    // If we have a single-line, then just remove text to the end of the line
                    if (removeSingleLineComment)
                    {
                        int endIdx = -1;
                        if (idx+2 <= InputString.Length)
                            endIdx = InputString.IndexOf(lineFeed, idx+2);

                        if (endIdx > 0)
                        {
                            idx = endIdx + 1;
                            removeSingleLineComment = false;
                            nonCommentStart = idx;
                            continue;
                        }
                        else
                        {
                            // A "--" comment with no later line feed consumes the rest of the
                            // input. The token is then empty and FirstLiteralLen is 0.
                            nonCommentStart = InputString.Length;
                            break;
                        }
                    }

                    // Check if it is a multi-line comment
                    if (InputString[idx] == backSlash && 
                        idx+1 <= charCount && 
                        InputString[idx+1] == commentChar2)
                    {
                        removeMultilineComment = true;
                    }

                    // If not, break out - all the comments are removed
                    if (!removeMultilineComment)
                        break;

                    int multEndIdx = -1;
                    if (idx+2 <= InputString.Length)
                        multEndIdx = InputString.IndexOf(multilineCommentEnd, idx+2);

                    if (multEndIdx > 0)
                    {
                        idx = multEndIdx + 2;
                        removeMultilineComment = false;
                        nonCommentStart = idx;
                    }
                    else
                        // The ending was not found - that means the source doesn't have
                        // closing of a multi-line comment, which is punkish
                        break;
                }

                // Now we should be at the start of the identifiers
                // Fine the first literal.  If within double quotes, copy the literal 
                // over.  Else if the first literal is outside a quote, copy till we hit
                // the whitepace.  Copy all the literals into outLiteralList.
                string inputStat = string.Empty;
                if (nonCommentStart <= InputString.Length)
                    inputStat   = InputString.Substring(nonCommentStart);

                int statLength   = inputStat.Length;
                StringBuilder sb = new StringBuilder(1024);
                outLiteralList   = new ArrayList();

                bool foundValue = false;
                bool foundFirstLiteral = false;
                for (idx = 0; idx < statLength && !foundFirstLiteral; ++idx)
                {
                    char inpChar = inputStat[idx];

                    // Check for whitespace or a punctuation
                    if (char.IsPunctuation(inpChar) || char.IsWhiteSpace(inpChar))
                    {
                        if (inpChar != nonDelimiter &&
                            inpChar != nonDelimiter2 &&
                            inpChar != nonDelimiter3)
                        {
                            if (inpChar == valueMarker)
                            {
                                // A quote right after unquoted characters ends the token before
                                // the quote. For example, abc"x yields abc.
                                if (sb.Length > 0 && !foundValue)
                                {
                                    // We are in the middle of a token, so we need to move the string
                                    // over to the out string list
                                    outLiteralList.Add(sb.ToString());
                                    sb.Remove(0, sb.Length);
                                    foundFirstLiteral = true;
                                }
                                else
                                {
                                    sb.Append(inpChar);
                                }

                                if (!foundValue)
                                    foundValue = true;
                                else
                                {
                                    foundValue = false;
                                    outLiteralList.Add(sb.ToString());
                                    sb.Remove(0, sb.Length);
                                    foundFirstLiteral = true;
                                }
                            }
                            else if (foundValue) // append all characters if the value is found with quote enclosing
                                sb.Append(inpChar);
                            else
                            {
                                if (sb.Length > 0)
                                {
                                    outLiteralList.Add(sb.ToString());
                                    sb.Remove(0, sb.Length);
                                    foundFirstLiteral = true;
                                }
                                else
                                {
                                    // A leading punctuation or whitespace character other than a
                                    // quote is a one-character token on its own. For example,
                                    // "(a)" yields "(".
                                    sb.Append(inpChar);
                                    outLiteralList.Add(sb.ToString());
                                    sb.Remove(0, sb.Length);
                                    foundFirstLiteral = true;
                                }
                            }
                            continue;
                        }
                    }
                    sb.Append(inpChar);
                }

                // Input that ends inside a token still records it. An unterminated quote yields
                // everything from the opening quote to the end.
                if (!foundFirstLiteral && sb.Length > 0)
                    outLiteralList.Add(sb.ToString());
            }
            catch
            {
                outLiteralList = null;
            }

            // A null list means the scan threw, and both outputs stay 0. Otherwise
            // FirstLiteralStart is an index into the whole input, not into inputStat.
            if (outLiteralList != null)
            {
                FirstLiteralStart = nonCommentStart;
                FirstLiteralLen = 0;                

                if (outLiteralList.Count > 0)
                {
                    string tokenStr = outLiteralList[0] as string;
                    if (tokenStr != null)
                        FirstLiteralLen = tokenStr.Length;
                }
            }
        }

		/// <summary>
		/// Checks for name matches on quoted or non-quoted object names.  This routine again assumes 
		/// that the source object has been determined to be the correct type to compare against.
		/// The prime use of this routine is for creation of object where we need to take off the 
		/// quoted literal from the source text.  In almost all of the cases, the name start and end to 
		/// the same length as the name passed in the menu.  We just need to worry about having the same 
		/// string.
		/// </summary>
		/// <param name="tokenName">
		/// Name of the object that was retrieved from the source text in the editor. Might be quoted.
		/// </param>
		private static bool IsObjectNameMatch(string tokenName, string omoObjectName)
		{		
			// For a token wrapped in double quotes, the quotes are dropped and inputStrLen-2
			// characters are compared against omoObjectName from index 0. For example, "\"Emp\""
			// compares the 3 characters Emp. Unquoted tokens go through a whole-string compare.
			// Both compares are case-sensitive.
			int inputStrLen = tokenName.Length;

			if (inputStrLen >= 2)
			{
				if (tokenName[0] == '"' && tokenName[inputStrLen-1] == '"')
				{
					return string.Compare(tokenName, 1, omoObjectName, 0, inputStrLen-2) == 0;
				}
			}
            return string.Compare(tokenName, omoObjectName) == 0;
		}


        #region Program errors fetch methods
        /// <summary>
        /// Returns an empty list when type, objSchema or objName is null or empty, but null when
        /// the query runs and finds no rows (see GetErrors). Callers have to handle both.
        /// </summary>
        public static List<Error> FetchErrors(DbConnection conn, DbProvider provider, string objName, string type, string objSchema, bool bFetchAll = false)
		{

            
            DbDataReader reader = null;
            AdapterParameter aParam = null;
            ArrayList paramList = new ArrayList();
			try
			{				
                // Checked before any parameter is built, so no query runs for an incomplete object
                // key.
                if (String.IsNullOrEmpty(type) || String.IsNullOrEmpty(objSchema) || String.IsNullOrEmpty(objName))
                {
                    return new List<Error>();
                }

                paramList.Add(new AdapterParameter("NAME", DbType.String, objName, ParameterDirection.Input));

                paramList.Add(new AdapterParameter(ERR_TYPE, DbType.String, type, ParameterDirection.Input));

                paramList.Add(new AdapterParameter("SCHEMA", DbType.String, objSchema, ParameterDirection.Input));

				if (bFetchAll)
				{
                    // With bFetchAll the body's errors are requested too, under TYPE1. For
                    // example, type "PACKAGE" gives "PACKAGE BODY".
                    aParam = new AdapterParameter("TYPE1", DbType.String, (type + " BODY"), ParameterDirection.Input);
                    aParam.SourceColumn = ERR_TYPE;
                    paramList.Add(aParam);
				}
                string sqlText = ExplorerSqlContainer.GetSrcTypeErrorsSQL(bFetchAll);

                ConnectionAdapterBase baseObj = new ConnectionAdapterBase(conn, provider);
                reader = baseObj.ExecuteQueryAdapter(sqlText, paramList);

				// GetErrors reads the reader to the end before the finally block closes it. The
				// Error objects keep only copied values, so the list stays usable after the close.
				return GetErrors(reader, conn);

			}
			finally
			{
                paramList = null;

                if (reader != null)
				{
					reader.Close();
					reader.Dispose();
				}
			}
		}
        #endregion Program errors fetch methods

        #region dbms output methods
        /// <summary>
        /// Enable the buffer used for dbms out prints
        /// </summary>
        /// <param name="connTouse">Connection to be used for executing query</param>
        /// <param name="provider">Provider to be used for query execution</param>
        /// <param name="size">Valid range is 2000 and 1,000,000</param>
        public static void EnableDBMSOuts(DbConnection connTouse, DbProvider provider, Nullable<int> size = 32767)
        {
            try
            {
                // A null size puts the literal NULL into the call, which DBMS_OUTPUT.ENABLE takes
                // as no fixed buffer limit. Otherwise the integer is written into the SQL text as
                // is.
                string param = (size == null) ? "NULL" : size.ToString();
                string enableBufferQuery = "BEGIN DBMS_OUTPUT.ENABLE(" + param + "); DBMS_OUTPUT.PUT(''); END;";
                ConnectionAdapterBase baseConn = new ConnectionAdapterBase(connTouse, provider);
                baseConn.ExecuteNonQueryAdapter(enableBufferQuery, null);
            }
            catch (System.Exception ex)
            {
                // The debug line is written only when RunningAsMainThread is true. "throw;" then
                // rethrows the same exception with its original stack trace.
                System.Diagnostics.Debug.WriteLineIf(ModelDefinitions.RunningAsMainThread, string.Format(" Exception occurred while enabling the buffer for dbms out prints : {0}", ex.Message));
                throw;
            }
        }

        /// <summary>
        /// Get the dbms out prints generated by execution of program body
        /// </summary>
        /// <param name="connTouse">Connection to be used for executing query</param>
        /// <param name="provider">Provider to be used for query execution</param>
        /// <param name="outPutLines">Out put messages</param>
        public static void GetDBMSOuts(DbConnection connTouse, DbProvider provider, ArrayList outPutLines)
        {
            try
            {
                System.Diagnostics.Debug.WriteLineIf(ModelDefinitions.RunningAsMainThread, string.Format("Get the ouput lines to be displayed in output window"));
                 provider.GetDBMSOutPut(outPutLines, connTouse);
            }
            catch (System.Exception ex)
            {
                // Same pattern as EnableDBMSOuts: log only on the main thread, then rethrow
                // unchanged.
                System.Diagnostics.Debug.WriteLineIf(ModelDefinitions.RunningAsMainThread, string.Format(" Exception occurred while getting the dbms out prints : {0}", ex.Message));
                throw;
            }
        }
        #endregion dbms output methods

        #region private helper methods
        
        /// <summary>
        /// Returns null, not an empty list, when the reader yields no rows, because the list is
        /// only created on the first row. SEQUENCE, LINE, POSITION and TEXT are cast without a
        /// DBNull check, so a null in any of them ends the read with an InvalidCastException.
        /// </summary>
        private static List<Error> GetErrors(DbDataReader reader, DbConnection conn)
		{           
            List<Error> errorsList = null;
            int numRows = 0;

            while (reader.Read())
            {
                ++numRows;
				if (numRows == 1)
                    errorsList = new List<Error>();

                decimal sequence = (decimal)reader[ERR_SEQUENCE];

                decimal lineNo = default(decimal);
                lineNo = (decimal)reader[ERR_LINE];

                decimal columnNo = default(decimal);
                columnNo = (decimal)reader[ERR_POSITION];

                string errorText = string.Empty;
                errorText = (string)reader[ERR_TEXT];

                decimal MsgNumber = default(decimal);
                ErrorType m_errorType = ErrorType.Error;
                object errNumber = reader[ERR_MESSAGE_NUMBER];

                if (!(errNumber is System.DBNull))
                    MsgNumber = (decimal)errNumber;

                object attrType = reader[ERR_ATTRIBUTE];
                if (!(attrType is System.DBNull))
                    m_errorType = ((string)attrType == "ERROR") ? ErrorType.Error : ErrorType.Warning;

                string objType = string.Empty;
                object oType = reader[ERR_TYPE];
                if (!(oType is System.DBNull))
                    objType = (string)oType;

                Error result = new Error(sequence, lineNo, columnNo, errorText, MsgNumber, 
                                        m_errorType, objType);
                if (errorsList != null)
                    errorsList.Add(result);
            }           
            return errorsList;
		}

        #endregion private helper methods

    }    
}
