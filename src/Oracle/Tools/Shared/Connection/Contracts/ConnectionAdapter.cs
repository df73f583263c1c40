/*
 * Runs SQL text and PL/SQL against an Oracle connection through a DbProvider, which supplies
 * commands, parameters and provider-specific settings such as bind-by-name, statement caching and
 * initial LONG fetch size. Callers describe binds as AdapterParameter objects.
 * AddParameterstoCommand turns these into provider parameters, and FillOutParameters copies Output
 * and InputOutput values back into the same list after execution. While a query runs, its command
 * is held in m_currentCmd so that Cancel, called from elsewhere, can cancel it.
 * GetParamDefaultInfoAsync describes a stored procedure's arguments and marks which of the
 * caller's parameter objects have defaults.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Threading;
using System.Threading.Tasks;
using Oracle.Management.Omo;
using Oracle.Tools.Shared.Connection.Contracts;


namespace Oracle.Tools.Shared.Connection.Contracts
{
   public class ConnectionAdapter {

      /// <summary>
      /// Supplies every command, parameter, data adapter and provider-specific setting used here;
      /// the adapter creates no provider objects itself.
      /// </summary>
      private DbProvider m_dbprovider;

      public ConnectionAdapter(DbProvider dbProvider) {
         this.m_dbprovider = dbProvider;
      }

      /// <summary>
      /// Adds one provider parameter per non-null entry of paramCollection, in list order, after
      /// setting the command's bind mode. With bind-by-name off the provider matches binds by
      /// position, so list order must follow the placeholder order in the SQL. Null entries are
      /// skipped and add no parameter.
      /// </summary>
      private void AddParameterstoCommand(DbCommand cmd, List<AdapterParameter> paramCollection, bool bindbyName) {

         DbParameter mDbParam = null;

         //By default, ODP.NET uses positional parameters.    
         //BindByName selects named parameters instead.    

         m_dbprovider.SetDbProviderCommandBindByName(cmd, bindbyName);


         for (int i = 0; i < paramCollection.Count; i++) {
            AdapterParameter param = paramCollection[i];

            if (param != null) {

               //There is a potential issue if two providers we use have the same enum names
               //Need to use the type name
               if (param.UseProviderSpecificType) {
                  // Provider-specific types are passed by type name rather than by enum value, so
                  // ProviderDbType can be an enum of the active provider; the other branch uses
                  // the generic DbType instead.
                  mDbParam = m_dbprovider.CreateDbProviderParameter(param.Name, m_dbprovider.GetProviderDbTypeName(param.ProviderDbType), param.Value, param.ParamDirection);
              }
              else {
                  mDbParam = m_dbprovider.CreateDbProviderParameter();
                  mDbParam.ParameterName = param.Name;
                  mDbParam.DbType = param.TypeOfParam;
                  mDbParam.Direction = param.ParamDirection;
                  mDbParam.Value = param.Value;

               }
               // An empty SourceColumn and a Size of -1 are the AdapterParameter defaults, and in
               // those cases the provider parameter's own values are left as they are.
               if (param.SourceColumn != string.Empty) { mDbParam.SourceColumn = param.SourceColumn; }
                  if (param.Size != -1) { mDbParam.Size = param.Size; }

                  cmd.Parameters.Add(mDbParam);
            }
         }
      }


      /// <summary>
      /// After ExecuteNonQuery, check to see if any of the parameters are Out/InOut params
      /// then Populate the AdapterParameter object's .Value properties to the respective
      /// Out/InOut params.
      /// </summary>
      private void FillOutParameters(DbCommand cmd, List<AdapterParameter> outParamList) {

         if (cmd.Parameters != null) {

            if (outParamList != null) {

               int count = cmd.Parameters.Count;
               int index = 0;
               while (index < count) {
                  if (cmd.Parameters[index].Direction == ParameterDirection.Output ||
                      cmd.Parameters[index].Direction == ParameterDirection.InputOutput) {

                     // Position i of the command's parameters is written back to position i of the
                     // list, so this relies on the list lining up one-to-one with the parameters
                     // that were added.
                     outParamList[index].Value = cmd.Parameters[index].Value;

                  }

                  index++;
               }
            }


         }
      }

      /// <summary>
      /// The command currently executing a query, or null. Cancel reads it so a caller on another
      /// thread can cancel the command. Only the query methods that take a token or build their own
      /// command, and FillDataTable, set it, and each clears it in a finally block.
      /// </summary>
      DbCommand m_currentCmd = null;
      /// <summary>
      /// Set to true by Cancel and never reset here; callers read it to learn that a cancel was
      /// requested.
      /// </summary>
      public bool IsCancellationRequested { get; set; }


      /// <summary>
      /// Runs cmd as it is, except that the provider's statement cache is turned off for it. The
      /// command is not stored in m_currentCmd, so Cancel doesn't reach it and only the token can
      /// stop it.
      /// </summary>
      public async Task<int> ExecuteNonQueryAdapterAsync(DbCommand cmd, CancellationToken cancellationToken) {
         m_dbprovider.SetDbProviderCommandAddToStatementCache(cmd, false);
         return await cmd.ExecuteNonQueryAsync(cancellationToken);
      }

      /// <summary>
      /// Synchronous counterpart with the same statement-cache setting; returns the count from
      /// ExecuteNonQuery.
      /// </summary>
      public int ExecuteNonQueryAdapter(DbCommand cmd) {
         m_dbprovider.SetDbProviderCommandAddToStatementCache(cmd, false);
         return cmd.ExecuteNonQuery();
      }



      public async Task<DbDataReader> ExecuteQueryAdapterAsync(DbCommand cmd, CancellationToken cancellationToken) {
         try {
            // m_currentCmd holds cmd only until ExecuteReaderAsync completes; once the reader is
            // handed back, Cancel no longer reaches this command.
            m_currentCmd = cmd;
            m_dbprovider.SetDbProviderCommandAddToStatementCache(cmd, false);
            return await cmd.ExecuteReaderAsync(cancellationToken);
         }
         finally {
            m_currentCmd = null;
         }
      }

      /// <summary>
      /// Same as the overload above, but without a token and without m_currentCmd tracking.
      /// </summary>
      public async Task<DbDataReader> ExecuteQueryAdapterAsync(DbCommand cmd)
      {
         m_dbprovider.SetDbProviderCommandAddToStatementCache(cmd, false);
         return await cmd.ExecuteReaderAsync();
      }

      /// <summary>
      /// Builds, configures and runs a command in one call. A fetcSize above zero selects the
      /// provider overload that takes a fetch size; zero or less uses the plain overload. Settings
      /// are applied before parameters are added. The result pairs the reader with the row size the
      /// provider reports for the command. This method does not dispose the command.
      /// </summary>
      public async Task<(DbDataReader, long)> ExecuteQueryAdapterAsync(string queryToexecute, CommandType cmdType, bool addtoStatementCache, bool bindbyName, int skipFrames, int Initlongfetchsize, List<AdapterParameter> paramCollection, DbConnection dbConnection, CancellationToken token, long fetcSize = 0) {
         try {
            DbCommand cmd;
            if (fetcSize > 0) {
               cmd = m_dbprovider.CreateDbProviderCommand(queryToexecute, dbConnection, fetcSize);
            }
            else {
               cmd = m_dbprovider.CreateDbProviderCommand(queryToexecute, dbConnection);
            }

            m_currentCmd = cmd;

            cmd.CommandType = cmdType;

            m_dbprovider.SetDbProviderCommandAddToStatementCache(cmd, addtoStatementCache);
            m_dbprovider.SetDbProviderCommandBindByName(cmd, bindbyName);

            m_dbprovider.SetDbProviderCommandInitialLongFetchSize(cmd, Initlongfetchsize);

            if (paramCollection != null) {
               AddParameterstoCommand(cmd, paramCollection, bindbyName);
            }

            DbDataReader dataReader = await cmd.ExecuteReaderAsync(token);

            // Runs as soon as the reader is open. paramCollection may be null here, and
            // FillOutParameters then does nothing.
            FillOutParameters(cmd, paramCollection);

            return (dataReader, m_dbprovider.GetRowSize(cmd));
         }
         finally {
            m_currentCmd = null;
         }
      }

      /// <summary>
      /// Like the query overload, but loads all rows into dataTable through a provider data adapter
      /// and disposes both the adapter and the command before returning. For the whole run
      /// m_currentCmd is the command itself, so Cancel can stop a long Fill.
      /// </summary>
      public void FillDataTable(string queryToexecute, DataTable dataTable, CommandType cmdType, bool addtoStatementCache, bool bindbyName, int Initlongfetchsize, List<AdapterParameter> paramCollection, DbConnection dbConnection) {
         try {
            m_currentCmd = m_dbprovider.CreateDbProviderCommand(queryToexecute, dbConnection);

            m_currentCmd.CommandType = cmdType;

            m_dbprovider.SetDbProviderCommandAddToStatementCache(m_currentCmd, addtoStatementCache);
            m_dbprovider.SetDbProviderCommandBindByName(m_currentCmd, bindbyName);

            m_dbprovider.SetDbProviderCommandInitialLongFetchSize(m_currentCmd, Initlongfetchsize);

            if (paramCollection != null) {
               AddParameterstoCommand(m_currentCmd, paramCollection, bindbyName);
            }

            DbDataAdapter cmdObj = m_dbprovider.CreateDbProviderDataAdapter(m_currentCmd);
            cmdObj.Fill(dataTable);
            cmdObj.Dispose();
         }
         finally {
            m_currentCmd.Dispose();
            m_currentCmd = null;
         }
      }

      /// <summary>
      /// May be called while another call is running. It cancels only the command held in
      /// m_currentCmd at that moment; otherwise it just records the request.
      /// </summary>
      public void Cancel() {

         IsCancellationRequested = true;

         if (m_currentCmd != null) {
            m_currentCmd.Cancel();
         }
      }

      /// <summary>
      /// The provider fills paramArray for the given procedure name and argument count.
      /// GetParamDefaultInfoAsync uses its first five entries as binds :1 to :5.
      /// </summary>
      internal void FillParameterArray(out DbParameter[] paramArray, string strProcname, int nMaxParams) {
         m_dbprovider.FillParameterArray(out paramArray, strProcname, nMaxParams);
      }

      /// <summary>
      /// Asks DBMS_DESCRIBE.DESCRIBE_PROCEDURE for objName's arguments and sets HasDefault on each
      /// entry of paramColl whose name matches an argument that has a default. Entries with no
      /// match are left unchanged.
      /// </summary>
      public async Task GetParamDefaultInfoAsync(string objName, int nNumberofArgs, DbConnection dbConnection, CancellationToken cancellationToken, List<CodeObjectParameterBase> paramColl)
      {
         int maxparams = nNumberofArgs;
         DbParameter[] Params = new DbParameter[5];

         DbCommand com = m_dbprovider.CreateDbProviderCommand();
         // The block binds the procedure name as :1 and a capacity as :2, then writes the real
         // argument count back to :2. It returns overload numbers, argument names and default
         // flags as :3 to :5, but returns empty dummy tables instead when there are more arguments
         // than the capacity.
         com.CommandText = @" DECLARE                                                      Procname                VARCHAR2(512);                       Paramcountin            NUMBER;                              V_OverLoad              DBMS_DESCRIBE.NUMBER_TABLE;          V_OverLoad_dummy        DBMS_DESCRIBE.NUMBER_TABLE;          V_Position              DBMS_DESCRIBE.NUMBER_TABLE;          V_Level                 DBMS_DESCRIBE.NUMBER_TABLE;          V_Argument_Name         DBMS_DESCRIBE.VARCHAR2_TABLE;        V_Argument_Name_dummy   DBMS_DESCRIBE.VARCHAR2_TABLE;        V_DataType              DBMS_DESCRIBE.NUMBER_TABLE;          V_Default_Value         DBMS_DESCRIBE.NUMBER_TABLE;          V_Default_Value_dummy   DBMS_DESCRIBE.NUMBER_TABLE;          V_In_Out                DBMS_DESCRIBE.NUMBER_TABLE;          V_Length                DBMS_DESCRIBE.NUMBER_TABLE;          V_Precision             DBMS_DESCRIBE.NUMBER_TABLE;          V_Scale                 DBMS_DESCRIBE.NUMBER_TABLE;          V_Radix                 DBMS_DESCRIBE.NUMBER_TABLE;          V_Spare                 DBMS_DESCRIBE.NUMBER_TABLE;          BEGIN                                                        Procname := :1;                                              Paramcountin := :2;                                          DBMS_DESCRIBE.DESCRIBE_PROCEDURE (                             Procname,                                                    NULL,                                                        NULL,                                                        V_OverLoad,                                                  V_Position,                                                  V_Level,                                                     V_Argument_Name,                                             V_DataType,                                                  V_Default_Value,                                             V_In_Out,                                                    V_Length,                                                    V_Precision,                                                 V_Scale,                                                     V_Radix,                                                     V_Spare);                                                    :2 := V_Position.COUNT();                                   IF (V_Position.COUNT() > Paramcountin) THEN                       V_OverLoad := V_OverLoad_dummy;                              V_Argument_Name := V_Argument_Name_dummy;                    V_Default_Value := V_Default_Value_dummy;              END IF;                                                      :3 := V_OverLoad;                                            :4 := V_Argument_Name;                                       :5 := V_Default_Value;                                       END;";

         com.CommandType = CommandType.Text;
         com.Connection = dbConnection;

         try
         {
            string strProcname = objName;
            FillParameterArray(out Params, strProcname, maxparams);

            for (int i = 0; i < 5; i++)
            {
               com.Parameters.Add(Params[i]);
            }

            // First pass with the caller's capacity; afterwards :2 holds the actual argument
            // count.
            await ExecuteNonQueryAdapterAsync(com, cancellationToken);

            int nRecievedParamCount = (int)Params[1].Value;
            // More arguments than the first binds allow, so the binds are rebuilt for the real
            // count and the block runs again. Example: nNumberofArgs 3 and a procedure with 5
            // arguments gives 5 in :2, so the second run uses capacity 5 and the tables come back
            // filled.
            if (nRecievedParamCount > maxparams)
            {
               com.Parameters.Clear();
               FillParameterArray(out Params, strProcname, nRecievedParamCount);
               for (int i = 0; i < 5; i++)
               {
                  com.Parameters.Add(Params[i]);
               }
               await ExecuteNonQueryAdapterAsync(com, cancellationToken);
            }

            DbParameter argNames = Params[3];
            DbParameter defaults = Params[4];

            // Walks the arguments by position and skips any name that is missing or returned as
            // the text null. Names are compared to CodeObjectParameterBase.Name with
            // case-sensitive Equals.
            for (int param = 0; param < nRecievedParamCount; param++)
            {
               string strParam = "";
               if ((argNames.Value as Array) != null && (argNames.Value as Array).GetValue(param) != null)
               {
                  if (argNames.Value as Array != null)
                  {
                     strParam = (argNames.Value as Array).GetValue(param).ToString();
                  }
               }

               if (strParam.Length != 0 && strParam != "null")
               {
                  CodeObjectParameterBase pbase = null;
                  if (paramColl != null)
                  {
                     pbase = paramColl.Find(delegate (CodeObjectParameterBase paramObj)
                              {
                                 return paramObj.Name.Equals(strParam);
                              }
                           );
                  }

                  if (pbase != null)
                  {

                     // A default flag of 1 at the same position means that argument has a default.
                     if (defaults.Value as Array != null && (int)(defaults.Value as Array).GetValue(param) == 1)
                     {

                        pbase.HasDefault = true;
                     }
                  }
               }
            }
         }
         finally
         {
            // The command is disposed whether or not either execution fails.
            if (com != null)
            {
               com.Dispose();
            }
         }
      }
   }



   /// <summary>
   /// Describes one bind for ConnectionAdapter. The defaults give an input string parameter with no
   /// source column and no explicit size; AddParameterstoCommand treats a Size of -1 and an empty
   /// SourceColumn as unset.
   /// </summary>
   public class AdapterParameter {

      public String Name = String.Empty;
      public DbType TypeOfParam = DbType.String;
      public Object Value;
      public ParameterDirection ParamDirection = ParameterDirection.Input;
      public String SourceColumn = String.Empty;
      public int Size = -1;
      /// <summary>
      /// Read only when UseProviderSpecificType is true. The provider receives its type name, not
      /// its value.
      /// </summary>
      public Object ProviderDbType;
      public bool UseProviderSpecificType = false;
      public AdapterParameter(string name, DbType typeofpar, object val, ParameterDirection paramdir) {
         this.Name = name;
         this.TypeOfParam = typeofpar;
         this.Value = val;
         this.ParamDirection = paramdir;
      }

      /// <summary>
      /// Leaves Name empty, so this form suits positional binding; the string becomes the parameter
      /// value.
      /// </summary>
      public AdapterParameter(string val, DbType type) {
         this.TypeOfParam = type;
         this.Value = val;
      }
   }
}
