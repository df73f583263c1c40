/*
 * Connection usage names; OracleConnectionInfoStorage keys one DbConnection per usage, with null
 * meaning Default.
 */
using ZalraNia.Contract;

namespace ZalraNia.Services.ConnectionManager.Contracts
{
    public class ConnectionUsageType
    {
        public const string Default = "Default";
        public const string Query = "Query";
        public const string LanguageService = "LanguageService";
        public const string RunCodeObject = "RunCodeObject";
    }
}
