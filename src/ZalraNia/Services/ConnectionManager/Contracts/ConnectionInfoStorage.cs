using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Reflection;
using Oracle.ManagedDataAccess.Client;
using Oracle.Management.Omo;
using ZalraNia.Utilities;

namespace ZalraNia.Services.ConnectionManager.Contracts
{
    /// <summary>
    /// Class to be used to store various DB connections created in course
    /// of a single VS Code debug session
    /// </summary>
    public class OracleConnectionInfoStorage
    {

        /// <summary>
        /// Creates the storage for the given owner, window and connection details.
        /// </summary>
        public OracleConnectionInfoStorage(string ownerUri, string windowUri, ConnectionProperties connDetails)
        {
            // connDetails must not be null, because its ConnectionString is read below.
            OwnerUri = ownerUri;
            WindowUri = windowUri;
            ConnectionProperties = connDetails;
            ConnectionId = Guid.NewGuid();

            // A null or whitespace-only connection string means the attributes build the
            // connection, so credentials move into DBCredential. Otherwise DBCredential stays null
            // unless it is set through its public setter.
            if (connDetails.ConnectionString == null || connDetails.ConnectionString.Trim() == string.Empty)
            {
                // Must run before the clear below, or DBCredential would receive null passwords.
                // The clear changes the caller's ConnectionProperties object.
                PopulateCredentials(connDetails);

                // Make sure plain credential attributes are cleared.
                ClearPlainTextCredentials(connDetails);
            }
            else
            {
                IsConnectionStringUserInput = true;
            }
        }

        private bool IsConnectionStringUserInput { get; set; }

        /// <summary>
        /// Determine if should use the connection string rather than building one from individual attributes
        /// </summary>
        public bool UseConnectionString
        {
            get
            {
                // We need to pass connection string to  DAF if IsConnectionStringUserInput == true
                // or if we are doing host authentication because DAF ConXGetDbConnection always
                // uses the ConnectionString.

                return IsConnectionStringUserInput || DBCredential.IntegratedAuthentication;
            }
        }

        /// <summary>
        /// Clear the plain text credential attributes.
        /// </summary>
        private void ClearPlainTextCredentials(ConnectionProperties connDetails)
        {
            connDetails.Password = null;
            connDetails.ProxyPassword = null;
        }

        /// <summary>
        /// Populate DBCredential.
        /// </summary>
        private void PopulateCredentials(ConnectionProperties connDetails)
        {
            DBCredential = new DBCredential();
            DBCredential.UserName = connDetails.UserID;
            DBCredential.setLBLServerName(connDetails.Password);
            DBCredential.ProxyUserName = connDetails.ProxyUserID;
            DBCredential.setLBLServerName2(connDetails.ProxyPassword);
            if (connDetails.DBAPrivilege != null)
            {
                DBAPrivilege dbaPrivilege;
                // An unparseable value falls back to None. The generic TryParse is case-sensitive
                // and also accepts numeric strings.
                if (!Enum.TryParse<DBAPrivilege>(connDetails.DBAPrivilege, out dbaPrivilege))
                {
                    dbaPrivilege = DBAPrivilege.None;
                }
                DBCredential.DBAPrivilege = dbaPrivilege;
            }
        }

        /// <summary>
        /// Unique Guid for each ConnectionInformation instance
        /// </summary>
        public Guid ConnectionId { get; private set; }

        /// <summary>
        /// Uri for the owner of this instance
        /// Ideally, this is the document uri of an opened file
        /// </summary>
        public string OwnerUri { get; private set; }

        /// <summary>
        /// URI that refers to a window that uses this connection
        /// </summary>
        public string WindowUri { get; private set; }

        /// <summary>
        /// Connection details for the instance
        /// </summary>
        public ConnectionProperties ConnectionProperties { get; private set; }

        /// <summary>
        /// DBCredential used in the database session.
        /// </summary>
        public DBCredential DBCredential { get; set; }

        /// <summary>
        /// All connections in this instance
        /// </summary>
        public ICollection<DbConnection> AllConnections
        {
            // Both Values and Keys on ConcurrentDictionary return snapshots, so later changes do
            // not show in the returned collection.
            get { return ConnTypeToDBConnectionStore.Values; }
        }

        /// <summary>
        /// All connection types represented
        /// </summary>
        private ICollection<string> AllConnectionTypes
        {
            get { return ConnTypeToDBConnectionStore.Keys; }
        }

        /// <summary>
        /// These literals must match the property-name constants in ConnectionProperties. These
        /// keys reach the built string only when UseConnectionString is true.
        /// </summary>
        private static List<string> ExcludedProperties = new List<string>() { "PROXY USER ID", "USER ID", "PASSWORD", "PROXY PASSWORD", "DBA PRIVILEGE" };

