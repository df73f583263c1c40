/*
 * Routes messages arriving from a communicator to handlers registered by method name. Start
 * subscribes to the communicator's started and stopped events. Once it reports started, each
 * received message goes to DispatchAsync, which picks a handler by message type: responses go to a
 * single response callback, and requests and events go to the matching registered handler.
 * Registration wraps each typed handler in a delegate that converts the payload and builds a
 * context. A request that fails while starting sends the exception back through its context, while
 * a failing event handler is only logged.
 */
using System.Reflection;


namespace ZalraNia.Infrastructure
{
    using ZalraNia.Contract;
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    class Dispatcher : IDispatcher
    {
        /// <summary>
        /// Keyed by the requested method name. Each value converts the payload, builds a context
        /// and runs the typed handler.
        /// </summary>
        internal Dictionary<string, Func<Message, Task>> requestProcessors = new Dictionary<string, Func<Message, Task>>();
        internal Dictionary<string, Func<Message, Task>> eventHandlers = new Dictionary<string, Func<Message, Task>>();
        /// <summary>
        /// Stays null until SetResponseHandler is called, and DispatchAsync ignores responses while
        /// it is null.
        /// </summary>
        private Action<Message> responseHandler;
        public Dispatcher(ICommunicator communicator)
        {
            CommunicatorComponent = communicator;
        }

        public void SetResponseHandler(Action<Message> responseHandler)
        {
            this.responseHandler = responseHandler;
        }

        /// <summary>
        /// A missing operation returns null rather than throwing. DispatchAsync reads null as "no
        /// handler", then logs the message and consumes it.
        /// </summary>
        public Func<Message, Task> GetRequestHandler(string operation)
        {
            if (requestProcessors.ContainsKey(operation))
            {
                return requestProcessors[operation];
            }
            return null;
        }
        public Func<Message, Task> GetEventHandler(string operation)
        {
            if (eventHandlers.ContainsKey(operation))
            {
                return eventHandlers[operation];
            }
            return null;
        }
     
        /// <summary>
        /// Without replaceMethod, registering a name that is already present makes Dictionary.Add
        /// throw ArgumentException. With replaceMethod, Remove runs first and does nothing when the
        /// name is absent.
        /// </summary>
        public void AddRequestHandler<TArguments, TResult>(RequestStronglyTyped<TArguments, TResult> request, Func<IContext<TResult>, TArguments, Task<TResult>> handler, bool replaceMethod)
        {
            if (replaceMethod)
            {
                requestProcessors.Remove(request.RequestedMethodName);
            }
            requestProcessors.Add(request.RequestedMethodName, new Func<Message, Task>(requestMessage =>
            {
                Logger.Log("Handler Binder  : starting handler...");
                // Each message gets its own token source, so a token handed to one handler is
                // separate from every other message's.
                var cancellationTokenSource = new System.Threading.CancellationTokenSource();
                var context = new Context<TResult>(CommunicatorComponent)
                {
                    Request = requestMessage,
                    CancellationToken = cancellationTokenSource.Token
                };
                Task<TResult> task = null;
                TArguments arguments = default(TArguments);
                // This only catches synchronous failures: payload conversion and the part of the
                // handler that runs before its first await. Faults inside the returned task
                // surface when DispatchAsync awaits it.
                try
                {
                    // A null message leaves the arguments at their default, for example 0 for int
                    // or null for a class type.
                    if (requestMessage != null)
                    {
                        arguments = requestMessage.PayLoad.ToObject<TArguments>();
                    }
                    Logger.Log("Handler Binder  : Started Processing");
                    task = handler(context, arguments);
                }
                catch (Exception ex)
                {
                    Logger.Log(ex);
                    // The error is reported to the requester through the context, and the send
                    // task becomes the processing task that DispatchAsync awaits.
                    Task errorSent = context.SendExceptionAsync(ex);
                    Logger.Log("Handler Binder  : Sent Error.");
                    return errorSent;
                }
                return task;
            }));
        }
        public void AddEventListener<TArguments>(EventStronglyTyped<TArguments> eventRaised, Func<IContext, TArguments, Task> handler, bool replaceEvent)
        {
            if (replaceEvent)
            {
                eventHandlers.Remove(eventRaised.EventedMethodName);
            }
            // Follows the same pattern as request registration, but the context carries no result
            // type.
            eventHandlers.Add(eventRaised.EventedMethodName, new Func<Message, Task>(requestMessage =>
            {
                Logger.Log("Handler Binder  : starting event handler...");
                var cancellationTokenSource = new System.Threading.CancellationTokenSource();
                var context = new Context(CommunicatorComponent)
                {
                    Request = requestMessage,
                    CancellationToken = cancellationTokenSource.Token
                };
                Task task = null;
                TArguments arguments = default(TArguments);
                try
                {
                    if (requestMessage != null)
                    {
                        arguments = requestMessage.PayLoad.ToObject<TArguments>();
                    }
                    Logger.Log("Handler Binder  : Started event handling.");
                    task = handler(context, arguments);
                }
                catch (Exception ex)
                {
                    Logger.Log($"Event Handler : Raised error.");
                    Logger.Log(ex);
                }
                return task;
            }));
        }

        public ICommunicator CommunicatorComponent { get; }

        public bool Initialized { get; private set; }

        /// <summary>
        /// Repeated calls are ignored once the flag is set, so the communicator is initialized at
        /// most once.
        /// </summary>
        public void Initialize()
        {
            if (!Initialized)
            {
                Logger.Log("Initializing Dispatcher ...");

                CommunicatorComponent.Initialize();

                Initialized = true;
                Logger.Log("Initialized Dispatcher.");
            }
        }
        public void Start()
        {
            Logger.Log("Starting Dispatcher ...");
            // The handlers are attached before the communicator starts, so a started event raised
            // from inside Start is not missed.
            CommunicatorComponent.OnCommunicatorStopped += Communicator_onCommunicatorStopped;
            CommunicatorComponent.OnCommunicatorStarted += Communicator_onCommunicatorStarted;
            CommunicatorComponent.Start();
            Logger.Log("Started Dispatcher.");
        }

        /// <summary>
        /// Message and exception subscriptions are made only after the communicator reports that it
        /// has started.
        /// </summary>
        void Communicator_onCommunicatorStarted(object sender, EventArgs e)
        {
            CommunicatorComponent.DispatchMessageReceived += Reader_onMessageReceived;
            CommunicatorComponent.CommunicatorUnHandledException += Communicator_UnHandledException;
        }

        internal void Communicator_UnHandledException(object sender, Exception e)
        {
            DispatcherUnHandledException?.Invoke(sender, e);
        }

        /// <summary>
        /// This detaches all four handlers, so a later Start call has to subscribe again from
        /// scratch.
        /// </summary>
        void Communicator_onCommunicatorStopped(object sender, EventArgs e)
        {
            CommunicatorComponent.OnCommunicatorStarted -= Communicator_onCommunicatorStarted;
            CommunicatorComponent.DispatchMessageReceived-= Reader_onMessageReceived;
            CommunicatorComponent.CommunicatorUnHandledException -= Communicator_UnHandledException;
            CommunicatorComponent.OnCommunicatorStopped -= Communicator_onCommunicatorStopped;

        }

        /// <summary>
        /// As an async void handler, it lets the communicator's event return without waiting for
        /// dispatch to finish.
        /// </summary>
        async void Reader_onMessageReceived(object sender, Message e)
        {
            await DispatchAsync(e);
        }

        public void Stop()
        {
            Logger.Log("Stopping Dispatcher ...");
            CommunicatorComponent.Stop();
            CommunicatorComponent.DispatchMessageReceived -= Reader_onMessageReceived;
            Logger.Log("Stopped dispatcher.");
        }

       

        internal async Task DispatchAsync(Message request)
        {
            Logger.Log("Dispatch  : Routing message...");
            Logger.Log("Dispatch  : Searching handler ...");
            Func<Message, Task> processor = null;
            // A response is handed to the callback here, but processor stays null. The method
            // therefore falls through to the "unable to find handler" log and returns.
            if (request.Type == MessageType.Response)
            {
                if (responseHandler != null)
                {
                    responseHandler(request);
                }               
            }
            else if (request.Type == MessageType.Request)
            {
                processor = GetRequestHandler(request.Method);
            }
            else if(request.Type == MessageType.Event)
            {
                processor = GetEventHandler(request.Method);
            }
            else
            {
                processor = null;
            }
            // This path covers unregistered methods, responses and unknown message types, and no
            // reply is sent for any of them.
            if (processor == null)
            {
                Logger.Log("Dispatch  : Unable to find handler dont send any message just consume.");
                Logger.Log($"Request Details--> Id:{request.Id}, Type:{request.Type}, Method:{request.Method}");
                return;
            }
            try
            {
                Logger.Log("Dispatch  : Handler found...");
                Logger.Log("Dispatch  : Starting Request processing.");
                // Event handlers that failed synchronously return null, so there is nothing to
                // await.
                var processingTask = processor(request);
                if (processingTask != null)
                {
                    await processingTask;
                }
                Logger.Log("Dispatch  : Finished Request processing.");
            }
            catch (TaskCanceledException)
            {

            }
            catch (Exception ex)
            {
                // An AggregateException whose first inner exception is a TaskCanceledException is
                // treated like a plain cancellation and not logged.
                if (!(ex is AggregateException && ((AggregateException)ex).InnerExceptions[0] is TaskCanceledException))
                {
                    Logger.Log("Exception during Message dispatch");
                    Logger.Log(ex);
                }
            }
#pragma warning disable 1998
            await Task.CompletedTask;
#pragma warning restore 1998
        }
        /// <summary>
        /// Raised with the communicator's unhandled exceptions, but only while the dispatcher is
        /// subscribed between the started and stopped events.
        /// </summary>
        public event EventHandler<Exception> DispatcherUnHandledException;
    }
}
