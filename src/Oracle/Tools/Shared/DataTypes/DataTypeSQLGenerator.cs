/*
 * Builds the SQL type text for a column type (OracleDataType) or a PL/SQL type (PLSQLDataType),
 * with one pair of overloads for each. Each full overload turns the type enum into a keyword and
 * asks TypeUtilsBase for that keyword's category and flags, then branches on them. Unknown and
 * system types return the keyword. Special and reference types become a schema-qualified
 * user-defined name. Sized types get "(size[ semantics])", numeric types get
 * "(precision[,scale])", and timestamp and interval types fill one of the templates below. The
 * genForDescribe flag picks between quoted names and unquoted names with a "REF OF" prefix.
 */
using System;

using System.Text.RegularExpressions;

using Oracle.Management.Omo;

namespace Oracle.Tools.Shared.DataTypes
{
	public abstract class DataTypeSQLGenerator
	{
        /// <summary>
        /// In these templates %s marks the scale and %w marks the leading precision. The Date
        /// branches replace each marker with a number, or remove it together with its parentheses
        /// when the value is default.
        /// </summary>
        private static readonly	string m_time1 = "TIMESTAMP(%s)";
		private static readonly	string m_time2 = "TIMESTAMP(%s) WITH TIME ZONE";
        private static readonly string m_time3 = "TIMESTAMP(%s) WITH LOCAL TIME ZONE";
		private static readonly	string m_time4 = "INTERVAL YEAR(%w) TO MONTH";
		private static readonly	string m_time5 = "INTERVAL DAY(%w) TO SECOND(%s)";

		/// <summary>
		///  Gets type definition for normal datatype
		/// </summary>
		public static string GetDataTypeStatement(OracleDataType obj, TypeUtilsBase pTypeUtilsInst, bool pThrowException, DatabaseVersion dbVersion, string internalOwnerSchemaName, bool appendSchemaName)
        {
            // Forwards with genForDescribe false, so type names come out quoted and REF gets no
            // "OF".
            return GetDataTypeStatement(obj, pTypeUtilsInst, pThrowException, dbVersion, internalOwnerSchemaName, appendSchemaName, false);
        }  

