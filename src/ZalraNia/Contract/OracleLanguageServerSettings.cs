/*
 * Defines the settings tree bound from JSON under the oracledevtools key. The root object creates
 * a defaulted values object the first time it is read. That values object groups the query,
 * IntelliSense, logging, general and connection settings. Query settings nest result-set and
 * unsupported-command settings. Each of these supports Clone, which deep-copies, and an update
 * method, which copies fields from another instance into the existing object.
 */
using ZalraNia.Infrastructure;
using System;

namespace ZalraNia.Contract
{
    using System;
    using Newtonsoft.Json;

    

using ZalraNia.Services;


using System.Data.Common;




using Newtonsoft.Json.Linq;


    public class OracleLangServerSettings
    {
        [JsonProperty("oracledevtools")]
        public OracleLangServerSettingsValues OracleLangServerSettingValues
        {
            // A value that was never set or was set to null is replaced by a freshly defaulted one
            // on read, so readers never get null here.
            get
            {
                if (oracleLangServerSetttings == null)
                {
                    oracleLangServerSetttings = new OracleLangServerSettingsValues(true);
                }
                return oracleLangServerSetttings;
            }

            set
            {
                oracleLangServerSetttings = value;
            }
        }

        private OracleLangServerSettingsValues oracleLangServerSetttings;

    }

    public class OracleLangServerSettingsValues : IOracleLangServerSettingsValues
    {
        /// <summary>
        /// Passing false leaves all five sub-settings null, for example for a target that JSON
        /// deserialization fills in. True builds each one with its own defaults.
        /// </summary>
        public OracleLangServerSettingsValues(bool createDefaults = true)
        {
            if (createDefaults)
            {
                Intellisense = new IntelliSenseSettings();
                QueryExecutionSettings = new QueryExecutionSettings();
                Logging = new LoggingSettings();
                General = new GeneralSettings();
                Connection = new ConnectionSettings();
            }
        }

        #region IOracleSQLLanguageServerSettings Members
        [JsonProperty("query")]
        public QueryExecutionSettings QueryExecutionSettings { get; set; }

        [JsonProperty("intellisense")]
        public IntelliSenseSettings Intellisense { get; set; }

        [JsonProperty("logging")]
        public LoggingSettings Logging { get; set; }

        /// <summary>
        /// General has no JsonProperty attribute, so Json.NET binds it by the property name itself.
        /// </summary>
        public GeneralSettings General { get; set; }

        [JsonProperty("connectionConfiguration")]
        public ConnectionSettings Connection { get; set; }

        #endregion
    }
    public class QueryUnsupportedCommandsSettings : ICloneable
    {
        [JsonProperty("showWarning")]
        public bool ShowWarning { get; set; }

        /// <summary>
        /// Returns an independent copy of the single flag.
        /// </summary>
        public object Clone()
        {
            return new QueryUnsupportedCommandsSettings()
            {
                ShowWarning = this.ShowWarning
            };
        }

        internal void UpdateSettings(QueryUnsupportedCommandsSettings settings)
        {
            ShowWarning = settings.ShowWarning;
        }
    }
    public class QueryResultSetSettings : ICloneable
    {
        [JsonProperty("maxRows")]
        public int MaxRows { get; set; }

        [JsonProperty("pageSize")]
        public int PageSize { get; set; }

        public object Clone()
        {
            return new QueryResultSetSettings()
            {
                MaxRows = MaxRows,
                PageSize = PageSize
            };
        }

        /// <summary>
        /// Copies both the page size and the row limit from the given settings.
        /// </summary>
        internal void UpdateSetting(QueryResultSetSettings settings)
        {
            PageSize = settings.PageSize;

            MaxRows = settings.MaxRows;
        }
    }
    public class QueryExecutionSettings : ICloneable
    {
        /// <summary>
        /// MaxFetchSize has no JSON name and is not copied by UpdateSettings or Clone. A clone
        /// therefore gets the 4000 default, not the source's value.
        /// </summary>
        public int MaxFetchSize { get; set; } = 4000;

        public void UpdateSettings(QueryExecutionSettings newSettings)
        {
            Echo = newSettings.Echo;

            AutoCommit = newSettings.AutoCommit;

            ServerOutput = newSettings.ServerOutput;

            // The result-set and unsupported-command objects are assigned by reference, so after
            // the update the target shares them with newSettings. Clone copies them instead.
            ResultSetSettings = newSettings.ResultSetSettings;

            UnsupportedCommands = newSettings.UnsupportedCommands;
        }

        /// <summary>
        /// Nested settings are cloned through their own Clone. A null nested object stays null
        /// because of the ?. operator.
        /// </summary>
        public object Clone()
        {
            return new QueryExecutionSettings()
            {
                Echo = this.Echo,

                AutoCommit = this.AutoCommit,

                ServerOutput = this.ServerOutput,

                ResultSetSettings = (QueryResultSetSettings)this.ResultSetSettings?.Clone(),

                UnsupportedCommands = (QueryUnsupportedCommandsSettings)this.UnsupportedCommands?.Clone()
            };
        }

        [JsonProperty("autoCommit")]
        public bool AutoCommit { get; set; }

        [JsonProperty("echo")]
        public bool Echo { get; internal set; }

        [JsonProperty("serverOutput")]
        public bool ServerOutput { get; set; }

        [JsonProperty("resultSet")]
        public QueryResultSetSettings ResultSetSettings { get; set; }

        [JsonProperty("unsupportedSqlplusCommands")]
        public QueryUnsupportedCommandsSettings UnsupportedCommands { get; set; }
    }
    public class LoggingSettings
    {
        public bool Enable { get; set; }
        /// <summary>
        /// LogFile defaults to ZalraNia.log and is not copied by UpdateSettings.
        /// </summary>
        public string LogFile { get; set; } = "ZalraNia.log";
        public LogLevel Level { get; set; }
        /// <summary>
        /// Only Enable and Level are copied; LogFile keeps its value.
        /// </summary>
        internal void UpdateSettings(LoggingSettings settings)
        {
            Enable = settings.Enable;
            Level = settings.Level;
        }
    }
}
