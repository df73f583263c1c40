/*
 * Holds a connection's settings as typed properties over a string-keyed dictionary, and compares
 * two sets of settings. Each typed property reads and writes its value in the base dictionary
 * under its own camel-case key. The ConnectionProperty attribute on a property supplies a separate
 * keyword. BuildConnectionString in OracleConnectionInfoStorage reflects over the attributed
 * properties and adds each non-null value to the provider's connection string builder under that
 * keyword. Properties without the attribute, such as ConnectionType, AuthenticationType and
 * ConnectionString, never reach a built string. ConnectionBriefInfo carries only data source and
 * user ID, for summaries such as the connection-complete event.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System;
using Oracle.ManagedDataAccess.Client;
using ZalraNia.Utilities;

namespace ZalraNia.Services.ConnectionManager.Contracts
{
    /// <summary>
    /// Represent the connection attributes and credentials.
    /// You can still use UserID and Password in this version but any other
    /// knothowns it involves might not be ported here.
    /// </summary>
    public class ConnectionProperties : StringValueDictionary, IConnectionBrief
    {
        /// <summary>
        /// Each keyword constant doubles as the Name of a property's ConnectionProperty attribute,
        /// so BuildConnectionString emits values under exactly these texts; changing one changes
        /// the emitted keyword. The excluded and unsupported lists in OracleConnectionInfoStorage
        /// repeat some of these texts literally, so a renamed constant would no longer match its
        /// list entry and its property would be handled like any other.
        /// </summary>
        public const string s_vConnectionLifeTimePropertyName = "CONNECTION LIFETIME";

        public const string s_vConnectionTimeoutPropertyName = "CONNECTION TIMEOUT";

        public const string s_vContextConnectionPropertyName = "CONTEXT CONNECTION";

        public const string s_vDataSourcePropertyName = "DATA SOURCE";

        public const string s_vDBAPrivilegePropertyName = "DBA PRIVILEGE";

        /// <summary>
        /// The DBAPrivilege getter treats these two role names as no privilege, and compares them
        /// without regard to case.
        /// </summary>
        public const string s_vDefaultConnectionRole = "Default";

        public const string s_vNoneConnectionRole = "None";

        public const string s_vDecrPoolSizePropertyName = "DECR POOL SIZE";

        public const string s_vEnlistPropertyName = "ENLIST";

        public const string s_vHAEventsPropertyName = "HA EVENTS";

        public const string s_vIncrPoolSizePropertyName = "INCR POOL SIZE";

        public const string s_vLoadBalancingPropertyName = "LOAD BALANCING";

        public const string s_vMaxPoolSizePropertyName = "MAX POOL SIZE";

        public const string s_vMetadataPoolingPropertyName = "METADATA POOLING";

        public const string s_vMinPoolSizePropertyName = "MIN POOL SIZE";

        /// <summary>
        /// This keyword is in OracleConnectionInfoStorage's excluded list, so a password is added
        /// to a built string only when UseConnectionString is true.
        /// </summary>
        public const string s_vWdInforPropertyName = "PASSWORD";

        public const string s_vPersistSecurityInfoPropertyName = "PERSIST SECURITY INFO";

        public const string s_vPoolingPropertyName = "POOLING";

        public const string s_vPromotableTransactionPropertyName = "PROMOTABLE TRANSACTION";

        public const string s_vProxyWdInforPropertyName = "PROXY PASSWORD";

        /// <summary>
        /// Proxy user ID and proxy password, like user ID, password and DBA privilege, go into a
        /// built connection string only when UseConnectionString is true; otherwise the storage
        /// passes them through DBCredential.
        /// </summary>
        public const string s_vProxyUserIDPropertyName = "PROXY USER ID";

        public const string s_vSelfTuningPropertyName = "SELF TUNING";

        public const string s_vStatementCachePurgePropertyName = "STATEMENT CACHE PURGE";

        public const string s_vStatementCacheSizePropertyName = "STATEMENT CACHE SIZE";

        public const string s_vUserIDPropertyName = "USER ID";

        public const string s_vValidateConnectionPropertyName = "VALIDATE CONNECTION";

        /// <summary>
        /// These last three keywords are in OracleConnectionInfoStorage's unsupported list, so
        /// their properties are never added to a built connection string, even when they are set.
        /// </summary>
        public const string s_vWalletLocation = "WalletLocation";

        public const string s_vTnsAdmin = "TnsAdmin";

        public const string s_vCurrentSchema = "CurrentSchema";

        [ConnectionProperty(Name = s_vWalletLocation)]
        public string WalletLocation
        {
            // The dictionary key is the camel-case walletLocation, not the attribute keyword
            // WalletLocation; GetPropertyValue and SetPropertyValue use only the key, and every
            // property below follows the same split.
            get { return this.GetPropertyValue<string>("walletLocation"); }
            set { this.SetPropertyValue<string>("walletLocation", value); }
        }

        [ConnectionProperty(Name = s_vCurrentSchema)]
        public string CurrentSchema
        {
            get { return this.GetPropertyValue<string>("currentSchema"); }
            set { this.SetPropertyValue<string>("currentSchema", value); }
        }

        [ConnectionProperty(Name = s_vTnsAdmin)]
        public string TnsAdmin
        {
            get { return this.GetPropertyValue<string>("tnsAdmin"); }
            set { this.SetPropertyValue<string>("tnsAdmin", value); }
        }

        [ConnectionProperty(Name = s_vDataSourcePropertyName)]
        public string DataSource
        {
            get { return this.GetPropertyValue<string>("datasource"); }
            set { this.SetPropertyValue<string>("datasource", value); }
        }

        [ConnectionProperty(Name = s_vDBAPrivilegePropertyName)]
        public string DBAPrivilege
        {
            // PopulateCredentials parses any non-null result as a DBAPrivilege enum name and falls
            // back to DBAPrivilege.None when parsing fails.
            get
            {
                var value = this.GetPropertyValue<string>("dbaPrivilege");

                if (value != null)
                {
                    // Default and None, in any letter case, both collapse to null, so callers see
                    // only a real privilege name. For example, "none" returns null and "SYSDBA"
                    // returns "SYSDBA". With null, PopulateCredentials leaves
                    // DBCredential.DBAPrivilege unset and BuildConnectionString emits no DBA
                    // PRIVILEGE keyword.
                    if (String.Compare(s_vDefaultConnectionRole.ToString(), value, StringComparison.InvariantCultureIgnoreCase) == 0 ||
                        String.Compare(s_vNoneConnectionRole.ToString(), value, StringComparison.InvariantCultureIgnoreCase) == 0)
                    {
                        value = null;
                    }
                }

                return value;
            }
            // The setter stores the raw text, so Default or None stays in the dictionary and only
            // the getter hides it.
            set { this.SetPropertyValue<string>("dbaPrivilege", value); }
        }

        [ConnectionProperty(Name = s_vEnlistPropertyName)]
        public string Enlist
        {
            get { return this.GetPropertyValue<string>("enlist"); }
            set { this.SetPropertyValue<string>("enlist", value); }
        }

        [ConnectionProperty(Name = s_vUserIDPropertyName)]
        public string UserID
        {
            get { return this.GetPropertyValue<string>("userID"); }
            set { this.SetPropertyValue<string>("userID", value); }
        }

        [ConnectionProperty(Name = s_vWdInforPropertyName)]
        public List<int> Password
        {
            get { return this.GetPropertyValue<List<int>>("password"); }
            set { this.SetPropertyValue<List<int>>("password", value); }
        }

        /// <summary>
        /// A null value is skipped by BuildConnectionString, so these nullable numeric and boolean
        /// types let a setting be left out of the built string altogether.
        /// </summary>
        [ConnectionProperty(Name = s_vConnectionLifeTimePropertyName)]
        public int? ConnectionLifeTime
        {
            get { return this.GetPropertyValue<int?>("connectionLifeTime"); }
            set { this.SetPropertyValue<int?>("connectionLifeTime", value); }
        }

        [ConnectionProperty(Name = s_vIncrPoolSizePropertyName)]
        public int? IncrPoolSize
        {
            get { return this.GetPropertyValue<int?>("incrPoolSize"); }
            set { this.SetPropertyValue<int?>("incrPoolSize", value); }
        }

        [ConnectionProperty(Name = s_vDecrPoolSizePropertyName)]
        public int? DecrPoolSize
        {
            get { return this.GetPropertyValue<int?>("decrPoolSize"); }
            set { this.SetPropertyValue<int?>("decrPoolSize", value); }
        }

        [ConnectionProperty(Name = s_vMaxPoolSizePropertyName)]
        public int? MaxPoolSize
        {
            get { return this.GetPropertyValue<int?>("maxPoolSize"); }
            set { this.SetPropertyValue<int?>("maxPoolSize", value); }
        }

        [ConnectionProperty(Name = s_vMinPoolSizePropertyName)]
        public int? MinPoolSize
        {
            get { return this.GetPropertyValue<int?>("minPoolSize"); }
            set { this.SetPropertyValue<int?>("minPoolSize", value); }
        }

        [ConnectionProperty(Name = s_vPersistSecurityInfoPropertyName)]
        public bool? PersistSecurityInfo
        {
            get { return this.GetPropertyValue<bool?>("persistSecurityInfo"); }
            set { this.SetPropertyValue<bool?>("persistSecurityInfo", value); }
        }

        [ConnectionProperty(Name = s_vPoolingPropertyName)]
        public bool? Pooling
        {
            get { return this.GetPropertyValue<bool?>("pooling"); }
            set { this.SetPropertyValue<bool?>("pooling", value); }
        }

        [ConnectionProperty(Name = s_vConnectionTimeoutPropertyName)]
        public int? ConnectionTimeout
        {
            get { return this.GetPropertyValue<int?>("connectionTimeout"); }
            set { this.SetPropertyValue<int?>("connectionTimeout", value); }
        }

        [ConnectionProperty(Name = s_vProxyUserIDPropertyName)]
        public string ProxyUserID
        {
            get { return this.GetPropertyValue<string>("proxyUserID"); }
            set { this.SetPropertyValue<string>("proxyUserID", value); }
        }

        [ConnectionProperty(Name = s_vProxyWdInforPropertyName)]
        public List<int> ProxyPassword
        {
            get { return this.GetPropertyValue<List<int>>("proxyPassword"); }
            set { this.SetPropertyValue<List<int>>("proxyPassword", value); }
        }

        [ConnectionProperty(Name = s_vValidateConnectionPropertyName)]
        public bool? ValidateConnection
        {
            get { return this.GetPropertyValue<bool?>("validateConnection"); }
            set { this.SetPropertyValue<bool?>("validateConnection", value); }
        }

        [ConnectionProperty(Name = s_vStatementCacheSizePropertyName)]
        public int? StatementCacheSize
        {
            get { return this.GetPropertyValue<int?>("statementCacheSize"); }
            set { this.SetPropertyValue<int?>("statementCacheSize", value); }
        }

        [ConnectionProperty(Name = s_vStatementCachePurgePropertyName)]
        public bool? StatementCachePurge
        {
            get { return this.GetPropertyValue<bool?>("statementCachePurge"); }
            set { this.SetPropertyValue<bool?>("statementCachePurge", value); }
        }

        [ConnectionProperty(Name = s_vHAEventsPropertyName)]
        public bool? HAEvents
        {
            get { return this.GetPropertyValue<bool?>("haEvents"); }
            set { this.SetPropertyValue<bool?>("haEvents", value); }
        }

        [ConnectionProperty(Name = s_vLoadBalancingPropertyName)]
        public bool? LoadBalancing
        {
            get { return this.GetPropertyValue<bool?>("loadBalancing"); }
            set { this.SetPropertyValue<bool?>("loadBalancing", value); }
        }

        [ConnectionProperty(Name = s_vMetadataPoolingPropertyName)]
        public bool? MetadataPooling
        {
            get { return this.GetPropertyValue<bool?>("metaDataPooling"); }
            set { this.SetPropertyValue<bool?>("metaDataPooling", value); }
        }

        [ConnectionProperty(Name = s_vContextConnectionPropertyName)]
        public bool? ContextConnection
        {
            get { return this.GetPropertyValue<bool?>("contextConnection"); }
            set { this.SetPropertyValue<bool?>("contextConnection", value); }
        }

        [ConnectionProperty(Name = s_vPromotableTransactionPropertyName)]
        public string PromotableTransaction
        {
            get { return this.GetPropertyValue<string>("promotableTransaction"); }
            set { this.SetPropertyValue<string>("promotableTransaction", value); }
        }

        /// <summary>
        /// The property name is SelfTunning, while its keyword is SELF TUNING and its key is
        /// selfTuning. Only the keyword decides what a built string contains.
        /// </summary>
        [ConnectionProperty(Name = s_vSelfTuningPropertyName)]
        public bool? SelfTunning
        {
            get { return this.GetPropertyValue<bool?>("selfTuning"); }
            set { this.SetPropertyValue<bool?>("selfTuning", value); }
        }

        /// <summary>
        /// This property has no ConnectionProperty attribute, so BuildConnectionString never emits
        /// it. The DefaultValue attribute only annotates the property and does not by itself set
        /// the stored value.
        /// </summary>
        [DefaultValue(OracleProviderConnectionType.EZConnect)]
        internal OracleProviderConnectionType ConnectionType
        {
            get { return this.GetPropertyValue<OracleProviderConnectionType>("connectionType"); }
            set { this.SetPropertyValue<OracleProviderConnectionType>("connectionType", value); }
        }

        /// <summary>
        /// AuthenticationType and ConnectionString also carry no attribute and stay out of a built
        /// string. A non-empty ConnectionString is instead returned unchanged by
        /// BuildConnectionString and makes the storage treat it as user input.
        /// </summary>
        public string AuthenticationType
        {
            get { return this.GetPropertyValue<string>("authenticationType"); }
            set { this.SetPropertyValue<string>("authenticationType", value); }
        }

        public string ConnectionString
        {
            get { return this.GetPropertyValue<string>("connectionString"); }
            set { this.SetPropertyValue<string>("connectionString", value); }
        }

        /// <summary>
        /// Returns true when both sets agree on the fields that identify a connection. If either
        /// side has a connection string, the two strings must match exactly, ordinal and
        /// case-sensitive. Otherwise data sources are compared after trimming, with null read as
        /// empty, and authentication type and user ID must be equal as written. For example, " orcl
        /// " against "orcl" with user HR on both gives true, while "hr" against "HR" gives false.
        /// Passwords are never compared, and a null other gives false.
        /// </summary>
        public bool IsComparableTo(ConnectionProperties other)
        {
            bool isEqual = true;
            if (other != null)
            {
                // Null and empty count the same here, so one null and one empty connection string
                // fall through to the field comparison.
                if (!(string.IsNullOrEmpty(ConnectionString) && string.IsNullOrEmpty(other.ConnectionString)))
                {
                    if (!string.Equals(ConnectionString, other.ConnectionString, StringComparison.Ordinal))
                        isEqual = false;
                }
                else if (((DataSource ?? string.Empty).Trim() != (other.DataSource ?? string.Empty).Trim()) || (AuthenticationType != other.AuthenticationType) || (UserID != other.UserID))
                {
                    isEqual = false;
                }
            }
            else
            {
                isEqual = false;
            }
            return isEqual;
        }

    }

    /// <summary>
    /// Attribute for ConnectionProperty
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Property)]
    public class ConnectionPropertyAttribute : System.Attribute
    {
        /// <summary>
        /// BuildConnectionString adds the property's value under this keyword and also checks it
        /// against the excluded and unsupported lists.
        /// </summary>
        public string Name { get; set; }
    }

    /// <summary>
    /// ConnectionCompleteRequestParameters carries this as ConnectionSummary. Both members are
    /// virtual, so a subclass can supply them.
    /// </summary>
    public class ConnectionBriefInfo : IConnectionBrief
    {
        public virtual string DataSource { get; set; }

        public virtual string UserID { get; set; }
    }
}
