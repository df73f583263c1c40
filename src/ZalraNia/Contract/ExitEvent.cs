using ZalraNia.Services;

namespace ZalraNia.Contract
{
    /// <summary>
    /// Holds the event under the method name "exit", with an untyped payload.
    /// </summary>
    public class ExitEvent
    {
        /// <summary>
        /// Event to send the exit message to client (VS Code UI Client)
        /// </summary>
        public static readonly EventStronglyTyped<object> Event =
            EventStronglyTyped<object>.GetInstance("exit");
    }
}
