/*
 * Turns one data model DataRow into the typed object for its object type, reading each field by
 * the column name DataColumnMapping gives for that type. Create picks the shape with a switch.
 * Procedures, functions, packages and package bodies share CodeObject's columns, and the parameter
 * types share Parameter, which also derives the ADO.NET direction. Cells are read with as, so a
 * DBNull or a value of another type becomes null instead of throwing. A column missing from the
 * row throws from the DataRow indexer. Types the switch does not map throw NotSupportedException.
 */
using System;
using System.Data;
using Oracle.Management.Omo;
using Oracle.Tools.Shared.DataModel;
using ZalraNia.Services.DataExplorer.Contracts;

namespace ZalraNia.Services.DataExplorer
{
    /// <summary>
    /// Makes the objects that dataExplorer/getObjects answers with out of the rows of the data model, whose columns
    /// DataColumnMapping names
    /// </summary>
    internal static class DataExplorerObjects
    {
        /// <summary>
        /// The object of a data model row of the given type
        /// </summary>
        public static DatabaseObject Create(OracleDDEXObjectTypes type, DataRow row)
        {
            // Some types share a shape: a schema and a user both become a User with only a name.
            switch (type)
            {
                case OracleDDEXObjectTypes.OraDDEX_Schema:
                case OracleDDEXObjectTypes.OraDDEX_User:
                    return new User { Name = Text(row, DataColumnMapping.USERNAME) };
                case OracleDDEXObjectTypes.OraDDEX_RelationalTable:
                    return new Table
                    {
                        Schema = Text(row, DataColumnMapping.TableOWNER),
                        Name = Text(row, DataColumnMapping.TableTABLE_NAME),
                        Kind = Text(row, DataColumnMapping.TableTABLE_KIND),
                        TypeOwner = Text(row, DataColumnMapping.TableTABLE_TYPE_OWNER),
                        TypeName = Text(row, DataColumnMapping.TableTABLE_TYPE),
                        Temporary = Text(row, DataColumnMapping.TableTEMPORARY)
                    };
                case OracleDDEXObjectTypes.OraDDEX_RelationalView:
                    return new View
                    {
                        Schema = Text(row, DataColumnMapping.ViewOWNER),
                        Name = Text(row, DataColumnMapping.ViewVIEW_NAME),
                        Kind = Text(row, DataColumnMapping.ViewVIEW_KIND),
                        TypeOwner = Text(row, DataColumnMapping.ViewVIEW_TYPE_OWNER),
                        TypeName = Text(row, DataColumnMapping.ViewVIEW_TYPE)
                    };
                // Table and view columns are both read from the TableColumn column names.
                case OracleDDEXObjectTypes.OraDDEX_RelationalTableColumn:
                case OracleDDEXObjectTypes.OraDDEX_RelationalViewColumn:
                    return new TableViewColumn
                    {
                        Schema = Text(row, DataColumnMapping.TableColumnOWNER),
                        Parent = Text(row, DataColumnMapping.TableColumnTABLE_NAME),
                        Name = Text(row, DataColumnMapping.TableColumnCOLUMN_NAME),
                        Ordinal = Number(row, DataColumnMapping.TableColumnCOLUMN_ID),
                        DataTypeName = Text(row, DataColumnMapping.TableColumnDATA_TYPE),
                        DataTypeModifier = Text(row, DataColumnMapping.TableColumnDATA_TYPE_MOD),
                        DataTypeOwner = Text(row, DataColumnMapping.TableColumnDATA_TYPE_OWNER),
                        Length = Number(row, DataColumnMapping.TableColumnDATA_LENGTH),
                        Precision = Number(row, DataColumnMapping.TableColumnDATA_PRECISION),
                        Scale = Number(row, DataColumnMapping.TableColumnDATA_SCALE),
                        Nullable = Text(row, DataColumnMapping.TableColumnNULLABLE),
                        DataDefault = Text(row, DataColumnMapping.TableColumnDATA_DEFAULT),
                        IdentityCol = Text(row, DataColumnMapping.TableColumnIDENTITY_COLUMN)
                    };
                case OracleDDEXObjectTypes.OraDDEX_Procedure:
                    return CodeObject(new StoredProcedure(), row);
                case OracleDDEXObjectTypes.OraDDEX_Function:
                    return CodeObject(new Function(), row);
                case OracleDDEXObjectTypes.OraDDEX_Package:
                    return CodeObject(new Package(), row);
                case OracleDDEXObjectTypes.OraDDEX_PackageBody:
                    return CodeObject(new PackageBody(), row);
                // Id comes from the OVERLOAD cell and is null when that cell is DBNull or is not a
                // boxed uint. IsProcedure is true only for exactly "Y".
                case OracleDDEXObjectTypes.OraDDEX_PackageMethod:
                    return new PackageMethod
                    {
                        Schema = Text(row, DataColumnMapping.PackageMethodOWNER),
                        Parent = Text(row, DataColumnMapping.PackageMethodPACKNAME),
                        Name = Text(row, DataColumnMapping.PackageMethodNAME),
                        Id = row[DataColumnMapping.PackageMethodOVERLOAD] as uint?,
                        IsProcedure = Text(row, DataColumnMapping.PackageMethodISPROCEDURE) == "Y",
                        QualifiedName = Text(row, DataColumnMapping.PackageMethodQUALIFIEDNAME)
                    };
                case OracleDDEXObjectTypes.OraDDEX_StoredProcedureParameter:
                case OracleDDEXObjectTypes.OraDDEX_FunctionParameter:
                    return Parameter(new FunctionProcedureParameter(), row);
                // The common parameter fields are filled first, then the package fields. Here Id
                // falls back to 0 when the cell is not a uint, unlike PackageMethod, whose Id
                // stays null.
                case OracleDDEXObjectTypes.OraDDEX_PackageStoredProcedureParameter:
                    var methodParameter = Parameter(new PackageMethodParameter(), row);
                    methodParameter.Package = Text(row, DataColumnMapping.PackageProcParamPACKNAME);
                    methodParameter.Id = row[DataColumnMapping.PackageProcParamOVERLOAD] as uint? ?? 0;
                    methodParameter.QualifiedName = Text(row, DataColumnMapping.PackageProcParamQUALIFIEDNAME);
                    return methodParameter;
                case OracleDDEXObjectTypes.OraDDEX_Sequence:
                    return new Sequence { Schema = Text(row, DataColumnMapping.SequenceOWNER), Name = Text(row, DataColumnMapping.SequenceNAME) };
                case OracleDDEXObjectTypes.OraDDEX_Synonym:
                    return new Synonym
                    {
                        Schema = Text(row, DataColumnMapping.SynonymOWNER),
                        Name = Text(row, DataColumnMapping.SynonymNAME),
                        ReferencedOwner = Text(row, DataColumnMapping.SynonymREFOWNER),
                        ReferencedName = Text(row, DataColumnMapping.SynonymREFNAME),
                        ReferencedDBLink = Text(row, DataColumnMapping.SynonymREFDBLINK),
                        ReferencedType = Text(row, DataColumnMapping.SynonymREFTYPE)
                    };
                // The three trigger types all read the TableTrigger columns.
                case OracleDDEXObjectTypes.OraDDEX_TableTriggerMain:
                case OracleDDEXObjectTypes.OraDDEX_RelationalTableTrigger:
                case OracleDDEXObjectTypes.OraDDEX_RelationalViewTrigger:
                    return new TableViewTrigger
                    {
                        Schema = Text(row, DataColumnMapping.TableTriggerTABLE_OWNER),
                        Parent = Text(row, DataColumnMapping.TableTriggerTABLE_NAME),
                        TriggerOwner = Text(row, DataColumnMapping.TableTriggerOWNER),
                        Name = Text(row, DataColumnMapping.TableTriggerTRIGGER_NAME),
                        Status = Text(row, DataColumnMapping.TableTriggerSTATUS),
                        IsCompiledWithDebug = Debug(row, DataColumnMapping.TableTriggerPLSQL_DEBUG),
                        BaseObjectType = Text(row, DataColumnMapping.TableTriggerBASE_OBJECT_TYPE)
                    };
                // Generated is read from a literal column name rather than from DataColumnMapping.
                case OracleDDEXObjectTypes.OraDDEX_RelationalTableIndex:
                    return new TableIndex
                    {
                        Schema = Text(row, DataColumnMapping.TableIndexTABLE_OWNER),
                        Parent = Text(row, DataColumnMapping.TableIndexTABLE_NAME),
                        IndexOwner = Text(row, DataColumnMapping.TableIndexOWNER),
                        Name = Text(row, DataColumnMapping.TableIndexINDEX_NAME),
                        ColumnName = Text(row, DataColumnMapping.TableIndexCOLUMN_NAME),
                        Ordinal = Number(row, DataColumnMapping.TableIndexCOLUMN_POSITION),
                        Generated = Text(row, "GENERATED")
                    };
                case OracleDDEXObjectTypes.OraDDEX_RelationalTableConstraint:
                    return new TableConstraint
                    {
                        Schema = Text(row, DataColumnMapping.TableConstraintOWNER),
                        Name = Text(row, DataColumnMapping.TableConstraintCONSTRAINT_NAME),
                        Type = Text(row, DataColumnMapping.TableConstraintCONSTRAINT_TYPE),
                        TableOwner = Text(row, DataColumnMapping.TableConstraintTABLE_OWNER),
                        Parent = Text(row, DataColumnMapping.TableConstraintTABLE_NAME),
                        Status = Text(row, DataColumnMapping.TableConstraintSTATUS),
                        ColumnName = Text(row, DataColumnMapping.TableConstraintCOLUMN_NAME),
                        Ordinal = Number(row, DataColumnMapping.TableConstraintPOSITION),
                        ReferencedTableOwner = Text(row, DataColumnMapping.TableConstraintR_OWNER),
                        ReferencedTable = Text(row, DataColumnMapping.TableConstraintR_TABLE_NAME),
                        ReferencedColumnName = Text(row, DataColumnMapping.TableConstraintR_COLUMN_NAME)
                    };
                // The message is the enum member's name.
                default:
                    throw new NotSupportedException(type.ToString());
            }
        }

