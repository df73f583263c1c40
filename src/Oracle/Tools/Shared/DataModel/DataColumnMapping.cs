/*
 * Caches, in process-wide static string fields, the DDEX names of the data columns that describe
 * each kind of database object, so other code can read a column's DDEX name from a field instead
 * of searching a data table. Intialize takes one object type, pulls the column dictionary from its
 * data view's data table, and picks a group of fields by the type's DDEXType. Each group is filled
 * at most once: a null test on the group's first field skips the copy after it has been set, so
 * the first matching object type passed in decides what every later reader sees. Several object
 * types share one group, so the type passed first must have a table holding every key that group
 * reads. Fields that Intialize sets stay null until a matching type has been passed in.
 */
using System.Collections.Generic;

namespace Oracle.Tools.Shared.DataModel
{
  /// <summary>
  /// Has no instance state: every member is static, so one set of values is shared by all callers
  /// in the process, and nothing in this class resets them once filled.
  /// </summary>
  public class DataColumnMapping
  {
    /// <summary>
    /// Fills the field group matching DDEXType by reading each listed key's DDEXName from the
    /// type's column dictionary. Types outside the listed cases change nothing. The dictionary
    /// lookup before the switch still runs for them, so a null type, data view or data table throws
    /// NullReferenceException whatever the type is. A missing key throws KeyNotFoundException
    /// part-way through a block. Each block assigns its guard field first, so a later call then
    /// skips that block and the fields after the failing key stay null. Nothing here takes a lock,
    /// so concurrent first calls for one group can both run its block.
    /// </summary>
    public static void Intialize( DataModelObjectType dataModelObjectType )
    {
      // Every lookup below reads this one dictionary, keyed by column name; only the DDEXName of
      // each looked-up entry is kept, not the column object itself.
      Dictionary<string, DataModelDataColumn> dataColumns = dataModelObjectType.DataModelDataView.DataModelDataTable.DataColumns;

      // Cases are grouped so that the XML, object and relational variants of one kind of object
      // fall through to a single block and share a single field group.
      switch ( dataModelObjectType.DDEXType )
      {
        // The three table variants share the Table fields, so whichever of them reaches this
        // method first supplies all six names.
        case OracleDDEXObjectTypes.OraDDEX_XMLTable:            // xmltables
        case OracleDDEXObjectTypes.OraDDEX_ObjectTable:         // object tables
        case OracleDDEXObjectTypes.OraDDEX_RelationalTable:     // relational tables
          // The null test on TableOWNER is the once-only flag for the group: once it holds a name,
          // any later table type leaves all six fields unchanged, even if its data table differs.
          // If the OWNER entry's DDEXName is itself null, the flag stays unset and the block runs
          // again on the next call.
          if ( TableOWNER == null )
          {
            TableOWNER = dataColumns[ "OWNER" ].DDEXName;
            TableTABLE_NAME = dataColumns[ "TABLE_NAME" ].DDEXName;
            TableTABLE_KIND = dataColumns[ "TABLE_KIND" ].DDEXName;
            TableTABLE_TYPE_OWNER = dataColumns[ "TABLE_TYPE_OWNER" ].DDEXName;
            TableTABLE_TYPE = dataColumns[ "TABLE_TYPE" ].DDEXName;
            TableTEMPORARY = dataColumns[ "TEMPORARY" ].DDEXName;
          }
          break;

        // Columns of relational, XML and object views and of materialized views land here too, so
        // the TableColumn fields name view columns as well as table columns.
        case OracleDDEXObjectTypes.OraDDEX_XMLTableColumn:          // xml table column
        case OracleDDEXObjectTypes.OraDDEX_ObjectTableColumn:       // object table column
        case OracleDDEXObjectTypes.OraDDEX_RelationalTableColumn:   // relational table column
        case OracleDDEXObjectTypes.OraDDEX_RelationalViewColumn:    // relational view column
        case OracleDDEXObjectTypes.OraDDEX_XMLViewColumn:           // xml view column
        case OracleDDEXObjectTypes.OraDDEX_ObjectViewColumn:        // object view column
        case OracleDDEXObjectTypes.OraDDEX_MaterializedViewColumn:  // mview column
          // TableColumnOWNER guards all thirteen assignments below; a second column type passed
          // later, for example a view column after a table column, copies nothing.
          if ( TableColumnOWNER == null )
          {
            TableColumnOWNER = dataColumns[ "OWNER" ].DDEXName;
            TableColumnTABLE_NAME = dataColumns[ "TABLE_NAME" ].DDEXName;
            TableColumnCOLUMN_NAME = dataColumns[ "COLUMN_NAME" ].DDEXName;
            TableColumnDATA_TYPE = dataColumns[ "DATA_TYPE" ].DDEXName;
            TableColumnDATA_TYPE_MOD = dataColumns[ "DATA_TYPE_MOD" ].DDEXName;
            TableColumnDATA_TYPE_OWNER = dataColumns[ "DATA_TYPE_OWNER" ].DDEXName;
            TableColumnCOLUMN_ID = dataColumns[ "COLUMN_ID" ].DDEXName;
            TableColumnDATA_LENGTH = dataColumns[ "DATA_LENGTH" ].DDEXName;
            TableColumnDATA_PRECISION = dataColumns[ "DATA_PRECISION" ].DDEXName;
            TableColumnDATA_SCALE = dataColumns[ "DATA_SCALE" ].DDEXName;
            TableColumnNULLABLE = dataColumns[ "NULLABLE" ].DDEXName;
            TableColumnDATA_DEFAULT = dataColumns[ "DATA_DEFAULT" ].DDEXName;
            TableColumnIDENTITY_COLUMN = dataColumns[ "IDENTITY_COLUMN" ].DDEXName;
          }
          break;

        // Constraints fill eleven TableConstraint fields, including the referenced owner, table
        // and column read from the R_ keys.
        case OracleDDEXObjectTypes.OraDDEX_XMLTableConstraint:
        case OracleDDEXObjectTypes.OraDDEX_ObjectTableConstraint:
        case OracleDDEXObjectTypes.OraDDEX_RelationalTableConstraint:
          if ( TableConstraintOWNER == null )
          {
            TableConstraintOWNER = dataColumns[ "OWNER" ].DDEXName;
            TableConstraintCONSTRAINT_NAME = dataColumns[ "CONSTRAINT_NAME" ].DDEXName;
            TableConstraintCONSTRAINT_TYPE = dataColumns[ "CONSTRAINT_TYPE" ].DDEXName;
            TableConstraintTABLE_OWNER = dataColumns[ "TABLE_OWNER" ].DDEXName;
            TableConstraintTABLE_NAME = dataColumns[ "TABLE_NAME" ].DDEXName;
            TableConstraintSTATUS = dataColumns[ "STATUS" ].DDEXName;
            TableConstraintR_OWNER = dataColumns[ "R_OWNER" ].DDEXName;
            TableConstraintR_TABLE_NAME = dataColumns[ "R_TABLE_NAME" ].DDEXName;
            TableConstraintCOLUMN_NAME = dataColumns[ "COLUMN_NAME" ].DDEXName;
            TableConstraintPOSITION = dataColumns[ "POSITION" ].DDEXName;
            TableConstraintR_COLUMN_NAME = dataColumns[ "R_COLUMN_NAME" ].DDEXName;
          }
          break;

        // Constraint columns write the same TableConstraint fields under the same guard as the
        // constraint case above. Whichever of the six types arrives first supplies all eleven
        // names. For example, if a relational table constraint comes first, a later constraint
        // column call finds TableConstraintOWNER set and copies nothing, so
        // TableConstraintCOLUMN_NAME keeps the constraint table's entry.
        case OracleDDEXObjectTypes.OraDDEX_XMLTableConstraintColumn:
        case OracleDDEXObjectTypes.OraDDEX_ObjectTableConstraintColumn:
        case OracleDDEXObjectTypes.OraDDEX_RelationalTableConstraintColumn:
          if ( TableConstraintOWNER == null )
          {
            TableConstraintOWNER = dataColumns[ "OWNER" ].DDEXName;
            TableConstraintCONSTRAINT_NAME = dataColumns[ "CONSTRAINT_NAME" ].DDEXName;
            TableConstraintCONSTRAINT_TYPE = dataColumns[ "CONSTRAINT_TYPE" ].DDEXName;
            TableConstraintTABLE_OWNER = dataColumns[ "TABLE_OWNER" ].DDEXName;
            TableConstraintTABLE_NAME = dataColumns[ "TABLE_NAME" ].DDEXName;
            TableConstraintSTATUS = dataColumns[ "STATUS" ].DDEXName;
            TableConstraintR_OWNER = dataColumns[ "R_OWNER" ].DDEXName;
            TableConstraintR_TABLE_NAME = dataColumns[ "R_TABLE_NAME" ].DDEXName;
            TableConstraintCOLUMN_NAME = dataColumns[ "COLUMN_NAME" ].DDEXName;
            TableConstraintPOSITION = dataColumns[ "POSITION" ].DDEXName;
            TableConstraintR_COLUMN_NAME = dataColumns[ "R_COLUMN_NAME" ].DDEXName;
          }
          break;

        // Indexes fill six TableIndex fields. The guard is TableIndexTABLE_OWNER, read from the
        // TABLE_OWNER key, while TableIndexOWNER comes from the separate OWNER key.
        case OracleDDEXObjectTypes.OraDDEX_XMLTableIndex:
        case OracleDDEXObjectTypes.OraDDEX_ObjectTableIndex:
        case OracleDDEXObjectTypes.OraDDEX_RelationalTableIndex:
          if ( TableIndexTABLE_OWNER == null )
          {
            TableIndexTABLE_OWNER = dataColumns[ "TABLE_OWNER" ].DDEXName;
            TableIndexTABLE_NAME = dataColumns[ "TABLE_NAME" ].DDEXName;
            TableIndexOWNER = dataColumns[ "OWNER" ].DDEXName;
            TableIndexINDEX_NAME = dataColumns[ "INDEX_NAME" ].DDEXName;
            TableIndexCOLUMN_NAME = dataColumns[ "COLUMN_NAME" ].DDEXName;
            TableIndexCOLUMN_POSITION = dataColumns[ "COLUMN_POSITION" ].DDEXName;
          }
          break;

        // Index columns share the TableIndex fields and guard with the index case above, so the
        // first of these six types to arrive decides all six values.
        case OracleDDEXObjectTypes.OraDDEX_XMLTableIndexColumn:
        case OracleDDEXObjectTypes.OraDDEX_ObjectTableIndexColumn:
        case OracleDDEXObjectTypes.OraDDEX_RelationalTableIndexColumn:
          if ( TableIndexTABLE_OWNER == null )
          {
            TableIndexTABLE_OWNER = dataColumns[ "TABLE_OWNER" ].DDEXName;
            TableIndexTABLE_NAME = dataColumns[ "TABLE_NAME" ].DDEXName;
            TableIndexOWNER = dataColumns[ "OWNER" ].DDEXName;
            TableIndexINDEX_NAME = dataColumns[ "INDEX_NAME" ].DDEXName;
            TableIndexCOLUMN_NAME = dataColumns[ "COLUMN_NAME" ].DDEXName;
            TableIndexCOLUMN_POSITION = dataColumns[ "COLUMN_POSITION" ].DDEXName;
          }
          break;

        // Triggers on views and materialized views join the table triggers here, so the
        // TableTrigger fields also serve view triggers. The TriggerMain case further down reads
        // the same seven keys into separate fields under its own guard.
        case OracleDDEXObjectTypes.OraDDEX_XMLTableTrigger:
        case OracleDDEXObjectTypes.OraDDEX_ObjectTableTrigger:
        case OracleDDEXObjectTypes.OraDDEX_RelationalTableTrigger:
        case OracleDDEXObjectTypes.OraDDEX_RelationalViewTrigger:
        case OracleDDEXObjectTypes.OraDDEX_XMLViewTrigger:
        case OracleDDEXObjectTypes.OraDDEX_ObjectViewTrigger:
        case OracleDDEXObjectTypes.OraDDEX_MaterializedViewTrigger:
          // The guard is TableTriggerTABLE_OWNER. As in the other groups, it is assigned first, so
          // a missing key further down leaves it set and blocks a retry.
          if ( TableTriggerTABLE_OWNER == null )
          {
            TableTriggerTABLE_OWNER = dataColumns[ "TABLE_OWNER" ].DDEXName;
            TableTriggerTABLE_NAME = dataColumns[ "TABLE_NAME" ].DDEXName;
            TableTriggerOWNER = dataColumns[ "OWNER" ].DDEXName;
            TableTriggerTRIGGER_NAME = dataColumns[ "TRIGGER_NAME" ].DDEXName;
            TableTriggerSTATUS = dataColumns[ "STATUS" ].DDEXName;
            TableTriggerPLSQL_DEBUG = dataColumns[ "PLSQL_DEBUG" ].DDEXName;
            TableTriggerBASE_OBJECT_TYPE = dataColumns[ "BASE_OBJECT_TYPE" ].DDEXName;
          }
          break;

        // The three view variants share five View fields; VIEW_KIND and the two VIEW_TYPE keys are
        // read alongside owner and name.
        case OracleDDEXObjectTypes.OraDDEX_XMLView:             // xml view
        case OracleDDEXObjectTypes.OraDDEX_ObjectView:          // object view
        case OracleDDEXObjectTypes.OraDDEX_RelationalView:      // relational view
          if ( ViewOWNER == null )
          {
            ViewOWNER = dataColumns[ "OWNER" ].DDEXName;
            ViewVIEW_NAME = dataColumns[ "VIEW_NAME" ].DDEXName;
            ViewVIEW_KIND = dataColumns[ "VIEW_KIND" ].DDEXName;
            ViewVIEW_TYPE_OWNER = dataColumns[ "VIEW_TYPE_OWNER" ].DDEXName;
            ViewVIEW_TYPE = dataColumns[ "VIEW_TYPE" ].DDEXName;
          }
          break;

        // Procedures and functions share the FunctionProc fields. The name comes from the
        // OBJECT_NAME key and the debug flag from PLSQL_DEBUG.
        case OracleDDEXObjectTypes.OraDDEX_Procedure:           // procedures
        case OracleDDEXObjectTypes.OraDDEX_Function:            // scalar functions
          if ( FunctionProcOWNER == null )
          {
            FunctionProcOWNER = dataColumns[ "OWNER" ].DDEXName;
            FunctionProcNAME = dataColumns[ "OBJECT_NAME" ].DDEXName;
            FunctionProcSTATUS = dataColumns[ "STATUS" ].DDEXName;
            FunctionProcISDEBUG = dataColumns[ "PLSQL_DEBUG" ].DDEXName;
          }
          break;

        // Standalone procedure and function parameters fill fourteen Parameter fields.
        // ParameterParent is read from OBJECT_NAME, ParameterPostion from POSITION and
        // ParameterDirection from IN_OUT.
        case OracleDDEXObjectTypes.OraDDEX_StoredProcedureParameter:            // procedure parameter
        case OracleDDEXObjectTypes.OraDDEX_FunctionParameter:                   // function parameter
          if ( ParameterSchema == null )
          {
            ParameterSchema = dataColumns[ "OWNER" ].DDEXName;
            ParameterParent = dataColumns[ "OBJECT_NAME" ].DDEXName;
            ParameterName = dataColumns[ "ARGUMENT_NAME" ].DDEXName;
            ParameterPostion = dataColumns[ "POSITION" ].DDEXName;
            ParameterDirection = dataColumns[ "IN_OUT" ].DDEXName;
            ParameterDataType = dataColumns[ "DATA_TYPE" ].DDEXName;
            ParameterDataTypeName = dataColumns[ "DATA_TYPE_NAME" ].DDEXName;
            ParameterTypeOwner = dataColumns[ "TYPE_OWNER" ].DDEXName;
            ParameterDataLength = dataColumns[ "DATA_LENGTH" ].DDEXName;
            ParameterDataPrecision = dataColumns[ "DATA_PRECISION" ].DDEXName;
            ParameterDataScale = dataColumns[ "DATA_SCALE" ].DDEXName;
            ParameterTypeName = dataColumns[ "TYPE_NAME" ].DDEXName;
            ParameterTypeSubName = dataColumns[ "TYPE_SUBNAME" ].DDEXName;
            ParameterPlsType = dataColumns[ "PLS_TYPE" ].DDEXName;
          }
          break;

        // Package specifications fill four Package fields from OWNER, OBJECT_NAME, STATUS and
        // PLSQL_DEBUG.
        case OracleDDEXObjectTypes.OraDDEX_Package:
          if ( PackageOWNER == null )
          {
            PackageOWNER = dataColumns[ "OWNER" ].DDEXName;
            PackageNAME = dataColumns[ "OBJECT_NAME" ].DDEXName;
            PackageSTATUS = dataColumns[ "STATUS" ].DDEXName;
            PackageISDEBUG = dataColumns[ "PLSQL_DEBUG" ].DDEXName;
          }
          break;

        // Package bodies read the same four keys as packages but into their own PackageBody
        // fields, so each has an independent guard.
        case OracleDDEXObjectTypes.OraDDEX_PackageBody:
          if ( PackageBodyOWNER == null )
          {
            PackageBodyOWNER = dataColumns[ "OWNER" ].DDEXName;
            PackageBodyNAME = dataColumns[ "OBJECT_NAME" ].DDEXName;
            PackageBodySTATUS = dataColumns[ "STATUS" ].DDEXName;
            PackageBodyISDEBUG = dataColumns[ "PLSQL_DEBUG" ].DDEXName;
          }
          break;

        // Package procedures and functions are one type here. QUALIFIED_NAME and OVERLOAD are read
        // alongside the owning package's name.
        case OracleDDEXObjectTypes.OraDDEX_PackageMethod:       // package procedure and package function
          if ( PackageMethodOWNER == null )
          {
            PackageMethodOWNER = dataColumns[ "OWNER" ].DDEXName;
            PackageMethodPACKNAME = dataColumns[ "PACKAGE_NAME" ].DDEXName;
            PackageMethodNAME = dataColumns[ "OBJECT_NAME" ].DDEXName;
            PackageMethodOVERLOAD = dataColumns[ "OVERLOAD" ].DDEXName;
            PackageMethodISPROCEDURE = dataColumns[ "IS_PROCEDURE" ].DDEXName;
            PackageMethodQUALIFIEDNAME = dataColumns[ "QUALIFIED_NAME" ].DDEXName;
          }
          break;

        // Package procedure parameters have a two-level guard. PackageProcParamPACKNAME controls
        // the three package-specific fields. The nested ParameterSchema test controls the fourteen
        // fields shared with standalone parameters.
        case OracleDDEXObjectTypes.OraDDEX_PackageStoredProcedureParameter:            // package stored procedure parameter
          if ( PackageProcParamPACKNAME == null )
          {
            PackageProcParamPACKNAME = dataColumns[ "PACKAGE_NAME" ].DDEXName;
            PackageProcParamOVERLOAD = dataColumns[ "OVERLOAD" ].DDEXName;
            PackageProcParamQUALIFIEDNAME = dataColumns[ "QUALIFIED_NAME" ].DDEXName;
            // If a standalone procedure or function parameter type was passed earlier,
            // ParameterSchema is already set and the shared Parameter fields keep that type's
            // names; only the three PackageProcParam fields come from this table.
            if ( ParameterSchema == null )
            {
              ParameterSchema = dataColumns[ "OWNER" ].DDEXName;
              ParameterParent = dataColumns[ "OBJECT_NAME" ].DDEXName;
              ParameterName = dataColumns[ "ARGUMENT_NAME" ].DDEXName;
              ParameterPostion = dataColumns[ "POSITION" ].DDEXName;
              ParameterDirection = dataColumns[ "IN_OUT" ].DDEXName;
              ParameterDataType = dataColumns[ "DATA_TYPE" ].DDEXName;
              ParameterDataTypeName = dataColumns[ "DATA_TYPE_NAME" ].DDEXName;
              ParameterTypeOwner = dataColumns[ "TYPE_OWNER" ].DDEXName;
              ParameterDataLength = dataColumns[ "DATA_LENGTH" ].DDEXName;
              ParameterDataPrecision = dataColumns[ "DATA_PRECISION" ].DDEXName;
              ParameterDataScale = dataColumns[ "DATA_SCALE" ].DDEXName;
              ParameterTypeName = dataColumns[ "TYPE_NAME" ].DDEXName;
              ParameterTypeSubName = dataColumns[ "TYPE_SUBNAME" ].DDEXName;
              ParameterPlsType = dataColumns[ "PLS_TYPE" ].DDEXName;
            }
          }
          break;

        // User-defined types fill eight ObjectType fields, including TYPECODE, FINAL and the
        // element type's owner and name.
        case OracleDDEXObjectTypes.OraDDEX_UserDataType:                // type     
          if ( ObjectTypeOWNER == null )
          {
            ObjectTypeOWNER = dataColumns[ "OWNER" ].DDEXName;
            ObjectTypeNAME = dataColumns[ "OBJECT_NAME" ].DDEXName;
            ObjectTypeSTATUS = dataColumns[ "STATUS" ].DDEXName;
            ObjectTypeISDEBUG = dataColumns[ "PLSQL_DEBUG" ].DDEXName;
            ObjectTypeTYPECODE = dataColumns[ "TYPECODE" ].DDEXName;
            ObjectTypeFINAL = dataColumns[ "FINAL" ].DDEXName;
            ObjectTypeElemTypeOwner = dataColumns[ "ELEM_TYPE_OWNER" ].DDEXName;
            ObjectTypeElemTypeName = dataColumns[ "ELEM_TYPE_NAME" ].DDEXName;
          }
          break;

        // Type bodies read the four OWNER, OBJECT_NAME, STATUS and PLSQL_DEBUG keys into their own
        // ObjectTypeBody fields.
        case OracleDDEXObjectTypes.OraDDEX_UDTTypeBody:                              // type body
          if ( ObjectTypeBodyOWNER == null )
          {
            ObjectTypeBodyOWNER = dataColumns[ "OWNER" ].DDEXName;
            ObjectTypeBodyNAME = dataColumns[ "OBJECT_NAME" ].DDEXName;
            ObjectTypeBodySTATUS = dataColumns[ "STATUS" ].DDEXName;
            ObjectTypeBodyISDEBUG = dataColumns[ "PLSQL_DEBUG" ].DDEXName;
          }
          break;

        // Type attributes take the owning type's name from TYPE_NAME and the attribute number from
        // ATTR_NO.
        case OracleDDEXObjectTypes.OraDDEX_UDTAttribute:                // type attribute
          if ( ObjectTypeAttrOWNER == null )
          {
            ObjectTypeAttrOWNER = dataColumns[ "OWNER" ].DDEXName;
            ObjectTypeAttrOBJECTNAME = dataColumns[ "TYPE_NAME" ].DDEXName;
            ObjectTypeAttrNAME = dataColumns[ "ATTR_NAME" ].DDEXName;
            ObjectTypeAttrNUMBER = dataColumns[ "ATTR_NO" ].DDEXName;
            ObjectTypeAttrINHERITED = dataColumns[ "INHERITED" ].DDEXName;
          }
          break;

        // Type methods take ObjectTypeMethodRESULT from the RESULTS key and the method number from
        // METHOD_NO.
        case OracleDDEXObjectTypes.OraDDEX_UDTMethod:                   // type method
          if ( ObjectTypeMethodOWNER == null )
          {
            ObjectTypeMethodOWNER = dataColumns[ "OWNER" ].DDEXName;
            ObjectTypeMethodOBJECTNAME = dataColumns[ "TYPE_NAME" ].DDEXName;
            ObjectTypeMethodNAME = dataColumns[ "METHOD_NAME" ].DDEXName;
            ObjectTypeMethodNUMBER = dataColumns[ "METHOD_NO" ].DDEXName;
            ObjectTypeMethodRESULT = dataColumns[ "RESULTS" ].DDEXName;
            ObjectTypeMethodINHERITED = dataColumns[ "INHERITED" ].DDEXName;
            ObjectTypeMethodFINAL = dataColumns[ "FINAL" ].DDEXName;
          }
          break;

        // Type method parameters read ten keys. METHODNUM comes from METHOD_NO, DIRECTION from
        // PARAM_MODE and TYPEMODE from PARAM_TYPE_MOD.
        case OracleDDEXObjectTypes.OraDDEX_UDTMethodParameter:                    // type method parameter
          if ( ObjectTypeMethodParamOWNER == null )
          {
            ObjectTypeMethodParamOWNER = dataColumns[ "OWNER" ].DDEXName;
            ObjectTypeMethodParamOBJECTNAME = dataColumns[ "TYPE_NAME" ].DDEXName;
            ObjectTypeMethodParamMETHODNAME = dataColumns[ "METHOD_NAME" ].DDEXName;
            ObjectTypeMethodParamMETHODNUM = dataColumns[ "METHOD_NO" ].DDEXName;
            ObjectTypeMethodParamNAME = dataColumns[ "PARAM_NAME" ].DDEXName;
            ObjectTypeMethodParamNUMBER = dataColumns[ "PARAM_NO" ].DDEXName;
            ObjectTypeMethodParamDIRECTION = dataColumns[ "PARAM_MODE" ].DDEXName;
            ObjectTypeMethodParamTYPEMODE = dataColumns[ "PARAM_TYPE_MOD" ].DDEXName;
            ObjectTypeMethodParamTYPEOWNER = dataColumns[ "PARAM_TYPE_OWNER" ].DDEXName;
            ObjectTypeMethodParamTYPENAME = dataColumns[ "PARAM_TYPE_NAME" ].DDEXName;
          }
          break;

        // Method results read the method's number plus the RESULT_TYPE_MOD, RESULT_TYPE_OWNER and
        // RESULT_TYPE_NAME keys.
        case OracleDDEXObjectTypes.OraDDEX_UDTMethodResult:         // type method result
          if ( ObjectTypeMethodResultOWNER == null )
          {
            ObjectTypeMethodResultOWNER = dataColumns[ "OWNER" ].DDEXName;
            ObjectTypeMethodResultOBJECTNAME = dataColumns[ "TYPE_NAME" ].DDEXName;
            ObjectTypeMethodResultMETHODNAME = dataColumns[ "METHOD_NAME" ].DDEXName;
            ObjectTypeMethodResultMETHODNUMBER = dataColumns[ "METHOD_NO" ].DDEXName;
            ObjectTypeMethodResultTYPEMODE = dataColumns[ "RESULT_TYPE_MOD" ].DDEXName;
            ObjectTypeMethodResultTYPEOWNER = dataColumns[ "RESULT_TYPE_OWNER" ].DDEXName;
            ObjectTypeMethodResultTYPENAME = dataColumns[ "RESULT_TYPE_NAME" ].DDEXName;
          }
          break;

        // Sequences fill only owner and name, read from OWNER and SEQUENCE_NAME.
        case OracleDDEXObjectTypes.OraDDEX_Sequence:            // sequence
          if ( SequenceOWNER == null )
          {
            SequenceOWNER = dataColumns[ "OWNER" ].DDEXName;
            SequenceNAME = dataColumns[ "SEQUENCE_NAME" ].DDEXName;
          }
          break;

        // Assemblies add FILE_SPEC to the usual owner, object name and status.
        case OracleDDEXObjectTypes.OraDDEX_Assembly:
          if ( AssemblyOWNER == null )
          {
            AssemblyOWNER = dataColumns[ "OWNER" ].DDEXName;
            AssemblyNAME = dataColumns[ "OBJECT_NAME" ].DDEXName;
            AssemblySTATUS = dataColumns[ "STATUS" ].DDEXName;
            AssemblyFILE_SPEC = dataColumns[ "FILE_SPEC" ].DDEXName;
          }
          break;

        // Java classes fill only owner and name, the name read from OBJECT_NAME.
        case OracleDDEXObjectTypes.OraDDEX_JavaClass:           // java class
          if ( JavaClassOWNER == null )
          {
            JavaClassOWNER = dataColumns[ "OWNER" ].DDEXName;
            JavaClassNAME = dataColumns[ "OBJECT_NAME" ].DDEXName;
          }
          break;

        // XMLSchemaNAME is read from the INT_OBJNAME key. The URL fields come from SCHEMA_URL and
        // QUAL_SCHEMA_URL.
        case OracleDDEXObjectTypes.OraDDEX_XMLSchema:           // xmlschema
          if ( XMLSchemaOWNER == null )
          {
            XMLSchemaOWNER = dataColumns[ "OWNER" ].DDEXName;
            XMLSchemaNAME = dataColumns[ "INT_OBJNAME" ].DDEXName;
            XMLSchemaLOCAL = dataColumns[ "LOCAL" ].DDEXName;
            XMLSchemaURL = dataColumns[ "SCHEMA_URL" ].DDEXName;
            XMLSchemaQUALURL = dataColumns[ "QUAL_SCHEMA_URL" ].DDEXName;
            XMLSchemaBINARY = dataColumns[ "BINARY" ].DDEXName;
          }
          break;

        // The synonym's target fields read keys named for tables: REFOWNER from TABLE_OWNER,
        // REFNAME from TABLE_NAME, REFDBLINK from DB_LINK and REFTYPE from REFOBJTYPE.
        case OracleDDEXObjectTypes.OraDDEX_Synonym:             // synonym
          if ( SynonymOWNER == null )
          {
            SynonymOWNER = dataColumns[ "OWNER" ].DDEXName;
            SynonymNAME = dataColumns[ "SYNONYM_NAME" ].DDEXName;
            SynonymREFOWNER = dataColumns[ "TABLE_OWNER" ].DDEXName;
            SynonymREFNAME = dataColumns[ "TABLE_NAME" ].DDEXName;
            SynonymREFDBLINK = dataColumns[ "DB_LINK" ].DDEXName;
            SynonymREFTYPE = dataColumns[ "REFOBJTYPE" ].DDEXName;
          }
          break;

        // Queues fill owner, name and the queue table name from the QUEUE_TABLE key.
        case OracleDDEXObjectTypes.OraDDEX_Queue:               // queue
          if ( QueueOWNER == null )
          {
            QueueOWNER = dataColumns[ "OWNER" ].DDEXName;
            QueueNAME = dataColumns[ "NAME" ].DDEXName;
            QueueQueueTable = dataColumns[ "QUEUE_TABLE" ].DDEXName;
          }
          break;

        // Queue subscribers fill nine QSUB fields, one per key; QSUBQUEUENAME comes from
        // QUEUENAME.
        case OracleDDEXObjectTypes.OraDDEX_QueueSubscriber:     // queue subscriber
          if ( QSUBOWNER == null )
          {
            QSUBOWNER = dataColumns[ "OWNER" ].DDEXName;
            QSUBNAME = dataColumns[ "NAME" ].DDEXName;
            QSUBQUEUENAME = dataColumns[ "QUEUENAME" ].DDEXName;
            QSUBCONSUMERNAME = dataColumns[ "CONSUMERNAME" ].DDEXName;
            QSUBTRANSFORMATION = dataColumns[ "TRANSFORMATION" ].DDEXName;
            QSUBADDRESS = dataColumns[ "ADDRESS" ].DDEXName;
            QSUBPROTOCOL = dataColumns[ "PROTOCOL" ].DDEXName;
            QSUBDELIVERYMODE = dataColumns[ "DELIVERY_MODE" ].DDEXName;
            QSUBQUEUETOQUEUE = dataColumns[ "QUEUE_TO_QUEUE" ].DDEXName;
          }
          break;

        // Queue propagations take QPROPQUEUENAME from the QNAME key and the disabled flag from
        // SCHEDULE_DISABLED.
        case OracleDDEXObjectTypes.OraDDEX_QueuePropagation:     // queue propagation
          if ( QPROPOWNER == null )
          {
            QPROPOWNER = dataColumns[ "OWNER" ].DDEXName;
            QPROPNAME = dataColumns[ "NAME" ].DDEXName;
            QPROPQUEUENAME = dataColumns[ "QNAME" ].DDEXName;
            QPROPSCHEDULEDISABLED = dataColumns[ "SCHEDULE_DISABLED" ].DDEXName;
            QPROPDESTINATION = dataColumns[ "DESTINATION" ].DDEXName;
          }
          break;

        // Queue tables take QTTYPE from the PAYLOAD_TYPE key.
        case OracleDDEXObjectTypes.OraDDEX_QueueTable:          // queue table
          if ( QTOWNER == null )
          {
            QTOWNER = dataColumns[ "OWNER" ].DDEXName;
            QTNAME = dataColumns[ "NAME" ].DDEXName;
            QTTYPE = dataColumns[ "PAYLOAD_TYPE" ].DDEXName;
          }
          break;

        // ADDM tasks take ADDMTASKID from the TASK_ID key.
        case OracleDDEXObjectTypes.OraDDEX_ADDMTask:            // pl/sql addm task
          if ( ADDMTASKOWNER == null )
          {
            ADDMTASKOWNER = dataColumns[ "OWNER" ].DDEXName;
            ADDMTASKNAME = dataColumns[ "NAME" ].DDEXName;
            ADDMTASKSTATUS = dataColumns[ "STATUS" ].DDEXName;
            ADDMTASKID = dataColumns[ "TASK_ID" ].DDEXName;
          }
          break;

        // AWR snapshots read no OWNER key, so the guard is AwrSnapshotNAME. INSTNUM comes from
        // INSTANCE_NUMBER, and BEGIN and END come from the interval time keys.
        case OracleDDEXObjectTypes.OraDDEX_AWRSnapshot:         // awr snapshot
          if ( AwrSnapshotNAME == null )
          {
            AwrSnapshotNAME = dataColumns[ "NAME" ].DDEXName;
            AwrSnapshotID = dataColumns[ "SNAP_ID" ].DDEXName;
            AwrSnapshotDBID = dataColumns[ "DBID" ].DDEXName;
            AwrSnapshotINSTNUM = dataColumns[ "INSTANCE_NUMBER" ].DDEXName;
            AwrSnapshotBEGIN = dataColumns[ "BEGIN_INTERVAL_TIME" ].DDEXName;
            AwrSnapshotEND = dataColumns[ "END_INTERVAL_TIME" ].DDEXName;
            AwrSnapshotLEVEL = dataColumns[ "SNAP_LEVEL" ].DDEXName;
          }
          break;

        // Users and schemas share the single USERNAME field, which is also its own guard.
        case OracleDDEXObjectTypes.OraDDEX_User:                // user object
        case OracleDDEXObjectTypes.OraDDEX_Schema:              // schema object
          if ( USERNAME == null )
          {
            USERNAME = dataColumns[ "USERNAME" ].DDEXName;
          }
          break;

        // This lookup uses the key "Name", spelled differently from the "NAME" keys elsewhere.
        // Which dictionary entry matches it depends on the comparer the dictionary was built with.
        case OracleDDEXObjectTypes.OraDDEX_Role:                // role
          if ( ROLENAME == null )
          {
            ROLENAME = dataColumns[ "Name" ].DDEXName;
          }
          break;

        // Pluggable databases fill name, container id, open mode and the restricted flag.
        case OracleDDEXObjectTypes.OraDDEX_PluggableDB:         // pluggable db
          if ( PluggableDBNAME == null )
          {
            PluggableDBNAME = dataColumns[ "NAME" ].DDEXName;
            PluggableDBCON_ID = dataColumns[ "CON_ID" ].DDEXName;
            PluggableDBOPEN_MODE = dataColumns[ "OPEN_MODE" ].DDEXName;
            PluggableDBRESTRICTED = dataColumns[ "RESTRICTED" ].DDEXName;
          }
          break;

        // Materialized views use MaterializedViewMVIEW_NAME as the guard, so it is assigned before
        // MaterializedViewOWNER.
        case OracleDDEXObjectTypes.OraDDEX_MaterializedView:    // mview
          if ( MaterializedViewMVIEW_NAME == null )
          {
            MaterializedViewMVIEW_NAME = dataColumns[ "MVIEW_NAME" ].DDEXName;
            MaterializedViewOWNER = dataColumns[ "OWNER" ].DDEXName;
          }
          break;

        // Table, view, database and schema triggers share the TriggerMain fields. These are
        // separate from the TableTrigger fields above even though the keys are the same, so each
        // group is filled and guarded independently.
        case OracleDDEXObjectTypes.OraDDEX_TableTriggerMain:        // table trigger
        case OracleDDEXObjectTypes.OraDDEX_ViewTriggerMain:         // view trigger
        case OracleDDEXObjectTypes.OraDDEX_DatabaseTriggerMain:     // database trigger
        case OracleDDEXObjectTypes.OraDDEX_SchemaTriggerMain:       // schema trigger
          if ( TriggerMainTABLE_OWNER == null )
          {
            TriggerMainTABLE_OWNER = dataColumns[ "TABLE_OWNER" ].DDEXName;
            TriggerMainTABLE_NAME = dataColumns[ "TABLE_NAME" ].DDEXName;
            TriggerMainOWNER = dataColumns[ "OWNER" ].DDEXName;
            TriggerMainTRIGGER_NAME = dataColumns[ "TRIGGER_NAME" ].DDEXName;
            TriggerMainSTATUS = dataColumns[ "STATUS" ].DDEXName;
            TriggerMainPLSQL_DEBUG = dataColumns[ "PLSQL_DEBUG" ].DDEXName;
            TriggerMainBASE_OBJECT_TYPE = dataColumns[ "BASE_OBJECT_TYPE" ].DDEXName;
          }
          break;

        // Indexes here fill only four IndexMain fields. Unlike the TableIndex group, they read no
        // column name or position.
        case OracleDDEXObjectTypes.OraDDEX_IndexMain:           // index
          if ( IndexMainTABLE_OWNER == null )
          {
            IndexMainTABLE_OWNER = dataColumns[ "TABLE_OWNER" ].DDEXName;
            IndexMainTABLE_NAME = dataColumns[ "TABLE_NAME" ].DDEXName;
            IndexMainOWNER = dataColumns[ "OWNER" ].DDEXName;
            IndexMainINDEX_NAME = dataColumns[ "INDEX_NAME" ].DDEXName;
          }
          break;
            
        // Any other DDEXType leaves every field as it was; the call does only the dictionary
        // lookup.
        default:
          break;
      }
    }

