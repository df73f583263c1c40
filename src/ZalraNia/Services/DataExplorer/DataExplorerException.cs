/*
 * Exception that carries a numeric error code in HResult alongside its message.
 */
using System;

namespace ZalraNia.Services.DataExplorer
{
    public class DataExplorerException : Exception
    {
        public DataExplorerException(int errorCode, string errorMessage)
            : base(errorMessage)
        {
            HResult = errorCode;
        }
    }
}
