/*
 * ComputeSpecification ties a computed column to a break column and the list of ComputeFunction
 * entries applied to it. Its setters keep the text as typed for display and a case-processed,
 * unquoted copy for comparisons. SetValues in the compute command uses the normalized pair to
 * replace an existing spec. ComputeFunction stores a function name and label and resolves its
 * FunctionType by matching the name against shortcut patterns.
 */
using System.Collections.Generic;

namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    /// <summary>
    /// Represents a compute specification consisting of
    /// compute functions, a column and a break column/table
    /// </summary>
    internal class ComputeSpecification
    {
        /// <summary>
        /// These backing fields hold the normalized forms that lookups compare, while the Display
        /// properties hold the text as the user typed it.
        /// </summary>
        private string m_BreakColumn;
        private string m_ColumnName;

        //Stores the break column/table
        public string BreakColumn
        {
            get { return m_BreakColumn; }
            set
            {
                // The raw value is captured before normalization, so the compute listing can echo
                // the user's original spelling and quotes.
                BreakDisplayColumn = value;
                string normalizedValue = OracleSQLPlusHelper.ProcessCharacterCase(value);
                normalizedValue = OracleSQLPlusHelper.RemoveQuotesFromStringIfQuoted(normalizedValue);
                m_BreakColumn = normalizedValue;
            }
        }

        //Stores the column. Wild cards as well as short names not supported
        public string ColumnName
        {
            get { return m_ColumnName; }
            set
            {
                DisplayColumn = value;
                string normalizedValue = OracleSQLPlusHelper.ProcessCharacterCase(value);
                normalizedValue = OracleSQLPlusHelper.RemoveQuotesFromStringIfQuoted(normalizedValue);
                m_ColumnName = normalizedValue;
            }
        }

        //Stores the compute functions
        internal List<ComputeFunction> ComputeFunctions { get; set; }
        public string DisplayColumn { get; set; }
        public string BreakDisplayColumn { get; set; }

        public ComputeSpecification()
        {
            // Assigning through the setters also initializes DisplayColumn and BreakDisplayColumn
            // to the same empty value.
            ColumnName = string.Empty;
            BreakColumn = string.Empty;
            ComputeFunctions = new List<ComputeFunction>();
        }

        /// <summary>
        /// The hash uses only the normalized column name, which keeps it consistent with Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return ColumnName.GetHashCode();
        }
        
        /// <summary>
        /// Equality ignores BreakColumn and the functions, so two specs for the same column on
        /// different breaks compare equal here.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (!(obj is ComputeSpecification))
            {
                return false;
            }
            if (((ComputeSpecification)obj).ColumnName == this.ColumnName)
                return true;
            else
                return false;
        }

    }

    /// <summary>
    /// Represents a compute function with a function name and an optional
    /// label text.
    /// </summary>
    internal class ComputeFunction
    {
        /// <summary>
        /// Maps each function type to the shortcut pattern its name must match. The map is filled
        /// once in the static constructor.
        /// </summary>
        private static Dictionary<ComputeFunctionType, string> m_FunctionOrder;
        static ComputeFunction()
        {
            #region m_DisplayOrder
            m_FunctionOrder = new Dictionary<ComputeFunctionType, string>();
            m_FunctionOrder.Add(ComputeFunctionType.AVG, @"avg");
            m_FunctionOrder.Add(ComputeFunctionType.COUNT, @"COU[NT]");
            m_FunctionOrder.Add(ComputeFunctionType.MINIMUM, @"MIN[IMUM]");
            m_FunctionOrder.Add(ComputeFunctionType.MAXIMUM, @"MAX[IMUM]");
            m_FunctionOrder.Add(ComputeFunctionType.NUMBER, @"NUM[BER]");
            m_FunctionOrder.Add(ComputeFunctionType.SUM, @"sum");
            m_FunctionOrder.Add(ComputeFunctionType.STD, @"std");
            m_FunctionOrder.Add(ComputeFunctionType.VARIANCE, @"VAR[IANCE]");
            #endregion
        }

        //Stores the function name
        internal string Name { get; set; }

        //Stores the label text
        private string m_LabelText;

        public string LabelText
        {
            get { return m_LabelText; }
            set 
            {
                // Track display label text
                DisplayLabelText = value;
                // Remove quotes from text
                string normalize = OracleSQLPlusHelper.RemoveQuotesFromStringIfQuoted(value);
                m_LabelText = normalize;
            }
        }
        public string DisplayLabelText { get; set; }

        internal ComputeFunction(string functionName, string labelText)
        {
            Name = functionName;
            // Every entry is tested with no early exit, so if several patterns match, the last one
            // tried wins. If none match, FunctionType keeps the enum's default value.
            foreach (ComputeFunctionType func in m_FunctionOrder.Keys)
            {
                if(OracleSQLPlusHelper.IsMatch(OracleSQLPlusHelper.GenerateShortCutRegex(m_FunctionOrder[func]), functionName))
                    FunctionType = func;
            }
            // The label is set through LabelText so its raw form is also recorded in
            // DisplayLabelText.
            LabelText = labelText;
        }

        /// <summary>
        /// Prints the label before the name. Because the parser uses the function name when no
        /// LABEL is given, an unlabeled sum prints as "sum sum".
        /// </summary>
        public override string ToString()
        {
            return LabelText + " " + Name;
        }

        //Stores the type of the function
        private ComputeFunctionType m_FunctionType;

        public ComputeFunctionType FunctionType
        {
            get { return m_FunctionType; }
            set { m_FunctionType = value; }
        }
    }
}
