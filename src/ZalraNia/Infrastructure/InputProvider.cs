/*
 * Turns command-line arguments into server settings. A static table maps each lower-cased
 * parameter name to a lambda that parses the following argument and writes it into a settings
 * object. SetArgs walks the arguments and applies every match to ServerConfig.Instance. Matching
 * ignores case, unknown arguments are skipped, and a value that fails to parse raises a
 * MeltaRaLangServerException.
 */
namespace ZalraNia.Infrastructure
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using Contract;

    /// <summary>
    /// Stores config object and provider input for bootstrapping the server
    /// </summary>
    internal class InputProvider : IInputProvider
    {
        private const string Enable_Logging_ParameterName = "-EnableLogging";
        private const string Locale_ParameterName = "-Locale";
        private const string LogLevel_ParameterName = "-LogLevel";
        private const string LogFile_ParameterName = "-LogFile";

        /// <summary>
        /// Whether the server waits for a debugger to attach
        /// </summary>
        internal static bool IsDebug { get; set; }

        /// <summary>
        /// List of command-line parameters and a lambda for parsing 
        /// </summary>
        private static Dictionary<string, Action<IOracleLangServerSettingsValues, string>> argsNames;

        /// <summary>
        /// Keys are stored lower-cased so that SetArgs, which lower-cases each argument, matches
        /// "-LOGLEVEL" and "-loglevel" alike.
        /// </summary>
        static InputProvider()
        {
            // Initializing the static dictionary with items
            argsNames = new Dictionary<string, Action<IOracleLangServerSettingsValues, string>>
            {
             {
                    Enable_Logging_ParameterName.ToLowerInvariant(),
                    (IOracleLangServerSettingsValues instance, string input) => {
                        bool output;
                        // bool.TryParse accepts only true or false, in any letter case; any other
                        // text, such as "1", fails and raises the exception with an empty original
                        // message.
                        if (bool.TryParse(input, out output))
                        {
                            instance.Logging.Enable = output;
                        }
                        else
                        {
                            throw new MeltaRaLangServerException(string.Empty, "Incorrect parameter -EnableLogging " + input);
                        }
                    }
                },
            {
                    Locale_ParameterName.ToLowerInvariant(),
                    (IOracleLangServerSettingsValues instance, string input) => {
                        try
                        {
                            instance.General.Culture = new CultureInfo(input); 
                        }
                        catch (Exception e)
                        {
                            // Every failure is logged first. Only unknown culture names and null
                            // input are rewrapped with the original message; any other exception
                            // is rethrown unchanged.
                            Logger.Log(e);

                            if (e is CultureNotFoundException || e is ArgumentNullException)
                            {
                                throw new MeltaRaLangServerException(e.Message, "Incorrect parameter -Locale " + input);
                            }

                            throw;
                        }
                    }
                },
            {
                    LogLevel_ParameterName.ToLowerInvariant(),
                    (IOracleLangServerSettingsValues instance, string input) => {
                        LogLevel outputLevel;
                        // Enum names match regardless of case, so a member name written in lower
                        // case still sets the level.
                        if (System.Enum.TryParse<LogLevel>(input, ignoreCase: true, out outputLevel))
                        {
                            instance.Logging.Level = outputLevel;
                        }
                        else
                        {
                            throw new MeltaRaLangServerException(string.Empty, "Incorrect parameter -LogLevel "+input);
                        }
                    }
                },
           {
                    LogFile_ParameterName.ToLowerInvariant(),
                    (IOracleLangServerSettingsValues instance, string input) => instance.Logging.LogFile = input
                }
            };
        }

        internal static void SetArgs(string[] args)
        {
            // fill the dictionary with the values passed in the input stream.
            // and run the Lambda function against each pair of input
            if ((args != null) && args.Length > 0)
            for (int i = 0; i < args.Length; i++)
            {
                string key = args[i].ToLowerInvariant();

                // A known key needs a following argument, so a key in the last position is
                // ignored. The next argument is always taken as the value, so {"-LogFile",
                // "-Locale", "x"} sets the log file to "-Locale" and then skips "x" as unknown.
                if (argsNames.ContainsKey(key) && i + 1 < args.Length)
                {
                    string value = args[i + 1];
                    argsNames[key.ToLowerInvariant()](ServerConfig.Instance, value);
                    // Consumes the value so it is not looked up as a key; with {"-LogFile",
                    // "a.txt"} the loop ends after one match.
                    i++; // skip the next value
                }
            }
        }
    }         
}
