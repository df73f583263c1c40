using System;
using System.Threading;
using System.Threading.Tasks;

namespace ZalraNia.Infrastructure
{
    public class TaskManager
    {
        private readonly CancellationTokenSource cancelToken = new System.Threading.CancellationTokenSource();
        private Task taskToRun;
        private readonly string displayName;
        public TaskManager(string taskName)
        {
            this.displayName = taskName;
        }

        /// <summary>
        /// Runs the longRunningTask in a Separate thread and returns a Task Object to represent its completion.
        /// Note : This task internally runs the Parent thread to have its own SYS context
        /// </summary>
        /// <param name="longRunningTask">This task will be run in a separate thread.</param>
        /// <returns>the thread in which task is running</returns>
        public Task Run(Func<Task> longRunningTask)
        {
            // LongRunning asks the default scheduler for a dedicated thread instead of a pool
            // thread. The returned task completes when CustomContextManager.Start returns or
            // throws.
            taskToRun = Task.Factory.StartNew(() =>
            {
                Thread.CurrentThread.Name = "MultiThreadedContextManager: " + displayName;
                CustomContextManager.Start(longRunningTask);
            }, cancelToken.Token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
            return taskToRun;
        }
        /// <summary>
        /// The token only stops a task that has not started yet; it does not interrupt one already
        /// running.
        /// </summary>
        public void Stop()
        {
            cancelToken.Cancel();
        }
    }
}