    /// <summary>
    /// Each field in this class holds the DDEXName of one data column, or null until Intialize
    /// fills its group. The fields are public and not readonly, so other code can overwrite them.
    /// Setting a group's guard field back to null makes the next matching call copy the whole group
    /// again. These six are filled from XML, object and relational table types.
    /// </summary>
    public static string TableOWNER = null;
    public static string TableTABLE_NAME = null;
    public static string TableTABLE_KIND = null;
    public static string TableTABLE_TYPE_OWNER = null;
    public static string TableTABLE_TYPE = null;
    public static string TableTEMPORARY = null;

    /// <summary>
    /// Filled from table, view and materialized view column types. TableColumnOWNER is the guard
    /// for this group.
    /// </summary>
    public static string TableColumnOWNER = null;
    public static string TableColumnTABLE_NAME = null;
    public static string TableColumnCOLUMN_NAME = null;
    public static string TableColumnDATA_TYPE = null;
    public static string TableColumnDATA_TYPE_MOD = null;
    public static string TableColumnDATA_TYPE_OWNER = null;
    public static string TableColumnCOLUMN_ID = null;
    public static string TableColumnDATA_LENGTH = null;
    public static string TableColumnDATA_PRECISION = null;
    public static string TableColumnDATA_SCALE = null;
    public static string TableColumnNULLABLE = null;
    public static string TableColumnDATA_DEFAULT = null;
    public static string TableColumnIDENTITY_COLUMN = null;

