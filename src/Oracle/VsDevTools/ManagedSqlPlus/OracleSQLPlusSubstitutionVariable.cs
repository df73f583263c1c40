using System;
using System.Collections.Generic;
using System.ComponentModel;
using ZalraNia.Localization;

namespace Oracle.VsDevTools.ManagedSqlPlus
{
    /// <summary>
    /// Holds one substitution variable: its name, its SQL*Plus type name, the .NET type that name
    /// maps to, and its current and default values.
    /// </summary>
    internal class OracleSQLPlusSubstitutionVariable
    {
        static OracleSQLPlusSubstitutionVariable()
        {
            // Item1 is the .NET type that values are checked against, Item2 the default value and
            // Item3 whether user input is mandatory. Keys are upper case, and every lookup
            // uppercases first, so "date" finds DATE. A name not listed here falls back to string,
            // string.Empty and false.
            TypeInformation = new Dictionary<string, Tuple<Type, object, bool>>()
            {
                {"NUMBER",new Tuple<Type,object,bool>(typeof(double),0,false) },
                {"CHAR",  new Tuple<Type,object,bool>(typeof(string),string.Empty,false)},
                {"DATE"   ,new Tuple<Type,object,bool>(typeof(DateTime),default(DateTime),true)},
                {"BINARY_FLOAT",new Tuple<Type,object,bool>(typeof(Single),0.0f,false)},
                {"BINARY_DOUBLE" ,new Tuple<Type,object,bool>(typeof(Single),0.0,false)}
            };
        }

        public OracleSQLPlusSubstitutionVariable()
        {
            m_DataType = typeof(string);
            SQLPlusDataType = "CHAR";
            Type = GetDotNetType(SQLPlusDataType);
            DefaultValue = GetDefaultValue(SQLPlusDataType);
            Value = GetDefaultValue(SQLPlusDataType);
        }

        /// <summary>
        /// Default value of the datatype or user specified.This has to be confirmed.
        /// </summary>
        public object DefaultValue
        {
            get
            {
                return m_DefaultValue;
            }
            set
            {
                Validate(value, Type, SQLPlusDataType);
                m_DefaultValue = value;
                // A new default also becomes the current value.
                Value = value;
            }
        }

        public string Format
        {
            get
            {
                return m_Format;
            }
            set
            {
                m_Format = value;
            }
        }

        public bool Mandatory { get; private set; }

        /// <summary>
        /// User defined variable name or system defined name. 
        /// </summary>
        public string Name { get { return m_VariableName; } set { m_VariableName = value; } }

        /// <summary>
        /// Data type of the value object.
        /// </summary>
        public string SQLPlusDataType
        {
            get
            {
                return m_SQLPlusDataType;
            }
            set
            {
                // The type name is stored upper case. The helpers below get the raw value but
                // uppercase it themselves. A null type name throws here.
                m_SQLPlusDataType = value.ToUpperInvariant();
                // Type is set before the default so that the DefaultValue setter validates against
                // the new type. Setting the default also overwrites Value.
                SetDontNetDataType(value);
                SetDefaultValue(value);
                SetMandatory(value);
            }
        }

        public Type Type
        {
            get
            {
                return m_DataType;
            }
            set
            {
                m_DataType = value;
            }
        }


        /// <summary>
        /// Value of the substitution varible.
        /// </summary>
        public object Value
        {
            get
            {
                return m_Value;
            }
            set
            {
                Validate(value, Type, SQLPlusDataType);
                m_Value = value;
            }
        }

        public int postion { get; set; }

        public bool StoreValue { get; set; }

        internal void SetDefault()
        {
            // A non-null default whose text is empty is replaced by the table default for the
            // type. Going through the DefaultValue setter, this also resets Value. A null default
            // is copied into Value as null.
            if (DefaultValue != null && String.IsNullOrEmpty(DefaultValue.ToString()))
            {
                SetDefaultValue(this.SQLPlusDataType);
                return;
            }

            Value = DefaultValue;
        }

        /// <summary>
        /// Validates inputs supplied.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="type"></param>
        /// <param name="sqlPlusDataType"></param>
        /// <returns></returns>
        internal static Tuple<bool, string> Validate(object value, Type type, string sqlPlusDataType)
        {
            // Item1 is true only when both checks pass. On failure, Item2 joins the two messages
            // with a newline. ValidateFormat always passes with an empty message, so a bad NUMBER
            // gives the type message followed by a trailing newline.
            string messages = string.Empty;
            bool isValueValid = false;
            Tuple<bool, string> dataTypeValidation = ValidateDataType(value, type, sqlPlusDataType);
            Tuple<bool, string> formatValidation = ValidateFormat(value);
            if (dataTypeValidation.Item1 && formatValidation.Item1)
            {
                isValueValid = true;
            }

            if (!isValueValid)
            {
                messages = dataTypeValidation.Item2 + Environment.NewLine + formatValidation.Item2;
            }

            return new Tuple<bool, string>(isValueValid, messages);
        }

