/*
 * Moves messages between an IReader/IWriter pair and the rest of the program using two background
 * loops that share one outgoing queue. Start runs a listener loop that awaits Reader.ListenAsync
 * and raises DispatchMessageReceived for each message. It also runs a writer loop that takes
 * queued MessageProp items and passes them to Writer.WriteAsync in the order they were queued. The
 * Send* methods only add to that queue, so callers return before anything is written. Initialize
 * prepares the reader and writer and marks the channel connected. Stop cancels both loops, and
 * when the listener ends the stop and unhandled-exception events are raised.
 */
namespace ZalraNia.Infrastructure
{
    using ZalraNia.Contract;
    using ZalraNia.Utilities;
    using System;
    using System.Collections.Concurrent;
    using System.IO;
    using System.Threading;
    using System.Threading.Tasks;

    internal class Communicator: ICommunicator
    {
        /// <summary>
        /// Each loop has its own token source so the listener and the writer are cancelled
        /// separately; Stop cancels both.
        /// </summary>
        CancellationTokenSource listenerStopper = new CancellationTokenSource();
        CancellationTokenSource writerStopper = new CancellationTokenSource();
        TaskManager manageReaderTask = new TaskManager("Reader  thread");
        TaskManager manageWriterTask = new TaskManager("Writer  thread");
        private IReader reader;
        private IWriter writer;
        private bool isConnected = false;
        /// <summary>
        /// Shared by every Send* caller (producers) and WriterAsync (the single consumer). With no
        /// capacity given, Add does not block and items come out first in, first out.
        /// </summary>
        private BlockingCollection<MessageProp> MessagesToSendToClient;
        public event EventHandler<Exception> CommunicatorUnHandledException;



        #region Public Methods and Operators
        public bool IsChannelConnected
        {
            get { return isConnected; }
        }
        public IReader Reader
        {
            get
            {
                return reader;
            }

            set
            {
                reader = value;
            }
        }

        public IWriter Writer
        {
            get
            {
                return writer;
            }

            set
            {
                writer = value;
            }
        }

        public void Start()
        {

            // ListenerStopped is chained to the reader task, so the stop event fires however the
            // listener loop ends.
            manageReaderTask.Run(() => 
            {
                // Captures the context of the thread that runs the listener;
                // IsSynchronizationNeeded compares later callers against it.
                SynchronizationContext = SynchronizationContext.Current;
                return ListenerAsync(listenerStopper.Token);
            }).ContinueWith(ListenerStopped);

            manageWriterTask.Run(() => 
            {
                return WriterAsync(writerStopper.Token);
            }).ContinueWithOnFaulted(null);
        }

        /// <summary>
        /// Finishes as soon as the message is queued, not when it has been written.
        /// </summary>
        async Task WriteAsync<TResult>(MessageType messsageType, TResult response, string method, string id)
        {
            MessagesToSendToClient.Add(new MessageProp(messsageType, response, method, id));
        }

        private SynchronizationContext SynchronizationContext { get; set; }

        /// <summary>
        /// EndOfStreamException, or a server exception coded STREAM_ENDED or INVALID_STREAM, ends
        /// the loop. Any other read error is logged and sent to the peer as a communication error
        /// event, and the loop then reads again. For example, an IOException from the reader queues
        /// an error event with its message and does not stop listening.
        /// </summary>
        async Task ListenerAsync(CancellationToken cancellationToken)
        {
            Message newMessage = null;
            OnCommunicatorStarted?.Invoke(this, null);
            while (!cancellationToken.IsCancellationRequested)
            {
                object exception = null;
                try
                {                    
                    newMessage = await Reader.ListenAsync();
                }
                catch (MeltaRaLangServerException olce)
                {
                    exception = olce; 
                }
                catch (EndOfStreamException eofs)
                {
                    Logger.Log(eofs);
                    return;
                }
                catch (Exception e)
                {
                    exception = e;
                }
                
                // A null exception falls through to default, which is the successful-read path.
                switch (exception)
                {
                    case MeltaRaLangServerException olse:
                        Logger.Log(olse);
                        if (olse.OracleErrorCode == LangServerErrorCodes.STREAM_ENDED || olse.OracleErrorCode == LangServerErrorCodes.INVALID_STREAM)
                        { 
                            return;
                        }
                        await this.SendEventToChannelAsync(CommunincationErrorEvent.Event, new CommunincationErrorParams
                        {
                            Message = $"Exception Received During Reading {olse.OriginalMessage}"
                        });
                        break;
                    case Exception e:
                        Logger.Log(e);
                        await this.SendEventToChannelAsync(CommunincationErrorEvent.Event, new CommunincationErrorParams
                        {
                            Message = $"Exception Received During Reading {e.Message}"
                        });
                        break;
                    default:
                        exception = null;
                        if (newMessage != null)
                        {
                            Logger.Log($"Received message of type[{MessageType.Request}] and method[{newMessage.Method}]");
                            // A null message from a successful read is skipped without raising the
                            // event.
                            DispatchMessageReceived?.Invoke(this, newMessage);
                        }
                        newMessage = null;
                        break;
                }
            }
            return;
        }
        #endregion

