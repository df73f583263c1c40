/*
 * Holds the size, precision, scale, type name, schema, length semantics and character set shared
 * by data type objects, and guards each public setter the same way: it throws OmoException when
 * the instance is not mutable, does nothing when the new value (after name formatting) equals the
 * stored one, and otherwise invokes the registered ObjectAltered delegate before storing the
 * value. Subclasses supply SetPrecisionScaleDefaults, which the two default-flag setters call
 * after storing a flag, and may override Init, which the constructor runs. CopyBaseData and Equals
 * let subclasses clone and compare this shared state.
 */
using System;
using Oracle.Management.Omo;
using System.Data;

namespace Oracle.Tools.Shared.DataTypes
{
    public abstract class DataTypeBase
    {
        #region protected data members

        /// <summary>
        /// When false, each public setter below throws instead of changing state; the internal
        /// Mutable property can flip it after construction.
        /// </summary>
        protected bool m_mutable;

        /// <summary>
        /// Passed along with the name to UtilsBase.DBFormattedString by the UserDefinedType,
        /// TypeSchema and CharacterSet setters.
        /// </summary>
        internal bool m_preserveCase;

        /// <summary>
        /// Single change callback, set by RegisterDelegate and cleared by UnRegisterDelegate; the
        /// change-checking setters invoke it only when a value actually differs, and CopyBaseData
        /// gives the copy the same callback.
        /// </summary>
        internal ObjectAltered m_objAltDelegate;

        protected decimal m_size;

        protected decimal m_precision;

        protected decimal m_scale;

        protected System.Data.DbType m_dbType;

        protected string m_userDefinedType;

        protected string m_typeSchema;

        protected DateTime m_createTime;

        protected LengthSemantics m_semantics;

        protected string m_charSetName;

        /// <summary>
        /// Set true only by the Size setter; Init clears it and CopyBaseData copies it, and
        /// internal code reads it through SizeChanged.
        /// </summary>
        protected bool m_sizeChanged;

        #endregion

        #region Constructors/Destructors

        protected DataTypeBase(bool preserveCase, bool mutable)
        {
            m_preserveCase = preserveCase;
            m_mutable = mutable;
            // Init is virtual, so a subclass override runs here before the subclass constructor
            // body; the two flags are stored first so that override can already read them.
            this.Init(); 
        }

        #endregion Constructors/Destructors

        #region Protected Methods
        /// <summary>
        /// Writes this instance's shared state into tmpObj, including mutability and the change
        /// delegate, so the copy notifies the same listener; tmpObj must be non-null.
        /// </summary>
        protected void CopyBaseData(DataTypeBase tmpObj)
        {
            tmpObj.m_size = m_size;
            tmpObj.m_precision = m_precision;
            tmpObj.m_scale = m_scale;
            tmpObj.m_typeSchema = m_typeSchema;
            tmpObj.m_userDefinedType = m_userDefinedType;
            tmpObj.m_dbType = m_dbType;
            tmpObj.m_semantics = m_semantics;
            tmpObj.m_charSetName = m_charSetName;
            tmpObj.m_preserveCase = m_preserveCase;
            tmpObj.m_sizeChanged = m_sizeChanged;
            tmpObj.m_objAltDelegate = m_objAltDelegate;
            tmpObj.m_mutable = m_mutable;
            tmpObj.m_precsionDefault =  m_precsionDefault;
            tmpObj.m_scaleDefault = m_scaleDefault;
        }

        /// <summary>
        /// Compares only the type identity: DbType, size, precision, scale, type name, schema and
        /// length semantics must all match, while character set, case handling, mutability and the
        /// default flags are not compared; tmpObject must be non-null.
        /// </summary>
        protected bool Equals(DataTypeBase tmpObject)
        {
            if ((m_dbType == tmpObject.m_dbType) && (m_size == tmpObject.m_size) && (m_precision == tmpObject.m_precision) && (m_scale == tmpObject.m_scale) && (m_userDefinedType == tmpObject.m_userDefinedType) && (m_typeSchema == tmpObject.m_typeSchema) && (m_semantics == tmpObject.m_semantics))
                return true;
            return false;
        }

