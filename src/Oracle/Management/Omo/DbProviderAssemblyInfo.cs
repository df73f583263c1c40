using System;

namespace Oracle.Management.Omo
{
    /// <summary>
    /// Description: Represents Odp.net connectivity 
    /// </summary> 
    public class DbProviderAssemblyInfo
    {
        /// <summary>
        /// Constructor
        /// </summary>        
        public DbProviderAssemblyInfo()
        {
            
        }

        public static string OracleDataAccessDbProvider_DbProviderClassName = "Oracle.Management.Omo.DbProviders.OracleDataAccessDbProvider";
        public static string OracleDataAccessDbProvider_FullAssemblyName = "Oracle.Management.Omo.DataAccessDbProvider, Version=4.122.18.1, Culture=neutral, PublicKeyToken=89b483f429c47342";

        public static string OracleManagedDataAccessDbProvider_DbProviderClassName = "Oracle.Management.Omo.DbProviders.OracleManagedDataAccessDbProvider";
        public static string OracleManagedDataAccessDbProvider_FullAssemblyName = "Oracle.Management.Omo.ManagedDataAccessDbProvider, Version=4.122.19.1, Culture=neutral, PublicKeyToken=89b483f429c47342";

    }// class   

}// namespace
