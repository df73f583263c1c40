using System.Collections.Generic;

namespace Oracle.VsDevTools.ManagedSqlPlus
{
    /// <summary>
    /// Describes an options available in a given command.
    /// </summary>
    internal class OracleSQLPlusCommandOption
    {
        public CommandParsingErrorDelegate CommandParsingErrorHandler;
        /// <summary>
        /// Starts empty. Assigning null through Possibilities makes IsBoolean and ToString throw,
        /// since both enumerate the list directly.
        /// </summary>
        private List<OracleSQLPlusCommandOptionPossibleValue> possibilities = new List<OracleSQLPlusCommandOptionPossibleValue>();

        public OracleSQLPlusCommandOption()
        {
        }

        /// <summary>
        /// Gets or Sets a list of possible values for this option.
        /// </summary>
        internal List<OracleSQLPlusCommandOptionPossibleValue> Possibilities
        {
            get
            {
                return this.possibilities;
            }

            set
            {
                this.possibilities = value;
            }
        }

        /// <summary>
        /// Gets or Sets whether this option is mandatory
        /// </summary>
        public bool Mandatory { get; set; }

        /// <summary>
        /// True only when at least one possibility exists and all of them are flagged IsBoolean; an
        /// empty list gives false, unlike IsIntegerCommand.
        /// </summary>
        public bool IsBoolean
        {
            get
            {
                bool result = false;

                foreach (OracleSQLPlusCommandOptionPossibleValue possibility in possibilities)
                {
                    if (possibility.IsBoolean)
                    {
                        result = true;
                    }
                    else
                    {
                        result = false;
                        break;
                    }
                }

                return result;
            }
        }

        public OracleSQLPlusCommandOptionPossibleValue DefaultValue { get; set; }

        /// <summary>
        /// The label of this option. Blank if there is no label.
        /// </summary>
        internal string Label { get; set; }

        public bool IsLabelOption { get; set; }

        public bool ArgumentMandatory { get; set; }

        /// <summary>
        /// Returns the string represenation of the Option enclosed within a bracket.
        /// </summary>
        /// <returns>Stringified representation of this option.</returns>
        public override string ToString()
        {
            // With Label SIZE and values ON and OFF this gives "SIZE:  ( ON  OFF   )"; without a
            // label it starts at " ( ". A null Value adds only the two spaces.
            string value = string.Empty;

            if (!string.IsNullOrEmpty(Label))
            {
                value = Label + ": ";
            }

            value += " ( ";

            foreach (var item in Possibilities)
            {
                value += item.Value + "  ";
            }

            value += " )";
            return value;
        }

        public bool Positional { get; set; }

        public bool AllowAlphanumericAndSpace { get; set; }

        public string MissingOptionMessage { get; set; }

        public bool RetainEnclosingQuotation { get; set; }
    }
}