        private static List<string> UnsupportedInConnectionStringProperties = new List<string>() { "WalletLocation", "TnsAdmin", "CurrentSchema" };

        // Dictionary from Connection Type to Connection.
        private readonly ConcurrentDictionary<string, DbConnection> ConnTypeToDBConnectionStore =
                                new ConcurrentDictionary<string, DbConnection>();

        /// <summary>
        /// Has this instance a connection of a given type
        /// </summary>
        public bool HasConnectionType(string connType)
        {
            // Unlike the other lookups, a null type is mapped to the default usage type instead of
            // being validated.
            connType = (connType ?? ConnectionUsageType.Default);
            return ConnTypeToDBConnectionStore.ContainsKey(connType);
        }

        public bool GetAConnectionBasedOnType(string connectionType, out DbConnection connection)
        {
            Validator.IsStringNotNullOrEmpty("connectionType", connectionType);
            return ConnTypeToDBConnectionStore.TryGetValue(connectionType, out connection);
        }

        /// <summary>
        /// Does this connection currently exist
        /// </summary>
        public bool ConnectionExists(string connectionType)
        {
            Validator.IsStringNotNullOrEmpty("connectionType", connectionType);
            return ConnTypeToDBConnectionStore.ContainsKey(connectionType);
        }

        /// <summary>
        /// Add a connection to this instance
        /// </summary>
        public void AddDBConnection(string connectionType, DbConnection connection)
        {
            Validator.IsStringNotNullOrEmpty("connectionType", connectionType);
            // If the type is already present, the existing connection is kept and the new one is
            // silently ignored. Remove it first to replace it.
            ConnTypeToDBConnectionStore.TryAdd(connectionType, connection);
        }

        /// <summary>
        /// Remove a DbConnection
        /// </summary>
        public void RemoveDBConnection(string connectionType)
        {
            Validator.IsStringNotNullOrEmpty("connectionType", connectionType);
            DbConnection existingConn;
            // The removed connection is not closed or disposed here; closing it is left to the
            // caller.
            ConnTypeToDBConnectionStore.TryRemove(connectionType, out existingConn);
        }

        /// <summary>
        /// Remove all the DbConnections with different types
        /// </summary>
        public void RemoveAllDBConnections()
        {
            // AllConnectionTypes is a snapshot, so removing entries during this loop is allowed.
            // Connections added concurrently after the snapshot remain.
            foreach (string connType in AllConnectionTypes)
            {
                DbConnection existingConn;
                ConnTypeToDBConnectionStore.TryRemove(connType, out existingConn);
            }
        }

        /// <summary>
        /// Number of DbConnections stored here
        /// </summary>
        public int CountDBConnections
        {
            get { return ConnTypeToDBConnectionStore.Count; }
        }

        /// <summary>
        /// Builds the connection string in the format expected by .NET MDP.
        /// </summary>
        /// <param name="details">The connection details.</param>
        public string BuildConnectionString(ConnectionProperties details)
        {
            string connString = details.ConnectionString;

            // A non-empty ConnectionString is returned as-is. Otherwise the string is assembled
            // from attributed properties, whose enumeration order is not guaranteed by reflection.
            if (string.IsNullOrEmpty(connString))
            {
                DbConnectionStringBuilder cb = ConnectionServiceProvider.GetProvider(OracleDBProviderType.Managed).CreateDbProviderConnectionStringBuilder(null);

                foreach (PropertyInfo pi in typeof(ConnectionProperties).GetProperties().Where(prop => prop.IsDefined(typeof(ConnectionPropertyAttribute), false)))
                {
                    object value = pi.GetValue(details);

                    // Null values are skipped, which is how unset nullable settings and the
                    // cleared passwords stay out. For example, DataSource "orcl", Pooling true and
                    // UserID "u" without integrated authentication produce only DATA SOURCE and
                    // POOLING entries.
                    if (null != value)
                    {
                        ConnectionPropertyAttribute[] attributes = (ConnectionPropertyAttribute[])pi.GetCustomAttributes(typeof(ConnectionPropertyAttribute), false);

                        if (attributes.Length > 0 && !UnsupportedInConnectionStringProperties.Contains(attributes[0].Name))
                        {
                            if (ExcludedProperties.Contains(attributes[0].Name))
                            {
                                // Excluded properties, we need to pass to connection string only if UseConnectionString == true
                                // Examplies of Excluded Properties USER ID (goes in DBCredential not ConnectionString, )
                                // Regardless, ConnectionProperties is the only place where these are stored.

                                if (UseConnectionString)
                                {
                                    cb.Add(attributes[0].Name, value);
                                }
                            }
                            else
                            {
                                cb.Add(attributes[0].Name, value);
                            }
                        }
                    }
                }

                connString = cb.ToString();
            }

            return connString;
        }
    }
}
