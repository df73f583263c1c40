using Oracle.Management.Omo;

namespace ZalraNia.Services.DataExplorer.Contracts
{
    /// <summary>
    /// Represents a Package object
    /// </summary>
    public class Package : CodeObjectBase
    {
    }
}
