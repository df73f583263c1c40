namespace ZalraNia.Infrastructure
{
    using System;
    using System.Threading.Tasks;
    using Contract;

    /// <summary>
    /// What the services' request handlers share
    /// </summary>
    internal static class Requests
    {
        /// <summary>
        /// Runs a request's work and sends its result, or the answer of the error it raised
        /// </summary>
        internal static async Task<T> AnswerAsync<T>(IContext<T> context, Func<Task<T>> work, Func<Exception, T> answerError)
        {
            T result;
            try
            {
                // Exceptions from work are logged and turned into a result, so the client always
                // receives an answer. Exceptions thrown by answerError or by SendResultAsync are
                // not caught.
                result = await work();
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
                result = answerError(ex);
            }
            // The result is sent here for both outcomes, so callers must not send it again.
            await context.SendResultAsync(result);
            return result;
        }
    }
}
