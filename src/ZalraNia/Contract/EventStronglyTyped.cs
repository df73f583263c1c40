/*
 * Pairs an event's method name with its parameter type. Instances come only from GetInstance,
 * because the constructor is private.
 */
namespace ZalraNia.Contract
{
    public class EventStronglyTyped<TParams>
    {
        private  EventStronglyTyped() { }

        public string EventedMethodName { get; private set; }

        public static EventStronglyTyped<TParams> GetInstance(string methodNameToInvoke)
        {
            return new EventStronglyTyped<TParams>
            {
                EventedMethodName = methodNameToInvoke
            };
        }
    }
}
