using Oracle.Management.Omo;
using ZalraNia.Services.CodeNavigation.Contracts;
using System.Collections.Generic;

namespace ZalraNia.Services.DataExplorer.Contracts
{
    /// <summary>
    /// Represents Procedure or Function object inside Package Body
    /// </summary>
    public class PackageBodyPrivateMethod : PackageMethod
    {
        /// <summary>
        /// The list of parameters for a method
        /// </summary>
        public List<MethodParam> ParsedParams { get; set; }
    }
}
