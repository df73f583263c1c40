/*
 * Runs commands on one held DbConnection and goes through a DbProvider for each provider-specific
 * step: command creation, statement caching, bind-by-name, long fetch size, and parameter and data
 * adapter creation. Each execute method builds a command, binds the AdapterParameter entries, runs
 * it, copies output values back into the caller's list and disposes the command. SetConnectionInfo
 * parses the connection string and fills in the user, proxy user and role on a
 * DataModelConnection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Data.Common;
using System.Data;
using Oracle.Management.Omo;


namespace Oracle.Tools.Shared.DataModel
{
  public class ConnectionAdapterBase
  {
    protected DbProvider m_dbprovider;
    private DbConnection m_connection;
    
    public ConnectionAdapterBase(DbConnection conn, DbProvider dbprovider)
    {
      m_connection = conn;
      m_dbprovider = dbprovider;
    }

    public object GetProviderDbType(string plsqlType)
    {
      return m_dbprovider.GetProviderDbType(plsqlType);
    }

    public void SetConnectionInfo(DataModelConnection con)
    {
      string userID;
      string proxyUserID;
      string UserIDWithProxy;
      string Role;
      string OsAuthenticated;

      m_dbprovider.GetConnectionInfoFromConnectionString(m_connection.ConnectionString, out userID, out proxyUserID, out OsAuthenticated, out Role, out UserIDWithProxy);
      con.UserID = AddQuotes(userID);
      con.m_proxyUsername = AddQuotes(proxyUserID);

      // Role is compared case-insensitively with the enum names, so "sysdba" becomes SysDBA, while
      // any other text, including empty, gives Default.
      if (Role.ToUpper().Equals(DBAPrivilegeType.SysDBA.ToString().ToUpper()))
      {
        con.m_Role = DBAPrivilegeType.SysDBA;
      }
      else if (Role.ToUpper().Equals(DBAPrivilegeType.SysOPER.ToString().ToUpper()))
      {
        con.m_Role = DBAPrivilegeType.SysOPER;
      }
      else
      {
        con.m_Role = DBAPrivilegeType.Default;
      }
    }

    protected void AddParameterstoCommand(DbCommand cmd, ArrayList paramCollection, bool bindbyName)
    {
      // ToArray(typeof(AdapterParameter)) throws InvalidCastException if any element is not an
      // AdapterParameter; null elements pass through and are skipped later.
      List<AdapterParameter> paramList = new List<AdapterParameter>((AdapterParameter[])(paramCollection.ToArray(typeof(AdapterParameter))));
      AddParameterstoCommand(cmd, paramList, bindbyName);
    }


    protected void AddParameterstoCommand(DbCommand cmd, List<AdapterParameter> paramCollection, bool bindbyName)
    {      
      DbParameter parameter = null;
      m_dbprovider.SetDbProviderCommandBindByName(cmd, bindbyName);
      for (int i = 0; i < paramCollection.Count; i++)
      {
        AdapterParameter adapterparam = paramCollection[i];
        // Null entries are skipped, so they add no parameter to the command.
        if (adapterparam != null)
        {
          // On the provider-specific path, the stored type object is turned into the provider's
          // type name and the provider builds the whole parameter; otherwise a generic parameter
          // gets the DbType.
          if (adapterparam.UseProviderSpecificType)
          {
            parameter = m_dbprovider.CreateDbProviderParameter(adapterparam.Name, m_dbprovider.GetProviderDbTypeName(adapterparam.ProviderDbType), adapterparam.Value, adapterparam.ParamDirection);
          }
          else
          {
            parameter = m_dbprovider.CreateDbProviderParameter();
            parameter.ParameterName = adapterparam.Name;
            parameter.DbType = adapterparam.TypeOfParam;
            parameter.Direction = adapterparam.ParamDirection;
            parameter.Value = adapterparam.Value;
          }

          // An empty SourceColumn and a Size of -1 mean unset, so the provider defaults are kept.
          if (adapterparam.SourceColumn != String.Empty)
          {
            parameter.SourceColumn = adapterparam.SourceColumn;
          }

          if (adapterparam.Size != -1)
          {
            parameter.Size = adapterparam.Size;
          }

          cmd.Parameters.Add(parameter);
        }
      }
    }

    protected void FillOutParameters(DbCommand cmd, ArrayList outParamList)
    {
      if (cmd.Parameters != null && outParamList != null)
      {
        List<AdapterParameter> outparamcollection = new List<AdapterParameter>((AdapterParameter[])(outParamList.ToArray(typeof(AdapterParameter))));
        FillOutParameters(cmd, outparamcollection);
      }
    }

    protected void FillOutParameters(DbCommand cmd, List<AdapterParameter> outParamList)
    {
      if (cmd.Parameters != null && outParamList != null)
      {
        int I = cmd.Parameters.Count;
        for (int i = 0; i < I; i++)
        {
          // Values are copied back by position: command parameter i must match list entry i, which
          // holds only when the list had no null entries and the command had no other parameters.
          if (cmd.Parameters[i].Direction == ParameterDirection.Output || cmd.Parameters[i].Direction == ParameterDirection.InputOutput)
          {
            outParamList[i].Value = cmd.Parameters[i].Value;
          }
        }
      }
    }

    public int ExecuteNonQueryAdapter(string queryToexecute, CommandType cmdType, bool addtoStatementCache, bool bindbyName, int skipFrames, int Initlongfetchsize, ArrayList paramCollection)
    {
      DbCommand cmd = m_dbprovider.CreateDbProviderCommand(queryToexecute, m_connection);
      try
      {
        cmd.CommandType = cmdType;
        // Provider settings are applied before parameters are added; AddParameterstoCommand sets
        // the bind-by-name flag again with the same value.
        m_dbprovider.SetDbProviderCommandAddToStatementCache(cmd, addtoStatementCache);
        m_dbprovider.SetDbProviderCommandBindByName(cmd, bindbyName);
        m_dbprovider.SetDbProviderCommandInitialLongFetchSize(cmd, Initlongfetchsize);

        if (paramCollection != null)
          AddParameterstoCommand(cmd, paramCollection, bindbyName);

        // FillOutParameters runs after execution so that Output and InputOutput values exist; the
        // caller reads them from the same AdapterParameter objects it passed in.
        int ret = cmd.ExecuteNonQuery();
        FillOutParameters(cmd, paramCollection);
        return ret;
      }
      finally
      {
        // The command is disposed even when execution throws.
        cmd.Dispose();
      }
    }

    public int ExecuteNonQueryAdapter(string queryToexecute, ArrayList paramCollection)
    {
      if (paramCollection != null)
      {
        // With parameters the command binds by name, and without them the flag is false; both
        // calls use plain text, no statement caching and a long fetch size of -1.
        return ExecuteNonQueryAdapter(queryToexecute, CommandType.Text, false, true, 0, -1, paramCollection);
      }
      else
      {
        return ExecuteNonQueryAdapter(queryToexecute, CommandType.Text, false, false, 0, -1, paramCollection);
      }
    }

    public DbDataReader ExecuteQueryAdapter(string queryToexecute, ArrayList paramCollection)
    {
      return ExecuteQueryAdapter(queryToexecute, CommandType.Text, false, true, 0, -1, paramCollection);
    } 
    
    internal DbDataReader ExecuteQueryAdapter(string queryToexecute, CommandType cmdType, bool addtoStatementCache, bool bindbyName, int skipFrames, int Initlongfetchsize, ArrayList paramCollection)
    {
      DbCommand cmd = null;
      try
      {        
        cmd = m_dbprovider.CreateDbProviderCommand(queryToexecute, m_connection);
        cmd.CommandType = cmdType;

        m_dbprovider.SetDbProviderCommandAddToStatementCache(cmd, addtoStatementCache);
        m_dbprovider.SetDbProviderCommandBindByName(cmd, bindbyName);
        m_dbprovider.SetDbProviderCommandInitialLongFetchSize(cmd, Initlongfetchsize);
        if (paramCollection != null)
          AddParameterstoCommand(cmd, paramCollection, bindbyName);

        // The reader is returned after the finally block disposes the command, so the caller owns
        // the returned reader.
        DbDataReader reader = cmd.ExecuteReader();
        FillOutParameters(cmd, paramCollection);
        return reader;
      }
      finally
      {
        cmd.Dispose();
      }
    }

    internal void FillDataTable(string queryToexecute, DataTable dataTable, CommandType cmdType, bool addtoStatementCache, bool bindbyName, int Initlongfetchsize, ArrayList paramCollection)
    {
      DbCommand cmd = null;
      try
      {
        cmd = m_dbprovider.CreateDbProviderCommand(queryToexecute, m_connection);
        cmd.CommandType = cmdType;
        
        m_dbprovider.SetDbProviderCommandAddToStatementCache(cmd, addtoStatementCache);
        m_dbprovider.SetDbProviderCommandBindByName(cmd, bindbyName);
        m_dbprovider.SetDbProviderCommandInitialLongFetchSize(cmd, Initlongfetchsize);
               
        if (paramCollection != null)
          AddParameterstoCommand(cmd, paramCollection, bindbyName);

        // The data adapter fills dataTable with the query results and is disposed only when Fill
        // returns; the command is disposed in finally, and output values are not copied back here.
        DbDataAdapter adapter = m_dbprovider.CreateDbProviderDataAdapter(cmd);        
        adapter.Fill(dataTable);
        adapter.Dispose();        
      }
      finally
      {
        cmd.Dispose();
      }
    }
    
    public static string AddQuotes(string objName)
    {
      // For example, SCOTT becomes "SCOTT", and a null name gives an empty pair of quotes; the
      // capacity of 3 is only an initial size.
      StringBuilder sb = new StringBuilder(3);
      sb.Append("\"").Append(objName).Append("\"");
      return sb.ToString();
    }
  }
}
