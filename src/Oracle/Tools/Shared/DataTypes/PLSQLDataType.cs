using System;
using System.Data;

using Oracle.Management.Omo;

namespace Oracle.Tools.Shared.DataTypes
{
	public class PLSQLDataType : DataTypeBase
	{
		private	string m_udtPkgName;
		private PLSQLType m_plsqlType;
		private	string m_customType;

		private readonly string UNDEFINED = UtilsBase.GetPLSQLType(PLSQLType.Undefined);
		private readonly string PLSQLBOOLEAN = "PL/SQL BOOLEAN";

        private static string[] UserDefinedDataType = 
        {
            "PL/SQL RECORD", "PL/SQL TABLE", "VARRAY", "TABLE", "TIME", "TIME WITH TIME ZONE",
            "NESTED TABLE", "VARAYING ARRAY", "OBJECT", "REF CURSOR", "UNDEFINED", "OPAQUE TYPE",
            "OPAQUE/XMLTYPE"
        }; 
        
        protected override void SetPrecisionScaleDefaults(bool setPrecisionDef, bool setScaleDef)
		{
            switch (m_plsqlType)
            {
                case PLSQLType.IntervalDayToSec:
                case PLSQLType.IntervalYearToMonth:
                case PLSQLType.TimestampLocalTimeZone:
                case PLSQLType.TimestampTimeZone:
                case PLSQLType.Timestamp:
					if (setPrecisionDef)
					{
						m_precision = 2;
					}

					if (setScaleDef)
					{
						m_scale = 6;
					}

                    break;

                case PLSQLType.Number:
                    if (setPrecisionDef)
                    {
                        m_precision = 38;
                    }

                    if (setScaleDef)
                    {
                        m_scale = 0;
                    }

                    break;  
            }
		}

		private void SetDBType()
		{           
			int dbType = UtilsBase.GetDbTypeIndex(m_plsqlType);

			if (dbType != -99)
			{
				m_dbType = (DbType)dbType;
			}
			else
			{
				throw new OmoException(-1452, null);
			}
		}

		public override bool Equals(object obj) 
		{
			PLSQLDataType other = (PLSQLDataType)obj;

			if (m_plsqlType == other.PLSQLType 
				&& m_udtPkgName == other.UDTPackageName
				&& m_customType == other.CustomType
				&& Equals(other))
			{
				return true;
			}

			return false;
        }

		public object Clone()
		{
			PLSQLDataType obj = new PLSQLDataType(m_preserveCase);

            obj.m_plsqlType = m_plsqlType;
            obj.m_udtPkgName = m_udtPkgName;
            obj.m_customType = m_customType;

			CopyBaseData(obj);

			return obj;
		}

		public override int GetHashCode()
		{
			return (ToString() + m_createTime.Ticks.ToString()).GetHashCode();
		}

		public PLSQLDataType(bool preserveCase) : base(preserveCase, true)
		{
			Array.Sort(UserDefinedDataType);
			m_createTime = System.DateTime.Now;

			Init();
		}

		internal override void Init()
		{
			m_udtPkgName = string.Empty;
			m_plsqlType = PLSQLType.Number;
			m_customType = string.Empty;
			base.Init();		
		}

		internal override void ReInitialize()
		{
			base.ReInitialize();
		}

        #region SetParameterDatatype
        public void SetParameterDataType(TypeUtilsBase typeUtilsInst, object pDataType, object pPLSType, object pTypeName, object pTypeSubName, object pTypeOwner)
		{
			SetParameterDataType(typeUtilsInst, pDataType, pPLSType, pTypeName, pTypeSubName, pTypeOwner, false);
		}

