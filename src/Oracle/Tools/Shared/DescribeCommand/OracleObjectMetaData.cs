using System.Text;
using System.Collections.Generic;
using System.Data.Common;
using System.Data;
using ZalraNia.Localization;
using Oracle.Tools.Shared.DataTypes;
using Oracle.Tools.Shared.Connection.Contracts;
using Oracle.Tools.Shared.Intellisense;
using Oracle.Management.Omo;
using System;
using Oracle.Tools.Shared.Stackparser;

namespace Oracle.Tools.Shared.DescribeCommand {
  /// <summary>
  /// Loads the dictionary metadata of a table, view, materialized view, synonym, procedure,
  /// function, package or object type into m_dsObjectMetaData. It then formats that metadata as
  /// DESCRIBE text or HTML. Object-typed columns and attributes are described by new instances at
  /// currDepth + 1 while currDepth is below maxDepth.
  /// </summary>
  public class OracleObjectMetaData {
    public DataSet m_dsObjectMetaData = null;
    private DbProvider m_dbProvider = null;
    private DatabaseVersion m_DBVersion;
    List<string> m_SynBaseObjNames = null;
    private TypeUtilsBase m_typeUtilsBase = null;
    readonly string m_schemaName = null;
    string m_objectName = null;
    private static string colHeaderLinenum = "LineNum";
    private static string colHeaderDepth = "Depth";
    private static string colHeaderName = LocalizedResources.Name;
    private static string colHeaderNull = LocalizedResources.Null2;
    private static string colHeaderType = LocalizedResources.CaptionType;
    private static string colHeaderInOut = LocalizedResources.ParameterInOut_DisplayName;
    private static string colHeaderDefault = LocalizedResources.Default2;
    /// <summary>
    /// Static, so HTML attribute rows collect across this instance and its nested instances.
    /// Whichever instance next emits the list prints all of them as one table and clears it.
    /// Concurrent describes share the same list.
    /// </summary>
    private static StringBuilder sbAttributeList = new StringBuilder();
    /// <summary>
    /// Built on first use, without a lock.
    /// </summary>
    private static Dictionary<string, string> m_HTMLReservedChars = null;
    /// <summary>
    /// Get the Dictionary with the Data Types to be changed for Display
    /// </summary>
    private static Dictionary<string, StaticTypeInfo> m_StaticDataTypeDictionary = null;
    /// <summary>
    /// Get the string to represent the Name Column Header
    /// </summary> 
    public static string ColHeaderArgName {
      get;
    } = LocalizedResources.ArgumentName;

    private static DescribeSQLs m_describeSQLs = null;
    private readonly bool m_showHiddenCols = false;
    private readonly int m_maxDepth = 0;
    private readonly int m_currDepth = 0;
    /// <summary>
    /// Shared by all instances. An instance created at depth 1 resets it to 1, and nested instances
    /// continue the parent's numbering.
    /// </summary>
    internal static int s_nLineNum = 0;
    private readonly bool m_bLineNum = false;
    private readonly bool m_bIndent = false;
    private readonly int m_lineSize = 0;
    ConnectionAdapter m_connectionAdapter = null;
    readonly string m_htmlTableAttribute = string.Empty;
    const string metaDataTableName = "OBJECT_METADATA";
    const string methodMetaDataTableName = "METHOD_META_DATA";
    const string methodSignatureTableName = "METHOD_SIGNATURE";
    const string UDTINFOMetaDataTableName = "UDT_INFO_META_DATA";
    const string UDTAttributesMetaDataTableName = "UDT_ATTRIBUTES_META_DATA";
    const string binaryFileLOB = "BINARY FILE LOB";
    const string numeric = "NUMERIC";
    const string numericDisplay = "NUMBER";
    const string bfile = "BFILE";
    const string decimalType = "DECIMAL";
    const string integerType = "INTEGER";
    const string smallint = "SMALLINT";
    const string doubleprecision = "DOUBLE PRECISION";
    const string floatType = "FLOAT";
    const string realType = "REAL";

    internal const string NAME_HEADER = "NAME_HEADER";
    internal const string RELATIONAL_TABLE = "RELATIONAL_TABLE";
    internal const string OBJECT_TABLE = "OBJECT_TABLE";
    internal const string RELATIONAL_VIEW = "RELATIONAL_VIEW";
    internal const string OBJECT_VIEW = "OBJECT_VIEW";
    internal const string RELATIONAL_MATERIALIZEDVIEW = "RELATIONAL_MATERIALIZED VIEW";
    internal const string XML_VIEW = "XML_VIEW";
    internal const string XML_TABLE = "XML_TABLE";
    //---All other column names already localized
    internal const string DATA_TYPE = "DATA_TYPE";
    internal const string XMLTYPE = "XMLTYPE";
    internal const string COLUMN_NAME = "COLUMN_NAME";
    internal const string CHAR_LENGTH = "CHAR_LENGTH";
    internal const string CHAR_USED = "CHAR_USED";
    internal const string DATA_PRECISION = "DATA_PRECISION";
    internal const string DATA_SCALE = "DATA_SCALE";
    internal const string DATA_TYPE_OWNER = "DATA_TYPE_OWNER";
    internal const string DATA_TYPE_MOD = "DATA_TYPE_MOD";
    internal const string COLUMN_ID = "COLUMN_ID";
    internal const string NULLABLE = "NULLABLE";
    internal const string Null2 = "Null?";
    internal const string Type = "Type";
    internal const string DATA_LENGTH = "DATA_LENGTH";
    internal const string XMLSCHEMA = "XMLSCHEMA";
    internal const string ELEMENT_NAME = "ELEMENT_NAME";
    internal const string STORAGE_TYPE = "STORAGE_TYPE";
    internal const string TABLE_NAME = "TABLE_NAME";
    internal const string TABLE_OWNER = "TABLE_OWNER";
    internal const string SUBPROGRAM_ID = "SUBPROGRAM_ID";
    internal const string MethodName2 = "Method Name";
    internal const string MethodName = "MethodName";
    internal const string OBJECT_NAME = "OBJECT_NAME";
    internal const string PACKAGE_NAME = "PACKAGE_NAME";
    internal const string ARGUMENT_NAME = "ARGUMENT_NAME";
    internal const string IN_OUT = "IN_OUT";
    internal const string DEFAULTED = "DEFAULTED";
    internal const string COLL_TYPE = "COLL_TYPE";
    internal const string INCOMPLETE = "INCOMPLETE";
    internal const string ATTR_NAME = "ATTR_NAME";
    internal const string ATTR_TYPE_NAME = "ATTR_TYPE_NAME";
    internal const string METHOD_NAME = "METHOD_NAME";
    internal const string METHOD_NO = "METHOD_NO";
    internal const string PARAMETERS = "PARAMETERS";
    internal const string PARAM_NAME = "PARAM_NAME";
    internal const string PARAM_TYPE_NAME = "PARAM_TYPE_NAME";
    internal const string PARAM_MODE = "PARAM_MODE";
    internal const string METHOD_SIGNATURE = "METHOD_SIGNATURE";
    internal const string Static = "Static";
    internal const string param_name = "param_name";
    internal const string RESULTS = "RESULTS";
    internal const string METHOD_TYPE = "METHOD_TYPE";
    internal const string Method_Attribute = "Method_Attribute";
    internal const string RESULT_TYPE_NAME = "RESULT_TYPE_NAME";
    internal const string RESULT_TYPE_MOD = "RESULT_TYPE_MOD";
    internal const string RESULT_TYPE_OWNER = "RESULT_TYPE_OWNER";
    internal const string ViewType = "ViewType";
    internal const string NOTNULL2 = "NOT NULL";
    internal const string N = "N";
    internal const string Y = "Y";
    internal const string Yes = "YES";
    internal const string POSITION = "POSITION";
    internal const string RETURNS = "RETURNS";
    internal const string PLS_TYPE = "PLS_TYPE";
    internal const string SUPERTYPE_NAME = "SUPERTYPE_NAME";
    internal const string SUPERTYPE_OWNER = "SUPERTYPE_OWNER";
    internal const string extends = "extends";
    internal const string INCOMPLETETYPE = "is an incomplete TYPE";
    internal const string ATTR_TYPE_MOD = "ATTR_TYPE_MOD";
    internal const string ATTR_TYPE_OWNER = "ATTR_TYPE_OWNER";
    internal const string PRECISION = "PRECISION";
    internal const string SCALE = "SCALE";
    internal const string MethodType = "MethodType";
    internal const string PARAM_TYPE_MOD = "PARAM_TYPE_MOD";
    internal const string PARAM_TYPE_OWNER = "PARAM_TYPE_OWNER";
    internal const string ELEM_TYPE_NAME = "ELEM_TYPE_NAME";
    internal const string UPPER_BOUND = "UPPER_BOUND";
    internal const string ELEM_TYPE_MOD = "ELEM_TYPE_MOD";
    internal const string ELEM_TYPE_OWNER = "ELEM_TYPE_OWNER";
    internal const string LENGTH = "LENGTH";
    internal const string Varchar2 = "Varchar2";
    internal const string C = "C";
    internal const string TYPE_NAME = "TYPE_NAME";
    internal const string TYPE_SUBNAME = "TYPE_SUBNAME";
    internal const string TYPE_OWNER = "TYPE_OWNER";
    internal const string Element = "Element";
    internal const string STORAGE = "STORAGE";
    internal const string WHERECLAUSE = "<WHERECLAUSE>";
    internal const string BIND_NAME = " = :NAME";
    internal const string WHERE = "WHERE ";
    internal const string ASC = " ASC";
    internal const string TableType = "TableType";
    internal const string PROCEDURE_NAME = "PROCEDURE_NAME";
    internal const int GapInColumns_6 = 6;
    internal const string HIDDEN_COLUMN = "HIDDEN_COLUMN";
    internal const string USER_GENERATED = "USER_GENERATED";
    internal const int LineNumColWidth = 4;
    internal const int DepthColWidth = 4;
    internal const int NameColumnMinWidth = 17; // (3 * 4) + 5 = 12 +5
    /// <summary>Minimum Width of the Data Type Column</summary>
    internal const int TypeColumnMinWidth = 12; //PLSQL RECORD, BINARY DOUBLE,... 
    private const string COLUMNINVISIBLENAME = "{0} (INVISIBLE)";
    internal const string DATA_LEVEL = "DATA_LEVEL";
    internal const string PL_SQL_TABLE = "PL/SQL TABLE";
    internal const string PL_SQL_RECORD = "PL/SQL RECORD";
    internal const string SEQUENCE = "SEQUENCE";
    internal const string RECORD = "RECORD";
    internal const string OWNER = "OWNER";
    internal const string TABLEOF = "TABLE OF ";
    internal const string TABLEOFRECORD = "TABLE OF RECORD";
    internal const string TABLE = "TABLE";
    internal const string VARRAY = "VARRAY";
    internal const string OBJECT = "OBJECT";
    internal const string VARYINGARRAY = "VARYING ARRAY";
    internal const string NESTEDTABLE = "NESTED TABLE";
    internal const string PROCESS_ATTRIBUTES = "PROCESS_ATTRIBUTES";
    public const char s_vIdentifierQuoteCharacter = '"';
    private const string m_strDesc1 = "desc";
    private const string m_strDesc2 = "describe";
    private const string m_strDoubleQuote = "\"";

    /// <summary>
    /// The schema is normalised: quoted names lose their quotes and keep their case, and other
    /// names are upper-cased.
    /// </summary>
    public OracleObjectMetaData(DbProvider dbProvider, DatabaseVersion dbVersion, string schema, bool showHiddenCols,
                                int maxDepth, int currDepth, bool linenum, bool indent, int lineSize
                                , bool bHtmlFormat = false, string htmlTableAttribute = "") {
      this.m_DBVersion = dbVersion;
      this.m_schemaName = IdentifierPartDbToSERepresentation(schema);
      // Type attributes always come from the Ora12g table, while the generated statements still
      // receive m_DBVersion.
      this.m_typeUtilsBase = TypeUtilsFactory.GetTypeUtils(DatabaseVersion.Ora12g);
      m_dsObjectMetaData = new DataSet();
      this.m_dbProvider = dbProvider;
      m_SynBaseObjNames = new List<string>();
      this.m_showHiddenCols = showHiddenCols;
      m_describeSQLs = DescribeSQLs.Instance;
      this.m_maxDepth = maxDepth;
      this.m_currDepth = currDepth;

      if (currDepth == 1) {
        s_nLineNum = 1;
      }

      this.m_bLineNum = linenum;
      this.m_bIndent = indent;
      this.m_lineSize = lineSize;
      this.m_htmlTableAttribute = htmlTableAttribute;
    }

    /// <summary>
    /// Return the Sorted Dictionary from Method No to the Method Name
    /// </summary>
    /// <param name="dtMethodParamsInfo">The Datatable with all method information.
    /// The MethodNo column value is the sort column
    /// </param>
    /// <returns>SortedDictionary from Method No to the Method name</returns>
    private SortedDictionary<decimal, string> GetAllUDTMethods(DataTable dtMethodParamsInfo) {
      SortedDictionary<decimal, string> sdMethod = new SortedDictionary<decimal, string>();
      string temp = string.Empty;
      foreach (DataRow dr in dtMethodParamsInfo.Rows) {
        temp = dr[METHOD_NAME].ToString();
        decimal methodNo = (decimal)dr[METHOD_NO];
        //First Method Element without the Attribute OVERRIDING
        if (!sdMethod.ContainsKey(methodNo) && !string.Equals(dr["OVERRIDING"].ToString(), Yes))
          sdMethod.Add(methodNo, temp);
      }
      return sdMethod;
    }

    /// <summary>
    /// Prepares the Header information of the table
    /// Header of the table is returned as string which will be printed in the Describe screen
    /// </summary>
    /// <param name="colFormatters">Collumns Formatter to display
    /// The first two argumets are the Line Number information and the Tree Depth Informaton
    /// Both are optionals</param>
    /// <param name="dtformatMetaData">The datatable with Column Widths</param>
    /// <param name="colCount">Number of columns to Format</param>
    /// <param name="startColumnIndex">Start column Index</param>
    /// <return>Returns teh formattes header string</return>
    private string PrepareHeader(ref string[] colFormatters, DataRow dtformatMetaData, int colCount, int startColumnIndex
                                 , bool removeLeadingSpace = false) {
      colFormatters = new string[colCount];
      StringBuilder sbTopHeader = new StringBuilder();
      StringBuilder sbBottomHeader = new StringBuilder();

      StringBuilder sbHeader = new StringBuilder();

      for (int i = 0; i < colCount; i++) {
        string columnName = dtformatMetaData.Table.Columns[i + startColumnIndex].ColumnName;
        int colWidth = (int)dtformatMetaData[i + startColumnIndex];

        if ((i == 0 && columnName.Equals(colHeaderLinenum)) || (i == 1 && columnName.Equals(colHeaderDepth))) {
          colFormatters[i] = $"{{0,{colWidth}}}";
          //Zero Gets padded with a Tab for Line Number and Depth
          colWidth = Math.Abs(colWidth);
          if (colWidth > 0) {
            // With line numbers, the two 4-wide columns pad the header by 5 + 5 = 10. That is the
            // amount FillFormatDataTable takes off the name column for a fixed line size.
            sbTopHeader.Insert(0, " ", colWidth + 1);
            sbBottomHeader.Insert(0, " ", colWidth + 1);
          }
        } else {
          sbTopHeader.Append(" ");
          sbBottomHeader.Append(" ");

          colFormatters[i] = $"{{0,{-colWidth}}}";
          sbTopHeader.Append(string.Format(colFormatters[i], dtformatMetaData.Table.Columns[i + startColumnIndex].ColumnName));
          sbBottomHeader.Append(string.Format(colFormatters[i], new StringBuilder().Insert(0, "-", colWidth).ToString()));
        }
      }
      // Trimming drops the separator before the first column, matching data rows that are written
      // without it.
      string topHeader = removeLeadingSpace ? sbTopHeader.ToString().TrimStart() : sbTopHeader.ToString();
      string bottomHeader = removeLeadingSpace ? sbBottomHeader.ToString().TrimStart() : sbBottomHeader.ToString();
      sbHeader.Append(topHeader);
      sbHeader.Append("\r\n");
      sbHeader.Append(bottomHeader);
      sbHeader.Append("\r\n");
      return sbHeader.ToString();
    }

