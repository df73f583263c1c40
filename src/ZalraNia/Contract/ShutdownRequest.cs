/*
 * Declares the shutdown request by its method name, with untyped parameters and result.
 */
namespace ZalraNia.Contract
{
    public class ShutdownRequest
    {
        /// <summary>
        /// Request dfinition
        /// </summary>
        public static readonly RequestStronglyTyped<object, object>
            Request = RequestStronglyTyped<object, object>.GetInstance("shutdown");
    }
}
