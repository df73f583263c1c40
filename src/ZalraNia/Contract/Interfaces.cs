using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using ZalraNia.Infrastructure;

namespace ZalraNia.Contract
{
    /// <summary>
    /// Registers the handlers of a service and sends events to the client
    /// </summary>
    public interface ICommunicationManager
    {
        /// <summary>
        /// The handler receives the typed context, so besides returning its result it can also send
        /// one through SendResultAsync.
        /// </summary>
        void AddRequestHandler<TArguments, TResult>(RequestStronglyTyped<TArguments, TResult> request, Func<IContext<TResult>, TArguments, Task<TResult>> handler, bool replaceRequest = false);

        void AddEventListenerHandler<TParams>(EventStronglyTyped<TParams> eventtoAdd, Func<IContext, TParams, Task> handler, bool replaceEvent = false);

        Task SendEventToChannelAsync<TParams>(EventStronglyTyped<TParams> eventRaised, TParams parameters);
    }

    /// <summary>
    /// Sends events to the client
    /// </summary>
    public interface IEventSender
    {
    }

    /// <summary>
    /// Sends requests to the client
    /// </summary>
    public interface IRequestSender
    {
    }

    /// <summary>
    /// The channel between the server and the client
    /// </summary>
    public interface ICommunicator
    {
        bool IsChannelConnected { get; }

        void Initialize();

        void Start();

        void Stop();

        /// <summary>
        /// The caller supplies reqId, so pairing the response with this request rests on it.
        /// </summary>
        Task SendRequestToChannelAsyc<TParams, TResult>(RequestStronglyTyped<TParams, TResult> request, TParams reqParams, string reqId);

        /// <summary>
        /// The method name and request id go out with the result, so the response names the request
        /// it answers.
        /// </summary>
        Task SendResponseToChannelAsync<TResult>(TResult response, string method, string requestId);

        Task SendEventToChannelAsync<TParams>(EventStronglyTyped<TParams> eventTo, TParams eventParams);

        /// <summary>
        /// Error replies carry the same method and request id as a normal response.
        /// </summary>
        Task SendErrorResponseToChannelAsync(string method, string requestId, Error error);

        event EventHandler OnCommunicatorStopped;

        event EventHandler OnCommunicatorStarted;

        event EventHandler<Message> DispatchMessageReceived;

        event EventHandler<Exception> CommunicatorUnHandledException;
    }

    /// <summary>
    /// The context in which a request or an event is handled
    /// </summary>
    public interface IContext
    {
    }

    /// <summary>
    /// The context of a request, through which its result is sent
    /// </summary>
    public interface IContext<TResult> : IContext
    {
        /// <summary>
        /// Typed by the request's result, so only that result type can be sent.
        /// </summary>
        Task SendResultAsync(TResult result);
    }

    /// <summary>
    /// Routes the messages read from the channel to their handlers
    /// </summary>
    public interface IDispatcher
    {
        void Initialize();

        void Start();

        void Stop();

        /// <summary>
        /// Takes one handler for all responses rather than one per method.
        /// </summary>
        void SetResponseHandler(Action<Message> responseHandler);

        /// <summary>
        /// replaceMethod decides what a second registration for the same request does.
        /// </summary>
        void AddRequestHandler<TArguments, TResult>(RequestStronglyTyped<TArguments, TResult> request, Func<IContext<TResult>, TArguments, Task<TResult>> handler, bool replaceMethod);

        void AddEventListener<TArguments>(EventStronglyTyped<TArguments> eventRaised, Func<IContext, TArguments, Task> handler, bool replaceEvent);

        event EventHandler<Exception> DispatcherUnHandledException;
    }

    /// <summary>
    /// Provides the input for bootstrapping the server
    /// </summary>
    public interface IInputProvider
    {
    }

    /// <summary>
    /// A sink of log messages
    /// </summary>
    public interface ILogWriter
    {
        void Write(string message);
    }

    /// <summary>
    /// The settings the server is started with
    /// </summary>
    public interface IOracleLangServerSettingsValues
    {
        LoggingSettings Logging { get; set; }

        GeneralSettings General { get; set; }
    }

    /// <summary>
    /// Reads messages from the channel
    /// </summary>
    public interface IReader
    {
        void Initialize();

        Task<Message> ListenAsync();
    }

    /// <summary>
    /// Writes messages to the channel
    /// </summary>
    public interface IWriter
    {
        void Initialize();

        Task WriteAsync(MessageProp messageProp);
    }

    /// <summary>
    /// Turns messages into text and back
    /// </summary>
    public interface ISerializer
    {
        string Serialize(Message message);

        Message Deserialize(string msg);

        JToken ToJToken<TResult>(TResult payLoad);
    }

    /// <summary>
    /// Holds the services hosted by the server
    /// </summary>
    internal interface IServiceRegistry
    {
        IList<IHostedService> Services { get; }

        T GetService<T>();

        void Initialize(ICommunicationManager communicationManager);

        /// <summary>
        /// Passes the client's initialize request on to the hosted services.
        /// </summary>
        Task ServerInitializeRequestPropogatorAsync(InitializeRequest request);
    }
}
