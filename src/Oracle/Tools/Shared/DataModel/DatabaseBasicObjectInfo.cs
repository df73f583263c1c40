using Oracle.Management.Omo;
using System.Data;
using System.Data.Common;
using System;
using System.Collections;
using Oracle.Tools.Shared.QueryContainer;

namespace Oracle.Tools.Shared.DataModel
{
    /// <summary>
    /// Basic properties of all of the database objects. This is like cache, that 
    /// will help us decide if the object in question in explorer has been changed 
    /// or not. If not then we dont need to fetch it again.For more complicated logic
    /// to be achieved for caching we can wrap this class
    /// </summary>
    public class DBObjectBasicProps
    {
        #region private members
        /// <summary>
        /// These names must match the columns both queries return; the user query reuses
        /// OBJ_CREATED for the CREATED column of ALL_USERS.
        /// </summary>
        private const string OBJ_CREATED = "CREATED";
        private const string OBJ_LAST_MODIFIED = "LAST_DDL_TIME";
        private const string OBJ_STATUS = "STATUS";        
        #endregion private members

        #region Public Properties

        /// <summary>
        /// Get/Set valid or not valid status of the database object
        /// </summary>
        public Status status { get; set; } = Status.Invalid;

        /// <summary>
        /// Get/Set flag indicating whether the object exists in the database or not
        /// </summary>
        public bool ObjectExists { get; set; }

        /// <summary>
        /// Get/Set the object created date time
        /// </summary>
        public Nullable<DateTime> createdDateTime { get; set; }

        /// <summary>
        /// Get/Set the objects last modified date time
        /// </summary>
        public Nullable<DateTime> modifiedDateTime { get; set; }

        #endregion Public Properties

        #region Static methods
       
        /// <summary>
        /// Get basic info for a object in the database, create branch for storing basic
        /// properties
        /// </summary>
        /// <param name="objType">Type of the object to be fetched</param>
        /// <param name="objectName">Name of the object to be fetched</param>
        /// <param name="objectSchema">Schema to which the object belongs to.</param>
        /// <returns>If the properties are not avialable for the schema, an 
        /// empty class will be returned indicating that.</returns>
        public static DBObjectBasicProps GetBasicPropertiesFromDB(OracleDDEXObjectTypes objType,
                                                                    string objectName, 
                                                                    string objectSchema,
                                                                    DbConnection conn, 
                                                                    DbProvider provider)
        {
            DbDataReader reader = null;
            // A new instance starts with status Invalid, ObjectExists false and both dates null. A
            // missing object comes back in that state, never as null.
            DBObjectBasicProps basicObj = new DBObjectBasicProps();

            try
            {
                // The binds :NAME, :SCHEMA and :TYPE must match the parameters
                // ExecuteQueryForSrcTypes adds. The type text comes from
                // GetSchemaObjectTypeFromDDEXType, so an unmapped DDEX type binds an empty string.
                reader = CommonMethods.ExecuteQueryForSrcTypes(
                                    "SELECT  AO.OWNER,\r\n" +
                                    "        AO.OBJECT_NAME NAME, \r\n" +
                                    "        CREATED, \r\n" +
                                    "        LAST_DDL_TIME, \r\n" +
                                    "        STATUS\r\n" +
                                    "FROM    ALL_OBJECTS AO\r\n" +
                                    "WHERE   AO.OBJECT_NAME = :NAME \r\n" +
                                    "AND     AO.OWNER = :SCHEMA\r\n" +
                                    "AND     OBJECT_TYPE = :TYPE ",
                                    objectName,
                                    objectSchema,
                                    objType, conn, provider);

                // Only the first matching row is used.
                if (reader.Read())
                {
                    basicObj.ObjectExists = true;
                    basicObj.createdDateTime = reader.GetDateTime(reader.GetOrdinal(OBJ_CREATED));
                    basicObj.modifiedDateTime = reader.GetDateTime(reader.GetOrdinal(OBJ_LAST_MODIFIED));

                    // Only the exact, case-sensitive text VALID counts as valid; any other value
                    // and DBNull both give Invalid. The cast assumes STATUS is read back as a
                    // string.
                    object dbObjStatus = reader[OBJ_STATUS];
                    if (!(dbObjStatus is System.DBNull))
                    {
                        if (((string)dbObjStatus) == "VALID")
                        {
                            basicObj.status = Status.Valid;
                        }
                        else
                        {
                            basicObj.status = Status.Invalid;
                        }
                    }
                    else
                    {
                        basicObj.status = Status.Invalid;
                    }
                }
                else
                {
                    basicObj.ObjectExists = false;
                }
            }
            finally
            {
                // reader stays null if the query call throws, so only an opened reader is closed.
                // Closing here also covers a throw from Read or a getter.
                if (reader != null)
                {
                    reader.Close();
                    reader.Dispose();
                }
            }

            return basicObj;
        }

        /// <summary>
        /// Path to get database user information
        /// </summary>
        /// <param name="username">Name of the user</param>
        /// <param name="conn">Connection to be used for fetch</param>
        /// <param name="provider">Provider object to be used for fetch</param>
        /// <returns>Object with basic info</returns>
        public static DBObjectBasicProps GetBasicPropertiesForUserFromDB(string username, DbConnection conn, DbProvider provider)
        {
            DbDataReader reader = null;
            DBObjectBasicProps basicObj = new DBObjectBasicProps();

            try
            {
                // This query reads only CREATED, so below the modified time is set equal to the
                // created time. Change detection for users therefore rests on CREATED alone.
                string sqlText = @"SELECT  USERNAME,
        CREATED
        FROM    ALL_USERS WHERE 
        USERNAME = :NAME";
            

                ArrayList paramList = new ArrayList();
                // Only :NAME is bound; the name must match the bind in sqlText.
                paramList.Add(new AdapterParameter("NAME", DbType.String, username, ParameterDirection.Input));
                

                ConnectionAdapterBase baseObj = new ConnectionAdapterBase(conn, provider);
                reader = baseObj.ExecuteQueryAdapter(sqlText, paramList);

                if (reader.Read())
                {
                    basicObj.ObjectExists = true;
                    basicObj.createdDateTime = reader.GetDateTime(reader.GetOrdinal(OBJ_CREATED));
                    basicObj.modifiedDateTime = basicObj.createdDateTime;
                    // A user that is found is always reported Valid; there is no status column to
                    // read.
                    basicObj.status = Status.Valid;
                }
                else
                {
                    basicObj.ObjectExists = false;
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

            return basicObj;
        }
        #endregion Static methods
    }    
}
