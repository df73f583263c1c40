/*
 * Carries the incoming message and a cancellation token to a handler and lets the handler answer
 * through the communicator. SendExceptionAsync turns an exception into an Error response: Code
 * comes from HResult and Message from the exception message. Context<TResult> adds typed
 * successful results.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using ZalraNia.Contract;

namespace ZalraNia.Infrastructure
{
    public class Context : IContext
    {
        private ICommunicator communicator;
        public Message Request { get; set; }
        public CancellationToken CancellationToken { get; set; }
        protected ICommunicator Communicator
        {
            get
            {
                return communicator;
            }

            set
            {
                communicator = value;
            }
        }

        public Context(ICommunicator communicator)
        {
            this.Communicator = communicator;
        }
        
        public async Task SendExceptionAsync(Exception ex)
        {           
            // With no Request, the error is still queued, but with an empty method and id.
            string requestId = Request == null ? "" : Request.Id;
            string requestedMethod = Request == null ? "" : Request.Method;
            await Communicator.SendErrorResponseToChannelAsync(requestedMethod, requestId, new Error() { Code = ex.HResult, Message = ex.Message });               
        }
    }

    public class Context<TResult> : Context , IContext<TResult> 
    {
        public Context(ICommunicator communicator) : base(communicator)
        {
        }

        public async Task SendResultAsync(TResult result)
        {
            // Replies to the request's own method and id.
            await Communicator.SendResponseToChannelAsync(result, Request.Method, Request.Id.ToString());
        }
    }
}
