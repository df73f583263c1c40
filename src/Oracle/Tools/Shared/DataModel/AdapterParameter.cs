/*
 * Describes one command parameter as plain fields. It is typed either by a standard DbType or,
 * when UseProviderSpecificType is set, by a provider-specific type object. ConnectionAdapterBase
 * turns each one into a provider DbParameter.
 */
using System;
using System.Data;

namespace Oracle.Tools.Shared.DataModel
{
  public class AdapterParameter
  {
    public string Name = String.Empty;
    public DbType TypeOfParam = System.Data.DbType.String;
    public ParameterDirection ParamDirection = System.Data.ParameterDirection.Input;
    public object Value;
    public object ProviderDbType;
    public bool UseProviderSpecificType;
    public string SourceColumn = String.Empty;
    /// <summary>
    /// -1 means no size is set; the adapter copies Size onto the parameter only when it differs
    /// from -1.
    /// </summary>
    public int Size = -1;
    public AdapterParameter(string name, DbType typeofpar, object val, ParameterDirection paramdir)
    {

      Name = name;

      TypeOfParam = typeofpar;
      Value = val;
      ParamDirection = paramdir;
    }

    public AdapterParameter(string name, object providerDbType, object val, ParameterDirection paramdir)
    {

      Name = name;
      ProviderDbType = providerDbType;
      UseProviderSpecificType = true;
      Value = val;
      ParamDirection = paramdir;
    }

    public AdapterParameter(string name, object val)
    {
      Name = name;
      Value = val;

    }

    public AdapterParameter(string val, DbType type)
    {
      TypeOfParam = type;
      Value = val;
    }

    private AdapterParameter()
    {

    }
  }
}