        /// <summary>
        /// Gets the default value of value object depending upon supplied data type.
        /// </summary>
        /// <param name="sqlPlusDatatype"></param>
        /// <returns></returns>
        private static object GetDefaultValue(string sqlPlusDatatype)
        {
            string sqlPlusDatatypeUpCase = sqlPlusDatatype.ToUpperInvariant();
            if (TypeInformation.ContainsKey(sqlPlusDatatypeUpCase))
            {
                return TypeInformation[sqlPlusDatatypeUpCase].Item2;
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets Dot net Data type equivalent  to SQLPlus data type.
        /// </summary>
        /// <param name="sqlPlusDatatype"></param>
        /// <returns>If type is not found, sting will be returnedd</returns>
        public static Type GetDotNetType(string sqlPlusDatatype)
        {
            string sqlPlusDatatypeUpCase = sqlPlusDatatype.ToUpperInvariant();

            if (TypeInformation.ContainsKey(sqlPlusDatatypeUpCase))
            {
                return TypeInformation[sqlPlusDatatypeUpCase].Item1;
            }
            else
            {
                return typeof(string);
            }

        }

        /// <summary>
        /// Only DATE is marked mandatory in TypeInformation. Unlisted types give false.
        /// </summary>
        private static bool GetUserInputMandate(string sqlPlusDatatype)
        {
            bool returnValue = false;
            string sqlPlusDatatypeUpCase = sqlPlusDatatype.ToUpperInvariant();

            if (TypeInformation.ContainsKey(sqlPlusDatatypeUpCase))
            {
                returnValue = TypeInformation[sqlPlusDatatypeUpCase].Item3;
            }

            return returnValue;
        }

        private void SetDefaultValue(string value)
        {
            DefaultValue = GetDefaultValue(value);
        }

        private void SetDontNetDataType(string value)
        {
            Type = GetDotNetType(value);
        }

        private void SetMandatory(string value)
        {
            Mandatory = GetUserInputMandate(value);
        }

        /// <summary>
        /// Tries to convert value to corresponding type.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        private static Tuple<bool, string> ValidateDataType(Object value, Type type, string sQLPlusDataType)
        {
            string messages = string.Empty;
            bool isValidDateType = false;
            // Only whether the text converts matters, and the converted value is discarded. For
            // NUMBER, "42" passes and "abc" fails.
            TypeConverter typeConverter = TypeDescriptor.GetConverter(type);

            // A null value, or one whose text is empty, never reaches the conversion, so it is
            // reported as not of the right type.
            if (typeConverter != null && value != null)
            {
                try
                {
                    //In SQLplus when a substition variable with no value is tested for type conversion it always convert it to the supported data type
                    //for me its string to date where a blank string is converted to current date so the below check takes care of that condition to avioid
                    //ill argument execption when no value is sent..
                    if (!String.IsNullOrEmpty(value.ToString()))
                    {
                        typeConverter.ConvertFromString(value.ToString());
                        isValidDateType = true;
                    }
                }
                catch
                {
                    // DO nothing. It messag will be set below using flags.
                }
            }

            // This is also reached after any exception from the converter, since the flag is set
            // only after a conversion succeeds.
            if (!isValidDateType)
            {
                messages = string.Format(
                                          OracleSQLPlusErrorMessages.ACCEPT_COMMAND_INPUT_VALUE_IS_NOT_CORRECT_DATA_TYPE,
                                          value,
                                          sQLPlusDataType);
            }

            return new Tuple<bool, string>(isValidDateType, messages);
        }

        private static Tuple<bool, string> ValidateFormat(object value)
        {
            return new Tuple<bool, string>(true, string.Empty);
        }

        /// <summary>
        /// Throws if Name is null.
        /// </summary>
        internal int Length { get { return Name.Length; } }
        public bool IsTerminatorPresent { get; set; }

        /// <summary>
        /// key = SQLPlusdatatype, value  = Data type , Default value and User input mandate {Time searches for user input.}
        /// </summary>
        private static Dictionary<string, Tuple<Type, object, bool>> TypeInformation;
        private Type m_DataType;
        private object m_DefaultValue;
        private string m_Format;
        private string m_SQLPlusDataType;
        private object m_Value;
        private string m_VariableName;
    }
}
