/*
 * Supplies the column names used as keys to read the schema table that a provider's data reader
 * returns, such as size, precision, scale and key flags.
 */
namespace Oracle.Management.Omo
{
  /// <summary>
  /// Column names of the schema table returned by the provider's data reader.
  /// </summary>
  public class OracleDbProviderSchemaTableColumnNames
  {
    /// <summary>
    /// Each value is spelled exactly like its constant's name.
    /// </summary>
    public const string ColumnName = "ColumnName";
    public const string ColumnOrdinal = "ColumnOrdinal";
    public const string ProviderType = "ProviderType";
    public const string NativeDataType = "NativeDataType";
    public const string AllowDBNull = "AllowDBNull";
    public const string DataType = "DataType";
    public const string ColumnSize = "ColumnSize";
    public const string NumericPrecision = "NumericPrecision";
    public const string NumericScale = "NumericScale";
    public const string IsUnique = "IsUnique";
    public const string IsKey = "IsKey";
    public const string IsRowID = "IsRowID";
    public const string IsByteSemantic = "IsByteSemantic";

    public OracleDbProviderSchemaTableColumnNames()
    {
    }
  }
}
