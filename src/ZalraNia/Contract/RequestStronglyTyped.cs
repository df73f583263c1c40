using ZalraNia.Infrastructure;

namespace ZalraNia.Contract
{
    /// <summary>
    /// Strongly type wrapper around the jsonRpc object.
    /// </summary>
    /// <typeparam name="TParams">parameters that need to be sent to message receiver</typeparam>
    /// <typeparam name="TResult">Result recived from the message receiver</typeparam>
    public class RequestStronglyTyped<TParams, TResult>
    {
        /// <summary>
        /// The private constructor forces creation through GetInstance, so RequestedMethodName is
        /// only assigned there.
        /// </summary>
        private RequestStronglyTyped() { }

        /// <summary>
        /// Method Name to be called
        /// </summary>
        public string RequestedMethodName { get; private set; }

        /// <summary>
        /// Gets an instance which will invoke the method name
        /// </summary>
        /// <param name="methodNameToInvoke">Method that should be called</param>
        /// <returns></returns>
        public static RequestStronglyTyped<TParams, TResult> GetInstance(string methodNameToInvoke)
        {
            return new RequestStronglyTyped<TParams, TResult>
            {
                RequestedMethodName = methodNameToInvoke
            };
        }
    }
}