        internal Communicator(IReader reader, IWriter writer)
        {
            this.Reader = reader;
            this.Writer = writer;
            MessagesToSendToClient = new BlockingCollection<MessageProp>();

        }

        /// <summary>
        /// True when the calling thread's current context is not the one captured when the listener
        /// started.
        /// </summary>
        bool IsSynchronizationNeeded
        {
            get
            {
                return SynchronizationContext.Current != SynchronizationContext;
            }
        }

        public async Task SendRequestToChannelAsyc<TParams, TResult>(RequestStronglyTyped<TParams, TResult> request, TParams reqParams, string reqId)
        {
            await this.WriteAsync<TParams>(MessageType.Request, reqParams, request.RequestedMethodName, reqId);
        }


        public async Task SendResponseToChannelAsync<TResult>(TResult response, string method, string requestId)
        { 
            await this.WriteAsync(MessageType.Response, response, method, requestId);
        }
   
        public async Task SendEventToChannelAsync<TParams>(EventStronglyTyped<TParams> eventTo, TParams eventParams)
        {
            // Events are not replies to a request, so they are queued with an empty id.
            MessagesToSendToClient.Add(new MessageProp(MessageType.Event, eventParams, eventTo.EventedMethodName, string.Empty));
        }

        public async Task SendErrorResponseToChannelAsync(
          string method,
          string requestId,
          ZalraNia.Contract.Error error)
        {
            await this.WriteAsync(MessageType.Error, error, method, requestId);
        }

        public void Initialize()
        {
            Logger.Log("Initializing...");
            Reader.Initialize();
            Writer.Initialize();
            Logger.Log("Initialized");
            isConnected = true;
        }

        /// <summary>
        /// Cancelling the writer token also wakes the blocking Take in WriterAsync, which throws
        /// OperationCanceledException and ends that loop.
        /// </summary>
        public void Stop()
        {
            listenerStopper.Cancel();
            manageReaderTask.Stop();
            writerStopper.Cancel();
            manageWriterTask.Stop();
            
        }

        /// <summary>
        /// Runs after the listener task completes, whether it returned or faulted. Only a faulted
        /// task has its AggregateException passed on through CommunicatorUnHandledException.
        /// </summary>
        internal void ListenerStopped(Task o)
        {
            OnCommunicatorStopped?.Invoke(this, null);
            if (o.IsFaulted)
            {
                CommunicatorUnHandledException?.Invoke(this, o.Exception);
            }
        }

        /// <summary>
        /// Take blocks until a message is queued or the token is cancelled. If a write throws the
        /// server exception, it is logged and that message is dropped before the loop moves on. Any
        /// other exception leaves the loop.
        /// </summary>
        async Task WriterAsync(CancellationToken cancellationToken)
        {
            while (!cancellationToken.IsCancellationRequested)
            {
                try
                {
                    var messageToSendToClient = MessagesToSendToClient.Take(cancellationToken);
                    await Writer.WriteAsync(messageToSendToClient);
                }
                catch (MeltaRaLangServerException olse)
                {
                    Logger.Log(olse);
                }
            }
        }
        public event EventHandler OnCommunicatorStopped;
        public event EventHandler OnCommunicatorStarted;
        public event EventHandler<Message> DispatchMessageReceived;
      
    }
    /// <summary>
    /// Envelope for one outgoing message as it waits in the queue. id holds the request id for
    /// responses and errors, and is empty for events.
    /// </summary>
    public class MessageProp
    {
        public MessageType messsageType;
      
        public object payLoad;
        public string method;
        public string id;
        internal MessageProp(MessageType msgType, object result, string methodName, string msgId)
        {
            messsageType = msgType;
          
            payLoad = result;
            method = methodName;
            id = msgId;

        }
    }
}
