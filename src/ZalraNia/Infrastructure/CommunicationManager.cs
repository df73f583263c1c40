/*
 * Wraps an ICommunicator in request/response and event messaging on top of a Dispatcher.
 * Initialize has to run before StartAsync, because it creates the Dispatcher, registers
 * HandleResponse as its response callback and hooks the dispatcher's unhandled-exception event.
 * Each outgoing request gets a counter-based string id. When a reply is awaited, a
 * TaskCompletionSource is parked in waitingRequests under that id, and HandleResponse completes
 * and removes it when a message with the same id comes back. KeepThreadAlive blocks its caller on
 * the heartbeat task, which StopAsync completes and a dispatcher exception faults.
 */
using System;
using ZalraNia.Services;
using ZalraNia.Contract;
using System.Threading.Tasks;

namespace ZalraNia.Infrastructure
{
    using System.Collections.Generic;
    using System.Threading;

    public class CommunicationManager : ICommunicationManager, IEventSender, IRequestSender
    {
        #region private Fields

        /// <summary>
        /// Last id handed out; it is incremented before each request is sent, so the first request
        /// goes out with id "1".
        /// </summary>
        private int messageIdToUse;
        /// <summary>
        /// Pending awaited requests keyed by the id string; entries are added only when wait is
        /// true and removed by HandleResponse once the matching reply arrives, so an entry stays
        /// until its reply comes.
        /// </summary>
        private readonly Dictionary<string, TaskCompletionSource<Message>> waitingRequests = new Dictionary<string, TaskCompletionSource<Message>>();
        /// <summary>
        /// Captured at construction and used to rethrow dispatcher exceptions on the creating
        /// thread's context when no heartbeat is waiting; it is null when the constructor ran
        /// without a current context.
        /// </summary>
        private readonly SynchronizationContext MySynchronizationContext;

        /// <summary>
        /// Created only by KeepThreadAlive and null until then, which is why StopAsync and the
        /// exception handler test it before use.
        /// </summary>
        private TaskCompletionSource<bool> heartbeat;
        private ICommunicator communicatorComponent;
        #endregion

        #region constructor
        public CommunicationManager(ICommunicator communicator)
        {
            communicatorComponent = communicator;
            MySynchronizationContext = SynchronizationContext.Current;
        }


        #endregion



        #region communication level property
        public IDispatcher Dispatcher
        {
            get;
            set;
        }

        private bool Initialized
        {
            get;
            set;
        }

        private bool Started
        {
            get;
            set;
        }
        #endregion communication level property


        #region communication level functions


        /// <summary>
        /// Must run before StartAsync and the Add*Handler methods, which all call into Dispatcher.
        /// </summary>
        public void Initialize()
        {
            Dispatcher = new Dispatcher(communicatorComponent);
            Dispatcher.Initialize();
            // Routes replies from the channel to HandleResponse, which resolves the pending
            // request by its id.
            Dispatcher.SetResponseHandler(HandleResponse);
            Dispatcher.DispatcherUnHandledException += Dispatcher_UnhandledException;
            Initialized = true;
        }

        /// <summary>
        /// Runs the Starting hook, Dispatcher.Start and the Connected hook in that order; Started
        /// is set only after all three succeed, so a throw leaves it false and a later call repeats
        /// the whole sequence.
        /// </summary>
        public async Task StartAsync()
        {
            if (!Started)
            {
                await Starting();
                Logger.Log("Communication Channels Starting...");
                Dispatcher.Start();
                await Connected();
                Started = true;
                Logger.Log("Communication Channels Started..");
            }
        }

        /// <summary>
        /// Blocks the calling thread until StopAsync completes the heartbeat or a dispatcher
        /// exception faults it; in the faulted case Wait throws an AggregateException.
        /// </summary>
        internal void KeepThreadAlive()
        {
            heartbeat = new TaskCompletionSource<bool>();
            heartbeat.Task.Wait();           
        }// if we need to wait only until the stop message is recieved then, we need this function

        public async Task StopAsync()
        {
            Logger.Log("Stopping the guy...");
            if (Started)
            {
                // Cleared first, so a second StopAsync made while this one awaits Stopping finds
                // Started false and skips the body.
                Started = false; // before anything
                await Stopping();
                Logger.Log("Communication Channels Stopping...");
                try
                {
                    Dispatcher.Stop();
                    if (heartbeat != null)
                    {
                        // Releases the thread parked in KeepThreadAlive.
                        heartbeat.SetResult(true);
                    }
                }

                catch (Exception exception)
                {
                    Logger.Log(exception);
                    // Faults the heartbeat so the thread in KeepThreadAlive also sees the error,
                    // then rethrows to this caller.
                    heartbeat.SetException(exception);
                    throw;
                }
                Logger.Log("Communication Channels Stopping...");
            }
        }

