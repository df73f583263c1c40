using System;
using System.Data;

namespace Oracle.Management.Omo
{
  /// <summary>
  /// Base class for code object parameters.
  /// </summary>
  public class CodeObjectParameterBase : DatabaseObject
  {
    public string Parent
    {
      get;
      set;
    }

    /// <summary>
    /// Nullable, so an unset ordinal stays distinct from position 0.
    /// </summary>
    public int? Ordinal
    {
      get;
      set;
    }

    /// <summary>
    /// Stored apart from DbDirection; nothing here keeps the string and the enum in step.
    /// </summary>
    public string Direction
    {
      get;
      set;
    }

    /// <summary>
    /// Represents the ParameterDirection of a Parameter.
    /// </summary>
    public ParameterDirection DbDirection
    {
      get;
      set;
    }

    /// <summary>
    /// The PLSQL Type of the Parameter.
    /// </summary>
    public string DataType
    {
      get;
      set;
    }

    /// <summary>
    /// The name of the data type.  This is essentially the same as TypeName, which is 
    /// returned by the database, but the name can be prefixed with the owner and input
    /// via the use of the designer, which allows a user to add a parameter and type in
    /// the type name which the user wishes would be assigned to the parameter being added.
    /// </summary>
    public string DataTypeName
    {
      get;
      set;
    }

    /// <summary>
    /// The data type name's owner.
    /// </summary>
    public string DataTypeOwner
    {
      get;
      set;
    }

    /// <summary>
    /// Length, Precision and Scale are nullable; null means no value was supplied, not zero.
    /// </summary>
    public int? Length
    {
      get;
      set;
    }

    public int? Precision
    {
      get;
      set;
    }

    public int? Scale
    {
      get;
      set;
    }

    public string TypeName
    {
      get;
      set;
    }

    public string TypeSubName
    {
      get;
      set;
    }

    public string PlsType
    {
      get;
      set;
    }

    public object DefaultValue
    {
      get;
      set;
    }

    /// <summary>
    /// Set independently of DefaultValue, so a null DefaultValue alone does not mean there is no
    /// default.
    /// </summary>
    public bool HasDefault
    {
      get;
      set;
    }

    /// <summary>
    /// Value property for binding in VS .NET.
    /// </summary>
    public object Value
    {
      get;
      set;
    }

    /// <summary>
    /// TRUE if the argument is listed as the "return value" (position = 0);
    /// FALSE if it is one of the parameters.
    /// </summary>
    public bool IsFunctionParameter
    {
      get;
      set;
    }

    /// <summary>
    /// Specifies whether the Parameter is the Return value from the method
    /// that the parameter belongs to.
    /// </summary>
    public bool IsReturnValue
    {
      get;
      set;
    }

    /// <summary>
    /// Returns the PLSQLType corresponding to DataType property
    /// </summary>
    public PLSQLType StronglyTypedDataType
    {
      // Derived on each read from DataType, so it always follows the current DataType and cannot
      // be set directly.
      get
      {
        return UtilsBase.GetPLSQLType(CommonUtils.GetDataType(DataType));
      }
    }

    public CodeObjectParameterBase()
      : base()
    {
    }
  }
}