    /// <summary>
    /// Returns the message formatted as text or as a HTML table
    /// </summary>
    /// <param name="message">The message to format</param>
    /// <param name="bhtmlFormat">specifies if the formatting needs to be done in HTML Format</param>
    /// <returns>The formatted message</returns>
    public static string GetformattedMessage(string message, bool bhtmlFormat) {
      if (!bhtmlFormat) {
        return message + Environment.NewLine;
      }
      return string.Format("<table class = \"descTableBody\"><tr>{0}</tr></table>\r\n", message + "<br>");
    }

    /// <summary>
    /// Returns the objects meta data in the requested output format
    /// </summary>
    /// <param name="dbConnection">DbConnection object</param>
    /// <param name="objName">Object Name</param>
    /// <param name="schema">The schema name to which the objname belongs to</param>
    /// <param name="bConversion">If the object and schema names need to be converted</param>
    /// <param name="bUsePublicSchema">True if the PUBLIC schema is searched when the object is not found</param>
    /// <param name="bPrependObjSchema">Whether the object schema has to be prepended</param>
    /// <param name="objectStatus">Status of the object</param>
    /// <param name="objType">Type of the object</param>
    /// <param name="bCyclic">Set when a cyclic synonym is found</param>
    /// <param name="error">Set when there is an error</param>
    /// <param name="describeOutputFormat">The output format</param>
    /// <returns>The describe result</returns>
    public DescribeResult GetObjectMetaData(DbConnection dbConnection, string objName, string schema, bool bConversion,
                                            bool bUsePublicSchema, bool bPrependObjSchema, ref string objectStatus,
                                            ref string objType, ref bool bCyclic, ref bool error,
                                            DescribeOutput describeOutputFormat = DescribeOutput.HTML) {
      // Synonyms are followed inside SaveObjectMetaData, so objType and objectStatus describe the
      // final target.
      bool bMetaData = SaveObjectMetaData(dbConnection, objName, schema, bConversion, bUsePublicSchema, bPrependObjSchema,
          ref objectStatus, ref objType, ref bCyclic);
      DescribeResult describeResult = new DescribeResult(describeOutputFormat);

      if (bCyclic) {
        string formattedObjName = RemoveQuotesFromStringIfQuoted(objName);
        if (bPrependObjSchema) {
          formattedObjName = string.Format("{0}.{1}", RemoveQuotesFromStringIfQuoted(schema), formattedObjName);
        }
        describeResult.SetMessage(string.Format(LocalizedResources.MsgCyclicSynonymInDescCommand, formattedObjName));
        return describeResult;
      }

      if (!bMetaData && !string.IsNullOrEmpty(objType)) {
        error = true;
        describeResult.SetMessage(string.Format(LocalizedResources.MsgObjectTypeNotSupportedInDescCommand, objType));
        return describeResult;
      }

      switch (describeOutputFormat) {
        case DescribeOutput.HTML:
          // Only the HTML result ends with a line break tag.
          describeResult.HTMLFormat = GetMetaDataAsformattedString(dbConnection, bPrependObjSchema, objName, schema, objType, true, ref error) + "<br>";
          break;
        case DescribeOutput.TEXT:
          describeResult.TextFormat = GetMetaDataAsformattedString(dbConnection, bPrependObjSchema, objName, schema, objType, false, ref error);
          break;
        case DescribeOutput.BOTH:
          describeResult.HTMLFormat = GetMetaDataAsformattedString(dbConnection, bPrependObjSchema, objName, schema, objType, true, ref error) + "<br>";
          describeResult.TextFormat = GetMetaDataAsformattedString(dbConnection, bPrependObjSchema, objName, schema, objType, false, ref error);
          break;
      }
      return describeResult;
    }

    /// <summary>
    /// Returns the objects meta data
    /// </summary>
    /// <param name="bPrependObjSchema">If set prefix the Object with the schema Name
    /// if user has not done a fully qualified Desc</param>
    /// <param name="objName">Object Name</param>
    /// <param name="schema">The schema name to which the objname belongs to</param>
    ///<param name="srcObjectType">Source Object Type</param>
    /// <returns>Returns a formatted string of the Object's meta data</returns>
    public (bool, string) GetObjectMetaData(DbConnection dbConnection, string objName, string schema,
                                            string srcObjectType, bool bPrependObjSchema) {
      string objectStatus = string.Empty, objType = string.Empty;


      bool bCyclic = false;
      bool bMetaData = SaveObjectMetaData(dbConnection, objName, schema, false, false,
          false, ref objectStatus, ref objType, ref bCyclic);
      //Need to remove quotes from objname;
      string formattedObjName = RemoveQuotesFromStringIfQuoted(objName);

      if (bPrependObjSchema) {
        formattedObjName = string.Format("{0}.{1}", RemoveQuotesFromStringIfQuoted(schema), formattedObjName);
      }

      bool bSuccess = true;
      string errMsg = string.Empty;
      if (bCyclic) {
        string strMessage = string.Format(LocalizedResources.MsgCyclicSynonymInDescCommand, formattedObjName);
        bSuccess = false;
        errMsg = strMessage;
      } else if (string.Equals(objectStatus.ToUpper(), "INVALID")) {
        string strMessage = string.Format(LocalizedResources.InvalidObject, formattedObjName);
        bSuccess = false;
        errMsg = strMessage;
      } else {
        //In 11.2 Unknown command error inspite of object check, when object is a synonym which in turn points to
        //a non-existent table.
        if (!string.Equals(srcObjectType, objType)
            && !string.Equals(srcObjectType, "SYNONYM", System.StringComparison.OrdinalIgnoreCase)) {
          // A Special case is when the origianl object is Materialized View and the Target type is TABLE. This 
          //happens as the describd SQL are written only for VIEW and TABLE and the SQLs are Used for MATERIALIZED
          //VIEWS as well.
          if (!(string.Equals(srcObjectType, "MATERIALIZED VIEW", StringComparison.OrdinalIgnoreCase)
              && string.Equals(objType, TABLE, StringComparison.OrdinalIgnoreCase))) {
            string strMessage = string.Format(LocalizedResources.ErrObjNotExist, formattedObjName);
            bSuccess = false;
            errMsg = strMessage;
            return (bSuccess, errMsg);
          }
        }
        if (string.IsNullOrEmpty(objType)) {
          string strMessage = string.Format(LocalizedResources.ErrObjNotExist, formattedObjName);
          bSuccess = false;
          errMsg = strMessage;
        } else if (!bMetaData && !string.IsNullOrEmpty(objType)) {
          string strMessage = string.Format(LocalizedResources.MsgObjectTypeNotSupportedInDescCommand, objType);
          bSuccess = false;
          errMsg = strMessage;
        } else {
          bool bError = false;
          string formattedString = string.Empty;

          formattedString = GetMetaDataAsformattedString(dbConnection, bPrependObjSchema, objName, schema, objType, true /*Always use HTML*/, ref bError);

          if (bError) {
            string strMessage = string.Format(LocalizedResources.ErrObjNotExist, formattedObjName);
            bSuccess = false;
            errMsg = strMessage;
          } else {
            string errorMsg = formattedString;
            bSuccess = true;
            errMsg = errorMsg;
          }
        }
      }
      return (bSuccess, errMsg);
    }

    #region HTML specific and Common functions

    // Start String Builders for HTML format to print the Result hased on the Tables.
    // there are only two major objec types for HTML. Procedure Header and Table Like Description
    // For table like description pass <NAME HEADER, data row> as Keys
    //     For PROC/FUNCTION/PACKAGE pass <PROCEDURE,data row> as the Keys. For packages, Function or
    //     Procedure string is sent for each method as <string, datatable row> pairs.


    #region PROCEDURE/FUNC/PACK Desc

    /// <summary>
    /// Return the Procedure Header for the stored procedure.
    /// @returns string with the Procedure Header formatted as HTML Statement </returns>
    private string GetHTMLProcedureHeader(string procName) {
      StringBuilder sb = new StringBuilder();
      sb.Append("PROCEDURE").Append(" ");
      sb.AppendLine(procName);
      return sb.ToString();
    }

    /// <summary>
    /// Return the Function Header for the stored function.
    /// @param funcName - Function Name of the stored function
    /// @param retType - Return data type of the function</param>
    /// @returns the function header formatted for HTML
    /// </returns>
    private string GetHTMLFunctionHeader(string funcName, string retType) {
      StringBuilder sb = new StringBuilder();
      sb.Append("FUNCTION").Append("&nbsp;");
      sb.Append(funcName).AppendLine("&nbsp;");
      sb.Append(RETURNS).AppendLine("&nbsp;");
      sb.Append(retType);
      return sb.ToString();
    }
    #endregion P/F/P

    #region TableLike (TABLE, VIEW)
    /// <summary>
    /// Get the HTML Column Header List which is displayed as the as the HTM Header
    /// Metadata of the objetc. It also depends on theObjectttype due to the differnce
    /// in number of console prints in Versus HTML Object description.
    /// </summary>
    /// <param name="objType">The object type Procedure/Function/Table/View</param>
    /// <return>returns list colHeader accordingly</return>
    private List<string> GetHTMLTableColumnHeaderList(string objType) {
      List<string> colHeaderList = null;
      switch (objType) {
        case "PROCEDURE":
        case "FUNCTION":
        case "PACKAGE":
          colHeaderList = new List<string>() { LocalizedResources.ArgumentName, colHeaderType, colHeaderInOut,
              colHeaderDefault };
          break;

        case TABLE:
          colHeaderList = new List<string>() { colHeaderName, colHeaderNull, colHeaderType };
          break;

        case "OBJECT_TYPE":
          break;
      }


      return colHeaderList;
    }

    /// <summary>
    /// An empty row string produces no table at all, not an empty one.
    /// </summary>
    private string GetHTMLTable(string tblRows, string tblArgs, bool tableWithMargin = false) {
      StringBuilder sb = new StringBuilder();
      if (!string.IsNullOrEmpty(tblRows)) {
        sb.Append(string.Format(tableWithMargin ? "<table class = \"descTableBody descTableMargin\" {0}>\r\n{1}\r\n</table>\r\n" : "<table class = \"descTableBody\" {0}>\r\n{1}\r\n</table>\r\n", tblArgs, tblRows));
      }
      return sb.ToString();
    }
    #endregion



    #region UDT
    /// <summary>
    /// Return the HTML string with the one column array of method or function/procedure heading
    /// </summary>
    /// <param name="messages">The strings in the array that needs to mapeped to the HTML Table Row</param>
    /// <param name="rowheader">Specifies if the Row is HTML headerRow or HTML table Row</param>
    /// <returns>Returns the HTML string indicating a single row in the HTML Table with the values
    /// underlined to denote as header</returns>
    private string GetUnderLinedHTMLStatement(List<string> messages, bool rowheader) {
      return GetHTMLTable(GetHTMLTableRow(messages, rowheader), m_htmlTableAttribute);
    }
    /// <summary>
    /// Gets the Method Header for Object Types.
    /// It processes all information in one step instead of getting the instance of a UDT from the DB
    /// </summary>
    /// <param name="dr">The DataRow with the Meta infromation of the method</param>
    /// <returns> returns the HTML Method Header string
    /// set of Values that needs to be mapped to a row in the MethodList for a HTML Display</returns>
    private string GetHTMLUDTMethodHeader(DataRow dr) {
      StringBuilder sbTotal = new StringBuilder();

      StringBuilder sbMethodString = new StringBuilder();
      sbMethodString.Append(GetUnderLinedHTMLStatement(new List<string> { LocalizedResources.Method }, true));
      StringBuilder sbForDispay = new StringBuilder();
      string methName = string.Empty;
      if (dr[Static] != System.DBNull.Value) {
        sbForDispay.Append(dr[Static]).Append("&nbsp;");
      } else if (dr[Method_Attribute] != System.DBNull.Value) {
        string temp = dr[Method_Attribute].ToString();
        if (string.Equals(temp, "MAP")) {
          sbForDispay.Append("MAP").Append("&nbsp;").Append("MEMBER").Append("&nbsp;");
        } else if (string.Equals(temp, "PUBLIC")) {
          sbForDispay.Append("MEMBER").Append("&nbsp;");
        } else {
          sbForDispay.Append(dr[Method_Attribute]).Append("&nbsp;");
        }
      }
      if (dr[MethodType] != System.DBNull.Value) {
        sbForDispay.Append(dr[MethodType]).Append("&nbsp;");
      }
      if (dr[MethodName] != System.DBNull.Value) {
        methName = dr[MethodName] as string;
        sbForDispay.Append(methName).Append("&nbsp;");
      }
      if (dr[RESULT_TYPE_NAME] != System.DBNull.Value) {
        bool resultIsPercentType = (System.DBNull.Value == dr[RESULT_TYPE_MOD] ? false : true);
        PLSQLDataType dataType = new PLSQLDataType(true);
        dataType.SetDataTypeAttributes(m_typeUtilsBase, dr[RESULT_TYPE_NAME], dr[RESULT_TYPE_MOD],
                                       resultIsPercentType);
        if (dr[RESULT_TYPE_OWNER] != System.DBNull.Value) {
          dataType.TypeSchema = dr[RESULT_TYPE_OWNER].ToString();
        }
        // After m_schemaName come appendSchemaName false, genForDescribe true, isSysSchema false
        // and appendObjectName true.
        string resultVal = DataTypeSQLGenerator.GetDataTypeStatement(dataType, m_typeUtilsBase, false,
                                                                     false, m_DBVersion, m_schemaName, false, true, false,
                                                                     true//skipMakingOfADataTypeInstance = true
                                                                     );
        sbForDispay.Append(RETURNS).Append("&nbsp;").AppendLine(resultVal);
      }
      AddInstantiableString(sbForDispay, dr, methName, true);
      sbTotal.Append(sbMethodString);
      sbTotal.Append(sbForDispay);
      sbTotal.Append("<br>\r\n");
      return sbTotal.ToString();
    }


    /// <summary>
    /// Adds "&lt;name&gt; IS NOT INSTANTIABLE" on a new line only when INSTANTIABLE equals "NO";
    /// DBNull and any other value add nothing.
    /// </summary>
    private static void AddInstantiableString(StringBuilder sbForDisplay, DataRow dr, string methName, bool html) {
      if (dr["INSTANTIABLE"] != DBNull.Value && dr["INSTANTIABLE"].Equals("NO")) {
        if (html) {
          sbForDisplay.Append("<br>\r\n");
        } else {
          sbForDisplay.Append("\r\n");
        }

        sbForDisplay.Append(" ");
        sbForDisplay.Append(methName).Append(" ").Append("IS").Append(" ");
        sbForDisplay.Append("NOT").Append(" ").Append("INSTANTIABLE");
      }
    }
    #endregion UDT
    #endregion HTML
    //end of all function exclusive for HTML

    private string GetHTMLNotNullableRowValue(string nullable) {
      if (string.Equals(nullable, N)) {
        nullable = NOTNULL2;
      } else {
        nullable = "&nbsp;";
      }
      return nullable;
    }

    /// <summary>
    /// Prefixes a name with this level's line number, depth and indent as &amp;nbsp; runs. E.g. at
    /// depth 3 with line numbers and indenting: three spaces, the number, four spaces, "4", five
    /// spaces, then the name. Without line numbers only an indent of 2 × depth is added, and only
    /// below depth 1.
    /// </summary>
    private string GeHTMLTableForMattedTableData(bool bLineNum, bool bIndent, string colName) {
      StringBuilder sbInfo = new StringBuilder();
      StringBuilder sbInfo2 = new StringBuilder();

      if (bLineNum) {
        sbInfo.Insert(0, "&nbsp;", 3);
        sbInfo.Append(s_nLineNum++);
        if (m_currDepth > 1) {
          sbInfo2.Insert(0, "&nbsp;", 4);
          sbInfo2.Append(((m_currDepth - 1) * 2).ToString());

          StringBuilder sb1 = new StringBuilder();
          if (bIndent) {
            int temp = 2 * m_currDepth - 1;
            sb1.Insert(0, "&nbsp;", temp);
          } else {
            sb1.Append("&nbsp;");
          }
          sbInfo2.Append(sb1);
        } else {
          sbInfo2.Insert(0, "&nbsp;", 6);
        }
        sbInfo.Append(sbInfo2);
        sbInfo.Append(colName);
      } else {
        sbInfo2.Clear();
        if (m_currDepth > 1) {
          StringBuilder sb1 = new StringBuilder();
          if (m_bIndent) {
            int temp = 2 * m_currDepth;
            sb1.Insert(0, "&nbsp;", temp);
            sbInfo2.Append(sb1);
          }
        }
        sbInfo.Append(sbInfo2);
        sbInfo.Append(colName);
      }
      return sbInfo.ToString();
    }

