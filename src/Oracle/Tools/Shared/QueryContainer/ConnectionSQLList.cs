/*
 * Collects Oracle SQL and PL/SQL text as constants for listing and describing the connected user's
 * schema objects: synonyms, tables, views, types, users, primary-key columns and procedure
 * arguments. Several query texts hold placeholder markers, unquoted or wrapped in double quotes,
 * that must be replaced with filter text or removed before the statement is valid SQL. Others take
 * positional (:1, :2) or named (:NAME, :OWNER) bind variables, and two are format strings with a
 * {0} slot. Every member shown is a const, so it is reachable without an instance.
 */
using System;
using System.Collections.Generic;

namespace Oracle.Tools.Shared.QueryContainer
{
    /// <summary>
    /// This class maintains SQL statements
    /// these SQL static string can be referred from static contex
    /// are used to get DB objects list from current connected user
    /// </summary>
    public class ConnectionSQLList : Oracle.Management.Omo.SqlListBase
    {
        //Constants
        // [DBProvider constants]
        internal const string WhereClauseMarker = "<WHERECLAUSE>";
        internal const string AndClauseMarker = "<AND>";
        internal const string Conditions = "<CONDITIONS>";
        internal const string DBAViewNameMarker = "<DBA_VIEW_NAME>";
        internal const string TypeConditionMarker = "<TYPECONDITIONMARKER>";
        /// <summary>
        /// indicates the type of databaselink variable
        /// </summary>
        internal const string DATABASELINKVAR = "DATABASELINKVAR";
        /// <summary>
        /// indicates the type of function variable
        /// </summary>
        internal const string FUNCTIONVAR = "FUNCTIONVAR";
        /// <summary>
        /// indicates the type of sequence variable
        /// </summary>
        internal const string SEQUENCEVAR = "SEQUENCEVAR";
        /// <summary>
        /// indicates the type of procedure variable
        /// </summary>
        internal const string PROCEDUREVAR = "PROCEDUREVAR";
        /// <summary>
        /// indicates the type of synonym variable
        /// </summary>
        internal const string SYNONYMVAR = "SYNONYMVAR";
        /// <summary>
        /// indicates the type of table variable
        /// </summary>
        internal const string TABLEVAR = "TABLEVAR";
        /// <summary>
        /// indicates the type of view variable
        /// </summary>
        internal const string VIEWVAR = "VIEWVAR";
        /// <summary>
        /// indicates the type of Xmlschema variable
        /// </summary>
        internal const string XMLSCHEMAVAR = "XMLSCHEMAVAR";
        /// <summary>
        /// indicates the type of JavaClass variable
        /// </summary>
        internal const string JAVACLASSVAR = "JAVACLASSVAR";
        /// <summary>
        /// indicates the type of Library variable
        /// </summary>
        internal const string LIBRARYVAR = "LIBRARYVAR";
        /// <summary>
        /// indicates the type of Package variable
        /// </summary>
        internal const string PACKAGEVAR = "PACKAGEVAR";
        /// <summary>
        /// indicates the type of Type variable
        /// </summary>
        internal const string TYPEVAR = "TYPEVAR";
        ///<summary>
        ///indicates the type of package body in the current object
        ///</summary>
        internal const string PACKAGEBODYVAR = "PACKAGEBODYVAR";
        ///<summary>
        ///indicates the type of type body in the current object
        ///</summary>
        internal const string TYPEBODYVAR = "TYPEBODYVAR";
        /// <summary>
        /// indicates the type of Queue variable
        /// </summary>
        internal const string QUEUEVAR = "QUEUEVAR";
        internal const string SYSUSER = "SYSUSER";
        internal const string OWNERID = "OWNERID";


        /// <summary>
        /// Quoted forms of the &lt;AND&gt; and &lt;WHERECLAUSE&gt; markers: in the verbatim query
        /// strings below a doubled quote yields one quote character, so the markers appear there
        /// with the quotes included and only these two constants match them.
        /// </summary>
        internal const string AndClsMarker = "\"<AND>\"";
        internal const string WhereClassMarker = "\"<WHERECLAUSE>\"";