    /// <summary>
    /// Shared by constraint and constraint column types. The R_ fields hold the names of the
    /// referenced owner, table and column.
    /// </summary>
    public static string TableConstraintOWNER = null;
    public static string TableConstraintCONSTRAINT_NAME = null;
    public static string TableConstraintCONSTRAINT_TYPE = null;
    public static string TableConstraintTABLE_OWNER = null;
    public static string TableConstraintTABLE_NAME = null;
    public static string TableConstraintSTATUS = null;
    public static string TableConstraintR_OWNER = null;
    public static string TableConstraintR_TABLE_NAME = null;
    public static string TableConstraintCOLUMN_NAME = null;
    public static string TableConstraintPOSITION = null;
    public static string TableConstraintR_COLUMN_NAME = null;

    /// <summary>
    /// Shared by index and index column types. TableIndexTABLE_OWNER is the guard for this group.
    /// </summary>
    public static string TableIndexTABLE_OWNER = null;
    public static string TableIndexTABLE_NAME = null;
    public static string TableIndexOWNER = null;
    public static string TableIndexINDEX_NAME = null;
    public static string TableIndexCOLUMN_NAME = null;
    public static string TableIndexCOLUMN_POSITION = null;

    /// <summary>
    /// Filled from table, view and materialized view trigger types, separately from the TriggerMain
    /// fields below.
    /// </summary>
    public static string TableTriggerTABLE_OWNER = null;
    public static string TableTriggerTABLE_NAME = null;
    public static string TableTriggerOWNER = null;
    public static string TableTriggerTRIGGER_NAME = null;
    public static string TableTriggerSTATUS = null;
    public static string TableTriggerPLSQL_DEBUG = null;
    public static string TableTriggerBASE_OBJECT_TYPE = null;

