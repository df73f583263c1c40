/*
 * Holds a column's Oracle type on top of the shared size, precision and scale state in
 * DataTypeBase, and keeps the matching ADO.NET DbType in step with it. SetDataTypeAttributes
 * decodes a type name and modifier read from Oracle. The OracleType setter is the guarded path for
 * changing the type. Both paths end in SetDBType, and the setter first resets defaults that are
 * still unset.
 */
using System;
using System.Data;

using Oracle.Management.Omo;

namespace Oracle.Tools.Shared.DataTypes
{
	public class OracleDataType : DataTypeBase
	{
		private DataBaseType m_oracleType;

		/// <summary>
		/// Only fields whose flag is true are overwritten. Timestamp and interval types default to
		/// precision 2 and scale 6, the three numeric types to precision 38 and scale 0, and any
		/// other type is left unchanged.
		/// </summary>
		protected override void SetPrecisionScaleDefaults(bool setPrecisionDef, bool setScaleDef)
		{
            switch (m_oracleType)
            {
                case DataBaseType.INTERVAL_YEAR_TO_MONTH:
                case DataBaseType.INTERVAL_DAY_TO_SECOND:
                case DataBaseType.TIMESTAMP_WITH_TIME_ZONE:
                case DataBaseType.TIMESTAMP:
                case DataBaseType.TIMESTAMP_WITH_LOCAL_TIME_ZONE:
					if (setPrecisionDef)
					{
						m_precision = 2;
					}

					if (setScaleDef)
					{
						m_scale = 6;
					}

                    break;

                case DataBaseType.BINARY_FLOAT:
                case DataBaseType.BINARY_DOUBLE:
                case DataBaseType.NUMBER:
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
			// A return of -99 is treated as a type with no DbType mapping and raises OmoException.
			int dbType = UtilsBase.GetDbTypeIndex(m_oracleType);
			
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
			OracleDataType other = (OracleDataType)obj;

			if (m_oracleType != other.OracleType)
			{
				return false;
			}

			if (Equals(other))
			{
				return true;
			}

			return false;
		}

		public override int GetHashCode()
		{
			return (ToString() + m_createTime.Ticks.ToString()).GetHashCode();
		}

		internal object Clone()
		{
			// The clone keeps the case and mutability flags. Assigning m_oracleType directly skips
			// the setter's mutability check, change delegate and default resets.
			OracleDataType obj = new OracleDataType(m_preserveCase, m_mutable);
            obj.m_oracleType = m_oracleType;
			CopyBaseData(obj);
			return obj;
		}

		public OracleDataType(bool preserveCase, bool mutable) : base(preserveCase, mutable)
		{
			// The creation time set here feeds GetHashCode.
			m_createTime = System.DateTime.Now;
		}

		internal void ReInitialize()
		{
			base.ReInitialize();
		}
		   		
		internal override void Init()
		{
			// The type is set to NUMBER before base.Init runs.
			m_oracleType = DataBaseType.NUMBER;
			base.Init();
		}

		/// <summary>
		/// Set Data Type attributes from Oracle for paramType
		/// </summary>
		public void SetDataTypeAttributes(object paramTypeName, object paramTypeModifier)
		{
			object typeTemp = paramTypeName;
            m_userDefinedType = string.Empty;

			// The name must be non-null, non-DBNull and non-empty; otherwise the type becomes
			// UNDEFINED.
			if (!(typeTemp is System.DBNull) && typeTemp != null && ((string)typeTemp).Length != 0)
			{
				string keyWord = UtilsBase.RemoveSpaceBrackets((string)typeTemp);

				DataBaseType tempType = UtilsBase.GetDatabaseType(keyWord);

				if (tempType == DataBaseType.NotExists)
				{
					typeTemp = paramTypeModifier;

					if (!(typeTemp is System.DBNull) && typeTemp != null && ((string)typeTemp).Length != 0)
					{
						// An unknown name with modifier "REF" (case-insensitive, trimmed) becomes
						// REF. Any other non-empty modifier throws, and an empty one makes the
						// type USERDEFINEDTYPE.
						if (string.Compare(((string)typeTemp).Trim(), "REF", true) == 0)
						{
							m_oracleType = DataBaseType.REF;
						}
						else
						{
							throw new OmoException(-1452, null);
						}
					}
                    else
                    {
                        m_oracleType = DataBaseType.USERDEFINEDTYPE;
                    }
                
					// Custom ORACLE type, set typeName
					m_userDefinedType = keyWord;

					//	Check Database type or else user defined REF type (REF + CUSTOM OBJECT).
					//	If the type is not a database type, it's a custom object
				}
				else
				{
					// This check needs the modifier to be exactly "REF", case-sensitive and
					// untrimmed. It stores the raw name rather than the cleaned keyword.
					if (DataBaseType.XMLTYPE == tempType && paramTypeModifier != null && !(paramTypeModifier is System.DBNull) && (string)paramTypeModifier == "REF")
					{
						// Custom ORACLE type, set typeName
						m_oracleType = DataBaseType.REF;
                        m_userDefinedType = (string)paramTypeName;
					}
					else
					{
						m_oracleType = tempType;
					}
				}
			}
			else 
			{
				m_oracleType = DataBaseType.UNDEFINED;
			}

			// Every outcome, UNDEFINED included, must map to a DbType or this call throws.
			SetDBType();
		}

		public DataBaseType OracleType
		{
			get
			{    
				return m_oracleType;
			}

			set 
			{
				// An immutable instance throws even when the new value equals the current one.
				if (!m_mutable)
				{
					throw new OmoException(-1457, null);
				}

				if (m_oracleType != value)
				{
					// The change delegate runs before the field changes, and only on a real
					// change.
					if (m_objAltDelegate != null)
					{
						m_objAltDelegate();
					}

					m_oracleType = value;
					
					// Only values still reported as default are reset. Changing NUMBER to
					// TIMESTAMP with both at default turns precision 38 and scale 0 into 2 and 6.
					SetPrecisionScaleDefaults(IsDefaultPrecision, IsDefaultScale);

					SetDBType();
				}
			}
		}
	}
}
