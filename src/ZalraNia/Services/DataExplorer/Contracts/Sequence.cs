using Oracle.Management.Omo;

namespace ZalraNia.Services.DataExplorer.Contracts
{
    /// <summary>
    /// Represents a Sequence object
    /// </summary>
    public class Sequence : DatabaseObject
    {
    }
}