        public static string GetDataTypeStatement(OracleDataType obj, TypeUtilsBase pTypeUtilsInst, bool pThrowException, DatabaseVersion dbVersion, string schemaName, bool appendSchemaName, bool genForDescribe)
		{
			TypeProperties typeProp;
			string keyWord = UtilsBase.GetDatabaseType(obj.OracleType);
            string retValue = string.Empty;

			// Attributes are looked up by keyword string, not by enum, and every branch below
			// depends on typeProp.Type and its size and precision flags.
			typeProp = pTypeUtilsInst.GetOracleTypeAttributes(keyWord);
			
			if (typeProp.Type == TypeInfo.NotExists)
			{
				return keyWord;
			}

			if (typeProp.Type == TypeInfo.System)
			{
				// Only XMLTYPE on 9i Release 1 gets the "SYS." prefix; every other system type
				// returns its bare keyword.
				if (dbVersion == DatabaseVersion.Ora9iR1 && obj.OracleType == DataBaseType.XMLTYPE)
				{
					keyWord = "SYS." + keyWord;
				}

				return keyWord;
			}

			if (typeProp.Type == TypeInfo.Special || typeProp.Type == TypeInfo.Reference)
			{				
				if (typeProp.Type == TypeInfo.Reference)
				{
					retValue += keyWord + " ";
					// Describe output reads "REF OF " followed by the qualified name; normal
					// output reads "REF " followed by the name.
					if (genForDescribe)
					{
						retValue += "OF ";
					}
				}
				
				// Describe mode passes the schema and type names unquoted, and normal mode wraps
				// each in AddQuotes. An empty TypeSchema is passed as an empty string either way,
				// and the result keeps a trailing space.
				if (genForDescribe)
				{
					retValue += UtilsBase.GetQualifiedName(schemaName, obj.TypeSchema.Length == 0 ? string.Empty : obj.TypeSchema, obj.UserDefinedType, pThrowException, appendSchemaName, true, null, false, true) + " ";
				}
				else
				{
					retValue += UtilsBase.GetQualifiedName(schemaName, obj.TypeSchema.Length == 0 ? string.Empty : UtilsBase.AddQuotes(obj.TypeSchema), UtilsBase.AddQuotes(obj.UserDefinedType), pThrowException, appendSchemaName, true, null, false, true) + " ";
				}

				return retValue;
			}
			else 
			{
				if (!typeProp.SizeType && !typeProp.PrecisionType)
				{
					return keyWord;
				}
				else
				{
					if (typeProp.SizeType)
					{
						if (obj.SizeChanged)
						{
							// For keyword K with a changed size of 20, this gives "K(20)". An
							// unchanged size returns the bare keyword.
							retValue = keyWord + "(" + obj.Size.ToString();						

							// Length semantics are only written for character types whose
							// semantics are not Default, and only on versions after 8i. The
							// upper-cased word goes before ")", as in "K(20 X)".
							if (typeProp.Type == TypeInfo.Character && obj.LengthSemantics != LengthSemantics.Default)
							{
								if (dbVersion > Oracle.Management.Omo.DatabaseVersion.Ora8i)
								{
									string tempKeyLen = UtilsBase.GetLengthSemantics(obj.LengthSemantics);
									// A semantics string that is empty or whitespace is rejected
									// with OmoException rather than emitted as "K(20 )".
									if (tempKeyLen != null && tempKeyLen.Trim().Length == 0)
									{
										throw new OmoException(-1452, null);
									}

									retValue = retValue + " " + tempKeyLen.ToUpper();
								}
							}

							retValue += ")";
						}
						else
						{
							retValue = keyWord;
						}

						return retValue;
					}

					if (typeProp.PrecisionType && typeProp.Type != TypeInfo.Date)
					{
						// Precision 10 with scale 2 gives "K(10,2)", and precision 10 with default
						// scale gives "K(10)". A default precision gives the bare keyword even
						// when a scale is set.
						if (!obj.IsDefaultPrecision)
						{
							retValue = keyWord + "(" + obj.Precision.ToString();

							if (!obj.IsDefaultScale)
							{
								retValue = retValue + "," + obj.Scale.ToString();
							}

							retValue += ")";
						}
						else
						{
							retValue = keyWord;
						}

						return retValue;
					}

                    if (typeProp.PrecisionType && typeProp.Type == TypeInfo.Date)
					{
						switch (obj.OracleType)
						{
							case DataBaseType.TIMESTAMP:
								retValue = m_time1;
								break;

							case DataBaseType.TIMESTAMP_WITH_TIME_ZONE:
								retValue = m_time2;
								break;

							case DataBaseType.TIMESTAMP_WITH_LOCAL_TIME_ZONE:
								retValue = m_time3;
								break;

							case DataBaseType.INTERVAL_YEAR_TO_MONTH:
								retValue = m_time4;
								break;

							case DataBaseType.INTERVAL_DAY_TO_SECOND:
								retValue = m_time5;
								break;

							default:
								retValue = keyWord;
								break;
						}

						// Scale is filled before precision. Example: INTERVAL_DAY_TO_SECOND with
						// scale 3 and default precision becomes "INTERVAL DAY(%w) TO SECOND(3)"
						// and then "INTERVAL DAY TO SECOND(3)". The TIMESTAMP templates have no
						// %w, so the precision step leaves them unchanged, and the keyword from
						// the default case has no markers at all.
						if (!obj.IsDefaultScale)
						{
							retValue = Regex.Replace(retValue, "\\%s", obj.Scale.ToString());
						}
						else
						{
							retValue = Regex.Replace(retValue, "\\(\\%s\\)",string.Empty);
						}

						if (!obj.IsDefaultPrecision)
						{
							retValue = Regex.Replace(retValue, "\\%w", obj.Precision.ToString());
						}
						else
						{
							retValue = Regex.Replace(retValue, "\\(\\%w\\)",string.Empty);
						}

						return retValue;
					}
				}
			}

			return string.Empty;
		}

		/// <summary>
		/// Gets type definition for plsql datatype
		/// </summary>
		public static string GetDataTypeStatement(PLSQLDataType obj, TypeUtilsBase pTypeUtilsInst, bool pThrowException, bool pGenParamType, DatabaseVersion dbVersion, string InternalOwnerSchemaName, bool appendSchemaName)
		{
            // Forwards with genForDescribe false and the default isSysSchema and appendObjectName
            // values.
            return GetDataTypeStatement(obj, pTypeUtilsInst, pThrowException, pGenParamType, dbVersion, InternalOwnerSchemaName, appendSchemaName, false, false);
		}

