using System;
using System.Collections.Generic;
using Oracle.Management.Omo;

namespace Oracle.Tools.Shared.DataTypes
{
    /// <summary>
    /// The attributes of the built-in Oracle and PL/SQL types of one database version: whether a declaration
    /// takes a size or a precision, and the kind of the type. Types the version does not have are NotExists.
    /// Composite and user-defined types (OBJECT, TABLE, VARRAY, REF CURSOR, ...) are no built-in types here:
    /// their declarations name the user's type.
    /// </summary>
    public class TypeUtilsBase
    {
        // The attributes of each type name and the first version that has the type.
        private static readonly Dictionary<string, (TypeProperties Properties, DatabaseVersion Since)> s_types =
            new Dictionary<string, (TypeProperties Properties, DatabaseVersion Since)>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Entries whose Since is later than this version read as NotExists.
        /// </summary>
        private readonly DatabaseVersion m_dbVersion;

        static TypeUtilsBase()
        {
            // Keys compare case-insensitively, and Dictionary.Add throws on a repeat. Each name
            // may therefore appear only once across all these calls; a repeat fails the static
            // constructor and every later use of the class.
            Add(true, false, TypeInfo.Character, DatabaseVersion.Ora8i, "VARCHAR2", "VARCHAR", "CHAR", "CHARACTER", "CHARACTER VARYING", "CHAR VARYING", "STRING");
            Add(true, false, TypeInfo.NationalCharacter, DatabaseVersion.Ora8i, "NVARCHAR2", "NCHAR", "NATIONAL CHARACTER", "NATIONAL CHAR",
                "NATIONAL CHARACTER VARYING", "NATIONAL CHAR VARYING", "NCHAR VARYING");
            Add(false, true, TypeInfo.Numeric, DatabaseVersion.Ora8i, "NUMBER", "FLOAT", "NUMERIC", "DECIMAL", "DEC");
            Add(false, false, TypeInfo.Numeric, DatabaseVersion.Ora8i, "INTEGER", "INT", "SMALLINT", "REAL", "DOUBLE PRECISION", "BINARY_INTEGER",
                "PLS_INTEGER", "NATURAL", "NATURALN", "POSITIVE", "POSITIVEN", "SIGNTYPE", "SIMPLE_INTEGER");
            // Before Ora10g these two read as NotExists, so the generator prints them bare.
            Add(false, false, TypeInfo.Numeric, DatabaseVersion.Ora10g, "BINARY_FLOAT", "BINARY_DOUBLE");
            Add(false, false, TypeInfo.Date, DatabaseVersion.Ora8i, "DATE");
            // These five are the only Date entries with a precision, and they match the templates
            // in DataTypeSQLGenerator.
            Add(false, true, TypeInfo.Date, DatabaseVersion.Ora9iR1, "TIMESTAMP", "TIMESTAMP WITH TIME ZONE", "TIMESTAMP WITH LOCAL TIME ZONE",
                "INTERVAL YEAR TO MONTH", "INTERVAL DAY TO SECOND");
            Add(false, false, TypeInfo.Long, DatabaseVersion.Ora8i, "LONG", "LONG RAW");
            Add(false, false, TypeInfo.Lob, DatabaseVersion.Ora8i, "CLOB", "NCLOB", "BLOB", "BFILE");
            Add(false, false, TypeInfo.Rowid, DatabaseVersion.Ora8i, "ROWID", "MLSLABEL");
            // Unlike ROWID, UROWID takes a size.
            Add(true, false, TypeInfo.Rowid, DatabaseVersion.Ora8i, "UROWID");
            Add(true, false, TypeInfo.Binary, DatabaseVersion.Ora8i, "RAW");
            Add(false, false, TypeInfo.Boolean, DatabaseVersion.Ora8i, "BOOLEAN");
            Add(false, false, TypeInfo.Reference, DatabaseVersion.Ora8i, "REF");
            // Special makes the generator print the user's type name instead of this keyword.
            Add(false, false, TypeInfo.Special, DatabaseVersion.Ora8i, "USERDEFINEDTYPE");
            // System types print as their keyword alone, never with a size.
            Add(false, false, TypeInfo.System, DatabaseVersion.Ora9iR1, "XMLTYPE", "ANYDATA", "ANYTYPE", "ANYDATASET");
        }

        private static void Add(bool size, bool precision, TypeInfo type, DatabaseVersion since, params string[] names)
        {
            foreach (string name in names)
            {
                s_types.Add(name, (new TypeProperties(size, precision, type), since));
            }
        }

        /// <summary>
        /// Creates the type attributes of a database version.
        /// </summary>
        internal TypeUtilsBase(DatabaseVersion dbVersion)
        {
            m_dbVersion = dbVersion;
        }

        /// <summary>
        /// The attributes of an Oracle column type (a DataBaseType keyword).
        /// </summary>
        internal TypeProperties GetOracleTypeAttributes(string typeName)
        {
            return GetAttributes(typeName);
        }

        /// <summary>
        /// The attributes of a PL/SQL type (ALL_ARGUMENTS.DATA_TYPE or a PLSQLType keyword).
        /// </summary>
        internal TypeProperties GetPLSQLTypeAttributes(string typeName)
        {
            return GetAttributes(typeName);
        }

        /// <summary>
        /// Returns whether a type is declared by naming a defined type (a REF, an object or a system type).
        /// </summary>
        public bool IsDefinedType(string typeName)
        {
            TypeInfo type = GetAttributes(typeName).Type;
            return type == TypeInfo.Reference || type == TypeInfo.Special || type == TypeInfo.System;
        }

        private TypeProperties GetAttributes(string typeName)
        {
            (TypeProperties Properties, DatabaseVersion Since) entry;
            // The name is looked up after RemoveSpaceBrackets, and a null name gives NotExists.
            // The version check relies on DatabaseVersion values rising with each release.
            if (typeName != null && s_types.TryGetValue(UtilsBase.RemoveSpaceBrackets(typeName), out entry) && entry.Since <= m_dbVersion)
            {
                return entry.Properties;
            }
            return new TypeProperties(false, false, TypeInfo.NotExists);
        }
    }

    /// <summary>
    /// Hands out the type attributes of a database version.
    /// </summary>
    public static class TypeUtilsFactory
    {
        private static readonly Dictionary<DatabaseVersion, TypeUtilsBase> s_typeUtils = new Dictionary<DatabaseVersion, TypeUtilsBase>();

        /// <summary>
        /// Returns the type attributes of the given database version.
        /// </summary>
        public static TypeUtilsBase GetTypeUtils(DatabaseVersion dbVersion)
        {
            // There is one instance per version, created on first request and never removed. The
            // lock keeps concurrent first requests from adding the same key twice.
            lock (s_typeUtils)
            {
                TypeUtilsBase typeUtils;
                if (!s_typeUtils.TryGetValue(dbVersion, out typeUtils))
                {
                    typeUtils = new TypeUtilsBase(dbVersion);
                    s_typeUtils.Add(dbVersion, typeUtils);
                }
                return typeUtils;
            }
        }
    }
}