        /// <summary>
        /// query for getting SYNONYM from a table_owner, table_name and synonym name
        /// </summary>

        internal const string m_qrySynonym = @"
SELECT  TABLE_OWNER,
        TABLE_NAME
FROM    ALL_SYNONYMS  WHERE OWNER = :1 AND SYNONYM_NAME = :2";

        /// <summary>
        /// Takes no bind variables and returns every public synonym together with the object it
        /// points to.
        /// </summary>
        public const string m_qryPublicSynonym = @"
SELECT  SYNONYM_NAME,               
        TABLE_OWNER,
        TABLE_NAME
FROM    ALL_SYNONYMS  WHERE OWNER = 'PUBLIC'";

        /// <summary>
        /// :1 is the owner; only the seven listed object types are returned, so triggers, types and
        /// the like never appear.
        /// </summary>
        public const string m_AllObjects = @"
SELECT  OBJECT_NAME,
        OBJECT_TYPE
FROM    ALL_OBJECTS  WHERE OWNER = :1 AND OBJECT_TYPE IN ('TABLE' , 'VIEW', 'SEQUENCE', 'PROCEDURE', 'PACKAGE', 'SYNONYM' , 'FUNCTION')";

        /// <summary>
        /// Uses the unquoted &lt;WHERECLAUSE&gt; marker right after a written WHERE keyword, so its
        /// replacement must be a complete condition without WHERE.
        /// </summary>
        public const string m_qryAllTableColumns = @"
SELECT  TABLE_NAME,
        COLUMN_NAME,
        OWNER
FROM    ALL_TAB_COLUMNS WHERE <WHERECLAUSE>";

        /// <summary>
        /// The quoted marker follows the alias SELTAB with no space and no WHERE keyword, so the
        /// replacement supplies its own spacing and WHERE; replacing it with nothing lists every
        /// collection type the user can see.
        /// </summary>
        internal const string m_qryCollectionTypeObjects = @"
SELECT  OWNER,
        TYPE_NAME AS OBJECT_NAME,
        'COLLECTION TYPE' AS OBJECT_TYPE
FROM    ALL_COLL_TYPES SELTAB""<WHERECLAUSE>""";

        /// <summary>
        /// The fixed TYPECODE condition follows both markers, so together they must form valid SQL,
        /// e.g. a WHERE OWNER condition plus AND, or, with no filter, an empty first marker and a
        /// bare WHERE in place of &lt;AND&gt;.
        /// </summary>
        internal const string m_qryObjectTypeObjects = @"
SELECT  OWNER,
        TYPE_NAME AS OBJECT_NAME,
        'OBJECT TYPE' AS OBJECT_TYPE
FROM    ALL_TYPES SELTAB""<WHERECLAUSE>""""<AND>""TYPECODE = 'OBJECT'";

        /// <summary>
        /// Lists relational tables while excluding tables in the recycle bin (DROPPED), nested
        /// tables, container tables of materialized views with the same owner, and any table named
        /// in the hidden-column subquery. Inside that last subquery the alias SELTAB is rebound to
        /// ALL_TAB_COLS, so a filter inserted at the second pair of markers that names SELTAB
        /// applies to that view rather than to ALL_TABLES.
        /// </summary>
        internal const string m_qryRelationalTableObjects = @"
SELECT OWNER,
       TABLE_NAME AS OBJECT_NAME,
       'RELATIONAL TABLE' AS OBJECT_TYPE
FROM   ALL_TABLES SELTAB""<WHERECLAUSE>""""<AND>""
UPPER(DROPPED) = 'NO' 
AND UPPER(NESTED) = 'NO'
AND TABLE_NAME NOT IN (SELECT MVIEW_NAME FROM ALL_MVIEWS where ALL_MVIEWS.OWNER = SELTAB.OWNER)
AND TABLE_NAME NOT IN (
SELECT DISTINCT SELTAB.TABLE_NAME AS TABLE_NAME
FROM ALL_TAB_COLS SELTAB, ALL_TAB_COLUMNS COLUMNS ""<WHERECLAUSE>""""<AND>""
SELTAB.OWNER = COLUMNS.OWNER 
AND SELTAB.TABLE_NAME = COLUMNS.TABLE_NAME 
AND SELTAB.COLUMN_NAME = COLUMNS.COLUMN_NAME 
AND HIDDEN_COLUMN ='YES') ";

