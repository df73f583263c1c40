using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Oracle.Management.Omo
{
  /// <summary>
  /// DbProvider base class.  Has static methods to get a specific DbProvider instance
  /// as required.
  /// </summary>
  public abstract class DbProvider : IOracleEF5DbProvider
  {
    // Cached unmanaged driver instance
    private static DbProvider m_oracleDataAccessDbProvider;

    // Cached managed driver instance
    private static DbProvider m_oracleManagedDataAccessDbProvider;

    /// <summary>
    /// The provider invariant name
    /// </summary>
    public string ProviderInvariantName { get { return m_vProviderInvariantName; } }

    /// <summary>
    /// Starts as an empty string rather than null, so ProviderInvariantName returns an empty string
    /// until a derived provider assigns it.
    /// </summary>
    protected string m_vProviderInvariantName = string.Empty;

    // Hashtable for mapping Framework/Oracle Types to Oracle Data Type
    protected Hashtable s_vOmoDbTypeToOraDbTypeMapping = null;

    // Hashtable for mapping Oracle Data Type to Framework Types. 
    protected Hashtable s_vOraDbTypeToOmoDbTypeMapping = null ;

    // Hashtable for mapping PLSQLType to Oracle Data Type
    protected Hashtable s_vOmoPLSQLTypeToOraDbTypeMapping = null;

    // Dictionary to give the Framework type name for a given ODP data type.
    protected Dictionary<object, string> s_vOracleDbTypeToOracleTypeNameMapping = new Dictionary<object, string>();

    // Dictionary to give the ODP data types for a given Framework type name.
    protected Dictionary<string, object> s_vFrameworkTypeNameToOracleDbTypeMapping = new Dictionary<string, object>();

    // Dictionary to give the ODP data types for a given Oracle type name
    protected Dictionary<string, object> s_vOracleTypeNameToOracleDbTypeMapping = new Dictionary<string, object>();


    // Config File name where provider is registered
    protected string s_vProviderNameInConfigFile = null;

    // Config File name where provider is registered
    protected string s_vProviderRefCursorNameInConfigFile = null;

    // provider instance
    protected IOracleDbProviderCallback m_vEFObjectToCallback = null;

    // provider instance
    protected IOracleDbProviderNotify m_vObjectToNotify = null;

    /// <summary>
    /// Driver-specific subclasses are built by Assembly.CreateInstance with no arguments, so
    /// construction takes no parameters and sets nothing up here.
    /// </summary>
    public DbProvider()
    {
    }

    /// <summary>
    /// Attempted to return an ODP.NET parameter equivalent to a VS.NET PLSQL CodeObjejectParameterBase object.
    /// </summary>
    /// <param name="omoParam">The CodeObjectParameterBase object.</param>
    /// <returns>The equivalent parameter.  After all, ODP.NET does not use CodeObjectParameterBase Parameters when 
    /// making a connection to a database.</returns>
    public virtual DbParameter GetODPParamFromOmoParam(CodeObjectParameterBase omoParam)
    {
      // The base class has no driver behind it. This and the other factory and lookup members
      // return null, an empty string, -1, 0 or false unless a derived provider overrides them.
      return null;
    }

    /// <summary>
    /// Return the instance of driver corresponding to the connection type specified.
    /// </summary>
    /// <param name="conn">
    /// The DbConnection object.
    /// </param>
    /// <returns>
    /// The instance of driver corresponding to the connection type specified.
    /// </returns>
    public static DbProvider GetInstance(DbConnection conn)
    {
      // Dispatch uses the exact namespace of the connection's runtime type, so a connection class
      // from any other namespace gets null. conn must not be null, and a type declared outside any
      // namespace makes Namespace null, so the Equals call throws.
      if (conn.GetType().Namespace.Equals("Oracle.DataAccess.Client"))
        return OracleDataAccessDbProvider;
      else if (conn.GetType().Namespace.Equals("Oracle.ManagedDataAccess.Client"))
        return OracleManagedDataAccessDbProvider;
      // Null means neither driver matched, so callers must check before use.
      return null;
    }

    /// <summary>
    /// Returns the OracleDataAccessDataPtovider.
    /// </summary>
    public static DbProvider OracleDataAccessDbProvider
    {
      // Loads on first access and caches the instance in a static field that all callers share.
      get
      {
        if (m_oracleDataAccessDbProvider == null)
        {
          // Any failure to load the assembly, create the instance or cast it is swallowed. The
          // property then returns null, and the next access tries the load again because the field
          // is still null.
          try
          {
            // The assembly is bound by its full name, so only that identity is loaded.
            // CreateInstance returns null when the class name is not found, which also leaves the
            // cache empty.
            System.Reflection.Assembly assembly = AppDomain.CurrentDomain.Load(DbProviderAssemblyInfo.OracleDataAccessDbProvider_FullAssemblyName);
            if (assembly != null)
              m_oracleDataAccessDbProvider = (DbProvider)assembly.CreateInstance(DbProviderAssemblyInfo.OracleDataAccessDbProvider_DbProviderClassName);
          }
          catch { }
        }
        // May be null when loading failed; GetInstance and the exception helpers below then pass
        // that null on or dereference it.
        return m_oracleDataAccessDbProvider;
      }
    }

    /// <summary>
    /// Returns the OracleManagedDataAccessDataPtovider.
    /// </summary>
    public static DbProvider OracleManagedDataAccessDbProvider
    {
      // Same lazy, cached, retry-on-failure pattern as OracleDataAccessDbProvider, for the managed
      // driver.
      get
      {
        if (m_oracleManagedDataAccessDbProvider == null)
        {
          try
          {
            System.Reflection.Assembly assembly = AppDomain.CurrentDomain.Load(DbProviderAssemblyInfo.OracleManagedDataAccessDbProvider_FullAssemblyName);
            if (assembly != null)
              m_oracleManagedDataAccessDbProvider = (DbProvider)assembly.CreateInstance(DbProviderAssemblyInfo.OracleManagedDataAccessDbProvider_DbProviderClassName);
          }
          catch { }
        }
        return m_oracleManagedDataAccessDbProvider;
      }
    }

    /// <summary>
    /// Return the ODP.NET instance of DbConnection class to be used.
    /// </summary>
    /// <param name="connectionString">
    /// The connection string to be used to create the ODP.NET Connection
    /// </param>
    /// <param name="tnsAdmin">
    /// </param>
    /// <param name="walletLocation">
    /// </param>
    /// <returns>
    /// Returns the ODP.NET instance of DbConnection class to be used.
    /// </returns>
    public virtual DbConnection CreateDbProviderConnection(string connectionString, string tnsAdmin, string walletLocation)
    {
      return null;
    }

    /// <summary>
    /// Return the ODP.NET instance of DbConnection class to be used.
    /// </summary>
    /// <param name="connectionString">
    /// The connection string to be used to create the ODP.NET instance.
    /// </param>
    /// <param name="credential">
    /// </param>
    /// <param name="tnsAdmin">
    /// </param>
    /// <param name="walletLocation">
    /// </param>
    /// <returns>
    /// The ODP.NET instance of DbConnection class to be used.
    /// </returns>
    public virtual DbConnection CreateDbProviderConnection(string connectionString, DBCredential credential, string tnsAdmin, string walletLocation)
    {
      return null;
    }


    /// <summary>
    /// Return the ODP.NET instance of DbConnection class to be used.
    /// </summary>
    /// <returns>
    /// The ODP.NET instance of DbConnection class to be used.
    /// </returns>
    public virtual DbConnection CreateDbProviderConnection()
    {
      return null;
    }

    /// <summary>
    /// Return the ODP.NET instance of DbParameter class to be used.
    /// </summary>
    /// <returns>
    /// Returns the ODP.NET instance of DbParameter class to be used.
    /// </returns>
    public virtual DbParameter CreateDbProviderParameter()
    {
      return null;
    }

    /// <summary>
    /// Return the ODP.NET instance of DbParameter class to be used.
    /// </summary>
    /// <param name="name">
    /// The name of the parameter
    /// </param>
    /// <param name="providerDbType">
    /// The ODP.NET DbType of the parameter
    /// </param>
    /// <returns>
    /// Returns the ODP.NET instance of DbParameter class to be used.
    /// </returns>
    public virtual DbParameter CreateDbProviderParameter(string name, object providerDbType)
    {
      return null;
    }

    /// <summary>
    /// Return the ODP.NET instance of DbParameter class to be used.
    /// </summary>
    /// <param name="name">
    /// The name of the DbParameter to be created
    /// </param>
    /// <param name="providerDbType">
    /// The DbType of the DbParameter to be created
    /// </param>
    /// <param name="value">
    /// The value of the DbParameter to be created
    /// </param>
    /// <param name="direction">
    /// The direction of the DbParameter to be created
    /// </param>
    /// <returns>
    /// The ODP.NET instance of DbParameter class to be used.
    /// </returns>
    public virtual DbParameter CreateDbProviderParameter(string name, string providerDbType, object value, ParameterDirection direction)
    {
      return null;
    }

    /// <summary>
    /// Return the ODP.NET instance of DbParameter class to be used.
    /// </summary>
    /// <param name="name">
    /// The name of the DbParameter to be created
    /// </param>
    /// <param name="providerDbType">
    /// The DbType of the DbParameter to be created
    /// </param>
    /// <param name="direction">
    /// The direction of the DbParameter to be created
    /// </param>
    /// <returns>
    /// Returns the ODP.NET instance of DbParameter class to be used.
    /// </returns>
    public virtual DbParameter CreateDbProviderParameter(string name, string providerDbType, ParameterDirection direction)
    {
      return null;
    }

    // return the ODP.NET instance of DbCommand class to be used.
    public virtual DbCommand CreateDbProviderCommand(string cmdText, DbConnection conn)
    {
      return null;
    }

    /// <summary>
    /// Does nothing here, so a reader keeps whatever fetch size the driver gave it.
    /// </summary>
    public virtual void SetFetchSize(DbDataReader reader, long fetchSize)
    {
    }

    /// <summary>
    /// Zero stands for an unknown row size when no driver override exists.
    /// </summary>
    public virtual long GetRowSize(DbCommand command)
    {
        return 0;
    }

    /// <summary>
    /// Return the ODP.NET instance of DbCommand class to be used.
    /// </summary>
    /// <param name="cmdText">
    /// The CommandText of the DbCommand to be created
    /// </param>
    /// <param name="conn">
    /// The DbConnection of the DbCommand to be created
    /// </param>
    /// <param name="fetchSize">
    /// The InitialLONGFetchSize of the DbCommand to be created
    /// </param>
    /// <returns>
    /// Returns the ODP.NET instance of DbCommand class to be used.
    /// </returns>
    public virtual DbCommand CreateDbProviderCommand(string cmdText, DbConnection conn, long fetchSize)
    {
      return null;
    }

    /// <summary>
    /// Return the ODP.NET instance of DbCommand class to be used.
    /// </summary>
    /// <returns>
    /// Returns the ODP.NET instance of DbCommand class to be used.
    /// </returns>
    public virtual DbCommand CreateDbProviderCommand()
    {
      return null;
    }

    /// <summary>
    /// Return the ODP.NET instance of DbDataAdapter class to be used.
    /// </summary>
    /// <param name="cmd">
    /// The DbCommand to be used
    /// </param>
    /// <returns>
    /// Returns the ODP.NET instance of DbDataAdapter class to be used.
    /// </returns>
    public virtual DbDataAdapter CreateDbProviderDataAdapter(object cmd)
    {
      return null;
    }

    /// <summary>
    /// Return the provider's DbType of the DbParameter
    /// </summary>
    /// <param name="param">
    /// The DbParameter to be used.
    /// </param>
    /// <returns>
    /// The provider's DbType.
    /// </returns>
    public virtual object GetParameterProviderDbType(DbParameter param)
    {
      return null;
    }

    /// <summary>
    /// return the Oracle Provider DbType name of the respective DbParameter
    /// </summary>
    /// <param name="param">
    /// the respective DbParameter.
    /// </param>
    /// <returns>
    /// return the Oracle Provider DbType name of the respective DbParameter.
    /// </returns>
    public virtual string GetParameterProviderDbTypeName(DbParameter param)
    {
      return null;
    }

    /// <summary>
    /// returns the default Oracle Provider DbType.
    /// </summary>
    /// <returns>
    /// Returns the default Oracle Provider DbType.
    /// </returns>
    public virtual object GetDefaultProviderDbType()
    {
      return null;
    }

    /// <summary>
    /// Return the Oracle Provider DbType corresponding to the string specified.
    /// </summary>
    /// <param name="typeName">
    /// The string for retrieving the provider DbType
    /// </param>
    /// <returns>
    /// Return the Oracle Provider DbType corresponding to the string specified.
    /// </returns>
    public virtual object GetProviderDbType(string typeName)
    {
      object providerDbType = GetDefaultProviderDbType();
      try
      {
        // The Dictionary indexer throws KeyNotFoundException for a missing name and
        // ArgumentNullException for a null one. Both are caught and the default from
        // GetDefaultProviderDbType is kept. Lookup is ordinal and case-sensitive, so "varchar2"
        // does not match a "VARCHAR2" key. The dictionary starts empty, so the default comes back
        // unless a derived provider fills it.
        providerDbType = s_vOracleTypeNameToOracleDbTypeMapping[typeName];
      }
      catch
      { }
      return providerDbType;
    }

    /// <summary>
    /// Returns the PLSQLType string correponding to the provider DbType specified.
    /// </summary>
    /// <param name="value">
    /// The provider DbType.
    /// </param>
    /// <returns>
    /// Returns the PLSQLType string correponding to the provider DbType specified.
    /// </returns>
    public virtual string GetProviderDbTypeName(object value)
    {
      return null;
    }

    /// <summary>
    /// Return the ODP.NET instance of DbConnectionStringBuilder class to be used.
    /// </summary>
    /// <param name="connectionString">
    /// The connection string to be used to create the ODP.NET instance.
    /// </param>
    /// <returns>
    /// Returns the ODP.NET instance of DbConnectionStringBuilder class to be used.
    /// </returns>
    public virtual DbConnectionStringBuilder CreateDbProviderConnectionStringBuilder(string connectionString)
    {
      return null;
    }

    /// <summary>
    /// Retrieve Connection Information belonging to an OracleConnection object.
    /// </summary>
    /// <param name="connectionstring">
    /// The connection string to be used for parsing.
    /// </param>
    /// <param name="userid">
    /// UserId information
    /// </param>
    /// <param name="proxyUserId">
    /// ProxyUserId information
    /// </param>
    /// <param name="password">
    /// Password
    /// </param>
    /// <param name="dbaprivilege">
    /// DBA Privilege
    /// </param>
    /// <param name="datasource">
    /// DataSource
    /// </param>
    public virtual void GetConnectionInfoFromConnectionString(string connectionstring, out string userid,
                                                              out string proxyUserId, out string password,
                                                              out string dbaprivilege, out string datasource)
    {
      // Initialize
      password = userid = proxyUserId = datasource = dbaprivilege = string.Empty;
    }

    /// <summary>
    /// Get the TNS_ADMIN location from the connection object.
    /// </summary>
    /// <param name="dbconn">
    /// The connection object.
    /// </param>
    /// <returns>
    /// The TNS_ADMIN location.
    /// </returns>
    public virtual string GetTnsAdminLocation(DbConnection dbconn)
    {
      // Returns an empty string rather than null, so callers can test the length without a null
      // check. GetWalletLocation follows the same rule.
      return string.Empty;
    }

    /// <summary>
    /// Get the Wallet location from the connection object.
    /// </summary>
    /// <param name="dbconn">
    /// The connection object.
    /// </param>
    /// <returns>
    /// The wallet location.
    /// </returns>
    public virtual string GetWalletLocation(DbConnection dbconn)
    {
      return string.Empty;
    }

    /// <summary>
    /// Set DbProviderCommandBindByName.
    /// </summary>
    /// <param name="cmd">
    /// The DBCommand.
    /// </param>
    /// <param name="value">
    /// The property value.
    /// </param>
    public virtual void SetDbProviderCommandBindByName(DbCommand cmd, bool value)
    {
    }

    /// <summary>
    /// Set DbProviderCommandInitialLongFetchSize.
    /// </summary>
    /// <param name="cmd">
    /// The DBCommand.
    /// </param>
    /// <param name="size">
    /// The property value.
    /// </param>
    public virtual void SetDbProviderCommandInitialLongFetchSize(DbCommand cmd, int size)
    {
    }

    /// <summary>
    /// Set DbProviderCommandInitialLOBFetchSize.
    /// </summary>
    /// <param name="cmd">
    /// The DBCommand.
    /// </param>
    /// <param name="size">
    /// The property value.
    /// </param>
    public virtual void SetDbProviderCommandInitialLOBFetchSize(DbCommand cmd, int size)
    {
    }

    /// <summary>
    /// Return the DbProviderCommandInitialLOBFetchSize.
    /// </summary>
    /// <param name="cmd">
    /// The DBCommand.
    /// </param>
    /// <returns>
    /// The DbProviderCommandInitialLOBFetchSize value.
    /// </returns>
    public virtual int GetDbProviderCommandInitialLOBFetchSize(DbCommand cmd)
    {
      // -1 signals that no LOB fetch size could be read, since the base class has no driver
      // command to ask.
      return - 1;
    }

    /// <summary>
    /// Set DbProviderCommandAddToStatementCache
    /// </summary>
    /// <param name="cmd"></param>
    /// <param name="flag"></param>
    public virtual void SetDbProviderCommandAddToStatementCache(DbCommand cmd, bool flag)
    {
    }

    /// <summary>
    /// Set the DbProvider Connection Info Message Handler.
    /// </summary>
    /// <param name="conn">
    /// The OracleConnection object.
    /// </param>
    /// <param name="objToNotify">
    /// The Object To Be Notified.
    /// </param>
    public virtual void SetDbProviderConnectionInfoMessageHandler(DbConnection conn, IOracleDbProviderNotify objToNotify)
    {
    }

    /// <summary>
    /// Set the DbProvider Connection InfoMessage Handler.
    /// </summary>
    /// <param name="conn">
    /// The OracleConnection object.
    /// </param>
    /// <param name="WarningHandler">
    /// The Event Handler.
    /// </param>
    public virtual void SetDbProviderConnectionInfoMessageHandler(DbConnection conn, EventHandler WarningHandler)
    {
    }

    /// <summary>
    /// SetDatabaseEditionName
    /// </summary>
    /// <param name="conn"></param>
    /// <param name="edition"></param>
    /// <returns></returns>
    public virtual DbConnection SetDatabaseEditionName(DbConnection conn, string edition)
    {
        // Returns the same connection unchanged; no edition is applied here.
        return conn;
    }

    /// <summary>
    /// GetDatabaseEditionName
    /// </summary>
    /// <param name="conn"></param>
    /// <returns></returns>
    public virtual string GetDatabaseEditionName(DbConnection conn)
    {

        return string.Empty;
    }

    /// <summary>
    /// Opens an Oracle Connection with a new password.
    /// </summary>
    /// <param name="connection">
    /// The OracleConnection object.
    /// </param>
    /// <param name="newPassword">
    /// New Password of the user.
    /// </param>
    public virtual void OpenWithNewPassword(DbConnection connection, string newPassword)
    {
    }

    /// <summary>
    /// Return the Oracle Error Number from database Exception.
    /// </summary>
    /// <param name="ex">
    /// The Exception Object.
    /// </param>
    /// <returns>
    /// Return the Oracle Error Number from database Exception.
    /// </returns>
    public virtual int GetErrorNumber(System.Exception ex)
    {
      // -1 means no Oracle error number was found. GetDbProviderExceptionNumber uses 0 for the
      // same case.
      return -1;
    }

    /// <summary>
    /// Return whether an Oracle Exception has Oracle Error Values 10027 and 10028.
    /// </summary>
    /// <param name="ex">
    /// The Exception object.
    /// </param>
    /// <returns>
    /// Return a boolean specifying whether an ODP Exception has Oracle Error Values 10027 and 10028.
    /// </returns>
    public virtual bool IsBufferOverFlow_ORU_10027OrLineLengthOverFlow_ORU_10028(System.Exception ex)
    {
      return false;
    }

    /// <summary>
    /// Return the Oracle Error Offset from database Exception.
    /// </summary>
    /// <param name="ex">
    /// The Exception Object.
    /// </param>
    /// <returns>
    /// Return the Oracle Error Offset from database Exception.
    /// </returns>
    public virtual int GetErrorOffset(System.Exception ex)
    {
      // -1 means no error offset is known.
      return -1;
    }

    /// <summary>
    /// Return the Oracle Error Data Source from database Exception.
    /// </summary>
    /// <param name="ex">
    /// The Exception Object.
    /// </param>
    /// <returns>
    /// Return the Oracle Error Data Source from database Exception.
    /// </returns>
    public virtual string GetDbProviderExceptionDataSource(Exception ex)
    {
      // Routes on the exception's namespace to the cached driver-specific provider, so that
      // provider must have loaded. If its property returns null, the call throws
      // NullReferenceException. Exceptions from any other namespace give an empty string, never
      // null. ex must not be null.
      string strDataSource = null;
      if (ex.GetType().Namespace.Equals("Oracle.DataAccess.Client"))
        strDataSource = OracleDataAccessDbProvider.GetDbProviderExceptionDataSource(ex);
      else if (ex.GetType().Namespace.Equals("Oracle.ManagedDataAccess.Client"))
        strDataSource = OracleManagedDataAccessDbProvider.GetDbProviderExceptionDataSource(ex);
      else
        strDataSource = string.Empty;
      return strDataSource;
    }

    /// <summary>
    /// Returns the Oracle Database Exception number.
    /// </summary>
    /// <param name="ex">
    /// The Oracle Exception object.
    /// </param>
    /// <returns>
    /// Returns the Oracle Database Exception number.
    /// </returns>
    public virtual int GetDbProviderExceptionNumber(System.Exception ex)
    {
      // Unlike the data source and the error list, an unrecognized exception yields 0 here, not a
      // sentinel of -1.
      int errorValue = 0;
      if (ex.GetType().Namespace.Equals("Oracle.DataAccess.Client"))
        errorValue = OracleDataAccessDbProvider.GetDbProviderExceptionNumber(ex);
      else if (ex.GetType().Namespace.Equals("Oracle.ManagedDataAccess.Client"))
        errorValue = OracleManagedDataAccessDbProvider.GetDbProviderExceptionNumber(ex);
      return errorValue;
    }

    /// <summary>
    /// Return the list of Oracle Database Exception errors.
    /// </summary>
    /// <param name="ex">
    /// The Oracle Exception object
    /// </param>
    /// <returns>
    /// The list of Oracle Database Exception errors.
    /// </returns>
    public virtual ArrayList GetDbProviderExceptionErrors(System.Exception ex)
    {
      // An unrecognized exception gets an empty list rather than null, so callers can iterate
      // without a check.
      ArrayList errors = null;
      if (ex.GetType().Namespace.Equals("Oracle.DataAccess.Client"))
        errors = OracleDataAccessDbProvider.GetDbProviderExceptionErrors(ex);
      else if (ex.GetType().Namespace.Equals("Oracle.ManagedDataAccess.Client"))
        errors = OracleManagedDataAccessDbProvider.GetDbProviderExceptionErrors(ex);
      else
        errors = new ArrayList(0);
      return errors;
    }

    /// <summary>
    /// Get the database Exception error information.
    /// </summary>
    /// <param name="error">
    /// The Error Object
    /// </param>
    /// <param name="errNumber">
    /// The Error Number
    /// </param>
    /// <param name="errMessage">
    /// The Error Message
    /// </param>
    public virtual void GetDbProviderExceptionErrorInfo(object error, out int errNumber, out string errMessage)
    {
      // The out values are preset so that an error object from any other namespace returns -1 and
      // an empty message. error must not be null.
      errNumber = -1;
      errMessage = string.Empty;
      string namesp = error.GetType().Namespace;
      if (namesp.Equals("Oracle.DataAccess.Client"))
        OracleDataAccessDbProvider.GetDbProviderExceptionErrorInfo(error, out errNumber, out errMessage);
      else if (namesp.Equals("Oracle.ManagedDataAccess.Client"))
        OracleManagedDataAccessDbProvider.GetDbProviderExceptionErrorInfo(error, out errNumber, out errMessage);
    }

    /// <summary>
    /// Returns the DbProvider value of the row specified.
    /// </summary>
    /// <param name="rdr">
    /// The DbDataReader object.
    /// </param>
    /// <param name="index">
    /// The index of the row.
    /// </param>
    /// <returns>
    /// Returns the value of the row specified.
    /// </returns>
    public virtual object GetDbProviderValue(DbDataReader rdr, int index)
    {
      return null;
    }

    /// <summary>
    /// Returns the DbDataReader object from the DbProvider RefCursor object specified.
    /// </summary>
    /// <param name="refCursor">
    /// The RefCursor object.
    /// </param>
    /// <returns>
    /// The DbDataReader object from the DbProvider RefCursor object specified.
    /// </returns>
    public virtual DbDataReader GetDataReaderFromRefCursor(object refCursor)
    {
      return null;
    }
    
    /// <summary>
    /// Converts the object to the appropriate DB Provider Value
    /// </summary>
    /// <param name="dataType"> The Oracle Database Type.</param>
    /// <param name="initialFetchSize"> Initial Long Fetch Size.</param>
    /// <param name="lobOffset">Offset for the LOB object.</param>
    /// <param name="mode">The Lob Open Mode.</param>
    /// <param name="seekToBegining">Whether to seek to begining of the lob object.</param>
    /// <returns>returns the DB Provider Value.</returns>
    public virtual object ConvertToValueFromOracleType(object dataType, int initialFetchSize, int lobOffset, OracleBFileFetchMode mode, bool seekToBegining)
    {
      return null;
    }

    /// <summary>
    /// Returns a System.Boolean specifying whether a System.Exception is 
    /// a Oracle.Management exception.
    /// </summary>
    /// <param name="ex">The Exception object to check.</param>
    /// <returns>True -> If System.Exception is a DBProvider exception.</returns>
    public virtual bool IsDbProviderException(System.Exception ex)
    {
      return false;
    }

    /// <summary>
    /// Properly sets DB Type for the InputOutput DbParameter. ODP.NET 2.0 does not set the DbType parameter property
    /// when H type DBType like RefCursor is given. NAC can pass bad DbType - so we cannot trust what NAC gives.
    /// </summary>
    public virtual void SetDBType(DbParameter dbParam, PLSQLType plsqlType)
    {
    }

    /// <summary>
    /// Fill the parameter array with the parameters of the specified Oracle Database stored procedure
    /// </summary>
    /// <param name="paramArray">The DbProvider parameter array.</param>
    /// <param name="strProcname">The name of the Database Procedure.</param>
    /// <param name="nMaxParams">The Maximum number of parameters.</param>
    public virtual void FillParameterArray(out DbParameter[] paramArray, string strProcname, int nMaxParams)
    {
      // The out array is left null, so callers must check it before indexing.
      paramArray = null;
    }

    /// <summary>
    /// Get the Database output lines from DBMS_OUTPUT Package.
    /// </summary>
    /// <param name="OutPutLines">List that holds the output lines.</param>
    /// <param name="connection">DbConnection object.</param>
    public virtual void GetDBMSOutPut(ArrayList OutPutLines, DbConnection connection)
    {
    }

    /// <summary>
    /// Fills the parameters required for reading the Database output from DBMS_OUTPUT Package.
    /// </summary>
    /// <param name="linesToRead">The number of lines to read.</param>
    public virtual void FillParametersOfDBMSOutput(int linesToRead, DbCommand command)
    {
    }

    /// <summary>
    /// Retrieves the .NET value of the Parameter s_value, depending on the PLSQL type
    /// and the DbParameter of the Parameter.
    /// </summary>
    /// <param name="omoType">The PLSQL type for the parameter</param>
    /// <param name="dpParameter">The DbParameter from which the value is retrieved</param>
    /// <returns>The .NET object of the OmoParameter s_value property</returns>
    public virtual object GetValueFromODPParam(PLSQLType omoType, DbParameter dpParameter)
    {
      return null;
    }

    /// <summary>
    /// Return whether the database type is statically defiend size type such as CHAR or NCHAR.
    /// Reset length when the type is statically defiend size type.
    /// </summary>
    /// <param name="dbType">DbType object to be checked</param>
    /// <param name="length">static size of the type. Reset the length only when this function returns true</param>
    /// <returns>bool is static size or dynamic size</returns>
    public virtual bool IsStaticallyDefinedSizeType(object dbType, out int length)
    {
      // The out parameter must be assigned. As the summary states, length only means something
      // when the method returns true.
      length = 0;
      return false;
    }

    /// <summary>
    /// Return the Oracle Provider DbType corresponding to the PLSQLType.
    /// </summary>
    /// <param name="plsqlType">
    /// The PLSQLType to get the Oracle Provider DbType.
    /// </param>
    /// <returns>
    /// The Oracle Provider DbType corresponding to the PLSQLType specified.
    /// </returns>
    public virtual object GetProviderDbType(PLSQLType plsqlType)
    {
      return null;
    }

    /// <summary>
    /// Return the Hexstring corresponding to the byte array specified. 
    /// </summary>
    /// <param name="bytes">
    /// The byte array to be converted to Hexstring.
    /// </param>
    /// <returns>
    /// Return the Hexstring corresponding to the byte array specified.
    /// </returns>
    protected string ToHexString(byte[] bytes)
    {
      // Produces two hex digits per byte, so the result is twice the input length. An empty array
      // gives an empty string, and a null array throws.
      char[] chars = new char[bytes.Length * 2];

      // Digits are upper-case, so the bytes 0x1F, 0xA0 give "1FA0", never "1fa0".
      char[] hexLookupTable = new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', 'A', 'B', 'C', 'D', 'E', 'F' };
      for (int i = 0; i < bytes.Length; i++)
      {
        int b = bytes[i];
        // A byte is 0..255, so b >> 4 (high nibble) and b & 0xF (low nibble) both fall in 0..15
        // and index the table. Example: 0xA0 gives 10, which is 'A', then 0, which is '0'.
        chars[i * 2] = hexLookupTable[b >> 4];
        chars[i * 2 + 1] = hexLookupTable[b & 0xF];
      }

      return new string(chars);
    }

    /// <summary>
    /// Return a list of Oracle Data Sources.
    /// </summary>
    /// <param name="filePath">
    /// The path of the file to be parsed.
    /// </param>
    /// <returns>
    /// The list of Oracle Data Sources.
    /// </returns>
    public virtual Hashtable GetDbProviderDataSources(string filePath)
    {
      return null;
    }

    /// <summary>
    /// Return DataTable filled with schema information.
    /// </summary>
    /// <param name="rdr">
    /// The DbDataReader.
    /// </param>
    /// <param name="notifySchemaSource"></param>
    /// <returns>
    /// DataTable filled with schema information.
    /// </returns>
    public virtual DataTable GetSchemaTable(DbDataReader rdr, Action<bool> notifySchemaSource)
    {
      return null;
    }

    /// <summary>
    /// Return implicit ref cursors for a given DbCommand 
    /// </summary>
    /// <param name="cmd">
    /// The DbCommand.
    /// </param>
    /// <returns>
    /// Return the implicit ref cursors for a DbCommand
    /// </returns>
    public virtual List<object> GetDbProviderImplicitRefCursors(DbCommand cmd)
    {
      return null;
    }

    /// <summary>
    /// Return DataTable filled with schema information.
    /// </summary>
    /// <param name="rdr">
    /// The DbDataReader
    /// </param>
    /// <returns>
    /// Return DataTable filled with schema information.
    /// </returns>
    public virtual DataTable GetSchemaTableEx(DbDataReader rdr)
    {
      return null;
    }

    /// <summary>
    /// return the Enum string corresponding to the given value
    /// </summary>
    /// <param name="value">the int corresponding to enum. For example 126</param>
    /// <returns>return the Enum string corresponding to the given value. For example Undefined.</returns>
    public virtual string GetOracleDBTypeEnumStringFromInt(string value)
    {
      return string.Empty;
    }

    /// <summary>
    /// Set the rows to be fetched from DB.
    /// </summary>
    /// <param name="rdr">The db reader</param>
    /// <param name="rowsToFetch">nymber of rows to be fetched</param>
    public virtual void SetRowsToFetchFromDB(DbDataReader rdr, int rowsToFetch)
    {
    }

    /// <summary>
    /// Required to distinguish betweeen object exists and insuffiecient priv 
    /// error message in the desiner screen.
    /// </summary>
    /// <param name="connection">
    /// DbConncection object.
    /// </param>
    /// <returns>
    /// PDB name;empty if pdb feature is not supported?
    /// </returns>
    public virtual string GetPDBName(DbConnection connection) {
      return string.Empty;
    }

    /// <summary>
    /// Does nothing here; the base class sends no application info to the database.
    /// </summary>
    public virtual void SetAppInfo(string appinfo, DbConnection dbconn) {
    }

    /// <summary>
    /// Retrieves the string value of the OraccleDataReader at the specified index.
    /// </summary>
    /// <param name="reader">The OracleDataReader.</param>
    /// <param name="index">The index of the row.</param>
    /// <param name="initialFetchSize">Initial Fetch Size.</param>
    /// <returns>String value of the row.</returns>
    public virtual object GetStringValue(DbDataReader reader, int index, int initialFetchSize) {
      return null;
    }
  }
}