        /// <summary>
        /// Passes wait as true, so the returned task completes only when HandleResponse sees a
        /// message with the same id.
        /// </summary>
        public Task<TResult> SendRequestToChannel<TParams, TResult>(RequestStronglyTyped<TParams, TResult> request, TParams parameters)
        {
            return this.SendRequestToChannelAsync(request, parameters, true);
        }


        /// <summary>
        /// The actual sender function that sends the request to the channel.
        /// </summary>
        /// <typeparam name="TParams">The type of the input to the action</typeparam>
        /// <typeparam name="TResult">The type of the results of the action</typeparam>
        /// <param name="request">The details of the action to call</param>
        /// <param name="parameters">The parameters to pass to the action</param>
        /// <param name="wait">A flag indicating whether we should wait for a result from the action or return immediately</param>
        /// <returns></returns>
        public async Task<TResult> SendRequestToChannelAsync<TParams, TResult>(RequestStronglyTyped<TParams, TResult> request, TParams parameters, bool wait)
        {
            // Checked before the id is consumed, so a disconnected channel leaves the counter
            // unchanged.
            if (!communicatorComponent.IsChannelConnected)
            {
                throw new MeltaRaLangServerException(LangServerErrorCodes.CHANNEL_NOTCONNECTED);
            }
            messageIdToUse++;
            TaskCompletionSource<Message> respTask = null;
            if (wait)
            {
                respTask = new TaskCompletionSource<Message>();
                // Registered before the send, so a reply that arrives before the await still finds
                // its entry.
                waitingRequests.Add(messageIdToUse.ToString(), respTask);
            }

            await communicatorComponent.SendRequestToChannelAsyc(request, parameters, messageIdToUse.ToString());

            if (respTask != null)
            {
                Message response = await respTask.Task;
                // A reply without payload yields default(TResult), for example null for a
                // reference type or 0 for int; otherwise the payload is converted with ToObject.
                return response.PayLoad == null ? default(TResult) : response.PayLoad.ToObject<TResult>();
            }
            // With wait false, the method returns default(TResult) right after the send and never
            // looks for a reply.
            return default(TResult);
        }


        /// <summary>
        /// Fails fast when the channel is disconnected; that exception and any send failure are
        /// logged and rethrown unchanged.
        /// </summary>
        public async Task SendEventToChannelAsync<TParams>(EventStronglyTyped<TParams> eventRaised, TParams parameters)
        {
            try
            {
                if (!communicatorComponent.IsChannelConnected)
                {
                    throw new MeltaRaLangServerException(LangServerErrorCodes.CHANNEL_NOTCONNECTED);
                }
                await communicatorComponent.SendEventToChannelAsync(eventRaised, parameters);
            }
            catch (Exception exception)
            {
                Logger.Log(exception);
                throw;
            }
        }

        public void AddRequestHandler<TArguments, TResult>(RequestStronglyTyped<TArguments, TResult> request, Func<IContext<TResult>, TArguments, Task<TResult>> handler, bool replaceRequest = false)
        {               
          this.Dispatcher.AddRequestHandler(request, handler, replaceRequest);
        }
        
        public void AddEventListenerHandler<TParams>(EventStronglyTyped<TParams> eventtoAdd, Func<IContext, TParams, Task> handler, bool replaceEvent = false)
        {            
            this.Dispatcher.AddEventListener(eventtoAdd, handler, replaceEvent);
        }

        private void HandleResponse(Message respMessage)
        {            
            TaskCompletionSource<Message> respTask;
            // A reply whose id has no pending entry, such as one for a request sent with wait
            // false, is ignored.
            if (waitingRequests.TryGetValue(respMessage.Id, out respTask))
            {
                // Completing the task resumes the SendRequestToChannelAsync call waiting on this
                // id with the reply message.
                respTask.SetResult(respMessage);
                waitingRequests.Remove(respMessage.Id);
            }
        }

        #endregion communication level functions




        #region overloading virtual functions

        /// <summary>
        /// Subclass hooks: StartAsync calls Starting before the dispatcher starts and Connected
        /// after it, and StopAsync calls Stopping before the dispatcher stops; the defaults do
        /// nothing and complete at once.
        /// </summary>
        protected virtual Task Starting() { return Task.FromResult<bool>(true); }
        protected virtual Task Connected() { return Task.FromResult<bool>(true); }
        protected virtual Task Stopping() { return Task.FromResult<bool>(true); }

        #endregion overloading virtual functions


        #region events

        /// <summary>
        /// While KeepThreadAlive is blocking, the exception faults the heartbeat so the waiting
        /// thread receives it. Otherwise it is rethrown by posting to the captured context, and it
        /// is dropped when there is none.
        /// </summary>
        private void Dispatcher_UnhandledException(object sender, Exception e)
        {
            if (heartbeat != null)
            {
                heartbeat.SetException(e);
                return;
            }

            if (MySynchronizationContext != null)
            {
                MySynchronizationContext.Post(o => { throw e; }, null);
            }

        }

        #endregion



    }
}
