/*
 * Enumerations for Oracle column data types, database releases, connection privilege, BFILE fetch
 * mode and string length semantics. On DataBaseType, each Description holds the SQL spelling of
 * the type, with spaces where the member name has underscores.
 */
using System.ComponentModel;

namespace Oracle.Management.Omo
{
    //this is the enumerator used to access the column
    public enum DataBaseType
    {
        /// <summary>
        /// VARCHAR2 is fixed at 0 and each later member counts up by one in declaration order, so
        /// inserting or reordering members shifts the number of every member after it; for example,
        /// LONG_RAW reads LONG RAW.
        /// </summary>
        [Description("VARCHAR2")] VARCHAR2 = 0,
        [Description("NVARCHAR2")] NVARCHAR2,
        [Description("CHAR")] CHAR,
        [Description("NCHAR")] NCHAR,
        [Description("NUMBER")] NUMBER,
        [Description("BINARY_FLOAT")] BINARY_FLOAT,
        [Description("BINARY_DOUBLE")] BINARY_DOUBLE,
        [Description("LONG")] LONG,
        [Description("RAW")] RAW,
        [Description("LONG RAW")] LONG_RAW,
        [Description("DATE")] DATE,

        [Description("TIMESTAMP")] TIMESTAMP,
        [Description("TIMESTAMP WITH TIME ZONE")] TIMESTAMP_WITH_TIME_ZONE,
        [Description("TIMESTAMP WITH LOCAL TIME ZONE")] TIMESTAMP_WITH_LOCAL_TIME_ZONE,
        [Description("INTERVAL YEAR TO MONTH")] INTERVAL_YEAR_TO_MONTH,
        [Description("INTERVAL DAY TO SECOND")] INTERVAL_DAY_TO_SECOND,
        [Description("ROWID")] ROWID,
        [Description("UROWID")] UROWID,
        [Description("MLSLABEL")] MLSLABEL,
        [Description("CLOB")] CLOB,
        [Description("NCLOB")] NCLOB,

        [Description("BLOB")] BLOB,
        [Description("BFILE")] BFILE,
        [Description("CHARACTER")] CHARACTER,
        [Description("CHARACTER VARYING")] CHARACTER_VARYING,
        [Description("CHAR VARYING")] CHAR_VARYING,
        [Description("NATIONAL CHARACTER")] NATIONAL_CHARACTER,
        [Description("NATIONAL CHAR")] NATIONAL_CHAR,
        [Description("NATIONAL CHARACTER VARIYING")] NATIONAL_CHARACTER_VARYING,
        [Description("NATIONAL CHAR VARYING")] NATIONAL_CHAR_VARYING,
        [Description("NCHAR VARYING")] NCHAR_VARYING,

        [Description("NUMERIC")] NUMERIC,
        [Description("DECIMAL")] DECIMAL,
        [Description("INTEGER")] INTEGER,
        [Description("INT")] INT,
        [Description("SMALLINT")] SMALLINT,
        [Description("FLOAT")] FLOAT,
        [Description("DOUBLE PRECISION")] DOUBLE_PRECISION,
        [Description("REAL")] REAL,
        [Description("XMLTYPE")] XMLTYPE,
        [Description("USERDEFINEDTYPE")]USERDEFINEDTYPE,
        [Description("REF")] REF,
        [Description("UNDEFINED")] UNDEFINED,
        /// <summary>
        /// NotExists has no Description and sits at -1, outside the run of values that starts at 0.
        /// </summary>
        NotExists = -1
    }

    //enumerates the version of the database
    public enum DatabaseVersion : int
    {
        /// <summary>
        /// The values rise with each later release listed, so versions can be ordered with &lt; and
        /// &gt;; for example, Ora11g (110) &lt; Ora12g (120).
        /// </summary>
        Ora8i = 80,
        Ora9iR1 = 90,
        Ora9iR2 = 92,
        Ora10g = 100,
        Ora10gR2 = 102,
        Version10R3 = 103,
        Ora11g = 110,
        Version11R2 = 112,
        Ora12g = 120,
        Ora18g = 130,
        Ora19g = 140
    }

    /// <summary>
    /// the database mode
    /// </summary>
    public enum DBAPrivilege
    {
        /// <summary>
        /// None is 0, and SYSDBA and SYSOPER are 2 and 4 rather than consecutive values; the enum
        /// carries no Flags attribute.
        /// </summary>
        None = 0,
        SYSDBA = 2,
        SYSOPER = 4
    }

    public enum OracleBFileFetchMode
    {
        /// <summary>
        /// With no explicit values, these members number 0 to 5 in the order written.
        /// </summary>
        NONE, FILE_DATA, FILE_INFORMATION, OnlyIfExists, SameAsQueried, NoIO
    }

    /// <summary>
    /// Type of storage used for strings
    /// </summary>
    public enum LengthSemantics
    {
       Default =0,
       Byte = 1,
       Char = 2
    }
}
