namespace ZalraNia.Infrastructure
{
    using System;
    /// <summary>
    /// Wraps the error messages and provides some context.
    /// </summary>
    public class MeltaRaLangServerException : Exception
    {
        public LangServerErrorCodes OracleErrorCode = LangServerErrorCodes.Default;

        public string OriginalMessage = string.Empty;


        /// <param name="originalMsg"></param>
        /// <param name="message"></param>
        public MeltaRaLangServerException(string originalMsg, string message) : base (message)
        {
            OriginalMessage = originalMsg;
        }

        /// <param name="error"></param>
        public MeltaRaLangServerException(LangServerErrorCodes error)
        {
            // No message is passed to the base, so Message and OriginalMessage hold the default
            // Exception text and only OracleErrorCode tells errors apart.
            OracleErrorCode = error;
            OriginalMessage = this.Message;
        }
    }
}
