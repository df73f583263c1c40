using Oracle.Management.Omo;

namespace ZalraNia.Services.DataExplorer.Contracts
{
    /// <summary>
    /// Represents Procedure or Function parameter object
    /// </summary>
    public class FunctionProcedureParameter : CodeObjectParameterBase
    {
    }
}