    /// <summary>
    /// Filled from the three view variants. ViewOWNER is the guard for this group.
    /// </summary>
    public static string ViewOWNER = null;
    public static string ViewVIEW_NAME = null;
    public static string ViewVIEW_KIND = null;
    public static string ViewVIEW_TYPE_OWNER = null;
    public static string ViewVIEW_TYPE = null;

    /// <summary>
    /// Shared by procedures and functions.
    /// </summary>
    public static string FunctionProcOWNER = null;
    public static string FunctionProcNAME = null;
    public static string FunctionProcSTATUS = null;
    public static string FunctionProcISDEBUG = null;

    /// <summary>
    /// Shared by standalone procedure and function parameters and by package procedure parameters.
    /// The first of these to arrive decides the values, and ParameterSchema is the guard.
    /// </summary>
    public static string ParameterSchema = null;
    public static string ParameterParent = null;
    public static string ParameterName = null;
    public static string ParameterPostion = null;
    public static string ParameterDirection = null;
    public static string ParameterDataType = null;
    public static string ParameterDataTypeName = null;
    public static string ParameterTypeOwner = null;
    public static string ParameterDataLength = null;
    public static string ParameterDataPrecision = null;
    public static string ParameterDataScale = null;
    public static string ParameterTypeName = null;
    public static string ParameterTypeSubName = null;
    public static string ParameterPlsType = null;