    /// <summary>
    /// Returns the HTML table row
    /// </summary>
    /// <param name="colList">The HTML Data rows </param>
    /// <param name="rowheader">Specifies if the Header row or HTML row</param>
    /// <returns></returns>
    private string GetHTMLTableRow(List<string> colList, bool rowheader) {
      // Every cell passes through ReplaceHTMLReservedChars, and the last cell gets the no-gap
      // class.
      StringBuilder sb = new StringBuilder();
      StringBuilder sbFormatRow = new StringBuilder();
      string temp = "";
      for (int i = 0; i < colList.Count; i++) {
        temp = ReplaceHTMLReservedChars(colList[i]);
        if (rowheader) {
          sbFormatRow.Append(string.Format(i == colList.Count - 1 ? "<th scope=\"col\" class = \"descTableHeader descColNoGap\" align= \"left\">\r\n{0}\r\n</th>\r\n" : "<th scope=\"col\" class = \"descTableHeader descColGap\" align= \"left\">\r\n{0}\r\n</th>\r\n", temp));
        } else {
          sbFormatRow.Append(string.Format(i == colList.Count - 1 ? "<td class = \"descColNoGap\">\r\n{0}\r\n</td>\r\n" : "<td class = \"descColGap\">\r\n{0}\r\n</td>\r\n", temp));
        }
      }
      return sb.Append(string.Format("<tr>\r\n{0}</tr>\r\n", sbFormatRow.ToString())).ToString();
    }

    /// <summary>
    /// Returns the data level one row that describes the element of a PL/SQL table or record argument
    /// </summary>
    /// <param name="dtRow">The DataRow with Method_id, ARGUMENT_NAME, DATA_TYPE, IN_OUT and DEFAULTED</param>
    /// <param name="dtDataLevelOne">The DataLevel details for Level one which has the information about TABLE OF RECORD</param>
    /// <returns>Returns the matching level one row or null</returns>
    private static DataRow GetPLSQLTableOrRecordTypeRow(DataRow dtRow, DataTable dtDataLevelOne) {
      string datatype = string.Empty;
      DataRow drTableOfRecord = null;

      foreach (DataRow dr in dtDataLevelOne.Rows) {
        if (((decimal)dtRow[SEQUENCE] + 1) == (decimal)dr[SEQUENCE] &&
            (decimal)dr[DATA_LEVEL] == 1 && dr[ARGUMENT_NAME] is DBNull &&
                (string.Equals((string)dtRow[OBJECT_NAME], (string)dr[OBJECT_NAME])) &&
                (decimal)dtRow[SUBPROGRAM_ID] == (decimal)dr[SUBPROGRAM_ID]) {
          drTableOfRecord = dr;
          break;
        }
      }

      return drTableOfRecord;
    }

    /// <summary>
    /// Retrives the Sub Programs arugment details and stores them in a single datatable for easy access
    /// </summary>
    /// <param name="dtMethodArgs"></param>
    /// <returns></returns>
    private Tuple<DataTable, DataTable> GetMethodArgsDataTable(DataTable dtMethodArgs) {
      DataTable dtArgs = dtMethodArgs.Clone();
      DataTable dtDataLevelOne = dtMethodArgs.Clone();

      if (dtMethodArgs != null && dtMethodArgs.Rows != null && dtMethodArgs.Rows.Count > 0) {
        foreach (DataRow dr in dtMethodArgs.Rows) {
          if (dr[DATA_LEVEL] is DBNull || (decimal)dr[DATA_LEVEL] == 0) {
            dtArgs.Rows.Add(dr.ItemArray);
          }

          else if ((decimal)dr[DATA_LEVEL] == 1) {
            dtDataLevelOne.Rows.Add(dr.ItemArray);
          }
        }
      }
      return new Tuple<DataTable, DataTable>(dtArgs, dtDataLevelOne);
    }

    /// <summary>
    /// Returns the string with the Markup content replaced.
    /// </summary>
    /// <param name="data">The string which needs to be normalized</param>
    /// <returns>Returns the string with the Markup content replaced.</returns>
    private static string ReplaceHTMLReservedChars(string data) {
      string result = data;

      if (!string.IsNullOrEmpty(result)) {
        if (m_HTMLReservedChars == null) {
          m_HTMLReservedChars = new Dictionary<string, string>();
          m_HTMLReservedChars.Add("<", "&lt;");
          m_HTMLReservedChars.Add(">", "&gt;");
        }
        foreach (string key in m_HTMLReservedChars.Keys) {
          result = result.Replace(key, m_HTMLReservedChars[key]);
        }
      }
      return result;
    }
    /// <summary>
    /// Returns the display information if the data type has to be changed for the Describe display
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    private static StaticTypeInfo GetStaticDataTypeforDisplay(string type, bool useStaticType = true) {
      StaticTypeInfo staticTypeInfo = null;
      if (useStaticType) {
        type = type.ToUpper();
        if (m_StaticDataTypeDictionary == null) {
          m_StaticDataTypeDictionary = new Dictionary<string, StaticTypeInfo>() {
        {bfile, new  StaticTypeInfo(){DisplayName = binaryFileLOB}}
        ,{numeric, new  StaticTypeInfo(){DisplayName = numericDisplay, Precision = 10,Scale = 2}}
        , {decimalType, new  StaticTypeInfo(){DisplayName = numericDisplay, Precision = 10,Scale = 2}}
        , {integerType, new  StaticTypeInfo(){DisplayName = numericDisplay, Precision = 38}}
        , {smallint, new  StaticTypeInfo(){DisplayName = numericDisplay, Precision = 38}}
        , {doubleprecision,new  StaticTypeInfo(){DisplayName = floatType, Precision = 126}}
        , {realType, new  StaticTypeInfo(){DisplayName = floatType, Precision = 63}}
        , {floatType, new  StaticTypeInfo(){DisplayName = floatType, Precision = 126}}};
        }
        if (m_StaticDataTypeDictionary.ContainsKey(type)) {
          staticTypeInfo = m_StaticDataTypeDictionary[type];
        }
      }
      return staticTypeInfo;
    }

    /// <summary>
    /// A listed static type prints its display name only, with no precision. A PL/SQL TABLE prints
    /// "TABLE OF RECORD" when its element row is a record. With no element row or another element
    /// type, it goes through the generator. A PL/SQL RECORD prints "RECORD".
    /// </summary>
    public static string GetDataTypeToDisplay(DataRow dr, DataTable dtDataLevelOne, TypeUtilsBase typeUtilsInst, DatabaseVersion databaseVersion, string schemaName, bool useStaticType = true, string objectName = null) {
      string dataType = ((string)dr[DATA_TYPE]).Trim();
      string strDispay = dataType;
      string temp = string.Empty;
      StaticTypeInfo staticTypeInfo = GetStaticDataTypeforDisplay(dataType, useStaticType);
      DataRow drTableOfRecord = GetPLSQLTableOrRecordTypeRow(dr, dtDataLevelOne);
      if (staticTypeInfo != null) {
        strDispay = staticTypeInfo.DisplayName;
      } else if (string.Equals(dataType, PL_SQL_TABLE)
                 && drTableOfRecord != null) {
        if (string.Equals(((string)drTableOfRecord[DATA_TYPE]).Trim(), PL_SQL_RECORD)) {
          strDispay = TABLEOFRECORD;
        } else {
          strDispay = GetPLSQLDataTypeStatement(dataType, dr[PLS_TYPE],
                                      dr[TYPE_NAME], dr[TYPE_SUBNAME], dr[TYPE_OWNER], dr[DATA_PRECISION],
                                      dr[DATA_SCALE], typeUtilsInst, databaseVersion, schemaName, objectName);
        }
      } else if (string.Equals(dataType, PL_SQL_RECORD)) {
        strDispay = RECORD;
      } else {
        strDispay = GetPLSQLDataTypeStatement(dataType, dr[PLS_TYPE],
                                      dr[TYPE_NAME], dr[TYPE_SUBNAME], dr[TYPE_OWNER], dr[DATA_PRECISION],
                                      dr[DATA_SCALE], typeUtilsInst, databaseVersion, schemaName, objectName);
      }
      return strDispay;
    }
    #region COMMON console and HTML

    // User Defined Types may not have correct column size name when encountered

    /// <summary>
    /// Returns the metadata of the object
    /// </summary>
    /// <param name="dbConnection">DbConnection object</param>
    /// <param name="bPrependObjSchema">Whether the object schema has to be prepended</param>
    /// <param name="objName">Object name</param>
    /// <param name="connSchema">Schema name</param>
    /// <param name="objectType">Oracle object type</param>
    /// <returns>MetaData string in a specific or HTML format</returns>
    public string GetMetaDataAsformattedString(DbConnection dbConnection, bool bPrependObjSchema, string objName, string connSchema, string objectType, bool bhtmlFormat, ref bool error) {
      if (string.IsNullOrEmpty(objectType)) {
        StringBuilder sb = new StringBuilder();
        if (bPrependObjSchema) {
          sb.Append(connSchema).Append(".").Append(objName);
        } else {
          sb.Append(objName);
        }
        error = true;
        return GetformattedMessage(string.Format(LocalizedResources.ErrObjNotExist, sb.ToString()), bhtmlFormat);
      }
      string formattedmesg;
      switch (objectType) {
        case TABLE:
        case "VIEW":
        case "MATERIALIZED VIEW":
          formattedmesg = GetTableMetaDataString(dbConnection, connSchema, bhtmlFormat, ref error);
          break;
        case "PROCEDURE":
        case "FUNCTION":
        case "PACKAGE":
          formattedmesg = GetSPOrPackageMetaDataString(objName, bPrependObjSchema, objectType, connSchema, bhtmlFormat, ref error);
          break;
        case "TYPE":
          formattedmesg = GetUDTMetaData(dbConnection, bPrependObjSchema, objName, connSchema, bhtmlFormat, ref error);
          break;
        default:
          formattedmesg = string.Empty;
          break;
      }
      return formattedmesg;
    }

    /// <summary>
    /// Fills the dtformatMetaData with number of spaces needed to print the formatted Desc of a Table type
    /// object
    /// </summary>
    /// <param name="colName">Name of the column</param>
    /// <param name="nullable">column nullable</param>
    /// <param name="dataType">Data Type of the column</param>
    /// <param name="dataTypeMode">Type mode of the Data</param>
    /// <param name="dataTypeOwner">Type Owner</param>
    /// <param name="dataPrecision">Desc Precision of the column</param>
    /// <param name="dataScale">Desc Scale of the column</param>
    /// <param name="charUsed">corresponds to a pointer to the column</param>
    /// <param name="dataLength">Desc Length of the column</param>
    /// <param name="charLength">Character Length of the column</param>
    /// <param name="connSchema">Connected user schema</param>
    /// <param name="bRelational">specifies if the table is of a standard type.(i.e Not XML Meta Data)</param>
    /// <param name="dtformatMetaData">Desc Datatable that is filled with the spaces needed to format a desc command</param>
    /// <param name="dtTableMetaData">Desc Datatable with all the meta data of table</param>
    /// <param name="bhtmlFormat">specifies if the formatting needs to be done in HTML Format</param>
    /// <returns></returns>
    private void FillFormatDataTable(string colName, string nullable, string dataType,
                                     string dataTypeMode, string dataTypeOwner, string dataPrecision,
                                     string dataScale, string charUsed, string dataLength,
                                     string charLength, string connSchema, bool bRelational,
                                     DataTable dtformatMetaData, DataTable dtTableMetaData,
                                     bool bhtmlFormat) {
      DataRow dr = dtformatMetaData.Rows[0];
      dr[colHeaderNull] = 5;
      int colNameLength = 0;
      int colDataTypeLength = 0;
      object charLengthObj = DBNull.Value;
      int nullableLength = 0;

      if (m_lineSize <= 0) {
        foreach (DataRow drow in dtTableMetaData.Rows) {
          colNameLength = drow[colName].ToString().Length;
          charLengthObj = (bRelational) ? drow[charLength] : DBNull.Value;

          // Attribute tables pass bRelational false, so HIDDEN_COLUMN is never read and need not
          // exist. Hidden relational columns count toward no width.
          if (!bRelational || !string.Equals((string)drow[HIDDEN_COLUMN], Yes)) {
            // XMLTYPE columns are measured by their XMLTYPE text, the same text the rows print.
            if (bRelational && drow[DATA_TYPE].ToString().Equals(XMLTYPE, System.StringComparison.InvariantCultureIgnoreCase)) {
              colDataTypeLength = GetXMLTypeAttributes(drow, bhtmlFormat).Length;
            } else {
              colDataTypeLength = GetDataTypeStatement(dataTypeMode == null ? DBNull.Value : drow[dataTypeMode], drow[dataType],
                                                       drow[dataTypeOwner], drow[dataPrecision],
                                                       drow[dataScale], drow[charUsed],
                                                       drow[dataLength], charLengthObj, m_typeUtilsBase, m_DBVersion, connSchema).Length;
            }

            if (bRelational && drow[nullable] != DBNull.Value) {
              nullableLength = string.Equals((string)drow[nullable], N,
                                             System.StringComparison.InvariantCultureIgnoreCase)
                               ? NOTNULL2.Length
                               : 0;

              if (nullableLength > (int)dr[colHeaderNull]) {
                dr[colHeaderNull] = nullableLength;
              }
            }

            if (colNameLength > (int)dr[colHeaderName]) {
              dr[colHeaderName] = colNameLength;
            }

            if (colDataTypeLength > (int)dr[colHeaderType]) {
              dr[colHeaderType] = colDataTypeLength;
            }
          }
        }
      } else if (m_lineSize <= 40) {
        dr[colHeaderName] = NameColumnMinWidth;
        dr[colHeaderType] = TypeColumnMinWidth;
      } else {
        dr[colHeaderName] = (NameColumnMinWidth + Math.Ceiling((m_lineSize - 40) * 0.6));
        dr[colHeaderType] = (TypeColumnMinWidth + Math.Ceiling((m_lineSize - 40) * 0.4));
      }

      if (m_bLineNum && m_lineSize > 0) {
        // Takes off the 10 columns used by the line number and depth with their padding.
        dr[colHeaderName] = ((int)dr[colHeaderName]) - 10;
      }
    }

    /// <summary>
    /// Builds SYS.XMLTYPE, then (XMLSCHEMA "&lt;schema&gt;" Element "&lt;element&gt;") when a
    /// schema is set, then STORAGE and the storage type unless it is CLOB in any case. HTML uses
    /// &amp;nbsp; for spaces and &lt;q&gt; tags for quotes.
    /// </summary>
    private string GetXMLTypeAttributes(DataRow dtRow, bool bhtmlFormat) {
      StringBuilder sb = new StringBuilder();
      sb.Append("SYS.XMLTYPE");
      string space = !bhtmlFormat ? " " : "&nbsp;";
      string leftquotetag = !bhtmlFormat ? "\"" : "<q>";
      string rightquotetag = !bhtmlFormat ? "\"" : "</q>";

      if (DBNull.Value != dtRow[XMLSCHEMA]) {
        sb.Append("(").Append(XMLSCHEMA).Append(space);
        sb.Append(leftquotetag).Append(dtRow[XMLSCHEMA]).Append(rightquotetag);
        sb.Append(space).Append(Element).Append(space);
        sb.Append(leftquotetag).Append(dtRow[ELEMENT_NAME]).Append(rightquotetag);
        sb.Append(")");
      }
      if (DBNull.Value != dtRow[STORAGE_TYPE]
          && !string.Equals(dtRow[STORAGE_TYPE] as string, "CLOB",
                            System.StringComparison.InvariantCultureIgnoreCase)) {
        sb.Append(space).Append(STORAGE).Append(space);
        sb.Append(space).Append(dtRow[STORAGE_TYPE]);
      }

      return sb.ToString();
    }

