/*
 * Extension methods that read facts about a DbConnection: server version, user, password, TNS
 * alias, wallet and TNS admin paths, and privilege role. Most values come from parsing the
 * connection string through the DbProvider, and each method keeps only the one output it needs.
 * The user and the default schema first ask the database for its current schema, then fall back to
 * the connection string user. Every command created here is counted on the session.
 */
using Oracle.Management.Omo;
using Oracle.Tools.Shared.DataModel;
using Oracle.VsDevTools.ManagedSqlPlus;
using System.Data.Common;

namespace ZalraNia.ManagedSqlPlus
{
    public static class DbConnectionExtensions
    {
        public static Oracle.Management.Omo.DatabaseVersion DBVersion(this DbConnection connection)
        {
            return UtilsBase.GetDBVersion(connection.ServerVersion);
        }

        /// <summary>
        /// Prefers the schema the database reports as current; only when that is null or empty does
        /// it parse the connection string for its user id, discarding the other four outputs.
        /// </summary>
        internal static string UserId(this DbConnection connection, DbProvider provider, OracleSQLPlusSession session)
        {
            string userId = GetCurrentUser(connection, session);
            if (string.IsNullOrEmpty(userId))
            {
                provider.GetConnectionInfoFromConnectionString(connection.ConnectionString,
                    out userId,
                    out _,
                    out _,
                    out _,
                    out _);
            }

            return userId;
        }

        /// <summary>
        /// Parses the whole connection string but uses only its DBA privilege text; an absent or
        /// unmatched value yields Default (see DBAPrivilegeToRole).
        /// </summary>
        public static DBAPrivilegeType Role(this DbConnection connection, DbProvider provider)
        {
            provider.GetConnectionInfoFromConnectionString(connection.ConnectionString,
                    out string userId,
                    out string hostName,
                    out string password,
                    out string dbaPrivilege,
                    out string tnsAliasKey);

            return DBAPrivilegeToRole(dbaPrivilege);
        }

        public static string Password(this DbConnection connection, DbProvider provider)
        {
            provider.GetConnectionInfoFromConnectionString(connection.ConnectionString,
                    out string userId,
                    out string hostName,
                    out string password,
                    out string dbaPrivilege,
                    out string tnsAliasKey);

            return password;
        }

        public static string TnsAlias(this DbConnection connection, DbProvider provider)
        {
            provider.GetConnectionInfoFromConnectionString(connection.ConnectionString,
                    out string userId,
                    out string hostName,
                    out string password,
                    out string dbaPrivilege,
                    out string tnsAliasKey);

            return tnsAliasKey;
        }

        public static string WalletLocation(this DbConnection connection, DbProvider provider)
        {
            return provider.GetWalletLocation(connection);
        }

        public static string TNSAdminLocation(this DbConnection connection, DbProvider provider)
        {
            return provider.GetTnsAdminLocation(connection);
        }

        /// <summary>
        /// Each command built here, including the one GetCurrentUser makes, raises the session's
        /// DBCommandInCurrentSessionCounter by one; the command starts with empty text, so callers
        /// set CommandText before running it.
        /// </summary>
        internal static DbCommand CreateCommand(this DbConnection dbConnection, OracleSQLPlusSession session)
        {
            DbCommand command = session.Provider.CreateDbProviderCommand(string.Empty, dbConnection);

            session.DBCommandInCurrentSessionCounter++;
            return command;
        }

        /// <summary>
        /// When session is created we will not have connect assoicated with it but we can ge the connection info
        /// from the connection string. 
        /// </summary>
        /// <returns>Default Schema Name to be used in Session Created.</returns>
        internal static string DefaultSchemaName(this DbConnection connection, OracleSQLPlusSession session)
        {
            // Runs the current-schema query first; a null or empty answer is replaced below by the
            // connection string user id.
            string proxyUserName = GetCurrentUser(connection, session);

            session.Provider.GetConnectionInfoFromConnectionString(connection.ConnectionString,
                    out string userId,
                    out string hostName,
                    out string password,
                    out string dbaPrivilege,
                    out string tnsAliasKey);

            if (string.IsNullOrEmpty(proxyUserName))
            {
                proxyUserName = userId;
            }

            // Example: privilege text "sysdba" maps to SysDBA and returns "SYS"; "SYSOPER" maps to
            // SysOPER and falls to the default branch, returning "PUBLIC"; no privilege returns
            // the current schema or user id.
            switch (DBAPrivilegeToRole(dbaPrivilege))
            {
                case DBAPrivilegeType.Default:
                    return proxyUserName;
                case DBAPrivilegeType.SysDBA:
                    return "SYS";
                default: // DBAPrivilegeType.E_SYSOPER; 
                    return "PUBLIC";
            }
        }

        /// <summary>
        /// Reads SYS_CONTEXT('USERENV','CURRENT_SCHEMA') from DUAL; the loop keeps the last row
        /// read, which for DUAL is its one row, and the result stays null if no row comes back.
        /// </summary>
        internal static string GetCurrentUser(DbConnection connection, OracleSQLPlusSession session)
        {
            string currentUser = null;
            string sql = $"SELECT SYS_CONTEXT('USERENV', 'CURRENT_SCHEMA') AS CURRENT_USER FROM DUAL";

            DbCommand comand = CreateCommand(connection, session);
            comand.CommandText = sql;
            using (DbDataReader reader = comand.ExecuteReader())
            {
                while (reader.Read())
                {
                    currentUser = (string)reader["CURRENT_USER"];
                }
            }
            return currentUser;
        }

        /// <summary>
        /// Matching ignores case and surrounding spaces, and only SysDBA and SysOPER are tried: "
        /// sysdba " becomes "sysdba", equal to SysDBA.ToString() lowered, so SysDBA is returned;
        /// null, empty or any other text returns Default.
        /// </summary>
        public static DBAPrivilegeType DBAPrivilegeToRole(string dbaPriv)
        {
            if (dbaPriv != null)
            {
                foreach (DBAPrivilegeType t in new DBAPrivilegeType[] { DBAPrivilegeType.SysDBA, DBAPrivilegeType.SysOPER })
                {
                    if (t.ToString().Trim().ToLower() == dbaPriv.Trim().ToLower())
                    {
                        return t;
                    }
                }
            }
            return DBAPrivilegeType.Default;
        }
    }

    /// <summary>
    /// Key names as they appear in a connection string for persisted security info, user id and
    /// data source.
    /// </summary>
    internal class OracleProviderConnectionPropertiesNames
    {
        public const string s_vPersistSecurityInfoPropertyName = "PERSIST SECURITY INFO";
        public const string s_vUserIDPropertyName = "USER ID";
        public const string s_vDataSourcePropertyName = "DATA SOURCE";
    }
}
