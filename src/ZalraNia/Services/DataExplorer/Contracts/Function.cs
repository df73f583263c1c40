using Oracle.Management.Omo;

namespace ZalraNia.Services.DataExplorer.Contracts
{
    /// <summary>
    /// Represents a Function object
    /// </summary>
    public class Function : CodeObjectBase
    {
    }
}