    /// <summary>
    /// Return the data type with oracle size, big endians etc
    /// </summary>
    /// <param name="dataType">Data Type of the column</param>
    /// <returns></returns>
    private static string GetDataTypeStatement(object dataTypeMode, object dataType, object objDTW, object objPrec, object objDS, object objCU, object objDL, object objCL, TypeUtilsBase typeUtilsInst, DatabaseVersion databaseVersion, string schemaName) {
      string dispDataType = dataType as string;

      if (!(dataType is DBNull)) {
        StaticTypeInfo staticTypeInfo = GetStaticDataTypeforDisplay(dispDataType);
        if (staticTypeInfo != null) {
          dataType = staticTypeInfo.DisplayName;

          if ((objPrec is DBNull) && (staticTypeInfo.Precision > 0)) {
            objPrec = staticTypeInfo.Precision;
          }

          if ((objDS is DBNull) && (staticTypeInfo.Scale > 0)) {
            objDS = staticTypeInfo.Scale;
          }
        }
      }

      OracleDataType dataTypeInstance = new OracleDataType(true, true);
      dataTypeInstance.SetDataTypeAttributes(dataType, dataTypeMode);

      if (!(objDTW is DBNull)) {
        // The owner is quoted here, and describe mode passes it on unchanged, so the schema prints
        // quoted and the type name does not.
        dataTypeInstance.TypeSchema = UtilsBase.AddQuotes(objDTW as string);
      } else {
        dataTypeInstance.TypeSchema = string.Empty;
      }

      if (!(objPrec is DBNull)) {
        dataTypeInstance.Precision = (decimal)objPrec;
        dataTypeInstance.IsDefaultPrecision = false;
      } else {
        dataTypeInstance.IsDefaultPrecision = true;
      }

      if (!(objDS is DBNull)) {
        decimal scale = (decimal)objDS;
        if (scale == 0) {
          dataTypeInstance.Scale = scale;
          dataTypeInstance.IsDefaultScale = true;
        } else {
          dataTypeInstance.Scale = scale;
          dataTypeInstance.IsDefaultScale = false;
        }
      } else {
        dataTypeInstance.Scale = 0;
        dataTypeInstance.IsDefaultScale = true;
      }

      // Semantics are set before the size because they choose which length column is used.
      if (!(objCU is DBNull)) {
        dataTypeInstance.LengthSemantics = (objCU as string == C) ? LengthSemantics.Char : LengthSemantics.Byte;
      } else {
        dataTypeInstance.LengthSemantics = LengthSemantics.Byte;
      }

      // Byte sizes come from DATA_LENGTH, except CLOB, which gets 0. Character sizes come from
      // CHAR_LENGTH, or from DATA_LENGTH when that is null.
      if (dataTypeInstance.LengthSemantics == LengthSemantics.Byte
          || dataTypeInstance.LengthSemantics == LengthSemantics.Default) {
        if (!(objDL is DBNull) && dataTypeInstance.OracleType != DataBaseType.CLOB) {
          dataTypeInstance.Size = (decimal)objDL;
        } else {
          dataTypeInstance.Size = 0;
        }
      } else if (dataTypeInstance.LengthSemantics == LengthSemantics.Char) {
        if (objCL is DBNull) {
          objCL = objDL;
        }
        if (!(objCL is DBNull)) {
          dataTypeInstance.Size = (decimal)objCL;
        } else {
          dataTypeInstance.Size = 0;
        }
      } else {
        throw new OmoException(-1452, null);
      }

      // The final true is genForDescribe.
      return DataTypeSQLGenerator.GetDataTypeStatement(dataTypeInstance, typeUtilsInst, false,
                                                       databaseVersion, schemaName, false,
                                                       true /*skipMakingOfADataTypeInstance = true*/
                                                       );
    } //GetDataTypeStatement

    /// <summary>
    /// Returns the table or view metadata formatted string
    /// </summary>
    /// <param name="dbConnection">DbConnection object</param>
    /// <param name="connSchema">Schema name</param>
    /// <param name="bhtmlFormat">Whether this in HTML format or text format</param>
    /// <param name="error">Parameter to set when there is an error</param>
    /// <returns>Returns the metadata information in HTML or a text formatted string</returns>
    private string GetTableMetaDataString(DbConnection dbConnection, string connSchema, bool bhtmlFormat, ref bool error) {
      StringBuilder returnStringBuilder = new StringBuilder();
      string space = !bhtmlFormat ? " " : "&nbsp;";
      string strNewLine = !bhtmlFormat ? "\r\n" : "<br>\r\n";
      StringBuilder sbHtmlTableRow = new StringBuilder();
      if (m_dsObjectMetaData == null || m_dsObjectMetaData.Tables.Count == 0) {
        return string.Empty;
      }
      //NOTE: Meta data table includes the last row base with the base xml Content string
      StringBuilder sb = new StringBuilder();
      DataTable value = m_dsObjectMetaData.Tables[metaDataTableName];
      DataTable dtformatMetaData = new DataTable();
      CreateFormatDataTableColumns(dtformatMetaData);

      string nullable = string.Empty;
      string[] colformatters = null;

      if (value != null) {
        string metadatatype = value.Rows[0][value.Columns.Count - 1].ToString();
        switch (metadatatype) {
          case RELATIONAL_TABLE:
          case OBJECT_TABLE:
          case RELATIONAL_VIEW:
          case OBJECT_VIEW:
          case RELATIONAL_MATERIALIZEDVIEW:
            if (!bhtmlFormat) {
              FillFormatDataTable(COLUMN_NAME, NULLABLE, DATA_TYPE, DATA_TYPE_MOD,
                                  DATA_TYPE_OWNER, DATA_PRECISION, DATA_SCALE, CHAR_USED, DATA_LENGTH,
                                  CHAR_LENGTH, connSchema, true, dtformatMetaData, value, bhtmlFormat);
              // Text output computes the widths and prints the header once; HTML adds only a
              // header row.
              returnStringBuilder.Append(PrepareHeader(ref colformatters, dtformatMetaData.Rows[0], dtformatMetaData.Columns.Count, 0, true));
            } else {
              //For the HTML Table, Header needs to be added 
              sbHtmlTableRow.Append(GetHTMLTableRow(GetHTMLTableColumnHeaderList(TABLE), true));
            }

            bool bAdd = false;

            foreach (DataRow drow in value.Rows) {
              bool bHidden = (string.Equals((string)drow[HIDDEN_COLUMN], Yes,
                                            System.StringComparison.InvariantCultureIgnoreCase))
                             ? true
                             : false;
              bool bGenerated = (string.Equals((string)drow[USER_GENERATED], Yes,
                                               System.StringComparison.InvariantCultureIgnoreCase))
                                ? true
                                : false;
              int lengthOfNullCol = 0;
              int nLenStatementData = 0;
              int nLenStatementDataHeader = 0;
              int nIndentCols = (m_bIndent) ? 2 * (m_currDepth - 1) : 0;
              List<string> wrappedStmts = null;

              // A hidden column is listed only when it is also user-generated and hidden columns
              // were asked for.
              if (bHidden) {
                if (bGenerated && m_showHiddenCols) {
                  bAdd = true;
                } else {
                  bAdd = false;
                }
              } else {
                bAdd = true;
              }

              if (bAdd) {
                sb.Remove(0, sb.Length);
                string dataTypeStatement = string.Empty;
                if (drow[DATA_TYPE].ToString().Equals(XMLTYPE, System.StringComparison.InvariantCultureIgnoreCase)) {
                  dataTypeStatement = GetXMLTypeAttributes(drow, bhtmlFormat);
                } else {
                  dataTypeStatement = GetDataTypeStatement(drow[DATA_TYPE_MOD], drow[DATA_TYPE],
                                                            drow[DATA_TYPE_OWNER], drow[DATA_PRECISION],
                                                            drow[DATA_SCALE], drow[CHAR_USED],
                                                            drow[DATA_LENGTH], drow[CHAR_LENGTH], m_typeUtilsBase, m_DBVersion, m_schemaName);
                }

                //Check if the Column is Hidden and print (INVISIBLE) 
                //as a suffix to the Column name
                string colName = string.Empty;
                if ((bHidden)) {
                  colName = string.Format(COLUMNINVISIBLENAME, (string)drow[COLUMN_NAME]);
                } else {
                  colName = (string)drow[COLUMN_NAME];
                }

                nullable = (string)drow[NULLABLE];

                if (string.Equals(nullable, N)) {
                  nullable = NOTNULL2;
                } else {
                  nullable = string.Empty;
                }

                if (!bhtmlFormat) {
                  // Formatter indexes follow the width row: 0 line number, 1 depth, 2 name, 3
                  // null, 4 type.
                  if (colformatters != null) {
                    if (m_bLineNum) {
                      // The number comes from the shared counter, so nested output continues the
                      // parent's count.
                      sb.Append(string.Format(colformatters[0], s_nLineNum++));
                      sb.Append(" ");
                      sb.Append(string.Format(colformatters[1], (m_currDepth == 1)
                                              ? string.Empty
                                              : ((m_currDepth - 1) * 2).ToString()));
                    }
                    nLenStatementData = (sb.ToString()).Length;
                    nLenStatementDataHeader = (int)dtformatMetaData.Rows[0][colHeaderName];
                    nIndentCols = (m_bIndent) ? 2 * (m_currDepth - 1) : 0;
                    // The indent is dropped when it would fill the whole name column.
                    nIndentCols = (nIndentCols < nLenStatementDataHeader) ? nIndentCols : 0;
                    StringBuilder sbIndent = new StringBuilder();
                    sbIndent.Insert(0, " ", nIndentCols);
                    // Names and types wrap into chunks of their column width. Each further line
                    // pads to the name column and continues the name. It then skips the Null
                    // column and its two separators and continues the type.
                    wrappedStmts = WrapString(colName, nLenStatementDataHeader - nIndentCols);
                    sbIndent.Append(wrappedStmts[0]);
                    sb.Append(string.Format(colformatters[2], sbIndent.ToString()));
                    sb.Append(" ");
                    sb.Append(string.Format(colformatters[3], nullable));
                    sb.Append(" ");

                    lengthOfNullCol = (sb.ToString()).Length;
                    int colTypeWidth = (int)dtformatMetaData.Rows[0][colHeaderType];
                    List<string> typeStrs = WrapString(dataTypeStatement, colTypeWidth);
                    sb.Append(string.Format(colformatters[4], typeStrs[0]));
                    sb.Append("\r\n");

                    // With no line numbers or indent, a name width of 17 and a Null width of 8,
                    // this gives "{0,0}{1,-17}{2,10}{3}".
                    string format = string.Format("{{0,{0}}}{{1,{1}}}{{2,{2}}}{{3}}", (nLenStatementData + nIndentCols), -(nLenStatementDataHeader - nIndentCols), (int)dtformatMetaData.Rows[0][colHeaderNull] + 2);
                    //varlen
                    for (int i = 1; (i < wrappedStmts.Count || i < typeStrs.Count); i++) {
                      sb.Append(string.Format(format, string.Empty, (i < wrappedStmts.Count) ? wrappedStmts[i] : string.Empty, string.Empty, (i < typeStrs.Count) ? typeStrs[i] : string.Empty));
                      sb.Append("\r\n");
                    }

                    returnStringBuilder.Append(sb.ToString());
                  }
                } else {
                  //Adding this to the string builder
                  colName = GeHTMLTableForMattedTableData(m_bLineNum, m_bIndent, colName);
                  List<string> dataRow = new List<string>() { colName, nullable, dataTypeStatement };
                  sbHtmlTableRow.Append(GetHTMLTableRow(dataRow, false));
                }

                // A column with a type owner is described by a nested instance, with name
                // conversion and PUBLIC fallback. The owner is wrapped in quotes so conversion
                // keeps its case, while the unquoted type name is upper-cased. error is shared,
                // and the nested cyclic flag is discarded.
                if (!(drow[DATA_TYPE_OWNER] is DBNull) && m_currDepth < m_maxDepth) {
                  OracleObjectMetaData objAttributesMetaData = new OracleObjectMetaData(DbProvider, m_DBVersion, m_schemaName, m_showHiddenCols, m_maxDepth, m_currDepth + 1,
                                                                                 m_bLineNum, m_bIndent, m_lineSize, bhtmlFormat, m_htmlTableAttribute);
                  bool bTemp = false;
                  bool bTemp1 = true;
                  string objStatus = string.Empty, ObjType = string.Empty;
                  bool loc_bTypeCyclic = false;

                  string dataTypeSchema = ("\"" + (string)drow[DATA_TYPE_OWNER] + "\"");
                  string strOutput = objAttributesMetaData.GetObjectMetaData(dbConnection, (string)drow[DATA_TYPE], dataTypeSchema, true, bTemp1, bTemp, ref objStatus, ref ObjType, ref loc_bTypeCyclic, ref error,
                          bhtmlFormat ? DescribeOutput.HTML : DescribeOutput.TEXT).GetResult();

                  //Formatting the structure of UDT with HTML Table Headers
                  if (bhtmlFormat) {
                    StringBuilder sbUDTtable = new StringBuilder();
                    const string tableBegin = "<table class = \"descTableBody\" {0}>\r\n";
                    string tableBeginWithSettings = string.Format(tableBegin, m_htmlTableAttribute);
                    // The nested output's first table opening is replaced by one holding the rows
                    // gathered so far, so the parent rows and the nested table form one table. The
                    // gathered rows are then cleared so they are not printed again. Without that
                    // opening, the nested output is appended as is and the rows keep gathering.
                    int nIndex = strOutput.IndexOf(tableBeginWithSettings);
                    if (nIndex >= 0) {
                      sbUDTtable.Append(tableBeginWithSettings).Append(sbHtmlTableRow.ToString()).Append(strOutput.Substring(nIndex + tableBeginWithSettings.Length));
                      sbHtmlTableRow.Clear();
                      returnStringBuilder.Append(sbUDTtable);
                    } else {
                      returnStringBuilder.Append(strOutput);
                    }


                  } else {
                    returnStringBuilder.Append(strOutput);
                  }
                }
              }
            }

            // Rows left after the last nested describe form the final table; if there are none, no
            // table is printed.
            if (bhtmlFormat) {
              returnStringBuilder.Append(GetHTMLTable(sbHtmlTableRow.ToString(), m_htmlTableAttribute));
            }

            break;

          case XML_VIEW:
            sb.Append("VIEW").Append(space).Append("of").Append(space);
            sb.Append(value.Rows[0][0]);
            dtformatMetaData.Rows[0][0] = sb.ToString().Length;
            if (!bhtmlFormat) {
              returnStringBuilder.Append(PrepareHeader(ref colformatters, dtformatMetaData.Rows[0], dtformatMetaData.Columns.Count, 0, false));
              sb.Append(strNewLine);

              returnStringBuilder.Append(sb.ToString());
            } else {
              StringBuilder sbHTMLMetaData = new StringBuilder();
              sbHTMLMetaData.Append(GetHTMLTableRow(GetHTMLTableColumnHeaderList(TABLE), true));
              sbHTMLMetaData.Append(string.Format("<tr>\r\n{0}</tr>\r\n", string.Format("<td class = \"descColGap\">\r\n{0}\r\n</td>\r\n", sb.ToString())));
              returnStringBuilder.Append(GetHTMLTable(sbHTMLMetaData.ToString(), m_htmlTableAttribute));
            }
            break;

          case XML_TABLE:
            DataRow dr = value.Rows[0];
            sb.Append(TABLE).Append(space).Append("of").Append(space);
            sb.Append(GetXMLTypeAttributes(dr, bhtmlFormat));
            dtformatMetaData.Rows[0][0] = sb.ToString().Length;
            sb.Append(strNewLine);
            if (!bhtmlFormat) {
              returnStringBuilder.Append(PrepareHeader(ref colformatters, dtformatMetaData.Rows[0], dtformatMetaData.Columns.Count, 0, false));
              returnStringBuilder.Append(sb.ToString());
            } else {
              StringBuilder sbHTMLMetaData = new StringBuilder();
              sbHTMLMetaData.Append(GetHTMLTableRow(GetHTMLTableColumnHeaderList(TABLE), true));
              sbHTMLMetaData.Append(string.Format("<tr>\r\n{0}</tr>\r\n", string.Format("<td class = \"descColGap\">\r\n{0}\r\n</td>\r\n", sb.ToString())));
              returnStringBuilder.Append(GetHTMLTable(sbHTMLMetaData.ToString(), m_htmlTableAttribute));
            }

            break;
        }
      }

      return returnStringBuilder.ToString();
    }

