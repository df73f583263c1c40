namespace Oracle.Management.Omo
{
    /// <summary>
    /// The PL/SQL data types of parameters, bind variables and arguments.
    /// UtilsBase.GetPLSQLType maps between these values and the Oracle type names.
    /// </summary>
    public enum PLSQLType
    {
        /// <summary>No data type was given.</summary>
        None,
        /// <summary>The name is not a known PL/SQL type (a user-defined type name).</summary>
        NotExists,
        /// <summary>
        /// Undefined maps to the name "UNDEFINED"; None and NotExists have no type name and map to
        /// an empty string.
        /// </summary>
        Undefined,
        Varchar2,
        NVarchar2,
        Char,
        NChar,
        Long,
        Raw,
        /// <summary>
        /// Every System.Data.DbType value is zero or above, so -99 cannot be mistaken for a real
        /// DbType.
        /// </summary>
        LongRaw,
        Number,
        Float,
        BinaryInteger,
        PlsInteger,
        BinaryFloat,
        BinaryDouble,
        Boolean,
        Date,
        Timestamp,
        TimestampTimeZone,
        TimestampLocalTimeZone,
        IntervalYearToMonth,
        IntervalDayToSec,
        Time,
        TimeTimeZone,
        Rowid,
        URowid,
        MLSLabel,
        Clob,
        NClob,
        Blob,
        BFile,
        RefCursor,
        /// <summary>SYS_REFCURSOR, the weak ref cursor type of package STANDARD.</summary>
        STANDARD_REF,
        /// <summary>PL/SQL table or nested table.</summary>
        Table,
        /// <summary>VARRAY.</summary>
        Array,
        Record,
        /// <summary>An object type (user-defined type).</summary>
        UnknownType,
        /// <summary>A REF to an object type.</summary>
        UnknownTypeRef,
        OpaqueType,
        OpaqueXMLType,
        AnyData,

        // Other spellings of the values above, as the callers name them.
        PLSQL_REFCURSOR = RefCursor,
        plsql_Refcursor = RefCursor,
        PLSQLType_RefCursor = RefCursor,
        PLSQLType_Boolean = Boolean,
        plsql_Char = Char,
        OMO_PLS_CHAR = Char,
        plsql_Blob = Blob
    }
}