        /// <summary>
        /// Called by the IsDefaultPrecision and IsDefaultScale setters with both current flags
        /// after one of them has changed, so a subclass can apply or drop its default precision and
        /// scale.
        /// </summary>
        protected abstract void SetPrecisionScaleDefaults( bool setPrecisionDef, bool setScaleDef);
        #endregion
        #region Internal Methods

        /// <summary>
        /// Only one callback is held; registering replaces any earlier one.
        /// </summary>
        internal void RegisterDelegate(ObjectAltered objAltDelegate)
        {
            m_objAltDelegate = objAltDelegate;
        }

        internal void UnRegisterDelegate()
        {
            m_objAltDelegate = null;
        }

        /// <summary>
        /// Empty hook here; subclasses may override it.
        /// </summary>
        internal virtual void ReInitialize()
        { }

        /// <summary>
        /// Resets the shared state to an unsized Decimal type with empty names, default length
        /// semantics, both default flags on and SizeChanged cleared.
        /// </summary>
        internal virtual void Init()
        {
            m_size = 0;
            m_precision = 0;
            m_scale = 0;
            m_dbType = DbType.Decimal;
            m_userDefinedType = string.Empty;
            m_typeSchema = string.Empty;
            m_semantics = LengthSemantics.Default;
            m_charSetName = String.Empty;
            m_precsionDefault = true;
            m_scaleDefault = true;
            m_sizeChanged = false;

        }
        #endregion

        #region public data members

        /// <summary>
        /// Both start true and Init sets them true again, so a new instance reports default
        /// precision and scale until a setter changes them.
        /// </summary>
        protected bool m_precsionDefault  = true;
        protected bool m_scaleDefault = true;

        /// <summary>
        /// flag to check precision default
        /// </summary>
        public bool IsDefaultPrecision
        {
            get
            {
                return m_precsionDefault;
            }
            set
            {
                // The immutability check comes before the equality check, so on an immutable type
                // even assigning the current value throws.
                if (!m_mutable)
                {
                    throw new OmoException(-1457, null);
                }
                if (m_precsionDefault != value)
                {
                    // The callback fires before the flag is stored, so a handler reading the
                    // property still sees the old value, and a handler that throws leaves the flag
                    // unchanged.
                    if (m_objAltDelegate != null)
                        m_objAltDelegate();

                    m_precsionDefault = value;
                    // Example: with the scale flag still true, setting this to false calls
                    // SetPrecisionScaleDefaults(false, true).
                    SetPrecisionScaleDefaults(value, m_scaleDefault);
                }
            }
        }

        /// <summary>
        /// flag to check scale default
        /// </summary>
        public bool IsDefaultScale
        {
            get
            {
                return m_scaleDefault;
            }
            set
            {
                if (!m_mutable)
                {
                    throw new OmoException(-1457, null);
                }
                if (m_scaleDefault != value)
                {
                    if (m_objAltDelegate != null)
                        m_objAltDelegate();

                    m_scaleDefault = value;
                    // The precision flag is passed as stored, so only the scale argument carries
                    // the new value.
                    SetPrecisionScaleDefaults(m_precsionDefault, value);
                }
            }
        }


        /// <summary>
        /// size of the data
        /// </summary>
        public decimal Size
        {
            get
            {
                return m_size;
            }
            set
            {
                if (!m_mutable)
                {
                    throw new OmoException(-1457, null);
                }
                if (m_size != value)
                {
                    if (m_objAltDelegate != null)
                        m_objAltDelegate();

                    m_size = value;
                    // Reached only on a real change, since an equal value skips this block.
                    m_sizeChanged = true;

                }
            }
        }

        /// <summary>
        /// Precision of the data
        /// </summary>
        public decimal Precision
        {
            get
            {
                return m_precision;
            }
            set
            {
                if (!m_mutable)
                {
                    throw new OmoException(-1457, null);
                }
                if (m_precision != value)
                {
                    if (m_objAltDelegate != null)
                        m_objAltDelegate();

                    m_precision = value;
                }
            }
        }