    /// <summary>
    /// Returns the type size which is used for formatting Describe HTML and Console output
    /// </summary>
    /// <param name="dataType">Data type of the argument</param>
    /// <param name="typeMode">Mode of percent einnck </param>
    /// <param name="typeOwner">Type Owner </param>
    /// <param name="connUser">Connected user name.</param>
    /// <returns>Size of the Data Type</returns>
    private int GetDataTypeSize(object dataType, object typeMode, object typeOwner, string connUser) {
      string strDispay = dataType.ToString();

      StaticTypeInfo staticTypeInfo = GetStaticDataTypeforDisplay(strDispay);
      if (staticTypeInfo != null) {
        strDispay = staticTypeInfo.DisplayName;
      }
      int length = strDispay.ToString().Length;
      if (!(typeOwner is DBNull)) {
        string typeOwnerStr = typeOwner.ToString();
        if (!(string.Equals(connUser, typeOwnerStr))) {
          length = length + typeOwnerStr.Length + 1;
        }
      }
      if (!(typeMode is DBNull)) {
        length = length + "REF".Length + "OF".Length + 3;
      }

      return length;
    }

    /// <summary>
    /// Returns the SP or package or function metadata as a string
    /// </summary>
    /// <param name="objName">Object Name</param>
    /// <param name="bPrependObjSchema">should schema be prepended</param>
    /// <param name="objectType">Object type</param>
    /// <param name="connSchema">Schema name</param>
    /// <param name="bhtmlFormat">Whether this is in HTML format or not</param>
    /// <param name="error">Indicate an error</param>
    /// <returns>Returns a string with the formatted metadata</returns>
    private string GetSPOrPackageMetaDataString(string objName, bool bPrependObjSchema, string objectType, string connSchema, bool bhtmlFormat, ref bool error) {
      bool bfunc = false;
      if (string.Equals(objectType, "PROCEDURE") || string.Equals(objectType, "FUNCTION")) {
        bfunc = true;
      }

      StringBuilder shtmlObjProcMetaData = new StringBuilder();
      if (m_dsObjectMetaData == null || m_dsObjectMetaData.Tables.Count == 0) {
        return string.Empty;
      }

      StringBuilder tempSb = new StringBuilder();
      DataTable value = m_dsObjectMetaData.Tables[metaDataTableName];
      Tuple<DataTable, DataTable> dtableTuple = GetMethodArgsDataTable(value);
      DataTable dtMethodArgs = dtableTuple.Item1;
      DataTable dtDataLevelOne = dtableTuple.Item2;
      // ToTable below reads this sorted view, so subprograms come out by name, then by id.
      dtMethodArgs.DefaultView.Sort = "OBJECT_NAME, SUBPROGRAM_ID";
      string[] colformatters = null;

      StringBuilder sbMethodRow = new StringBuilder();
      StringBuilder sbMethodArgHeader = new StringBuilder();
      StringBuilder sbMethodHeader = new StringBuilder();

      if (dtMethodArgs != null && dtMethodArgs.Rows.Count == 0 && string.Equals(objectType, "PROCEDURE")) {
        if (bPrependObjSchema) {
          sbMethodRow.Append(connSchema).Append(".");
        }
        sbMethodRow.Append(objName);
        if (bhtmlFormat) {
          shtmlObjProcMetaData.Append(GetHTMLProcedureHeader(sbMethodRow.ToString()));
        } else {
          tempSb.Append("PROCEDURE").Append(" ");
          tempSb.Append(sbMethodRow);
          tempSb.Append("\r\n");
          shtmlObjProcMetaData.Append(tempSb.ToString());
        }
      } else {
        DataTable dtmethodsInfo = new DataTable();

        string[] arColNames = {SUBPROGRAM_ID, MethodName2,
                              ColHeaderArgName, colHeaderType, colHeaderInOut,
                              colHeaderDefault};

        // Width rows hold the id, the name and four widths that start at the header lengths.
        Type[] arColTypes = {typeof(decimal), typeof(string), typeof(int), typeof(int),
                            typeof(int), typeof(int)};
        CreateDataTableColumns(arColNames, arColTypes, dtmethodsInfo);
        string[] groupByFields = { SUBPROGRAM_ID, OBJECT_NAME };
        DataTable uniqueDt = dtMethodArgs.DefaultView.ToTable(true, groupByFields);
        DataRow drNewRow = null;
        string strFilter = string.Empty;
        if (!bhtmlFormat) {
          foreach (DataRow drow in uniqueDt.Rows) {
            drNewRow = dtmethodsInfo.NewRow();
            drNewRow[SUBPROGRAM_ID] = drow[SUBPROGRAM_ID];
            drNewRow[MethodName2] = drow[OBJECT_NAME];
            drNewRow[ColHeaderArgName] = arColNames[2].Length;
            drNewRow[colHeaderType] = arColNames[3].Length;
            drNewRow[colHeaderInOut] = arColNames[4].Length;
            drNewRow[colHeaderDefault] = arColNames[5].Length;
            dtmethodsInfo.Rows.Add(drNewRow);

            strFilter = string.Format("SUBPROGRAM_ID = '{0}'", drow[SUBPROGRAM_ID]);
            DataRow[] methodArgs = dtMethodArgs.Select(strFilter, "POSITION ASC");

            int nlengthOfArgName = 0, nlengthOfDataType = 0, nlengthOfInOut = 0;
            foreach (DataRow dr in methodArgs) {
              nlengthOfArgName = dr[ARGUMENT_NAME].ToString().Length;
              string dataType = dr[DATA_TYPE].ToString();
              object dataTypeToUse = DBNull.Value;
              object typeMode = DBNull.Value;
              // OBJECT and REF arguments are measured by their TYPE_NAME, and a REF also gets the
              // allowance for its keywords.
              if (string.Equals(dataType, OBJECT)) {
                dataTypeToUse = dr[TYPE_NAME];
              } else if (string.Equals(dataType, "REF")) {
                dataTypeToUse = dr[TYPE_NAME];
                typeMode = "REF";
              } else {
                dataTypeToUse = dr[DATA_TYPE];
              }
              nlengthOfDataType = GetDataTypeSize(dataTypeToUse, typeMode, dr[TYPE_OWNER], connSchema);
              nlengthOfInOut = dr[IN_OUT].ToString().Length;

              if (nlengthOfArgName > (int)drNewRow[ColHeaderArgName]) {
                drNewRow[ColHeaderArgName] = nlengthOfArgName;
              }
              if (nlengthOfDataType > (int)drNewRow[colHeaderType]) {
                drNewRow[colHeaderType] = nlengthOfDataType;
              }
              if (nlengthOfInOut > (int)drNewRow[colHeaderInOut]) {
                drNewRow[colHeaderInOut] = nlengthOfInOut;
              }
            }
          }
        }

        foreach (DataRow dr in uniqueDt.Rows) {
          strFilter = string.Format("SUBPROGRAM_ID = '{0}'", (decimal)dr[SUBPROGRAM_ID]);
          DataRow[] methodArgs = dtMethodArgs.Select(strFilter, "POSITION ASC");

          drNewRow = null;

          bool bisworkingWithFunction = false; // used to have function and corresponding header as a single block
          int nTotalMethodIds = dtMethodArgs.Columns.Count;

          int nMethodCount = 0;

          foreach (DataRow rowMethod in methodArgs) {
            tempSb.Remove(0, tempSb.Length);
            sbMethodRow.Remove(0, sbMethodRow.Length);

            if (DBNull.Value != rowMethod[POSITION]
                && 0 == (decimal)rowMethod[POSITION]) {
              string procName = string.Empty;
              // The schema prefix goes only on a standalone FUNCTION here and on a standalone
              // PROCEDURE below, never on package members.
              if (bPrependObjSchema) {
                if (string.Equals(objectType, "FUNCTION")) {
                  sbMethodRow.Append(connSchema).Append(".");
                }
              }
              procName = (string)dr[OBJECT_NAME];
              // Standalone objects print the name as given; package members get quotes when
              // IdentifierNeedsQuotes says so.
              if (bfunc) {
                procName = objName;
              } else if (UtilsBase.IdentifierNeedsQuotes(procName)) {
                procName = UtilsBase.AddQuotes(procName);
              }
              sbMethodRow.Append(procName);
              if (bhtmlFormat) {
                sbMethodHeader.Append(GetHTMLFunctionHeader(sbMethodRow.ToString(), GetDataTypeToDisplay(rowMethod, dtDataLevelOne, m_typeUtilsBase, m_DBVersion, m_schemaName, true, m_objectName)));
              } else {
                tempSb.Append("FUNCTION").Append(" ");
                tempSb.Append(sbMethodRow).Append(" ");
                tempSb.Append(RETURNS).Append(" ");
                tempSb.Append(GetDataTypeToDisplay(rowMethod, dtDataLevelOne, m_typeUtilsBase, m_DBVersion, m_schemaName, true));
                tempSb.Append("\r\n");
                shtmlObjProcMetaData.Append(tempSb.ToString());
              }
              nMethodCount++;
            } else {
              if (nMethodCount == 0) {
                string procName = string.Empty;
                if (bPrependObjSchema) {
                  if (string.Equals(objectType, "PROCEDURE")) {
                    sbMethodRow.Append(connSchema).Append(".");
                  }
                }
                procName = (string)dr[OBJECT_NAME];
                if (bfunc) {
                  procName = objName;
                } else if (UtilsBase.IdentifierNeedsQuotes(procName)) {
                  procName = UtilsBase.AddQuotes(procName);
                }
                sbMethodRow.Append(procName);
                if (bhtmlFormat) {
                  sbMethodHeader.Append(GetHTMLProcedureHeader(sbMethodRow.ToString()));
                } else {
                  tempSb.Append("PROCEDURE").Append(" ");
                  tempSb.Append(sbMethodRow).Append(" ");
                  tempSb.Append("\r\n");
                  shtmlObjProcMetaData.Append(tempSb.ToString());
                }
                // A row with neither DATA_TYPE nor PLS_TYPE is the placeholder of a subprogram
                // without arguments, so only its header prints.
                if (DBNull.Value == rowMethod[DATA_TYPE] &&
                   DBNull.Value == rowMethod[PLS_TYPE]) {
                  continue;
                }
              }

              // The argument header prints once per subprogram, at its first argument.
              if (!bisworkingWithFunction) {
                sbMethodArgHeader.Clear();

                if (bhtmlFormat) {
                  sbMethodArgHeader.Append(GetHTMLTableRow(GetHTMLTableColumnHeaderList("PROCEDURE"), true));
                } else {
                  if (dtmethodsInfo != null) {
                    foreach (DataRow drtemp in dtmethodsInfo.Rows) {
                      if ((decimal)drtemp[SUBPROGRAM_ID] == (decimal)dr[SUBPROGRAM_ID]) {
                        drNewRow = drtemp;
                        break;
                      }
                    }
                  }

                  // PrepareHeader reads the four widths from index 2 of this subprogram's width
                  // row.
                  shtmlObjProcMetaData.Append(PrepareHeader(ref colformatters, drNewRow, dtmethodsInfo.Columns.Count - 2, 2, false));
                }
                bisworkingWithFunction = true;
              }

              string dataTypeToDisplay = GetDataTypeToDisplay(rowMethod, dtDataLevelOne, m_typeUtilsBase, m_DBVersion, m_schemaName, true, m_objectName);
              string argName = (string)rowMethod[ARGUMENT_NAME];
              string inorout = (string)rowMethod[IN_OUT];
              string defaulted = string.Empty;

              // The DEFAULT marker is shown only from Ora12g on; text output adds its column only
              // when the marker is set.
              if ((int)m_DBVersion >= (int)DatabaseVersion.Ora12g
                && string.Equals((string)rowMethod[DEFAULTED], Y)) {
                defaulted = "DEFAULT";
              }
              if (bhtmlFormat) {
                if (string.IsNullOrEmpty(defaulted)){
                  defaulted = "&nbsp;";
                }
                List<string> dataRow = new List<string>() { argName, dataTypeToDisplay, inorout, defaulted };
                sbMethodArgHeader.Append(GetHTMLTableRow(dataRow, false));
              } else {
                if (colformatters != null) {
                  tempSb.Remove(0, tempSb.Length);
                  tempSb.Append(" ");
                  tempSb.Append(string.Format(colformatters[0], argName));
                  tempSb.Append(" ");
                  tempSb.Append(string.Format(colformatters[1], dataTypeToDisplay));
                  tempSb.Append(" ");
                  tempSb.Append(string.Format(colformatters[2], inorout)).Append(" ");
                  if ((int)m_DBVersion >= (int)DatabaseVersion.Ora12g && !string.IsNullOrEmpty(defaulted)) {
                    tempSb.Append(string.Format(colformatters[3], defaulted));
                    tempSb.Append(" ");
                  }
                  tempSb.Append("\r\n");
                  shtmlObjProcMetaData.Append(tempSb.ToString());
                }
              }

              nMethodCount++;
            }
          } /* End of else bProcorfunc and foreach on methodArgs */

          // Each subprogram's header is followed by its argument table, and both buffers are
          // cleared for the next subprogram.
          if (bhtmlFormat) {
            sbMethodHeader.Append(GetHTMLTable(sbMethodArgHeader.ToString(), m_htmlTableAttribute, true));
            shtmlObjProcMetaData.Append(sbMethodHeader);
            sbMethodArgHeader.Clear();
            sbMethodHeader.Clear();
          }
        }
      }

      return shtmlObjProcMetaData.ToString();
    }

    /// <summary>
    ///  PLSQL TABLE OF or Records should have the precision for the child element in the same row
    /// from the data Dictionary. Hence passing the orginal argument as well and transforming the output
    /// </summary>
    /// <param name="dataType"></param>
    /// <param name="plsType"></param>
    /// <param name="typeName"></param>
    /// <param name="dataTypeOwner"></param>
    /// <param name="dataTypePrecision"></param>
    /// <param name="dataTypeScale"></param>
    /// <returns></returns>
    private static string GetPLSQLDataTypeStatement(object dataType, object plsType, object typeName, object typeSubName, object dataTypeOwner, object dataTypePrecision, object dataTypeScale, TypeUtilsBase typeUtilsInst, DatabaseVersion databaseVersion, string schemaName, string objectName) {
      PLSQLDataType dataTypeInstance = new PLSQLDataType(true);
      bool bSetDefaultPrecision = true;
      dataTypeInstance.SetParameterDataType(typeUtilsInst, dataType, plsType, typeName, typeSubName, dataTypeOwner, true);
      if (!(dataTypePrecision is DBNull)) {
        dataTypeInstance.Precision = (decimal)dataTypePrecision;
        dataTypeInstance.SetDefaultScaleOrPrecision(false);
      }
      if (!(dataTypeScale is DBNull) && (decimal)dataTypeScale > 0) {
        dataTypeInstance.Scale = (decimal)dataTypeScale;
        dataTypeInstance.SetDefaultScaleOrPrecision(true);
      }

      bool bIsSystemType = false;
      if (!(dataTypeOwner is DBNull)) {
        bIsSystemType = (SystemSchemas.IsSystemSchema(databaseVersion, (string)dataTypeOwner)) ? true : false;
      }

      if (!(typeName is DBNull)
          && string.Equals(typeName as string, objectName)) {
        bSetDefaultPrecision = false;
      }

      //// Pls_Integer doesn't have owner NULL but it's a system type
      return DataTypeSQLGenerator.GetDataTypeStatement(
              dataTypeInstance, typeUtilsInst,
              false, false, databaseVersion, schemaName, false,
              true /*skipMakingOfADataTypeInstance = true*/,
              bIsSystemType, bSetDefaultPrecision);
    }