		/// <summary>
		/// Set Data Type attributes from Oracle for paramType
		/// </summary>
		public void SetParameterDataType(TypeUtilsBase typeUtilsInst, object pDataType, object pPLSType, object pTypeName, object pTypeSubName, object pTypeOwner, bool setForDescribe)
		{
			string	tempTypeName = string.Empty;
			string	localPLSType = string.Empty;
			string	tempTypeSubName = string.Empty;
            bool nullTypeName = false;

			if (pTypeSubName is System.DBNull)
			{
				if (pTypeName is System.DBNull)
				{
					nullTypeName = true;
				}
                else
                {
				    tempTypeSubName = (string)pTypeName;
                }
			}
			else
			{
				tempTypeSubName = (string)pTypeSubName;
				if (!(pTypeName is System.DBNull))
				{
					m_udtPkgName = (string)pTypeName;
				}
			}

			if (pDataType is System.DBNull)
			{
				throw new OmoException(-1452, null);
			}

			string	localParamType;
			TypeProperties typeProp;
			localParamType = (string)pDataType;

			typeProp = typeUtilsInst.GetPLSQLTypeAttributes(localParamType);
						
			if (typeProp.Type == TypeInfo.NotExists)
			{
				if (localParamType.Trim().ToUpper() == PLSQLBOOLEAN) 
				{
					// Data Type == "PL/SQL BOOLEAN"
					if (!(pPLSType is System.DBNull))
					{
						localPLSType = (string)pPLSType;
					}
					else
					{
						localPLSType = "BOOLEAN";
					}
	
					SetDataTypeAttributes(typeUtilsInst, localPLSType, tempTypeName, false);
				}
                else // For custom datatypes (PKGname.TypeName), the datatype would be part of the text of the custom dataType
                    //								 parts, either as a PackageName or a TypeName. Hence we would find the custom 
                    //								 datatype in the string as the tempTypeName is set to be PackageName/TypeName
                    //								 and the localParamtype is set to be the PackageName/TypeName/SubtypeName (if present)
                    //								 If CustomDatatype has appeared in one of these, find that name and use it.
                    if (Array.BinarySearch(UserDefinedDataType, localParamType.Trim().ToUpper()) >= 0)
				{
					if (nullTypeName == true)
					{
						if (UtilsBase.GetPLSQLType(localParamType) != PLSQLType.NotExists)
						{
							localPLSType = localParamType;
						}
						else
						{
							localPLSType = UNDEFINED;
						}
					}
					else
					{
						localPLSType = tempTypeSubName;
					}

					SetDataTypeAttributes(typeUtilsInst, localPLSType, tempTypeName, false);
				}
				else
				{
					throw new OmoException(-1452, null);
				}
			}
			else
			{
				switch (typeProp.Type)
				{
					case TypeInfo.Character:
					case TypeInfo.Numeric:
                    {
                        //special case of Boolean - describe will give us boolean but we don't want it
                        // to be treated as a base type
                        if (!(pPLSType is System.DBNull) && !setForDescribe)
                        {
                            localPLSType = (string)pPLSType;
                        }
                        else // Mandatory LanguangeType only for native data types
                        {
                            localPLSType = localParamType;
                        }
                    }
						break;

				case TypeInfo.Reference:
					if (nullTypeName == true)
					{
						localPLSType = localParamType;
					}
					else
					{
						localPLSType = tempTypeSubName;
						tempTypeName = localParamType;
					}
						break;

					case TypeInfo.Special:
						if (nullTypeName == true)
						{
							localPLSType = localParamType;
						}
						else
						{
							localPLSType = tempTypeSubName;
						}
						break;

					case TypeInfo.System:
						localPLSType = localParamType;
						break;

					default:
						localPLSType = localParamType;
						break;
				}

				SetDataTypeAttributes(typeUtilsInst, localPLSType, tempTypeName, false);
			}
            if (!(pTypeOwner is DBNull))
            {
                m_typeSchema = (string)pTypeOwner;
            }

        }
        #endregion SetParameterDatatype