        public static string GetDataTypeStatement(PLSQLDataType obj, TypeUtilsBase pTypeUtilsInst, bool pThrowException, bool pGenParamType, DatabaseVersion dbVersion, string schemaName, bool appendSchemaName, bool genForDescribe, bool isSysSchema = false, bool appendObjectName = true)
		{
			// An opaque XML type returns its stored CustomType text unchanged, before any
			// attribute lookup.
			if (PLSQLType.OpaqueXMLType == obj.PLSQLType)
			{
				return obj.CustomType;
			}

			TypeProperties typeProp;
			string keyWord = UtilsBase.GetPLSQLType(obj.PLSQLType);
			string retValue = string.Empty;

			typeProp = pTypeUtilsInst.GetPLSQLTypeAttributes(keyWord);

			if (typeProp.Type == TypeInfo.NotExists)
			{
				return keyWord;
			}

			if (typeProp.Type == TypeInfo.System)
			{
				// Mirrors the column overload, where only OpaqueType on 9i Release 1 is prefixed
				// with "SYS.".
				if (dbVersion == DatabaseVersion.Ora9iR1 && obj.PLSQLType == PLSQLType.OpaqueType)
				{
					keyWord = "SYS." + keyWord;
				}

				return keyWord;
			}

			if (typeProp.Type == TypeInfo.Special || typeProp.Type == TypeInfo.Reference)
			{
				if (typeProp.Type == TypeInfo.Reference)
				{
					retValue += keyWord + " ";
					if (genForDescribe)
					{
						retValue += "OF ";
					}
				}

				// A type declared in a package is written as package then "." then type. Unlike
				// the plain branch below, this text gets no trailing space.
				if (obj.UDTPackageName != null && obj.UDTPackageName.Length != 0)
				{
					if (genForDescribe)
					{ 
						// Only describe mode forwards isSysSchema and appendObjectName. The dot is
						// added only when the accumulated text, including any REF prefix, is
						// non-empty.
						retValue += UtilsBase.GetQualifiedName(schemaName, obj.TypeSchema.Length == 0 ? string.Empty : obj.TypeSchema, obj.UDTPackageName, pThrowException, appendSchemaName, true, null, isSysSchema, appendObjectName);

                        if (!string.IsNullOrEmpty(retValue))
                        {
                            retValue += ".";
                        }
                    }
					else
					{
						retValue += UtilsBase.GetQualifiedName(schemaName, obj.TypeSchema.Length == 0 ? string.Empty : UtilsBase.AddQuotes(obj.TypeSchema), UtilsBase.AddQuotes(obj.UDTPackageName), pThrowException, appendSchemaName, true, null, false, true) + ".";
					}

					// When the package name is present but UserDefinedType is empty, the result
					// ends with the dot.
					if (obj.UserDefinedType != null && obj.UserDefinedType.Length != 0)
					{
						if (genForDescribe)
						{
							retValue += obj.UserDefinedType;
						}
						else
						{
							retValue += UtilsBase.AddQuotes(obj.UserDefinedType);
						}
					}
				}
				else
				{
					if (genForDescribe)
					{
						retValue += UtilsBase.GetQualifiedName(schemaName, obj.TypeSchema.Length == 0 ? string.Empty : obj.TypeSchema, obj.UserDefinedType, pThrowException, appendSchemaName, true, null, isSysSchema, appendObjectName) + " ";
					}
					else
					{
						retValue += UtilsBase.GetQualifiedName(schemaName, obj.TypeSchema.Length == 0 ? string.Empty : UtilsBase.AddQuotes(obj.TypeSchema), UtilsBase.AddQuotes(obj.UserDefinedType), pThrowException, appendSchemaName, true, null, false, true) + " ";
					}
				}

				return retValue;
			}
			else
			{
				// When pGenParamType is set, sized and numeric types drop their size, precision
				// and scale and return only the keyword.
				if ((!typeProp.SizeType && !typeProp.PrecisionType) | pGenParamType)
				{
					return keyWord;
				}

				if (typeProp.SizeType)
				{
					if (obj.SizeChanged)
					{
						retValue = keyWord + "(" + obj.Size.ToString();						

						if (typeProp.Type == TypeInfo.Character && obj.LengthSemantics != LengthSemantics.Default)
						{
							if (dbVersion > Oracle.Management.Omo.DatabaseVersion.Ora8i)
							{
								string tempKeyLen = UtilsBase.GetLengthSemantics(obj.LengthSemantics);
								if (tempKeyLen != null && tempKeyLen.Trim().Length == 0)
								{
									throw new OmoException(-1452, null);
								}
	
								retValue = retValue + " " + tempKeyLen.ToUpper();
							}
						}

						retValue += ")";
					}
					else
					{
						retValue = keyWord;
					}

					return retValue;
				}

				if (typeProp.PrecisionType && typeProp.Type != TypeInfo.Date)
				{
					if (!obj.IsDefaultPrecision)
					{
						retValue = keyWord + "(" + obj.Precision.ToString();

						if (!obj.IsDefaultScale)
						{
							retValue = retValue + "," + obj.Scale.ToString();
						}

						retValue += ")";
					}
					else
					{
						retValue = keyWord;
					}

					return retValue;
				}

				// Same template filling as for columns, keyed on PLSQLType values instead of
				// DataBaseType.
				if (typeProp.PrecisionType && typeProp.Type == TypeInfo.Date)
				{
					switch (obj.PLSQLType)
					{
						case PLSQLType.Timestamp:
							retValue = m_time1;
							break;

						case PLSQLType.TimestampTimeZone:
							retValue = m_time2;
							break;

						case PLSQLType.TimestampLocalTimeZone:
							retValue = m_time3;
							break;

						case PLSQLType.IntervalYearToMonth:
							retValue = m_time4;
							break;

						case PLSQLType.IntervalDayToSec:
							retValue = m_time5;
							break;

						default:
							retValue = keyWord;
							break;
					}

					if (!obj.IsDefaultScale)
					{
						retValue = Regex.Replace(retValue, "\\%s", obj.Scale.ToString());
					}
					else
					{
						retValue = Regex.Replace(retValue, "\\(\\%s\\)",string.Empty);
					}

					if (!obj.IsDefaultPrecision)
					{
						retValue = Regex.Replace(retValue, "\\%w", obj.Precision.ToString());
					}
					else
					{
						retValue = Regex.Replace(retValue, "\\(\\%w\\)",string.Empty);
					}

					return retValue;
				}

				return string.Empty;
			}
		}
		
	}
}
