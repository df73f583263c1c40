using Oracle.Management.Omo;

namespace ZalraNia.Services.DataExplorer.Contracts
{
    /// <summary>
    /// Represents a User object
    /// </summary>
    public class User : DatabaseObject
    {
    }
}
