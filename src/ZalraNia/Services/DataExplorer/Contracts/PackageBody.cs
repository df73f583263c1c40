using Oracle.Management.Omo;

namespace ZalraNia.Services.DataExplorer.Contracts
{
    /// <summary>
    /// Represents a Package Body object
    /// </summary>
    public class PackageBody : CodeObjectBase
    {
    }
}