        public void SetDataTypeAttributes(TypeUtilsBase pTypeUtils, object paramTypeName, object paramTypeModifier, bool pTypeNameisMod)
		{
			object typeTemp = paramTypeName;
            m_userDefinedType = string.Empty;

			if (!(typeTemp is System.DBNull) && typeTemp != null && ((string)typeTemp).Length != 0)
			{
				string keyWord = UtilsBase.RemoveSpaceBrackets((string)typeTemp);
				PLSQLType tempType = UtilsBase.GetPLSQLType(keyWord);


				if (tempType == PLSQLType.NotExists)
				{
					typeTemp = paramTypeModifier;

					if (!(typeTemp is System.DBNull) && typeTemp != null && ((string)typeTemp).Length != 0)
					{
						string tempModifier = (string)typeTemp;

						if(string.Compare(tempModifier, "REF", true) == 0)
						{
							m_plsqlType = PLSQLType.UnknownTypeRef;
						}
						else
						{
							throw new OmoException(-1452, null);					
						}
					}
                    else
                    {
                        m_plsqlType = PLSQLType.UnknownType;
                    }
                    
					// Custom PL/SQL type, set typeName
					m_userDefinedType = keyWord;
				}
				else if (pTypeNameisMod)
				{
					if (pTypeUtils.IsDefinedType(keyWord))
					{
						if (paramTypeModifier is DBNull || paramTypeModifier == null || ((string)paramTypeModifier).Length == 0)
						{
							if (tempType != PLSQLType.AnyData)
							{
								throw new OmoException(-1452, null);  
							}
						}
						else
						{
							m_userDefinedType = (string)paramTypeModifier;
						}
					} 
				}
				else
				{
					if (PLSQLType.OpaqueType == tempType && paramTypeModifier != null && !(paramTypeModifier is System.DBNull) && (string)paramTypeModifier == "REF")
					{
						// Custom PL/SQL type, set typeName
						m_plsqlType = PLSQLType.UnknownTypeRef;
						m_userDefinedType = (string)paramTypeName;
					}
					else
					{
						m_plsqlType = tempType;
					}
				}
			}
			else 
			{
				m_plsqlType = PLSQLType.Undefined;
			}

			SetDBType();
		}

		public void SetDefaultScaleOrPrecision(bool setScale)
		{
			switch (m_plsqlType)
            {
                case PLSQLType.IntervalYearToMonth:
                case PLSQLType.IntervalDayToSec:
                case PLSQLType.Time:
                {
                    if (setScale)
                    {
                        IsDefaultScale = true;
                    }
                    else
                    {
                        IsDefaultPrecision = true;
                    }
                }
                break;

                default:
                {
                    if (setScale)
                    {
                        IsDefaultScale = false;
                    }
                    else
                    {
                        IsDefaultPrecision = false;
                    }
                }
                break;
            }
		}

		public PLSQLType PLSQLType
		{
			get
			{    
				return m_plsqlType;
			}

			set 
			{
				if (m_plsqlType != value)
				{
					if (m_objAltDelegate != null)
					{
						m_objAltDelegate();
					}

					m_plsqlType = value;
					
					SetPrecisionScaleDefaults(IsDefaultPrecision, IsDefaultScale);

					SetDBType();
				}
			}
		}

		public string CustomType
		{
			get
			{     
				return m_customType;
			}

			set 
			{
				string tempCustomType = string.Empty;

				if(value != null && value.Length > 0)
				{
					tempCustomType = value;
				}

				if (m_customType != tempCustomType)
				{
					if (m_objAltDelegate != null)
					{
						m_objAltDelegate();
					}

					m_customType = tempCustomType;
				}
			}
		}

		public string UDTPackageName
		{
			get 
			{
				return m_udtPkgName;
			}

			set
			{
				string tempPackageName;

				if (value == null)
				{
					tempPackageName = string.Empty;
				}
				else
				{
					tempPackageName = UtilsBase.DBFormattedString(value, m_preserveCase); 
				}

				if (m_udtPkgName != tempPackageName)
				{
					if (m_objAltDelegate != null)
					{
						m_objAltDelegate();
					}

					m_udtPkgName = tempPackageName;
				}
			}
		}
	}
}