    /// <summary>
    /// Filled only from package specifications.
    /// </summary>
    public static string PackageOWNER = null;
    public static string PackageNAME = null;
    public static string PackageSTATUS = null;
    public static string PackageISDEBUG = null;

    /// <summary>
    /// Filled only from package bodies.
    /// </summary>
    public static string PackageBodyOWNER = null;
    public static string PackageBodyNAME = null;
    public static string PackageBodySTATUS = null;
    public static string PackageBodyISDEBUG = null;

    /// <summary>
    /// Filled from package procedures and functions.
    /// </summary>
    public static string PackageMethodOWNER = null;
    public static string PackageMethodPACKNAME = null;
    public static string PackageMethodNAME = null;
    public static string PackageMethodOVERLOAD = null;
    public static string PackageMethodISPROCEDURE = null;
    public static string PackageMethodQUALIFIEDNAME = null;
    
    /// <summary>
    /// Filled only from package procedure parameters. PackageProcParamPACKNAME is the guard for
    /// these three fields alone.
    /// </summary>
    public static string PackageProcParamPACKNAME = null;
    public static string PackageProcParamOVERLOAD = null;
    public static string PackageProcParamQUALIFIEDNAME = null;

    /// <summary>
    /// Filled from user-defined types; the two ElemType fields come from the element type keys.
    /// </summary>
    public static string ObjectTypeOWNER = null;
    public static string ObjectTypeNAME = null;
    public static string ObjectTypeSTATUS = null;
    public static string ObjectTypeISDEBUG = null;
    public static string ObjectTypeTYPECODE = null;
    public static string ObjectTypeFINAL = null;
    public static string ObjectTypeElemTypeOwner = null;
    public static string ObjectTypeElemTypeName = null;

