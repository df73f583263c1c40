using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;

namespace Oracle.Management.Omo
{
    /// <summary>
    /// Helpers of the object management layer: the Oracle identifier rules, the mapping between
    /// Oracle type names and the PLSQLType and DataBaseType values, and the database version.
    /// </summary>
    public static class UtilsBase
    {
        /// <summary>
        /// The value GetDbTypeIndex returns for a type that has no System.Data.DbType.
        /// </summary>
        public const int NoDbTypeIndex = -99;

        // The words Oracle reserves in SQL: they need quotes when used as identifiers.
        private static readonly HashSet<string> s_reservedWords = new HashSet<string>(StringComparer.Ordinal)
        {
            "ACCESS", "ADD", "ALL", "ALTER", "AND", "ANY", "AS", "ASC", "AUDIT", "BETWEEN", "BY", "CHAR",
            "CHECK", "CLUSTER", "COLUMN", "COMMENT", "COMPRESS", "CONNECT", "CREATE", "CURRENT", "DATE",
            "DECIMAL", "DEFAULT", "DELETE", "DESC", "DISTINCT", "DROP", "ELSE", "EXCLUSIVE", "EXISTS",
            "FILE", "FLOAT", "FOR", "FROM", "GRANT", "GROUP", "HAVING", "IDENTIFIED", "IMMEDIATE", "IN",
            "INCREMENT", "INDEX", "INITIAL", "INSERT", "INTEGER", "INTERSECT", "INTO", "IS", "LEVEL",
            "LIKE", "LOCK", "LONG", "MAXEXTENTS", "MINUS", "MLSLABEL", "MODE", "MODIFY", "NOAUDIT",
            "NOCOMPRESS", "NOT", "NOWAIT", "NULL", "NUMBER", "OF", "OFFLINE", "ON", "ONLINE", "OPTION",
            "OR", "ORDER", "PCTFREE", "PRIOR", "PUBLIC", "RAW", "RENAME", "RESOURCE", "REVOKE", "ROW",
            "ROWID", "ROWNUM", "ROWS", "SELECT", "SESSION", "SET", "SHARE", "SIZE", "SMALLINT", "START",
            "SUCCESSFUL", "SYNONYM", "SYSDATE", "TABLE", "THEN", "TO", "TRIGGER", "UID", "UNION", "UNIQUE",
            "UPDATE", "USER", "VALIDATE", "VALUES", "VARCHAR", "VARCHAR2", "VIEW", "WHENEVER", "WHERE", "WITH"
        };

        // The name written for each PLSQLType (the first name of the type in Oracle's dictionary views).
        private static readonly Dictionary<PLSQLType, string> s_plsqlTypeNames = new Dictionary<PLSQLType, string>
        {
            { PLSQLType.Undefined, "UNDEFINED" }, { PLSQLType.Varchar2, "VARCHAR2" }, { PLSQLType.NVarchar2, "NVARCHAR2" },
            { PLSQLType.Char, "CHAR" }, { PLSQLType.NChar, "NCHAR" }, { PLSQLType.Long, "LONG" }, { PLSQLType.Raw, "RAW" },
            { PLSQLType.LongRaw, "LONG RAW" }, { PLSQLType.Number, "NUMBER" }, { PLSQLType.Float, "FLOAT" },
            { PLSQLType.BinaryInteger, "BINARY_INTEGER" }, { PLSQLType.PlsInteger, "PLS_INTEGER" },
            { PLSQLType.BinaryFloat, "BINARY_FLOAT" }, { PLSQLType.BinaryDouble, "BINARY_DOUBLE" },
            { PLSQLType.Boolean, "BOOLEAN" }, { PLSQLType.Date, "DATE" }, { PLSQLType.Timestamp, "TIMESTAMP" },
            { PLSQLType.TimestampTimeZone, "TIMESTAMP WITH TIME ZONE" },
            { PLSQLType.TimestampLocalTimeZone, "TIMESTAMP WITH LOCAL TIME ZONE" },
            { PLSQLType.IntervalYearToMonth, "INTERVAL YEAR TO MONTH" }, { PLSQLType.IntervalDayToSec, "INTERVAL DAY TO SECOND" },
            { PLSQLType.Time, "TIME" }, { PLSQLType.TimeTimeZone, "TIME WITH TIME ZONE" }, { PLSQLType.Rowid, "ROWID" },
            { PLSQLType.URowid, "UROWID" }, { PLSQLType.MLSLabel, "MLSLABEL" }, { PLSQLType.Clob, "CLOB" },
            { PLSQLType.NClob, "NCLOB" }, { PLSQLType.Blob, "BLOB" }, { PLSQLType.BFile, "BFILE" },
            { PLSQLType.RefCursor, "REF CURSOR" }, { PLSQLType.STANDARD_REF, "SYS_REFCURSOR" }, { PLSQLType.Table, "TABLE" },
            { PLSQLType.Array, "VARRAY" }, { PLSQLType.Record, "PL/SQL RECORD" }, { PLSQLType.UnknownType, "USERDEFINEDTYPE" },
            { PLSQLType.UnknownTypeRef, "REF" }, { PLSQLType.OpaqueType, "OPAQUE TYPE" }, { PLSQLType.OpaqueXMLType, "XMLTYPE" },
            { PLSQLType.AnyData, "ANYDATA" }
        };

