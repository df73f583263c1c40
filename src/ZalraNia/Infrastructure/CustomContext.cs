using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;
using ZalraNia.Utilities;

namespace ZalraNia.Infrastructure
{

    /// <summary>
    /// Queues posted callbacks, and the thread running StartMessageLoop executes them one at a time
    /// in post order.
    /// </summary>
    public class CustomContext : SynchronizationContext
    {

        private readonly BlockingCollection<Tuple<SendOrPostCallback, object>> contextQueue =
            new BlockingCollection<Tuple<SendOrPostCallback, object>>();

        public override void Post(SendOrPostCallback method, object input)
        {            
            contextQueue.Add(new Tuple<SendOrPostCallback, object>(method, input));
        }

        public void StartMessageLoop()
        {
            //infinite waiting for any request received by the other thread          
            while (true)
            {
                Tuple<SendOrPostCallback, object> d;
                // With an infinite timeout, TryTake returns false only after EndLoop and once the
                // queue is empty. Callbacks posted before EndLoop still run.
                if (!contextQueue.TryTake(out d, Timeout.Infinite))
                    break;
              
                var method = d.Item1;
                var input = d.Item2;
                d.Item1(d.Item2);
               
            }
        }

        public void EndLoop()
        {
            contextQueue.CompleteAdding();
        }
    }

    internal class CustomContextManager
    { 
  
        /// <summary>
        /// Runs the task on the calling thread with a CustomContext installed, so its awaits resume
        /// here. Blocks until the task ends and rethrows its exception.
        /// </summary>
        public static void Start(Func<Task> taskCreator)
        {
            var current = SynchronizationContext.Current;

            if (current != null)
                throw new InvalidOperationException("A SynchronizationContext is already assigned on this thread.");

            // prepare the synchronization context for this thread
            var context = new CustomContext();
            SynchronizationContext.SetSynchronizationContext(context);
         
            // EndLoop runs on the thread pool because this thread stays busy in the message loop
            // until EndLoop is called.
            var currentTask = taskCreator();

            ///on Completion add end of new message indicator 
            currentTask.ContinueWith(new Action<Task>(t => context.EndLoop()),
                TaskScheduler.Default);

            //start infinite loop waiting for any request to arrive
            context.StartMessageLoop();

            // wait for the task to finish executing
            currentTask.GetAwaiter().GetResult();
        }
    }

}