    /// <summary>
    /// Filled only from type bodies.
    /// </summary>
    public static string ObjectTypeBodyOWNER = null;
    public static string ObjectTypeBodyNAME = null;
    public static string ObjectTypeBodySTATUS = null;
    public static string ObjectTypeBodyISDEBUG = null;

    /// <summary>
    /// Filled from type attributes; OBJECTNAME holds the owning type's name.
    /// </summary>
    public static string ObjectTypeAttrOWNER = null;
    public static string ObjectTypeAttrOBJECTNAME = null;
    public static string ObjectTypeAttrNAME = null;
    public static string ObjectTypeAttrNUMBER = null;
    public static string ObjectTypeAttrINHERITED = null;

    /// <summary>
    /// Filled from type methods; RESULT comes from the RESULTS key.
    /// </summary>
    public static string ObjectTypeMethodOWNER = null;
    public static string ObjectTypeMethodOBJECTNAME = null;
    public static string ObjectTypeMethodNAME = null;
    public static string ObjectTypeMethodNUMBER = null;
    public static string ObjectTypeMethodRESULT = null;
    public static string ObjectTypeMethodINHERITED = null;
    public static string ObjectTypeMethodFINAL = null;

    /// <summary>
    /// Filled from type method parameters.
    /// </summary>
    public static string ObjectTypeMethodParamOWNER = null;
    public static string ObjectTypeMethodParamOBJECTNAME = null;
    public static string ObjectTypeMethodParamMETHODNAME = null;
    public static string ObjectTypeMethodParamMETHODNUM = null;
    public static string ObjectTypeMethodParamNAME = null;
    public static string ObjectTypeMethodParamNUMBER = null;
    public static string ObjectTypeMethodParamDIRECTION = null;
    public static string ObjectTypeMethodParamTYPEMODE = null;
    public static string ObjectTypeMethodParamTYPEOWNER = null;
    public static string ObjectTypeMethodParamTYPENAME = null;