        /// <summary>
        /// Same recycle-bin and nested-table filters, but over ALL_ALL_TABLES, keeping rows whose
        /// TABLE_TYPE is set and is not XMLTYPE, that is, tables of a user-defined object type.
        /// </summary>
        internal const string m_qryObjectTableObjects = @"
SELECT OWNER,
       TABLE_NAME AS OBJECT_NAME,
       'OBJECT TABLE' AS OBJECT_TYPE
FROM   ALL_ALL_TABLES SELTAB""<WHERECLAUSE>""""<AND>""
UPPER(DROPPED) = 'NO' 
AND UPPER(NESTED) = 'NO'
AND TABLE_TYPE IS NOT NULL
AND TABLE_TYPE != 'XMLTYPE'";

        /// <summary>
        /// Mirror of the object table query that keeps only TABLE_TYPE = 'XMLTYPE'.
        /// </summary>
        internal const string m_qryXMLTableObjects = @"
SELECT OWNER,
       TABLE_NAME AS OBJECT_NAME,
       'XML TABLE' AS OBJECT_TYPE
FROM   ALL_ALL_TABLES SELTAB""<WHERECLAUSE>""""<AND>""
UPPER(DROPPED) = 'NO' 
AND UPPER(NESTED) = 'NO'
AND TABLE_TYPE IS NOT NULL
AND TABLE_TYPE = 'XMLTYPE'";

        /// <summary>
        /// Covers all three table categories in one pass: DECODE labels a null TABLE_TYPE
        /// RELATIONAL TABLE, XMLTYPE XML TABLE and any other value OBJECT TABLE, the same labels
        /// the separate queries emit, and the materialized-view and hidden-column exclusions here
        /// apply to every category.
        /// </summary>
        internal const string m_qryALLTableObjects = @"
SELECT OWNER ,
TABLE_NAME AS OBJECT_NAME,
DECODE(TABLE_TYPE, NULL, 'RELATIONAL TABLE', 'XMLTYPE', 'XML TABLE', 'OBJECT TABLE') AS OBJECT_TYPE
FROM ALL_ALL_TABLES SELTAB""<WHERECLAUSE>""""<AND>""
UPPER(DROPPED) = 'NO' 
AND UPPER(NESTED) = 'NO'
AND TABLE_NAME NOT IN (SELECT MVIEW_NAME FROM ALL_MVIEWS where ALL_MVIEWS.OWNER = SELTAB.OWNER)
AND TABLE_NAME NOT IN (
SELECT DISTINCT SELTAB.TABLE_NAME AS TABLE_NAME
FROM ALL_TAB_COLS SELTAB, ALL_TAB_COLUMNS COLUMNS ""<WHERECLAUSE>""""<AND>""
SELTAB.OWNER = COLUMNS.OWNER 
AND SELTAB.TABLE_NAME = COLUMNS.TABLE_NAME 
AND SELTAB.COLUMN_NAME = COLUMNS.COLUMN_NAME 
AND HIDDEN_COLUMN ='YES') ";

        /// <summary>
        /// A null VIEW_TYPE marks a relational view; views named in the hidden-column subquery are
        /// dropped, with the same SELTAB rebinding as in the table queries.
        /// </summary>
        internal const string m_qryRelationalViewObjects = @"
SELECT OWNER,
       VIEW_NAME AS OBJECT_NAME,
       'RELATIONAL VIEW' AS OBJECT_TYPE