        // The other names of the PL/SQL types: ANSI and PL/SQL subtype names, the spellings of ALL_ARGUMENTS,
        // and the names of the .NET types of query result columns.
        private static readonly Dictionary<string, PLSQLType> s_plsqlTypeByName = new Dictionary<string, PLSQLType>(StringComparer.Ordinal)
        {
            { "VARCHAR", PLSQLType.Varchar2 }, { "STRING", PLSQLType.Varchar2 }, { "CHARACTER VARYING", PLSQLType.Varchar2 },
            { "CHAR VARYING", PLSQLType.Varchar2 }, { "CHARACTER", PLSQLType.Char }, { "NATIONAL CHARACTER", PLSQLType.NChar },
            { "NATIONAL CHAR", PLSQLType.NChar }, { "NATIONAL CHARACTER VARYING", PLSQLType.NVarchar2 },
            { "NATIONAL CHAR VARYING", PLSQLType.NVarchar2 }, { "NCHAR VARYING", PLSQLType.NVarchar2 },
            { "INTEGER", PLSQLType.Number }, { "INT", PLSQLType.Number }, { "SMALLINT", PLSQLType.Number },
            { "DECIMAL", PLSQLType.Number }, { "DEC", PLSQLType.Number }, { "NUMERIC", PLSQLType.Number },
            { "REAL", PLSQLType.Float }, { "DOUBLE PRECISION", PLSQLType.Float },
            { "NATURAL", PLSQLType.BinaryInteger }, { "NATURALN", PLSQLType.BinaryInteger }, { "POSITIVE", PLSQLType.BinaryInteger },
            { "POSITIVEN", PLSQLType.BinaryInteger }, { "SIGNTYPE", PLSQLType.BinaryInteger }, { "SIMPLE_INTEGER", PLSQLType.PlsInteger },
            { "PL/SQL BINARY INTEGER", PLSQLType.BinaryInteger }, { "PL/SQL PLS INTEGER", PLSQLType.PlsInteger },
            { "PL/SQL BOOLEAN", PLSQLType.Boolean }, { "REFCURSOR", PLSQLType.RefCursor }, { "PL/SQL TABLE", PLSQLType.Table },
            { "NESTED TABLE", PLSQLType.Table }, { "VARYING ARRAY", PLSQLType.Array }, { "VARAYING ARRAY", PLSQLType.Array },
            { "OPAQUE/XMLTYPE", PLSQLType.OpaqueXMLType }, { "SYS.XMLTYPE", PLSQLType.OpaqueXMLType },
            { "SYS.ANYDATA", PLSQLType.AnyData }, { "OBJECT", PLSQLType.UnknownType },
            { "INT16", PLSQLType.Number }, { "INT32", PLSQLType.Number }, { "INT64", PLSQLType.Number },
            { "DOUBLE", PLSQLType.BinaryDouble }, { "SINGLE", PLSQLType.BinaryFloat }, { "DATETIME", PLSQLType.Date },
            { "DATETIMEOFFSET", PLSQLType.TimestampTimeZone }, { "TIMESPAN", PLSQLType.IntervalDayToSec }, { "BYTE[]", PLSQLType.Raw }
        };

