using System;
using System.Collections.Generic;

namespace Oracle.VsDevTools.ManagedSqlPlus
{
    /// <summary>
    /// A class which holds a command description.
    /// </summary>
    internal class OracleSQLPlusCommandDescription
    {
        /// <summary>
        /// Options starts empty and ArgumentsRequired starts true, so a new description can be
        /// read, for example by IsIntegerCommand, before anything is assigned.
        /// </summary>
        public OracleSQLPlusCommandDescription()
        {
            Options = new List<OracleSQLPlusCommandOption>();
            ArgumentsRequired = true;
        }

        /// <summary>
        /// Gets or Sets the commmand name.
        /// </summary>
        public string Name { get; set; }

        // Get the first part of the command name
        internal string GetName()
        {
            // SET SUFFIX would return 'SET'
            string commandName = OracleSQLPlusHelper.Split(this.Name)[0].ToLowerInvariant();

            // if it is a SET command, then it will be SET SUFFIX we want to return SUFFIX as command name.
            if (commandName.Equals("SET", StringComparison.OrdinalIgnoreCase))
            {
                // Name must hold a word after SET here, because index 1 is read without a length
                // check; the result is lower-case either way.
                commandName = OracleSQLPlusHelper.Split(this.Name)[1].ToLowerInvariant();
            }

            return commandName;
        }

        /// <summary>
        /// Gets or Sets the regular expression.
        /// </summary>
        public string Regex { get; set; }

        /// <summary>
        /// Gets or Sets a list of options for this command.
        /// </summary>
        public List<OracleSQLPlusCommandOption> Options { get; set; }

        /// <summary>
        /// Gets or Sets the usage string to describe this command.
        /// </summary>
        public string Usage { get; set; }

        public bool ArgumentsRequired { get; set; }

        /// <summary>
        /// True only when there is exactly one option and every one of its possibilities has type
        /// INTEGER. A single option with no possibilities also gives true; zero or several options
        /// give false.
        /// </summary>
        public bool IsIntegerCommand
        {
            get
            {
                bool result = false;
                if (this.Options.Count == 1)
                {
                    result = true;

                    foreach (OracleSQLPlusCommandOptionPossibleValue option in this.Options[0].Possibilities)
                    {
                        if (option.Type == OracleSQLPlusOptionType.INTEGER)
                        {
                            result = true;
                        }
                        else
                        {
                            result = false;
                        }

                        if (!result)
                        {
                            break;
                        }
                    }
                }

                return result;
            }
        }
    }
}