    /// <summary>
    /// Filled from type method results.
    /// </summary>
    public static string ObjectTypeMethodResultOWNER = null;
    public static string ObjectTypeMethodResultOBJECTNAME = null;
    public static string ObjectTypeMethodResultMETHODNAME = null;
    public static string ObjectTypeMethodResultMETHODNUMBER = null;
    public static string ObjectTypeMethodResultTYPEMODE = null;
    public static string ObjectTypeMethodResultTYPEOWNER = null;
    public static string ObjectTypeMethodResultTYPENAME = null;

    /// <summary>
    /// Filled from sequences.
    /// </summary>
    public static string SequenceOWNER = null;
    public static string SequenceNAME = null;

    /// <summary>
    /// Filled from assemblies.
    /// </summary>
    public static string AssemblyOWNER = null;
    public static string AssemblyNAME = null;
    public static string AssemblySTATUS = null;
    public static string AssemblyFILE_SPEC = null;

    /// <summary>
    /// Filled from Java classes.
    /// </summary>
    public static string JavaClassOWNER = null;
    public static string JavaClassNAME = null;

    /// <summary>
    /// Filled from XML schemas. The declaration order here differs from the assignment order in
    /// Intialize, which has no effect on the values.
    /// </summary>
    public static string XMLSchemaOWNER = null;
    public static string XMLSchemaNAME = null;
    public static string XMLSchemaURL = null;
    public static string XMLSchemaQUALURL = null;
    public static string XMLSchemaLOCAL = null;
    public static string XMLSchemaBINARY = null;