        // The Description of each DataBaseType, and each DataBaseType by its Description and by its name with
        // spaces for underscores (the first type in enum order wins a name).
        private static readonly Dictionary<DataBaseType, string> s_databaseTypeNames = new Dictionary<DataBaseType, string>();
        /// <summary>
        /// Filled only by the static constructor, with TryAdd, so a name keeps the first type in
        /// enum order that claims it.
        /// </summary>
        private static readonly Dictionary<string, DataBaseType> s_databaseTypeByName = new Dictionary<string, DataBaseType>(StringComparer.Ordinal);

        static UtilsBase()
        {
            // Adds each canonical name to the reverse table, so "LONG RAW" finds LongRaw as the
            // aliases do. The indexer overwrites, so a canonical name wins over an alias with the
            // same key. Keys must be upper case with single spaces, because lookups are normalized
            // that way first; any other key would never be found.
            foreach (KeyValuePair<PLSQLType, string> entry in s_plsqlTypeNames)
            {
                s_plsqlTypeByName[entry.Value] = entry.Key;
            }
            foreach (DataBaseType type in Enum.GetValues(typeof(DataBaseType)))
            {
                // NotExists gets no entry, so GetDatabaseType(NotExists) returns an empty string
                // and no name maps to it.
                if (type == DataBaseType.NotExists)
                {
                    continue;
                }
                DescriptionAttribute description = typeof(DataBaseType).GetField(type.ToString()).GetCustomAttribute<DescriptionAttribute>();
                s_databaseTypeNames[type] = description == null ? string.Empty : description.Description;
                // TryAdd does not throw on a duplicate. The Description is added first, then the
                // member name with spaces for underscores, so a member A_B is also found as "A B".
                s_databaseTypeByName.TryAdd(s_databaseTypeNames[type], type);
                s_databaseTypeByName.TryAdd(type.ToString().Replace('_', ' '), type);
            }
        }

        /// <summary>
        /// Returns the PLSQLType of an Oracle type name (or of the name of a .NET type of a result column),
        /// PLSQLType.NotExists when the name is no built-in type (a user-defined type).
        /// </summary>
        public static PLSQLType GetPLSQLType(string typeName)
        {
            PLSQLType type;
            // Null gives NotExists. The name is trimmed, upper-cased and its blanks collapsed, but
            // brackets stay. So "timestamp  with time zone" finds TimestampTimeZone, while
            // "NUMBER(10,2)" gives NotExists unless RemoveSpaceBrackets ran first.
            if (typeName != null && s_plsqlTypeByName.TryGetValue(NormalizeTypeName(typeName), out type))
            {
                return type;
            }
            return PLSQLType.NotExists;
        }

        /// <summary>
        /// Returns the Oracle type name of a PLSQLType; an empty string for None and NotExists.
        /// </summary>
        public static string GetPLSQLType(PLSQLType type)
        {
            string name;
            // An alias has its target's value, so plsql_Blob gives "BLOB". None and NotExists are
            // not in the table.
            return s_plsqlTypeNames.TryGetValue(type, out name) ? name : string.Empty;
        }

        /// <summary>
        /// Returns the DataBaseType of an Oracle column type name, DataBaseType.NotExists when the name is
        /// no built-in type.
        /// </summary>
        public static DataBaseType GetDatabaseType(string typeName)
        {
            DataBaseType type;
            if (typeName != null && s_databaseTypeByName.TryGetValue(NormalizeTypeName(typeName), out type))
            {
                return type;
            }
            return DataBaseType.NotExists;
        }