FROM   ALL_VIEWS SELTAB""<WHERECLAUSE>""""<AND>""
VIEW_TYPE IS NULL
AND VIEW_NAME NOT IN (
SELECT DISTINCT SELTAB.TABLE_NAME AS TABLE_NAME
FROM ALL_TAB_COLS SELTAB, ALL_TAB_COLUMNS COLUMNS ""<WHERECLAUSE>""""<AND>""
SELTAB.OWNER = COLUMNS.OWNER 
AND SELTAB.TABLE_NAME = COLUMNS.TABLE_NAME 
AND SELTAB.COLUMN_NAME = COLUMNS.COLUMN_NAME 
AND HIDDEN_COLUMN ='YES') ";

        /// <summary>
        /// A non-null VIEW_TYPE other than XMLTYPE marks an object view.
        /// </summary>
        internal const string m_qryObjectViewObjects = @"
SELECT OWNER,
       VIEW_NAME AS OBJECT_NAME,
       'OBJECT VIEW' AS OBJECT_TYPE
FROM   ALL_VIEWS SELTAB""<WHERECLAUSE>""""<AND>""
VIEW_TYPE IS NOT NULL 
AND VIEW_TYPE != 'XMLTYPE'";

        /// <summary>
        /// Keeps only views typed XMLTYPE, with no hidden-column exclusion.
        /// </summary>
        internal const string m_qryXMLViewObjects = @"
SELECT OWNER,
       VIEW_NAME AS OBJECT_NAME,
       'XML VIEW' AS OBJECT_TYPE
FROM   ALL_VIEWS SELTAB""<WHERECLAUSE>""""<AND>""
VIEW_TYPE = 'XMLTYPE'";

        /// <summary>
        /// Same labelling scheme as the combined table query: null VIEW_TYPE gives RELATIONAL VIEW,
        /// XMLTYPE gives XML VIEW, any other value OBJECT VIEW.
        /// </summary>
        internal const string m_qryALLViewObjects = @"
SELECT OWNER ,
VIEW_NAME AS OBJECT_NAME,
DECODE(VIEW_TYPE, NULL, 'RELATIONAL VIEW', 'XMLTYPE', 'XML VIEW', 'OBJECT VIEW') AS OBJECT_TYPE
FROM ALL_VIEWS SELTAB""<WHERECLAUSE>""""<AND>""
VIEW_NAME NOT IN(
SELECT DISTINCT SELTAB.TABLE_NAME AS TABLE_NAME
FROM ALL_TAB_COLS SELTAB, ALL_TAB_COLUMNS COLUMNS ""<WHERECLAUSE>""""<AND>""
SELTAB.OWNER = COLUMNS.OWNER 
AND SELTAB.TABLE_NAME = COLUMNS.TABLE_NAME 
AND SELTAB.COLUMN_NAME = COLUMNS.COLUMN_NAME 
AND HIDDEN_COLUMN ='YES') ";

        /// <summary>
        /// query for getting connected user
        /// </summary>
        public const string m_ConnectedUser = @"SELECT USER FROM DUAL";

        /// <summary>
        /// query for getting current user
        /// </summary>
        public const string CurrentUserSQL = @"SELECT SYS_CONTEXT('USERENV', 'CURRENT_SCHEMA') AS CURRENT_USER FROM DUAL";

        /// <summary>
        /// query for to get users
        /// </summary>
        public const string SchemasSQL = @"SELECT USERNAME FROM ALL_USERS ORDER BY USERNAME";

        /// <summary>
        /// query for getting all users properties
        /// in this all user's properties are retrieved
        /// </summary>
        public const string ALLUsersPropSQL = @"SELECT  USERNAME,
        CREATED
        FROM    ALL_USERS WHERE 
        USERNAME = :NAME";

        /// <summary>
        /// Anonymous block around DBMS_DESCRIBE.DESCRIBE_PROCEDURE: :1 is the procedure name, and
        /// :2 is first read as the caller's argument count and then overwritten with the number of
        /// rows described, so it is bound for both input and output. When the described count
        /// exceeds the supplied one, the overload, name and default tables are swapped for
        /// never-filled ones, so :3 to :5 come back empty; e.g. passing 3 for a procedure described
        /// with 5 rows returns 5 in :2 and three empty arrays.
        /// </summary>
        public const string GetMethodArgumentDetails =