        /// <summary>
        /// All four code object types read the FunctionProc columns for owner, name, status and
        /// debug.
        /// </summary>
        private static CodeObjectBase CodeObject(CodeObjectBase codeObject, DataRow row)
        {
            codeObject.Schema = Text(row, DataColumnMapping.FunctionProcOWNER);
            codeObject.Name = Text(row, DataColumnMapping.FunctionProcNAME);
            codeObject.Status = Text(row, DataColumnMapping.FunctionProcSTATUS);
            codeObject.IsCompiledWithDebug = Debug(row, DataColumnMapping.FunctionProcISDEBUG);
            return codeObject;
        }

        /// <summary>
        /// Generic so that callers get the concrete parameter type back and can set its own fields,
        /// as the package case does.
        /// </summary>
        private static T Parameter<T>(T parameter, DataRow row) where T : CodeObjectParameterBase
        {
            parameter.Schema = Text(row, DataColumnMapping.ParameterSchema);
            parameter.Parent = Text(row, DataColumnMapping.ParameterParent);
            parameter.Name = Text(row, DataColumnMapping.ParameterName);
            parameter.Ordinal = Number(row, DataColumnMapping.ParameterPostion);
            parameter.Direction = Text(row, DataColumnMapping.ParameterDirection);
            // Position 0 marks a function's return value, and both flags are set from that one
            // test. A null Ordinal is not 0, so it counts as an ordinary parameter.
            parameter.IsReturnValue = parameter.IsFunctionParameter = parameter.Ordinal == 0;
            // The return value wins over Direction. Otherwise "OUT" gives Output, "IN/OUT" gives
            // InputOutput, and "IN", null or any other text gives Input. For example, ordinal 2
            // with "OUT" is Output, while ordinal 0 with "OUT" is ReturnValue.
            parameter.DbDirection = parameter.IsReturnValue ? ParameterDirection.ReturnValue
                : parameter.Direction == "OUT" ? ParameterDirection.Output
                : parameter.Direction == "IN/OUT" ? ParameterDirection.InputOutput : ParameterDirection.Input;
            parameter.DataType = Text(row, DataColumnMapping.ParameterDataType);
            parameter.DataTypeName = Text(row, DataColumnMapping.ParameterDataTypeName);
            parameter.DataTypeOwner = Text(row, DataColumnMapping.ParameterTypeOwner);
            parameter.Length = Number(row, DataColumnMapping.ParameterDataLength);
            parameter.Precision = Number(row, DataColumnMapping.ParameterDataPrecision);
            parameter.Scale = Number(row, DataColumnMapping.ParameterDataScale);
            parameter.TypeName = Text(row, DataColumnMapping.ParameterTypeName);
            parameter.TypeSubName = Text(row, DataColumnMapping.ParameterTypeSubName);
            parameter.PlsType = Text(row, DataColumnMapping.ParameterPlsType);
            // Read from the literal DEFAULTED column; only exactly "Y" counts as having a default.
            parameter.HasDefault = Text(row, "DEFAULTED") == "Y";
            return parameter;
        }

        private static string Text(DataRow row, string column)
        {
            // Null for DBNull or any non-string value.
            return row[column] as string;
        }

        private static int? Number(DataRow row, string column)
        {
            // as int? gives a value only for a boxed int; DBNull or any other numeric type, such
            // as decimal, gives null.
            return row[column] as int?;
        }

        // PLSQL_DEBUG of ALL_PLSQL_OBJECT_SETTINGS: TRUE or FALSE
        private static bool? Debug(DataRow row, string column)
        {
            // Null when the cell is empty. Only exactly "TRUE" gives true, so "FALSE" or "true"
            // give false.
            string debug = Text(row, column);
            return debug == null ? null : debug == "TRUE";
        }
    }
}