        /// <summary>
        /// Returns the Oracle type name of a DataBaseType (its Description); an empty string for NotExists.
        /// </summary>
        public static string GetDatabaseType(DataBaseType type)
        {
            string name;
            return s_databaseTypeNames.TryGetValue(type, out name) ? name : string.Empty;
        }

        /// <summary>
        /// Returns the keyword of the length semantics in a type declaration (BYTE or CHAR); empty for the default.
        /// </summary>
        public static string GetLengthSemantics(LengthSemantics semantics)
        {
            switch (semantics)
            {
                case LengthSemantics.Byte:
                    return "BYTE";
                case LengthSemantics.Char:
                    return "CHAR";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Returns the System.Data.DbType (as int) of a DataBaseType, NoDbTypeIndex if it has none.
        /// </summary>
        public static int GetDbTypeIndex(DataBaseType type)
        {
            switch (type)
            {
                case DataBaseType.NotExists:
                    return NoDbTypeIndex;
                case DataBaseType.XMLTYPE:
                    return (int)DbType.Xml;
                case DataBaseType.USERDEFINEDTYPE:
                case DataBaseType.REF:
                case DataBaseType.UNDEFINED:
                    return (int)DbType.Object;
                default:
                    // Tries the Description first, then the member name with spaces for
                    // underscores. The call resolves to the PLSQLType overload, so it never
                    // recurses into this method. A type found neither way ends as NoDbTypeIndex.
                    PLSQLType plsqlType = GetPLSQLType(GetDatabaseType(type));
                    return GetDbTypeIndex(plsqlType != PLSQLType.NotExists ? plsqlType : GetPLSQLType(type.ToString().Replace('_', ' ')));
            }
        }

        /// <summary>
        /// Returns the System.Data.DbType (as int) of a PLSQLType, NoDbTypeIndex if it has none.
        /// </summary>
        public static int GetDbTypeIndex(PLSQLType type)
        {
            switch (type)
            {
                case PLSQLType.NotExists:
                    return NoDbTypeIndex;
                case PLSQLType.Varchar2:
                case PLSQLType.NVarchar2:
                case PLSQLType.Long:
                case PLSQLType.Clob:
                case PLSQLType.NClob:
                case PLSQLType.Rowid:
                case PLSQLType.URowid:
                case PLSQLType.MLSLabel:
                    return (int)DbType.String;
                case PLSQLType.Char:
                case PLSQLType.NChar:
                    return (int)DbType.StringFixedLength;
                case PLSQLType.Number:
                case PLSQLType.Float:
                    return (int)DbType.Decimal;
                case PLSQLType.BinaryInteger:
                case PLSQLType.PlsInteger:
                    return (int)DbType.Int32;
                case PLSQLType.BinaryFloat:
                    return (int)DbType.Single;
                case PLSQLType.BinaryDouble:
                    return (int)DbType.Double;
                case PLSQLType.Boolean:
                    return (int)DbType.Boolean;
                case PLSQLType.Date:
                case PLSQLType.Timestamp:
                case PLSQLType.TimestampLocalTimeZone:
                case PLSQLType.Time:
                    return (int)DbType.DateTime;
                case PLSQLType.TimestampTimeZone:
                case PLSQLType.TimeTimeZone:
                    return (int)DbType.DateTimeOffset;
                case PLSQLType.IntervalYearToMonth:
                    return (int)DbType.Int64;
                case PLSQLType.Raw:
                case PLSQLType.LongRaw:
                case PLSQLType.Blob:
                case PLSQLType.BFile:
                    return (int)DbType.Binary;
                case PLSQLType.OpaqueXMLType:
                    return (int)DbType.Xml;
                // None, Undefined, cursors, collections, records and object types all end here as
                // Object.
                default:
                    return (int)DbType.Object;
            }
        }

        /// <summary>
        /// Returns the DatabaseVersion of a server version string such as "19.0.0.0.0" or "11.2.0.4.0".
        /// </summary>
        public static DatabaseVersion GetDBVersion(string version)
        {
            // Null counts as empty. An empty or non-numeric first part, or a bad second part,
            // throws. NumberStyles.None rejects signs and inner blanks. Only the first two parts
            // count: "11.2.0.4.0" gives 11 and 2, which is Version11R2, and "19" alone gives minor
            // 0.
            string[] parts = (version ?? string.Empty).Trim().Split('.');
            int major;
            int minor = 0;
            if (!int.TryParse(parts[0], NumberStyles.None, CultureInfo.InvariantCulture, out major)
                || (parts.Length > 1 && !int.TryParse(parts[1], NumberStyles.None, CultureInfo.InvariantCulture, out minor)))
            {
                throw new OmoException(ErrRes.OMO_INTERNAL_ERR, null);
            }

            // Every major version up to 8, 0 included, maps to Ora8i.
            if (major <= 8)
            {
                return DatabaseVersion.Ora8i;
            }
            switch (major)
            {
                case 9:
                    return minor < 2 ? DatabaseVersion.Ora9iR1 : DatabaseVersion.Ora9iR2;
                case 10:
                    // 10.1 gives Ora10g, 10.2 gives Ora10gR2, and 10.3 and later give Version10R3.
                    return minor < 2 ? DatabaseVersion.Ora10g : (minor == 2 ? DatabaseVersion.Ora10gR2 : DatabaseVersion.Version10R3);
                case 11:
                    return minor < 2 ? DatabaseVersion.Ora11g : DatabaseVersion.Version11R2;
                case 12:
                    return DatabaseVersion.Ora12g;
                default:
                    // Versions 13 to 18 give Ora18g; 19 and every later version give Ora19g.
                    return major < 19 ? DatabaseVersion.Ora18g : DatabaseVersion.Ora19g;
            }
        }

        /// <summary>
        /// Returns whether a name, as the data dictionary stores it, must be quoted in SQL: it is no valid
        /// unquoted identifier (a letter, then letters, digits, _, $ and #, no lower case) or it is a reserved word.
        /// </summary>
        public static bool IdentifierNeedsQuotes(string identifier)
        {
            // A null or empty name needs no quotes.
            if (string.IsNullOrEmpty(identifier))
            {
                return false;
            }
            // The dictionary stores unquoted names in upper case, so a lower-case letter means the
            // name was created quoted: "Emp" needs quotes, "EMP" does not. char.IsLetter also
            // accepts non-ASCII letters.
            if (!char.IsLetter(identifier[0]) || char.IsLower(identifier[0]))
            {
                return true;
            }
            foreach (char c in identifier)
            {
                // A blank or any other sign forces quotes, as in MY TABLE.
                if (char.IsLower(c) || !(char.IsLetterOrDigit(c) || c == '_' || c == '$' || c == '#'))
                {
                    return true;
                }
            }
            // The set is upper case and ordinal. The identifier has already passed the case test,
            // so SELECT is found and needs quotes.
            return s_reservedWords.Contains(identifier);
        }

        /// <summary>
        /// Encloses a name in double quotes, unless it is quoted already.
        /// </summary>
        public static string AddQuotes(string identifier)
        {
            // Null is returned as is, and a name already in quotes is not quoted again.
            if (identifier == null || IsQuoted(identifier))
            {
                return identifier;
            }
            return "\"" + identifier + "\"";
        }

        /// <summary>
        /// Trims the blanks around an identifier and removes its enclosing double quotes.
        /// </summary>
        public static string TrimIdentifier(string identifier)
        {
            // Trims before unquoting, so '  "Emp"  ' gives Emp. preserveCase is set, so an
            // unquoted name also keeps its case.
            return identifier == null ? null : DBFormattedString(identifier.Trim(), true);
        }

        /// <summary>
        /// Returns an identifier in the format "identifier" (trimmed and enclosed in double quotes).
        /// </summary>
        public static string FormatIdentifier(string identifier)
        {
            // The case is not changed: emp becomes "emp", which Oracle then reads as a lower-case
            // name.
            return identifier == null ? null : AddQuotes(identifier.Trim());
        }

        /// <summary>
        /// Removes the bracketed parts of a type declaration and reduces its blanks to single spaces:
        /// "TIMESTAMP(6) WITH TIME ZONE" becomes "TIMESTAMP WITH TIME ZONE".
        /// </summary>
        public static string RemoveSpaceBrackets(string text)
        {
            if (text == null)
            {
                return null;
            }
            // Each bracketed part becomes a space, and then the blanks collapse. "INTERVAL DAY(2)
            // TO SECOND(6)" gives "INTERVAL DAY TO SECOND", and "NUMBER(10,2)" gives "NUMBER".
            return Regex.Replace(Regex.Replace(text, @"\([^)]*\)", " "), @"\s+", " ").Trim();
        }

        /// <summary>
        /// Returns a name as the data dictionary stores it: a quoted name without its quotes and as written,
        /// an unquoted name in upper case unless preserveCase is set.
        /// </summary>
        public static string DBFormattedString(string text, bool preserveCase)
        {
            if (text == null)
            {
                return null;
            }
            // Quoted names keep their case; only unquoted names are upper-cased, as Oracle folds
            // them.
            if (IsQuoted(text))
            {
                return text.Substring(1, text.Length - 2);
            }
            return preserveCase ? text : text.ToUpperInvariant();
        }

        /// <summary>
        /// Returns the name of a type qualified by its schema: "typeSchema.typeName".
        /// </summary>
        /// <param name="schemaName">The schema of the object the type is written for.</param>
        /// <param name="typeSchema">The schema of the type; empty when the type has none.</param>
        /// <param name="typeName">The type name.</param>
        /// <param name="throwException">Whether a missing type name is an error.</param>
        /// <param name="appendSchemaName">Whether the schema is written even when it is the object's own schema.</param>
        /// <param name="omitOwnSchema">Whether the type schema is left out when it equals schemaName.</param>
        /// <param name="context">Not used; the callers pass null.</param>
        /// <param name="isSysSchema">Whether the type schema is a system schema, which is never written.</param>
        /// <param name="appendObjectName">Whether the type name is written after the schema.</param>
        public static string GetQualifiedName(string schemaName, string typeSchema, string typeName, bool throwException,
                                              bool appendSchemaName, bool omitOwnSchema, object context, bool isSysSchema, bool appendObjectName)
        {
            if (string.IsNullOrEmpty(typeName))
            {
                // An empty type name gives an empty result, unless the caller asked for an error.
                if (throwException)
                {
                    throw new OmoException(ErrRes.OMO_INTERNAL_ERR, null);
                }
                return string.Empty;
            }

            StringBuilder name = new StringBuilder();
            // Both sides lose their quotes but keep their case, so "SCOTT" equals SCOTT and scott
            // does not. Two null schemas count as equal.
            bool ownSchema = string.Equals(DBFormattedString(typeSchema, true), DBFormattedString(schemaName, true), StringComparison.Ordinal);
            // No schema is written when it is empty or a system schema. Otherwise appendSchemaName
            // forces it, and omitOwnSchema drops it only when it is the object's own schema.
            if (!string.IsNullOrEmpty(typeSchema) && !isSysSchema && (appendSchemaName || !(omitOwnSchema && ownSchema)))
            {
                name.Append(typeSchema);
            }
            // With appendObjectName false, only the schema is returned. The dot is written only
            // between a schema and a name.
            if (appendObjectName)
            {
                if (name.Length > 0)
                {
                    name.Append('.');
                }
                name.Append(typeName);
            }
            return name.ToString();
        }

        private static bool IsQuoted(string text)
        {
            // Needs at least two characters, so a lone double quote does not count as quoted.
            return text.Length >= 2 && text[0] == '"' && text[text.Length - 1] == '"';
        }

        private static string NormalizeTypeName(string typeName)
        {
            return Regex.Replace(typeName.Trim().ToUpperInvariant(), @"\s+", " ");
        }
    }
}
