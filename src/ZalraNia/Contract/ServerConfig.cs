/*
 * Keeps one process-wide settings object, created lazily on first access, and exposes it through
 * static accessors. Update merges incoming logging and query settings into that shared object and
 * then raises the logging-change callback. The callback properties are assigned from inside the
 * assembly.
 */
using System;

using ZalraNia.Infrastructure;
using System.Globalization;

namespace ZalraNia.Contract
{
    internal class ServerConfig
    {
        private static Lazy<OracleLangServerSettings> instance = new Lazy<OracleLangServerSettings>(() => new OracleLangServerSettings());

        public static OracleLangServerSettingsValues Instance => instance.Value.OracleLangServerSettingValues;

        public static Action<object, CultureInfo> OnLocaleChange { get; internal set; }

        public static Action<object, LoggingSettings> OnLoggingOptionsChange { get; internal set; }

        public static OracleLangServerSettings LanguageServerSettings => instance.Value;

        /// <summary>
        /// Only logging and query settings are merged; IntelliSense, general and connection
        /// settings are untouched. The callback receives the shared values and the incoming logging
        /// settings, and it is skipped when unset.
        /// </summary>
        public static void Update(OracleLangServerSettings source)
        {
            OracleLangServerSettingsValues targetSetttings = Instance;

            OracleLangServerSettingsValues sourceSetttings = source.OracleLangServerSettingValues;

            targetSetttings.Logging.UpdateSettings(sourceSetttings.Logging);
            targetSetttings.QueryExecutionSettings.UpdateSettings(sourceSetttings.QueryExecutionSettings);
            OnLoggingOptionsChange?.Invoke(Instance, sourceSetttings.Logging);
        }
    }
}