    /// <summary>
    /// Filled from synonyms; the REF fields name the object the synonym points to.
    /// </summary>
    public static string SynonymOWNER = null;
    public static string SynonymNAME = null;
    public static string SynonymREFNAME = null;
    public static string SynonymREFOWNER = null;
    public static string SynonymREFDBLINK = null;
    public static string SynonymREFTYPE = null;

    /// <summary>
    /// Filled from queues.
    /// </summary>
    public static string QueueOWNER = null;
    public static string QueueNAME = null;
    public static string QueueQueueTable = null;

    /// <summary>
    /// Filled from queue subscribers.
    /// </summary>
    public static string QSUBOWNER = null;
    public static string QSUBNAME = null;
    public static string QSUBQUEUENAME = null;
    public static string QSUBCONSUMERNAME = null;
    public static string QSUBTRANSFORMATION = null;
    public static string QSUBADDRESS = null;
    public static string QSUBPROTOCOL = null;
    public static string QSUBDELIVERYMODE = null;
    public static string QSUBQUEUETOQUEUE = null;

    /// <summary>
    /// Filled from queue propagations.
    /// </summary>
    public static string QPROPOWNER = null;
    public static string QPROPNAME = null;
    public static string QPROPQUEUENAME = null;
    public static string QPROPSCHEDULEDISABLED = null;
    public static string QPROPDESTINATION = null;

    /// <summary>
    /// Filled from queue tables.
    /// </summary>
    public static string QTOWNER = null;
    public static string QTNAME = null;
    public static string QTTYPE = null;

    /// <summary>
    /// Filled from ADDM tasks.
    /// </summary>
    public static string ADDMTASKOWNER = null;
    public static string ADDMTASKNAME = null;
    public static string ADDMTASKSTATUS = null;
    public static string ADDMTASKID = null;

    /// <summary>
    /// Filled from AWR snapshots; AwrSnapshotNAME is the guard because this group has no owner
    /// field.
    /// </summary>
    public static string AwrSnapshotNAME = null;
    public static string AwrSnapshotID = null;
    public static string AwrSnapshotDBID = null;
    public static string AwrSnapshotINSTNUM = null;
    public static string AwrSnapshotBEGIN = null;
    public static string AwrSnapshotEND = null;
    public static string AwrSnapshotLEVEL = null;

    /// <summary>
    /// Shared by user and schema types.
    /// </summary>
    public static string USERNAME = null;

    /// <summary>
    /// Filled from roles through the "Name" key.
    /// </summary>
    public static string ROLENAME = null;

    /// <summary>
    /// Filled from pluggable databases.
    /// </summary>
    public static string PluggableDBNAME = null;
    public static string PluggableDBCON_ID = null;
    public static string PluggableDBOPEN_MODE = null;
    public static string PluggableDBRESTRICTED = null;

    /// <summary>
    /// Starts as a fixed string rather than null. Intialize never writes it, though any code can
    /// reassign it.
    /// </summary>
    public static string OMO_OBJECT = "OmoObject";

    public static string MaterializedViewNAME = null;
    /// <summary>
    /// Filled from materialized views; MaterializedViewMVIEW_NAME is the guard.
    /// </summary>
    public static string MaterializedViewMVIEW_NAME = null;
    public static string MaterializedViewOWNER = null;

    /// <summary>
    /// Filled from the table, view, database and schema trigger types.
    /// </summary>
    public static string TriggerMainTABLE_OWNER = null;
    public static string TriggerMainTABLE_NAME = null;
    public static string TriggerMainOWNER = null;
    public static string TriggerMainTRIGGER_NAME = null;
    public static string TriggerMainSTATUS = null;
    public static string TriggerMainPLSQL_DEBUG = null;
    public static string TriggerMainBASE_OBJECT_TYPE = null;

    /// <summary>
    /// Filled from index types; unlike TableIndex, this group has no column fields.
    /// </summary>
    public static string IndexMainTABLE_OWNER = null;
    public static string IndexMainTABLE_NAME = null;
    public static string IndexMainOWNER = null;
    public static string IndexMainINDEX_NAME = null;
  }
}