    /// <summary>
    /// Returns the User defined type metadata formatted string with its attributes and methods
    /// </summary>
    /// <param name="dbConnection">DbConnection object</param>
    /// <param name="bPrependSchema">Whether the schema name has to be prepended</param>
    /// <param name="objName">Object Name</param>
    /// <param name="connSchema">Schema name</param>
    /// <param name="bhtmlFormat">Whether this is in HTML format or not</param>
    /// <param name="error">Indicate an error</param>
    /// <returns>Returns a string with the formatted metadata</returns>
    private string GetUDTMetaData(DbConnection dbConnection, bool bPrependSchema, string objName, string connSchema, bool bhtmlFormat, ref bool error) {
      if (m_dsObjectMetaData == null || m_dsObjectMetaData.Tables.Count == 0) {
        return string.Empty;
      }

      StringBuilder returnStringBuilder = new StringBuilder();
      DataTable value = m_dsObjectMetaData.Tables[metaDataTableName];
      StringBuilder sb = new StringBuilder();

      //Collection types carry the element information in the second row
      if (value.Rows.Count > 1) {
        DataRow drCollection = value.Rows[1];
        if (bPrependSchema) {
          sb.Append(connSchema).Append(".");
        }
        sb.Append(objName).Append(" ");
        // Only a COLL_TYPE of exactly TABLE prints "TABLE OF". Anything else prints VARRAY, with
        // the upper bound when known, e.g. "S.NUMS VARRAY(10) OF NUMBER".
        if (object.Equals(drCollection[COLL_TYPE], TABLE)) {
          sb.Append(TABLE).Append(" ").Append("OF").Append(" ");
        } else {
          sb.Append(VARRAY);
          if (DBNull.Value != drCollection[UPPER_BOUND]) {
            sb.Append("(").Append(drCollection[UPPER_BOUND]).Append(")").Append(" ");
          }
          sb.Append("OF").Append(" ");
        }
        // No CHAR_LENGTH is available here, so character sizes come from LENGTH.
        string elemDataType = GetDataTypeStatement(drCollection[ELEM_TYPE_MOD], drCollection[ELEM_TYPE_NAME],
                                                   drCollection[ELEM_TYPE_OWNER], drCollection[PRECISION],
                                                   drCollection[SCALE], drCollection[CHAR_USED],
                                                   drCollection[LENGTH], DBNull.Value, m_typeUtilsBase, m_DBVersion, m_schemaName);
        sb.Append(elemDataType);
        sb.Append("\r\n");
        returnStringBuilder.Append(sb.ToString()).Append("\r\n");
      }

      if (object.Equals(value.Rows[0][PROCESS_ATTRIBUTES], Yes)) {
        string strFilter = string.Empty;
        string[] colformatters = null;
        bool bComplete = true;
        DataRow drType = value.Rows[0];
        string typeName = drType[TYPE_NAME] as string;
        sb.Remove(0, sb.Length);
        bool bTypeInfo = false;

        if (DBNull.Value != drType[SUPERTYPE_NAME]) {
          string superType = string.Empty;
          if (DBNull.Value != drType[SUPERTYPE_OWNER]) {
            superType = drType[SUPERTYPE_OWNER].ToString();
            superType = superType + "." + drType[SUPERTYPE_NAME].ToString();
          }
          sb.Append(" ");
          if (bPrependSchema) {
            sb.Append(connSchema).Append(".");
          }
          sb.Append(objName).Append(" ").Append(extends).Append(" ").Append(superType);
          bTypeInfo = true;
        }

        // An incomplete type prints its notice but no attributes or methods.
        if (object.Equals(drType[INCOMPLETE], Yes)) {
          sb.Append(" ");
          sb.Append(objName).Append(" ").Append(INCOMPLETETYPE);
          bTypeInfo = true;
          bComplete = false;
        }

        if (object.Equals(drType["FINAL"], "NO")) {
          sb.Append(" ");
          sb.Append(objName).Append(" ").Append("is").Append(" ");
          sb.Append("NOT").Append(" ").Append("FINAL").Append(" ");
          bTypeInfo = true;
        }

        if (object.Equals(drType["INSTANTIABLE"], "NO")) {
          sb.Append(" ");
          sb.Append(objName).Append(" ").Append("is").Append(" ");
          sb.Append("NOT").Append(" ").Append("INSTANTIABLE");
          bTypeInfo = true;
        }

        if (bTypeInfo) {
          sb.Append("\r\n");
          returnStringBuilder.Append(sb.ToString());
        }

        if (bComplete) {
          DataTable dtAttributes = m_dsObjectMetaData.Tables[UDTAttributesMetaDataTableName];
          DataTable dtformatMetaData = new DataTable();
          CreateFormatDataTableColumns(dtformatMetaData);
          if (dtAttributes != null && dtformatMetaData != null) {
            FillFormatDataTable(ATTR_NAME, NULLABLE, ATTR_TYPE_NAME, ATTR_TYPE_MOD, ATTR_TYPE_OWNER, PRECISION,
                                SCALE, CHAR_USED, LENGTH, null, connSchema, false, dtformatMetaData, dtAttributes, bhtmlFormat);
            string header = PrepareHeader(ref colformatters, dtformatMetaData.Rows[0], dtformatMetaData.Columns.Count, 0, true);
            // Only depth 1 prints the attribute header. Nested levels continue the parent's layout
            // or its shared HTML row list.
            if (m_currDepth == 1) {
              if (!bhtmlFormat) {
                returnStringBuilder.Append(header);
              } else {
                sbAttributeList.Append(GetHTMLTableRow(GetHTMLTableColumnHeaderList(TABLE), true));
              }
            }

            foreach (DataRow drAttribute in dtAttributes.Rows) {
              sb.Remove(0, sb.Length);
              string dataTypeStatement = GetDataTypeStatement(drAttribute[ATTR_TYPE_MOD], drAttribute[ATTR_TYPE_NAME],
                                                              drAttribute[ATTR_TYPE_OWNER], drAttribute[PRECISION],
                                                              drAttribute[SCALE], drAttribute[CHAR_USED],
                                                              drAttribute[LENGTH], DBNull.Value, m_typeUtilsBase, m_DBVersion, m_schemaName);
              string attrName = (string)drAttribute[ATTR_NAME];

              if (!bhtmlFormat) {
                if (m_bLineNum) {
                  sb.Append(string.Format(colformatters[0], s_nLineNum++));
                  sb.Append(" ");
                  sb.Append(string.Format(colformatters[1], (m_currDepth == 1)
                                          ? string.Empty
                                          : ((m_currDepth - 1) * 2).ToString()));
                }
                int nLenStatementData = (sb.ToString()).Length;
                int nLenStatementDataHeader = (int)dtformatMetaData.Rows[0][colHeaderName];
                int nIndentCols = (m_bIndent) ? 2 * (m_currDepth - 1) : 0;
                nIndentCols = (nIndentCols < nLenStatementDataHeader) ? nIndentCols : 0;
                StringBuilder sbIndent = new StringBuilder();
                sbIndent.Insert(0, " ", nIndentCols);
                List<string> wrappedStmts = WrapString(attrName, nLenStatementDataHeader - nIndentCols);
                sbIndent.Append(wrappedStmts[0]);
                sb.Append(string.Format(colformatters[2], sbIndent.ToString()));
                sb.Append(" ");
                // Attributes have no Null value, so that column stays blank.
                sb.Append(string.Format(colformatters[3], string.Empty));
                sb.Append(" ");

                int colTypeWidth = (int)dtformatMetaData.Rows[0][colHeaderType];
                List<string> typeStrs = WrapString(dataTypeStatement, colTypeWidth);
                sb.Append(string.Format(colformatters[4], typeStrs[0]));
                sb.Append("\r\n");

                string format = string.Format("{{0,{0}}}{{1,{1}}}{{2,{2}}}{{3}}", (nLenStatementData + nIndentCols), -(nLenStatementDataHeader - nIndentCols), (int)dtformatMetaData.Rows[0][colHeaderNull] + 2);
                for (int i = 1; (i < wrappedStmts.Count || i < typeStrs.Count); i++) {
                  sb.Append(string.Format(format, string.Empty, (i < wrappedStmts.Count) ? wrappedStmts[i] : string.Empty, string.Empty, (i < typeStrs.Count) ? typeStrs[i] : string.Empty));
                  sb.Append("\r\n");
                }

                returnStringBuilder.Append(sb.ToString());
              } else {
                attrName = GeHTMLTableForMattedTableData(m_bLineNum, m_bIndent, attrName);
                List<string> dataRow = new List<string>() { attrName, GetHTMLNotNullableRowValue(string.Empty), dataTypeStatement };
                sbAttributeList.Append(GetHTMLTableRow(dataRow, false));
              }

              // Works as for table columns. In text, the nested output follows the attribute's row
              // directly.
              if (m_currDepth < m_maxDepth && !(drAttribute[ATTR_TYPE_OWNER] is DBNull)) {
                OracleObjectMetaData objAttributesMetaData = new OracleObjectMetaData(DbProvider, m_DBVersion, m_schemaName, m_showHiddenCols, m_maxDepth, m_currDepth + 1,
                                                                               m_bLineNum, m_bIndent, m_lineSize, bhtmlFormat, m_htmlTableAttribute);
                bool bTemp = false;
                bool bTemp1 = true;
                string objStatus = string.Empty, attrObjType = string.Empty;
                bool loc_bTypeCyclic = false;

                string attrTypeSchema = ("\"" + (string)drAttribute[ATTR_TYPE_OWNER] + "\"");
                string strOutput = objAttributesMetaData.GetObjectMetaData(dbConnection, (string)drAttribute[ATTR_TYPE_NAME], attrTypeSchema, true, bTemp1, bTemp, ref objStatus, ref attrObjType, ref loc_bTypeCyclic, ref error,
                        bhtmlFormat ? DescribeOutput.HTML : DescribeOutput.TEXT).GetResult();
                returnStringBuilder.Append(strOutput);
              }
            }

            DataTable dtMethodSignature = m_dsObjectMetaData.Tables[methodSignatureTableName];
            if (dtMethodSignature != null) {
              DataTable dtMethodInfo = m_dsObjectMetaData.Tables[methodMetaDataTableName];
              DataTable dtMethodsFormat = new DataTable();
              bool resultIsPercentType = false;
              string dataTypeString = string.Empty;
              int nlengthOfDataType = 0;

              string[] arColNames = {METHOD_NO, MethodName2,
                                    ColHeaderArgName, colHeaderType, colHeaderInOut,
                                    colHeaderDefault};
              Type[] arColTypes = {typeof(decimal), typeof(string), typeof(int), typeof(int),
                                  typeof(int), typeof(int)};
              CreateDataTableColumns(arColNames, arColTypes, dtMethodsFormat);

              // Each method's width row is measured over every parameter row, so all methods share
              // the widest widths.
              foreach (DataRow drMethod in dtMethodSignature.Rows) {
                DataRow drNewRow = dtMethodsFormat.NewRow();
                drNewRow[METHOD_NO] = drMethod[METHOD_NO];
                drNewRow[MethodName2] = drMethod[MethodName];
                drNewRow[ColHeaderArgName] = arColNames[2].Length;
                drNewRow[colHeaderType] = arColNames[3].Length;
                drNewRow[colHeaderInOut] = arColNames[4].Length;
                drNewRow[colHeaderDefault] = arColNames[5].Length;

                foreach (DataRow drParam in dtMethodInfo.Rows) {
                  if (drParam[PARAM_NAME].ToString().Length > (int)drNewRow[ColHeaderArgName]) {
                    drNewRow[ColHeaderArgName] = drParam[PARAM_NAME].ToString().Length;
                  }
                  nlengthOfDataType = GetDataTypeSize(drParam[PARAM_TYPE_NAME], drParam[PARAM_TYPE_MOD], drParam[PARAM_TYPE_OWNER], connSchema);
                  if (nlengthOfDataType > (int)drNewRow[colHeaderType]) {
                    drNewRow[colHeaderType] = nlengthOfDataType;
                  }
                  if (drParam[PARAM_MODE].ToString().Length > (int)drNewRow[colHeaderInOut]) {
                    drNewRow[colHeaderInOut] = drParam[PARAM_MODE].ToString().Length;
                  }
                }
                dtMethodsFormat.Rows.Add(drNewRow);
              }

              StringBuilder sbMethodParams = new StringBuilder();
              StringBuilder sbMethods = new StringBuilder();
              foreach (DataRow drMethod in dtMethodSignature.Rows) {
                decimal methodNo = (decimal)drMethod[METHOD_NO];
                sb.Remove(0, sb.Length);

                if (!bhtmlFormat) {
                  sb.Append("\r\n").Append(LocalizedResources.Method).Append("\r\n");
                  StringBuilder sbUnderline = new StringBuilder();
                  // The underline is 6 dashes whatever the length of the localized word.
                  sbUnderline.Insert(0, "-", 6);
                  sb.Append(sbUnderline.ToString());
                  sb.Append("\r\n");
                  string methName = drMethod[MethodName] as string;
                  if (DBNull.Value != drMethod[Static]) {
                    sb.Append(drMethod[Static]).Append(" ");
                  } else if (DBNull.Value != drMethod[Method_Attribute]) {
                    string methodAttribute = drMethod[Method_Attribute].ToString();
                    // A method named like the type is its constructor; it prints as FINAL
                    // CONSTRUCTOR and returns SELF AS RESULT. The name check is case-sensitive.
                    if (string.Equals(methName, typeName)) {
                      sb.Append("FINAL").Append(" ").Append("CONSTRUCTOR").Append(" ");
                    } else if (string.Equals(methodAttribute, "MAP")) {
                      sb.Append("MAP").Append(" ").Append("MEMBER").Append(" ");
                    } else if (string.Equals(methodAttribute, "PUBLIC")) {
                      sb.Append("MEMBER").Append(" ");
                    } else {
                      sb.Append(drMethod[Method_Attribute]).Append(" ");
                    }
                  }
                  if (DBNull.Value != drMethod[MethodType]) {
                    sb.Append(drMethod[MethodType]).Append(" ");
                  }
                  if (DBNull.Value != drMethod[MethodName]) {
                    sb.Append(methName).Append(" ");
                  }
                  if (DBNull.Value != drMethod[RESULT_TYPE_NAME]) {
                    if (string.Equals(methName, typeName)) {
                      sb.Append(RETURNS).Append(" ").Append("SELF").Append(" ").Append("AS").Append(" ").Append("RESULT");
                    } else {
                      resultIsPercentType = (DBNull.Value == drMethod[RESULT_TYPE_MOD] ? false : true);
                      PLSQLDataType resultDataType = new PLSQLDataType(true);
                      resultDataType.SetDataTypeAttributes(m_typeUtilsBase, drMethod[RESULT_TYPE_NAME], drMethod[RESULT_TYPE_MOD],
                                                           resultIsPercentType);
                      if (drMethod[RESULT_TYPE_OWNER] != DBNull.Value) {
                        resultDataType.TypeSchema = drMethod[RESULT_TYPE_OWNER].ToString();
                      }
                      dataTypeString = DataTypeSQLGenerator.GetDataTypeStatement(resultDataType, m_typeUtilsBase, false,
                                                                                 false, m_DBVersion, m_schemaName, false, true, false, true);
                      sb.Append(RETURNS).Append(" ").Append(dataTypeString);
                    }
                  }
                  AddInstantiableString(sb, drMethod, methName, false);
                  sb.Append("\r\n");
                  returnStringBuilder.Append(sb.ToString());
                } else {
                  sbMethods.Append(GetHTMLUDTMethodHeader(drMethod));
                }

                if (dtMethodInfo != null && dtMethodsFormat != null) {
                  strFilter = string.Format("METHOD_NO = {0}", methodNo);
                  DataRow[] methodParams = dtMethodInfo.Select(strFilter);
                  DataRow[] methodFormats = dtMethodsFormat.Select(strFilter);
                  sbMethodParams.Clear();
                  if (methodParams != null && methodParams.Length != 0) {
                    bool bHasParams = false;
                    // PARAMETERS counts SELF, so a member method whose only parameter is SELF gets
                    // no header.
                    if (string.Equals(methodParams[0][PARAM_NAME].ToString(), "SELF")) {
                      if ((decimal)methodParams[0][PARAMETERS] > 1) {
                        bHasParams = true;
                      }
                    } else if ((decimal)methodParams[0][PARAMETERS] > 0) {
                      bHasParams = true;
                    }

                    if (bHasParams) {
                      if (!bhtmlFormat) {
                        // Uses the four widths from index 2 of this method's width row.
                        returnStringBuilder.Append(PrepareHeader(ref colformatters, methodFormats[0], 4, 2, true));
                      } else {
                        sbMethodParams.Append(GetHTMLTableRow(GetHTMLTableColumnHeaderList("PROCEDURE"), true));
                      }
                    }

                    foreach (DataRow drParam in methodParams) {
                      // SELF is never listed.
                      if (!string.Equals(drParam[PARAM_NAME].ToString(), "SELF")) {
                        sb.Remove(0, sb.Length);
                        string paramName = drParam[PARAM_NAME] as string;
                        resultIsPercentType = (DBNull.Value == drParam[PARAM_TYPE_MOD] ? false : true);
                        PLSQLDataType paramDataType = new PLSQLDataType(true);
                        paramDataType.SetDataTypeAttributes(m_typeUtilsBase, drParam[PARAM_TYPE_NAME], drParam[PARAM_TYPE_MOD],
                                                            resultIsPercentType);
                        if (drParam[PARAM_TYPE_OWNER] != DBNull.Value) {
                          paramDataType.TypeSchema = drParam[PARAM_TYPE_OWNER].ToString();
                        }
                        dataTypeString = DataTypeSQLGenerator.GetDataTypeStatement(paramDataType, m_typeUtilsBase, false,
                                                                                   false, m_DBVersion, m_schemaName, false, true, false, true);
                        string paramMode = drParam[PARAM_MODE] as string;
                        if (!bhtmlFormat) {
                          sb.Append(string.Format(colformatters[0], paramName));
                          sb.Append(" ");
                          sb.Append(string.Format(colformatters[1], dataTypeString));
                          sb.Append(" ");
                          sb.Append(string.Format(colformatters[2], paramMode)).Append(" ");
                          sb.Append("\r\n");
                          returnStringBuilder.Append(sb.ToString());
                        } else {
                          List<string> dataRow = new List<string>() { paramName, dataTypeString, paramMode, "&nbsp;" };
                          sbMethodParams.Append(GetHTMLTableRow(dataRow, false));
                        }
                      }
                    }
                  }
                }

                if (bhtmlFormat) {
                  sbMethods.Append(GetHTMLTable(sbMethodParams.ToString(), m_htmlTableAttribute));
                  sbMethodParams.Clear();
                }
              }

              // Prints the attribute table, a line break, then every method block, and clears the
              // shared attribute rows.
              if (bhtmlFormat) {
                returnStringBuilder.Append(GetHTMLTable(sbAttributeList.ToString(), m_htmlTableAttribute));
                returnStringBuilder.Append("<br>\r\n");
                returnStringBuilder.Append(sbMethods);
                sbAttributeList.Clear();
              }
            } else if (bhtmlFormat) {
              returnStringBuilder.Append(GetHTMLTable(sbAttributeList.ToString(), m_htmlTableAttribute));
              sbAttributeList.Clear();
            }
          }
        }
      }

      return returnStringBuilder.ToString();
    }

