namespace Oracle.Management.Omo
{
  /// <summary>
  /// Summary description for ErrRes.
  /// </summary>
  public class ErrRes
  {
    /// <summary>
    /// Holds only negative error codes, and the private constructor keeps it from being
    /// instantiated. The codes fall in blocks: -1000 for events, -1051 to -1101 for table and view
    /// constraints, -1176 and -1177, -1251, -1401, and -1451 to -1460, and all are distinct.
    /// Members declared const are copied into callers at compile time, so changing one needs
    /// callers rebuilt. The static int members are read at run time.
    /// </summary>
    private ErrRes()
    {
    }

    // Events
    ///////////////////
    /// <summary>
    /// CONN_NOPENERR
    /// </summary>
    public static int CONN_NOPENERR = -1000;

    // Tables Constraints 
    /// <summary>
    /// TABLE_WITH_NO_COL
    /// </summary>
    public static int TABLE_WITH_NO_COL = -1051;

    /// <summary>
    /// INVALID_CNSTR_TYPE_IN_VIEW 
    /// </summary>
    public static int INVALID_CNSTR_TYPE_IN_VIEW = -1076;

    /// <summary>
    /// INVALID_CNSTR_STATE_IN_VIEW
    /// </summary>
    public static int INVALID_CNSTR_STATE_IN_VIEW = -1077;

    /// <summary>
    /// OBJECT_DELETED
    /// </summary>
    public static int OBJECT_DELETED = -1451;

    /// <summary>
    /// OBJ_IN_MULT_COLL
    /// </summary>
    public static int OBJ_IN_MULT_COLL = -1453;

    /// <summary>
    /// If the object has one of the params given as null or empty
    /// </summary>
    public static int QRY_PARAM_NULL_EMPTY = -1454;

    /// <summary>
    /// NOT_SUPPORTED_IN_THIS_VERSION
    /// </summary>
    public static int NOT_SUPPORTED_IN_THIS_VERSION = -1455;

    /// <summary>
    /// PARENT_NOT_INITIALIZED when an object's parent is null
    /// </summary>
    public static int PARENT_NOT_INITIALIZED = -1456;

    /// <summary>
    /// OPERATION_NOT_SUPPORTED
    /// </summary>
    public const int OPERATION_NOT_SUPPORTED = -1457;

    /// <summary>
    /// SOURCE_WRAPPED
    /// </summary>
    public static int SOURCE_WRAPPED = -1176;

    /// <summary>
    /// PARAMETER_TYPE_NOT_SUPPORTED
    /// </summary>
    public static int PARAMETER_TYPE_NOT_SUPPORTED = -1177;

    /// <summary>
    /// SAME_ID_OBJ_ALREADY_IN_COLL
    /// </summary>
    public const int SAME_ID_OBJ_ALREADY_IN_COLL = -1458;

    /// <summary>
    /// INVALID_OPR_IN_SYNONYM
    /// </summary>
    public static int INVALID_OPR_IN_SYNONYM = -1401;

    /// <summary>
    /// CONSTR_RENAME_ON_VIEW
    /// </summary>
    public static int CONSTR_RENAME_ON_VIEW = -1101;

    /// <summary>
    /// NON_STATIC_METHOD_EXEC
    /// </summary>
    public static int NON_STATIC_METHOD_EXEC = -1251;

    /// <summary>
    /// INVALID_NAME_OBJ_ADDED_IN_COLL
    /// </summary>
    public const int INVALID_NAME_OBJ_ADDED_IN_COLL = -1459;

    /// <summary>
    /// INVALID_FILE
    /// </summary>
    public const int INVALID_FILE = -1460;

    /// <summary>
    /// OMO_INTERNAL_ERR
    /// </summary>
    public const int OMO_INTERNAL_ERR = -1452;
  }
}