@" DECLARE                                                      Procname                VARCHAR2(512);                       Paramcountin            NUMBER;                              V_OverLoad              DBMS_DESCRIBE.NUMBER_TABLE;          V_OverLoad_dummy        DBMS_DESCRIBE.NUMBER_TABLE;          V_Position              DBMS_DESCRIBE.NUMBER_TABLE;          V_Level                 DBMS_DESCRIBE.NUMBER_TABLE;          V_Argument_Name         DBMS_DESCRIBE.VARCHAR2_TABLE;        V_Argument_Name_dummy   DBMS_DESCRIBE.VARCHAR2_TABLE;        V_DataType              DBMS_DESCRIBE.NUMBER_TABLE;          V_Default_Value         DBMS_DESCRIBE.NUMBER_TABLE;          V_Default_Value_dummy   DBMS_DESCRIBE.NUMBER_TABLE;          V_In_Out                DBMS_DESCRIBE.NUMBER_TABLE;          V_Length                DBMS_DESCRIBE.NUMBER_TABLE;          V_Precision             DBMS_DESCRIBE.NUMBER_TABLE;          V_Scale                 DBMS_DESCRIBE.NUMBER_TABLE;          V_Radix                 DBMS_DESCRIBE.NUMBER_TABLE;          V_Spare                 DBMS_DESCRIBE.NUMBER_TABLE;          BEGIN                                                        Procname := :1;                                              Paramcountin := :2;                                          DBMS_DESCRIBE.DESCRIBE_PROCEDURE (                             Procname,                                                    NULL,                                                        NULL,                                                        V_OverLoad,                                                  V_Position,                                                  V_Level,                                                     V_Argument_Name,                                             V_DataType,                                                  V_Default_Value,                                             V_In_Out,                                                    V_Length,                                                    V_Precision,                                                 V_Scale,                                                     V_Radix,                                                     V_Spare);                                                    :2 := V_Position.COUNT();                                   IF (V_Position.COUNT() > Paramcountin) THEN                       V_OverLoad := V_OverLoad_dummy;                              V_Argument_Name := V_Argument_Name_dummy;                    V_Default_Value := V_Default_Value_dummy;              END IF;                                                      :3 := V_OverLoad;                                            :4 := V_Argument_Name;                                       :5 := V_Default_Value;                                       END;";

        /// <summary>
        /// string.Format puts the container name into {0} as raw text, not as a bind variable, so
        /// the value must already be a valid identifier.
        /// </summary>
        public const string setContainerSql =
@"ALTER SESSION SET CONTAINER = {0}";

        /// <summary>
        /// Same pattern for the edition name.
        /// </summary>
        public const string setEditionSql =
@"ALTER SESSION SET EDITION = {0}";

        /// <summary>
        /// :NAME is the table and :OWNER its schema; CONSTRAINT_TYPE 'P' selects the primary key,
        /// ordering by POSITION returns composite key columns in key order, and a table without a
        /// primary key yields no rows.
        /// </summary>
        public const string TablePrimaryKeyColumnsQuery = @"SELECT  COL.COLUMN_NAME NAME
FROM    ALL_CONSTRAINTS CON, ALL_CONS_COLUMNS COL 
WHERE   CON.TABLE_NAME = :NAME
AND     CON.CONSTRAINT_TYPE = 'P'
AND     CON.OWNER = :OWNER
AND     CON.OWNER = COL.OWNER
AND     CON.CONSTRAINT_NAME = COL.CONSTRAINT_NAME 
ORDER BY COL.POSITION";

    }
}