    public Oracle.Management.Omo.DbProvider DbProvider {
      get {
        return m_dbProvider;
      }
    }

    /// <summary>
    /// "\"Emp\"" gives "Emp", "emp" gives "EMP", and null gives null. Quotes are removed only when
    /// both ends have one, so "\"\"" gives an empty string.
    /// </summary>
    internal string IdentifierPartDbToSERepresentation(string identifierPart) {
      if (identifierPart == null) {
        return null;
      }

      int identifierPartLength = identifierPart.Length;

      if ((identifierPartLength >= (m_strDoubleQuote.Length * 2))
          && (s_vIdentifierQuoteCharacter == identifierPart[0])
          && (s_vIdentifierQuoteCharacter == identifierPart[identifierPartLength - 1])) {
        return identifierPart.Substring(1, identifierPartLength - 2);
      } else {
        return identifierPart.ToUpper();
      }
    }

    /// <summary>
    /// Removes the surrounding double or single quotes from the name if present.
    /// </summary>
    /// <param name="name">The name which may be quoted</param>
    /// <returns>Returns the name without the surrounding quotes.</returns>
    internal string RemoveQuotesFromStringIfQuoted(string name) {
      string s = null;

      int nameLength = name.Length;

      if (nameLength >= 2) {
        if (((name[0] == '\"') && (name[nameLength - 1] == '\"')) ||
          ((name[0] == '\'') && (name[nameLength - 1] == '\''))) {
          s = name.Substring(1, nameLength - 2);
          return s;
        }
      }

      s = name;

      return s;
    }

    /// <summary>
    /// Check the validity of desc command.
    /// </summary>
    /// <param name="query"></param>
    /// <param name="schemaName"></param>
    /// <param name="objectName"></param>
    /// <returns></returns>
    public static bool CheckValidityOfDescCommand(string query, out string schemaName, out string objectName, out string dblink, out string errorMesg) {

      schemaName = string.Empty;
      objectName = string.Empty;
      dblink = string.Empty;
      errorMesg = LocalizedResources.MsgDescUsage;

      if (string.IsNullOrEmpty(query)) {
        return false;
      }

      List<LexerToken> vTokenList = LexerToken.ParseWithSpacesWithoutComments(query.Trim());
      if (vTokenList.Count == 0) {
        return false;
      }

      vTokenList = PreProcessTokenList(vTokenList);
      if (vTokenList.Count == 0) {
        return false;
      }

      if (vTokenList.Count > 1 && IsValidToken(vTokenList[1])) {
        if (vTokenList.Count > 2) {
          if (vTokenList[2].content.Equals(".") && vTokenList.Count > 3 && IsValidToken(vTokenList[3])) {
            if (vTokenList.Count > 4) {
              // A qualified name followed by exactly "@link" gets the database-link message; more
              // tokens after it get the usage text.
              if (vTokenList[4].content.Equals("@") && vTokenList.Count > 5 && IsValidToken(vTokenList[5])) {
                if (vTokenList.Count > 6) {
                  return false;
                }
                else {
                  errorMesg = LocalizedResources.NoSupportForDbLinkInDesc;
                  return false;
                }
              }
              return false;
            }
            objectName = vTokenList[3].content;
            schemaName = vTokenList[1].content;
            return true;
          } else if (vTokenList[2].content.Equals(".") && vTokenList.Count == 3) {//User shouldn't type 'desc schema.'
            errorMesg = LocalizedResources.ErrMissingIdentifier;
          }
          return false;
        }

        objectName = vTokenList[1].content;
        return true;
      }

      return false;
    }

    /// <summary>
    /// Removes extra spaces and Comments from the tokenlist passed as a parameter to this function
    /// </summary>
    /// <param name="tokenList">inputlist which needs to be processed</param>
    /// <returns>returns a new list with unwanted spaces and comments removed from inputparam</returns>
    internal static List<LexerToken> PreProcessTokenList(List<LexerToken> inList) {
      List<LexerToken> outList = new List<LexerToken>();
      string top = inList[0].content.Trim().ToLower();

      if (top != m_strDesc1 && top != m_strDesc2) {
        return outList;
      }
      outList.Add(inList[0]);

      int i = 1;
      for (; i < inList.Count; i++) {
        if (inList[i].type != Token.WS) {
          break;
        }
      }

      int j = inList.Count - 1;
      int k = 0;// count the number of ending semicolons

      for (; j >= i; j--) {
        if (inList[j].type == Token.WS) {
          continue;
        } else if (inList[j].type == Token.OPERATION && inList[j].content.Equals(";")) {
          k++;
        } else {
          break;
        }
      }

      if (k > 1) {
        outList.Clear();
        return outList;
      }

      for (; i <= j; i++) {
        outList.Add(inList[i]);
      }

      return outList;
    }

    /// <summary>
    /// Check If the incoming token is a valid token for desc
    /// </summary>
    /// <param name="token"></param>
    /// <returns>True if the token is valid.</returns>
    internal static bool IsValidToken(LexerToken token) {
      if (token == null) {
        return false;
      }
      if (token.type == Token.DQUOTED_STRING) {
        if (token.content.StartsWith("\"") && token.content.EndsWith("\"")
            && token.content.Length > 1) {
          return true;
        } else {
          return false;
        }
      }
      return true;
    }
    #endregion Common


    #region DataBAse    

    /// <summary>
    /// Executes the get source sql and pouplates the datatable that is passed in the method call
    /// </summary>
    /// <param name="query">SQL to execute</param>
    /// <param name="objName"> Passing of oracle object name used. </param>
    /// <param name="schema">Name of the schema where the object belongs. Must be an upper case value</param>
    /// <param name="whereclause">where caluse passed in case of spool pr and spool fn when proc/func/pack is spooled</param>
    /// <param name="dt">Table to be filled in by the Query Results.</param>
    private void ExecuteQuery(DbConnection dbConnection,
                                string query, string objName, string schema,
                                string whereclause, DataTable dt) {
      m_connectionAdapter = new ConnectionAdapter(DbProvider);
      if (!string.IsNullOrEmpty(whereclause)) {
        query = query.Replace(WHERECLAUSE, whereclause);
      }

      AdapterParameter objNameAdapterParam = new AdapterParameter(objName, DbType
                                                                          .String);
      AdapterParameter schemaAdapterParam = new AdapterParameter(schema, DbType
                                                                          .String);
      List<AdapterParameter> bindVars = new List<AdapterParameter>() { objNameAdapterParam,
          schemaAdapterParam };
      LanguageServiceDbExtensions.FillDataTableExt(m_connectionAdapter, query, dt, CommandType.Text, false,
                                  false, -1, bindVars, dbConnection);
    }

    /// <summary>
    /// Gets the Object type by looking at the data in certain system tables.
    /// </summary>
    /// <param name="objName">Object name</param>
    /// <param name="schema">Schema name </param>
    /// <returns>Oracle object type</returns>
    private string GetObjectTypefromDB(DbConnection dbConnection, string objName, string schema, ref string status) {
      string objType = string.Empty;
      DataTable dt = new DataTable();

      string query = m_describeSQLs.GetSQL("ObjType", m_DBVersion);
      ExecuteQuery(dbConnection, query, objName, schema, string.Empty, dt);
      if (dt.Rows != null && dt.Rows.Count > 0) {
        DataRow dr = dt.Rows[0];
        if (DBNull.Value != dr["OBJECT_TYPE"]) {
          objType = dr["OBJECT_TYPE"].ToString();
        }

        if (DBNull.Value != dr["STATUS"]) {
          status = dr["STATUS"].ToString();
        }
      }
      return objType;
    }

    /// <summary>
    ///  Gets the Object type by looking at the data in certain system tables.
    /// </summary>
    /// <param name="dbConnection"></param>
    /// <param name="bDoConversion">if we need to do the conversion of object and schema name </param>
    /// <param name="bUsePublicSchema">True if need to fetch data from Public schema if not found in current schema</param>
    /// <param name="objectName">Name of the database object whose type information needs to be queried</param>
    /// <param name="objectSchema">Schema name that the object belongs to.</param>
    /// <param name="objectStatus">Status of the database object ie valid or not.</param>
    /// <returns></returns>
    private string GetObjectType(DbConnection dbConnection, bool bDoConversion, bool bUsePublicSchema, ref string objectName,
                                 ref string objectSchema, ref string objectStatus) {
      if (bDoConversion) {
        objectName = IdentifierPartDbToSERepresentation(objectName);
        objectSchema = IdentifierPartDbToSERepresentation(objectSchema);
      }
      string objectType = string.Empty;
      objectType = GetObjectTypefromDB(dbConnection, objectName, objectSchema, ref objectStatus);
      if (string.IsNullOrEmpty(objectType) && bUsePublicSchema) {
        objectType = GetObjectTypefromDB(dbConnection, objectName, "PUBLIC", ref objectStatus);
        if (!string.IsNullOrEmpty(objectType)) {
          objectSchema = "PUBLIC";
        }
      }

      return objectType;
    }

    /// <summary>
    /// Saves the metadata of the object into the m_dsObjectMetaData variable depending on its type
    /// </summary>
    /// <param name="dbConnection">Database connection</param>
    /// <param name="objName">Object name</param>
    /// <param name="schema">Schema name</param>
    /// <param name="bConversion">If the object and schema names need to be converted</param>
    /// <param name="bUsePublicSchema">True if the PUBLIC schema is searched when the object is not found</param>
    /// <param name="bPrependObjSchema">Whether schema name need to prepended</param>
    /// <param name="objectStatus">Object status</param>
    /// <param name="objType">Object type</param>
    /// <param name="bCyclic">Indicate that there is a cyclic synonym reference</param>
    /// <returns>False if the object type is not supported</returns>
    private bool SaveObjectMetaData(DbConnection dbConnection, string objName, string schema, bool bConversion,
                                    bool bUsePublicSchema, bool bPrependObjSchema, ref string objectStatus,
                                    ref string objType, ref bool bCyclic) {
      if (bConversion) {
        m_objectName = IdentifierPartDbToSERepresentation(objName);
      }
      objType = GetObjectType(dbConnection, bConversion, bUsePublicSchema, ref objName, ref schema, ref objectStatus);
      bool bSuccess = true;

      if (!string.Equals(objectStatus.ToUpper(), "INVALID")) {
        switch (objType) {
          case TABLE:
          case "VIEW":
          case "MATERIALIZED VIEW":
            SaveTableOrViewMetaData(dbConnection, objName, schema, objType);
            break;
          case "SYNONYM":
            bSuccess = SaveSynonymMetaData(dbConnection, objName, schema, bPrependObjSchema, ref objectStatus, ref objType, ref bCyclic);
            break;
          case "PROCEDURE":
          case "FUNCTION":
          case "PACKAGE":
            SaveSPOrPackageMetaData(dbConnection, objName, objType, schema);
            break;
          case "TYPE":
            SaveUDTMetaData(dbConnection, objName, schema);
            break;
          default:
            bSuccess = false;
            break;
        }
      }
      return bSuccess;
    }

    /// <summary>
    /// Saves the metadata of a table or view into the m_dsObjectMetaData variable
    /// </summary>
    /// <param name="dbConnection">Database connections</param>
    /// <param name="objName">Object name</param>
    /// <param name="schema">Schema name</param>
    /// <param name="objType">Object type</param>
    private void SaveTableOrViewMetaData(DbConnection dbConnection, string objName, string schema, string objType) {
      m_dsObjectMetaData = new DataSet();

      DataTable value = new DataTable(metaDataTableName);
      //Add the table first and then populate the values
      m_dsObjectMetaData.Tables.Add(value);
      string query = string.Empty;
      string tableType = string.Empty;
      //****Output Results if specified and store results for later access
      StringBuilder sb = new StringBuilder();

      DataTable dt = new DataTable();

      query = string.Empty;

      if (string.Equals(objType, TABLE) || (string.Equals(objType, "MATERIALIZED VIEW"))) {
        query = m_describeSQLs.GetSQL(TableType, m_DBVersion);
      } else {
        query = m_describeSQLs.GetSQL("VIEW_TYPE", m_DBVersion);
      }
      ExecuteQuery(dbConnection, query, objName, schema, string.Empty, dt);
      if (dt.Rows != null && dt.Rows.Count > 0) {
        DataRow dr = dt.Rows[0];
        if (DBNull.Value != dr["Kind"]) {
          tableType = dr["Kind"].ToString();
        }
      }
      sb = new StringBuilder();

      string metaDataName = tableType + "_" + objType;
      switch (tableType) {
        case "RELATIONAL":
        case OBJECT:
          List<string> xmlColNames = new List<string>();
          query = m_describeSQLs.GetSQL("Relational_Object_Table_View", m_DBVersion);
          ExecuteQuery(dbConnection, query, objName, schema, string.Empty, value);
          // COLUMN_NAME becomes the key so the XML properties can find their rows. DataTable
          // rejects a key with repeated values.
          DataColumn[] primaryKeys = { value.Columns[COLUMN_NAME] };
          value.PrimaryKey = primaryKeys;

          //Create a list of all column Names that have a data type of XMLType
          DataTable dtXMLTypeProps = new DataTable();
          foreach (DataRow dr in value.Rows) {
            if ((DBNull.Value != dr[DATA_TYPE]) && string.Equals((string)dr[DATA_TYPE], XMLTYPE)) {
              xmlColNames.Add((string)dr[COLUMN_NAME]);
            }
          }

          if (xmlColNames.Count > 0) {
            StringBuilder sbBindVariables = new StringBuilder();
            for (int i = 0; i < xmlColNames.Count; i++) {
              // The XMLTYPE column names go into the SQL as quoted literals with inner quotes
              // doubled, e.g. 'DOC','A''B', in place of <WHERECLAUSE>.
              sbBindVariables.Append("'").Append(xmlColNames[i].Replace("'", "''"))
                      .Append("'");

              if (i < xmlColNames.Count - 1) {
                sbBindVariables.Append(",");
              }
            }
            query = m_describeSQLs.GetSQL("XML_Type_Props", m_DBVersion);
            ExecuteQuery(dbConnection, query, objName, schema, sbBindVariables.ToString(), dtXMLTypeProps);
          }

          string[] arColNames = { XMLSCHEMA, ELEMENT_NAME, STORAGE_TYPE };
          Type[] arColTypes = { typeof(string), typeof(string), typeof(string) };
          // These three columns are added to every row as DBNull and filled only for XMLTYPE
          // columns.
          CreateDataTableColumns(arColNames, arColTypes, value);
          foreach (DataRow dr in dtXMLTypeProps.Rows) {
            DataRow dataRowChanged = value.Rows.Find((string)dr[COLUMN_NAME]);

            if (dataRowChanged != null) {
              dataRowChanged[XMLSCHEMA] = dr[XMLSCHEMA];
              dataRowChanged[ELEMENT_NAME] = dr[ELEMENT_NAME];
              dataRowChanged[STORAGE_TYPE] = dr[STORAGE_TYPE];
            }
          }
          break;
        case "XML":
          if (string.Equals(objType, TABLE)) {
            query = m_describeSQLs.GetSQL("XML_Table", m_DBVersion);
            ExecuteQuery(dbConnection, query, objName, schema, string.Empty, value);
          } else {
            // An XML view gets a single row holding SYS.XMLTYPE.
            CreateMetaDataTableColumns(metaDataName, value);
            DataRow drt = value.NewRow();
            drt[0] = "SYS.XMLTYPE";
            value.Rows.Add(drt);
          }
          break;
      }

      // Added last, so GetTableMetaDataString finds the kind in the last column.
      value.Columns.Add(TableType, typeof(string));
      value.Rows[0][TableType] = metaDataName;
    }