        /// <summary>
        /// Scale of the data
        /// </summary>
        public decimal Scale
        {
            get
            {
                return m_scale;
            }
            set
            {
                if (!m_mutable)
                {
                    throw new OmoException(-1457, null);
                }
                if (m_scale != value)
                {
                    if (m_objAltDelegate != null)
                        m_objAltDelegate();

                    m_scale = value;
                }
            }
        }

        /// <summary>
        /// DBtype of the data
        /// </summary>
        public DbType DbType
        {
            get
            {
                // No setter here; Init sets DbType.Decimal and CopyBaseData copies it, so
                // subclasses assign m_dbType directly.
                return m_dbType;
            }
        }

        /// <summary>
        /// this will hold the type of the data
        /// if it is user defined
        /// </summary>
        public string UserDefinedType
        {
            get
            {
                return m_userDefinedType;
            }
            set
            {
                if (!m_mutable)
                {
                    throw new OmoException(-1457, null);
                }
                string formattedName;
                // Null is stored as an empty string rather than passed to DBFormattedString.
                if (value == null)
                {
                    formattedName = string.Empty;
                }
                else
                {
                    formattedName = UtilsBase.DBFormattedString(value, m_preserveCase);
                }
                // Compared after formatting, so a value that formats to the stored name raises no
                // notification.
                if (m_userDefinedType != formattedName)
                {
                    if (m_objAltDelegate != null)
                        m_objAltDelegate();

                    m_userDefinedType = formattedName;
                }

            }
        }

        /// <summary>
        /// this will hold the type of the data
        /// if it is user defined
        /// </summary>
        internal string InternalUserDefinedType
        {
            get
            {
                // Wraps the stored name in double quotes, e.g. a stored EMP_T comes back as
                // "EMP_T", giving an Oracle quoted identifier.
                return "\"" + m_userDefinedType + "\"";
            }
            set
            {
                // Stores the value as given: no mutability check, no formatting and no change
                // notification.
                m_userDefinedType = value;
            }
        }

        /// <summary>
        /// the owner schema of the data type only used if the UserDefinedType == true
        /// </summary>
        public string TypeSchema
        {
               get
            {
                return m_typeSchema;
            }
            set
            {
                if (!m_mutable)
                {
                    throw new OmoException(-1457, null);
                }
                string formattedName;
                if (value == null)
                {
                    formattedName = string.Empty;
                }
                else
                {
                    formattedName = UtilsBase.DBFormattedString(value, m_preserveCase);
                }
                if (m_typeSchema != formattedName)
                {
                    if (m_objAltDelegate != null)
                        m_objAltDelegate();

                    m_typeSchema = formattedName;
                }
            }
        }

        internal bool SizeChanged
        {
            get
            {
                return m_sizeChanged;
            }
        }
        
        /// <summary>
        /// CharUsed for CHAR or NCHAR
        /// </summary>
        public LengthSemantics LengthSemantics
        {
            get
            {
                return m_semantics;
            }
            set
            {
                if (!m_mutable)
                {
                    throw new OmoException(-1457, null);
                }
                if (m_semantics != value)
                {
                    if (m_objAltDelegate != null)
                        m_objAltDelegate();

                    m_semantics = value;
                }
            }
        }

        internal string CharacterSet
        {
            get
            {
                return m_charSetName;
            }
            set
            {

                // Unlike UserDefinedType and TypeSchema, this setter has no mutability check and
                // no null-to-empty step; the value goes straight to DBFormattedString.
                string formattedName = UtilsBase.DBFormattedString(value, m_preserveCase);
                if (m_charSetName != formattedName)
                {
                    if (m_objAltDelegate != null)
                        m_objAltDelegate();

                    m_charSetName = formattedName;
                }
            }
        }

        /// <summary>
        /// Is the datatype mutable which means the client can alter the size ,precision and scale.
        /// </summary>
        internal bool Mutable
        {
            get
            {
                return m_mutable;
            }
            set
            {
                // Lets internal code make an instance read-only or editable at any time; the
                // public setters consult this flag on every assignment.
                m_mutable = value;
            }
        }
        #endregion
    }
}