    /// <summary>
    /// Describes a synonym dependant upon a table or a View ensuring there is no cyclic synonym to Synonym link which 
    /// might cause countless (mainly infinite) loop.
    /// </summary>
    /// <param name="dbConnection">Database connection object</param>
    /// <param name="objName">Object name</param>
    /// <param name="schema">Schema name</param>
    /// <param name="bPrependObjSchema">Whether schema name need to prepended</param>
    /// <param name="objectStatus">Object status</param>
    /// <param name="objType">Object type</param>
    /// <param name="bCyclic">Indicate that there is a cyclic synonym to table reference</param>
    ///<returns>Success or failure</returns>
    private bool SaveSynonymMetaData(DbConnection dbConnection, string objName, string schema, bool bPrependObjSchema, 
              ref string objectStatus, ref string objType, ref bool bCyclic) {

      string tableName = string.Empty;
      string tableSchema = string.Empty;
      StringBuilder stb = new StringBuilder();
      DataTable dt = new DataTable();
      string query = m_describeSQLs.GetSQL("SYNONYM", m_DBVersion);
      ExecuteQuery(dbConnection, query, objName, schema, string.Empty, dt);
      foreach (DataRow dr in dt.Rows) {
        if (DBNull.Value != dr[TABLE_NAME]) {
          tableName = dr[TABLE_NAME].ToString();
        }

        if (DBNull.Value != dr[TABLE_OWNER]) {
          tableSchema = dr[TABLE_OWNER].ToString();
        }
      }

      stb.Append(tableSchema).Append(".").Append(tableName);
      if (!m_SynBaseObjNames.Contains(stb.ToString())) {
        m_SynBaseObjNames.Add(stb.ToString());
        return SaveObjectMetaData(dbConnection, tableName, tableSchema, false, true, bPrependObjSchema, ref objectStatus, ref objType, ref bCyclic);
      } else {
        bCyclic = true;
        return true;
      }
    }

    /// <summary>
    /// Saves the meta data information of the Stored Procedure/PACKAGE/Function object onto the
    /// m_dsObjectMetaData as a Datatable with the methods related inormation
    /// </summary>
    /// <param name="dbConnection">The Database connection object</param>
    /// <param name="objName">Object Name</param>
    /// <param name="objType">Object type</param>
    /// <param name="schema">Schema name</param>
    private void SaveSPOrPackageMetaData(DbConnection dbConnection, string objName, string objType, string schema) {
      DataTable dtMetaData = new DataTable(metaDataTableName);

      //Add the table first and then populate the values
      m_dsObjectMetaData.Tables.Add(dtMetaData);
      DataTable dtMethodNames = null;

      string query = string.Empty;
      string condition = string.Empty;
      //****Output Results if specified and store results for later access
      if (string.Equals(objType, "PACKAGE")) {
        query = m_describeSQLs.GetSQL("PACKAGEMETHODS", m_DBVersion);
        condition = "WHERE OBJECT_NAME = :NAME";
        dtMethodNames = new DataTable();
        ExecuteQuery(dbConnection, query, objName, schema, condition, dtMethodNames);
        condition = "WHERE PACKAGE_NAME = :NAME";
      } else {
        condition = "WHERE  PACKAGE_NAME IS NULL AND OBJECT_NAME  = :NAME";
      }

      query = m_describeSQLs.GetSQL("METHODSARGS", m_DBVersion);

      ExecuteQuery(dbConnection, query, objName, schema, condition, dtMetaData);
      // Subprograms without argument rows get a placeholder holding only the owner, names and id,
      // and the formatter prints just their header.
      if (dtMethodNames != null) {
        DataView dvMethodMetaData = dtMetaData.DefaultView;
        dvMethodMetaData.Sort = SUBPROGRAM_ID;
        foreach (DataRow dr in dtMethodNames.Rows) {
          // Find relies on the SUBPROGRAM_ID sort set just above.
          if (dvMethodMetaData.Find((decimal)dr[SUBPROGRAM_ID]) < 0) {
            DataRow newDr = dtMetaData.NewRow();
            newDr[OWNER] = dr[OWNER];
            newDr[OBJECT_NAME] = dr[PROCEDURE_NAME];
            newDr[PACKAGE_NAME] = dr[OBJECT_NAME];
            newDr[SUBPROGRAM_ID] = dr[SUBPROGRAM_ID];
            dtMetaData.Rows.Add(newDr);
          }
        }
        // Re-sorted because the placeholders were appended after the id sort was set.
        dtMetaData.DefaultView.Sort = "OBJECT_NAME, SUBPROGRAM_ID";
      }
    }

    /// <summary>
    /// Adds a newl column to the data table passed as a parameter along with its value
    /// This function is basically used to set a a flag (Y or N) to indicate whether 
    /// select from the DB must be processed or not
    /// </summary>
    /// <param name="dataTable">Data Table to which the new column and its vlaue will be added.</param>
    /// <param name="value">The value to be added to the data table's new column</param>
    private void AddProcessUDTAttributesColumn(DataTable dataTable, string value) {
      dataTable.Columns.Add(PROCESS_ATTRIBUTES, typeof(string));
      if (dataTable.Rows.Count > 1) {
        dataTable.Rows[0][PROCESS_ATTRIBUTES] = value;
      } else {
        dataTable.Rows[0][PROCESS_ATTRIBUTES] = Yes;
      }
    }

    /// <summary>
    /// Method to fetch the User defined type meta data from the DB and store it in a data Table.
    /// It also check whether the underlying User defined type  is complete/incplete.
    /// Data not fetched when an underlying type is found to be incomplete in which case atribute drill down is
    /// avoided.
    /// </summary>
    /// <param name="dbConnection">The database connection</param>
    /// <param name="objName">The object name</param>
    /// <param name="schema">The Schema that the object belongs to</param>
    private void SaveUDTMetaData(DbConnection dbConnection, string objName, string schema) {
      DataTable dtMetaData = new DataTable(metaDataTableName);

      bool bComplete = true;

      string query = string.Empty;
      DataTable dtTempMetaData = null;
      query = m_describeSQLs.GetSQL("UDTYPE_BASIC", m_DBVersion);

      ExecuteQuery(dbConnection, query, objName, schema, string.Empty, dtMetaData);
      AddProcessUDTAttributesColumn(dtMetaData, "NO");

      foreach (DataRow dr in dtMetaData.Rows) {
        if (string.Equals(dr[INCOMPLETE].ToString(), Yes)) {
          bComplete = false;
          break;
        } else {
          if (dr[ELEM_TYPE_NAME] != DBNull.Value
              && dr[ELEM_TYPE_OWNER] != DBNull.Value
              && dr[COLL_TYPE] != DBNull.Value) {
            string collectionType = dr[COLL_TYPE] as string;
            if (string.Equals(collectionType, NESTEDTABLE,
                              System.StringComparison.InvariantCultureIgnoreCase)
                ||
                string.Equals(collectionType, TABLE,
                              System.StringComparison.InvariantCultureIgnoreCase)
                ||
                string.Equals(collectionType, VARYINGARRAY,
                              System.StringComparison.InvariantCultureIgnoreCase)) {
              string elemObjName = dr[ELEM_TYPE_NAME] as string;
              string elemTypeOwner = dr[ELEM_TYPE_OWNER] as string;
              string objStatus = string.Empty;
              // Element names are converted, so unquoted names are upper-cased, and PUBLIC is
              // tried when the owner has none.
              string elemObjType = GetObjectType(dbConnection, true, true, ref elemObjName, ref elemTypeOwner,
                   ref objStatus);
              if (!string.Equals(objStatus, "INVALID", StringComparison.InvariantCultureIgnoreCase)
                  && string.Equals(elemObjType, "TYPE", StringComparison.InvariantCultureIgnoreCase)) {
                objName = elemObjName;
                schema = elemTypeOwner;
                query = m_describeSQLs.GetSQL("UDTYPE_BASIC", m_DBVersion);
                dtTempMetaData = new DataTable(metaDataTableName);
                ExecuteQuery(dbConnection, query, objName, schema, string.Empty, dtTempMetaData);
                if (dtTempMetaData.Rows.Count == 1) {
                  dtTempMetaData.ImportRow(dr);
                  AddProcessUDTAttributesColumn(dtTempMetaData, Yes);
                } else {
                  dtTempMetaData = null;
                }
              }
            }
          }
        }
      }

      if (bComplete) {
        if (dtTempMetaData != null) {
          m_dsObjectMetaData.Tables.Add(dtTempMetaData);
        } else {
          m_dsObjectMetaData.Tables.Add(dtMetaData);
        }
        DataTable dtUDTAttributes = new DataTable(UDTAttributesMetaDataTableName);
        query = m_describeSQLs.GetSQL("UDT_ATTRIBUTE", m_DBVersion);
        ExecuteQuery(dbConnection, query, objName, schema, string.Empty, dtUDTAttributes);
        m_dsObjectMetaData.Tables.Add(dtUDTAttributes);

        DataTable dtConstructorInfo = new DataTable(methodMetaDataTableName);
        query = m_describeSQLs.GetSQL("UDT_METHODS", m_DBVersion);
        ExecuteQuery(dbConnection, query, objName, schema, string.Empty, dtConstructorInfo);
        DataTable dtmMetdadaDataTable = new DataTable(methodSignatureTableName);
        List<string> methodNames = new List<string>();

        SortedDictionary<decimal, string> sdMethod = GetAllUDTMethods(dtConstructorInfo);
        m_dsObjectMetaData.Tables.Add(dtConstructorInfo);

        if (sdMethod.Count > 0) {
          CreateMetaDataTableColumns(methodSignatureTableName, dtmMetdadaDataTable);
          DataTable dtResults = new DataTable();

          query = m_describeSQLs.GetSQL("UDT_METHOD_RESULTS", m_DBVersion);
          ExecuteQuery(dbConnection, query, objName, schema, string.Empty, dtResults);

          // Methods are described in ascending METHOD_NO order.
          foreach (decimal methodNo in sdMethod.Keys) {
            string strFilter = string.Format("METHOD_NO = {0}", methodNo);
            DataRow[] methodArgs = dtConstructorInfo.Select(strFilter, "METHOD_NO ASC");

            //We know that the method arg will have one and only one row because only functions have results
            DataRow drNew1 = dtmMetdadaDataTable.NewRow();
            drNew1[METHOD_NO] = methodNo;
            drNew1[MethodName] = sdMethod[methodNo];
            // A first parameter other than SELF marks a static method.
            if (!string.Equals(methodArgs[0][param_name].ToString(), "SELF")) {
              drNew1[Static] = "STATIC";
            }
            drNew1[Method_Attribute] = methodArgs[0][METHOD_TYPE];

            // RESULTS above 0 makes a function, whose result type comes from the first result row
            // of the same method.
            if (DBNull.Value != methodArgs[0][RESULTS]
                && ((decimal)methodArgs[0][RESULTS]) > 0) {
              drNew1[MethodType] = "FUNCTION";
              if (dtResults != null) {
                DataRow[] resultArgs = dtResults.Select(strFilter, "METHOD_NO ASC");
                if (resultArgs != null && resultArgs[0] != null) {
                  drNew1[RESULT_TYPE_NAME] = resultArgs[0][RESULT_TYPE_NAME];
                  drNew1[RESULT_TYPE_MOD] = resultArgs[0][RESULT_TYPE_MOD];
                  drNew1[RESULT_TYPE_OWNER] = resultArgs[0][RESULT_TYPE_OWNER];
                  drNew1["INSTANTIABLE"] = resultArgs[0]["INSTANTIABLE"];
                }
              }
            } else {
              drNew1[MethodType] = "PROCEDURE";
            }
            dtmMetdadaDataTable.Rows.Add(drNew1);
          }

          m_dsObjectMetaData.Tables.Add(dtmMetdadaDataTable);
        }
      }
    }

    #endregion DataBase
    /// <summary>
    /// Default values are added to the newly created data Table.
    /// </summary>
    /// <param name="colNames">Array containing the column names that needs to be added</param>
    /// <param name="colTypes">The type of the columns that needs to be added</param>
    /// <param name="dt">Datatable that contains the  newly added columns</param>
    public void CreateDataTableColumns(string[] colNames, Type[] colTypes, DataTable dt) {
      if (colNames != null && colTypes != null) {
        DataColumn[] cols = new DataColumn[colNames.Length];
        for (int i = 0; i < colNames.Length; i++) {
          cols[i] = new DataColumn(colNames[i], colTypes[i]);
          cols[i].DefaultValue = DBNull.Value;
        }
        dt.Columns.AddRange(cols);
      }
    }
    /// <summary>
    /// Create the datatable with columns based on the column type.
    /// Similar to switch cases if the need to add more rows due to
    /// new object types are added, then add them to the switch cases
    /// and build the columns based on the object type
    /// </summary>
    /// <param name="type"></param>
    /// <param name="dtMetaDataTable"></param>
    private void CreateMetaDataTableColumns(string type, DataTable dtMetaDataTable) {
      string[] arColNames = null;
      Type[] arColTypes = null;
      switch (type) {
        case XML_VIEW:
          arColNames = new string[] { "ViewType" };
          arColTypes = new Type[] { typeof(string) };
          break;
        case methodSignatureTableName:
          // These names must match what SaveUDTMetaData writes and GetUDTMetaData reads.
          arColNames = new string[] { METHOD_NO, Static, Method_Attribute, MethodType, MethodName,
    RESULT_TYPE_NAME, RESULT_TYPE_MOD, RESULT_TYPE_OWNER, "INSTANTIABLE"};
          arColTypes = new Type[] {typeof(decimal), typeof(string), typeof(string),
    typeof(string),
      typeof(string),typeof(string), typeof(string),
      typeof(string), typeof(string)};
          break;
      }
      CreateDataTableColumns(arColNames, arColTypes, dtMetaDataTable);
    }

    #region formatdatatable

    /// <summary>
    /// Creates known data Table Columns
    /// </summary>
    /// <param name="dtformatTable"></param>
    private void CreateFormatDataTableColumns(DataTable dtformatTable) {
      //0   Linenum(4) + Depth (4) spaces(1 ) =  4+ 2*(depth - 1)

      string[] arColNames = new string[] { colHeaderLinenum,colHeaderDepth, colHeaderName,
        colHeaderNull, colHeaderType};
      Type[] arColTypes = new Type[] { typeof(int), typeof(int), typeof(int), typeof(int), typeof(int) };
      CreateDataTableColumns(arColNames, arColTypes, dtformatTable);

      DataRow dr = dtformatTable.NewRow();

      dr[0] = (m_bLineNum) ? LineNumColWidth : 0;
      dr[1] = (m_bLineNum) ? DepthColWidth : 0;

      int length = arColNames.Length;
      for (int j = 2; j < length; j++) {
        dr[j] = arColNames[j].Length;
      }
      dtformatTable.Rows.Add(dr);
    }
    #endregion formatdatatable
    /// <summary>
    /// Utility function to split a string into parts of the given length
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    private static List<string> WrapString(string str, int length) {
      List<string> list = new List<string>(0);
      while (str.Length > length) {
        list.Add(str.Substring(0, length));
        str = str.Substring(length);
      }

      if (str.Length > 0) {
        list.Add(str);
      }

      return list;
    }

    /// <summary>
    /// Cancel the describe command.
    /// </summary>
    public void Cancel() {
      try {
        if (m_connectionAdapter != null) m_connectionAdapter.Cancel();
      } catch {
      }
    }
  }
}
