using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading.Tasks;

using ZalraNia.Infrastructure;


namespace ZalraNia.Utilities
{
  public static class ExtensionMethodForTasks
  {

    /// <summary>
    /// Executes furtherAction only when the task has faulted, after logging its exceptions. Used in conjunction with 
    /// non - awaited, fire and forget type of tasks which, if not awaited, might go unnoticed 
    /// </summary>
    /// <param name="runningTask">The invoking - responsible for callback</param>
    /// <param name="furtherAction">action to be executed when the task faults</param>
    public static Task ContinueWithOnFaulted(this Task runningTask, Action<Task> furtherAction)
    {
      // Without continuation options this runs on every completion, but furtherAction runs only on
      // a fault. Exceptions thrown by furtherAction are logged, so the returned task does not
      // fault because of them.
      return runningTask.ContinueWith(task =>
      {
        // Reading task.Exception marks the exception as observed, so it is not reported later as
        // unobserved.
        if (task.IsFaulted && task.Exception != null)
        {
          LogTaskExceptions(task.Exception);
          try
          {
            furtherAction?.Invoke(task);
          }
          catch (Exception ex)
          {
            Logger.Log(ex);
          }
        }
        return;
      });
    }

    /// <summary>
    /// Executes furtherAction once the task has completed and logs the task's exceptions if it faulted
    /// </summary>
    /// <param name="runningTask">The task to log</param>
    /// <param name="furtherAction">action to be executed when the task has completed, it will have to update tasksInProgress dictionary state. It
    /// is not about the successor check rather execution completion check</param>
    /// <param name="tasksInProgressDictionary">The dictionary of tasks in progress per owner uri</param>
    /// <param name="ownerUri">ownerUri of the current request</param>
    /// <param name="tasksInProgressLockObj">The lock object to protect tasksInProgress state</param>
    /// <param name="currentTask">The current task object - runningTask and currentTask</param>
    public static void ContinueWithUpdatingTasksInProgress(this Task runningTask, Action<ConcurrentDictionary<string, List<Task>>, string, object, Task> furtherAction,
      ConcurrentDictionary<string, List<Task>> tasksInProgressDictionary, string ownerUri, object tasksInProgressLockObj, Task currentTask)
    {
      // The continuation is not returned, so callers cannot wait on it. furtherAction runs after
      // success, fault or cancellation, and before logging, so the in-progress bookkeeping is
      // updated even for failed tasks.
      runningTask.ContinueWith(task =>
      {
        try
        {
          furtherAction?.Invoke(tasksInProgressDictionary, ownerUri, tasksInProgressLockObj, currentTask);
        }
        catch (Exception ex)
        {
          Logger.Log(ex);
        }
        if (task.IsFaulted && task.Exception != null)
        {
          LogTaskExceptions(task.Exception);
        }
      });
    }

    public static Task ContinueWithOnFaulted(this Task runningTask, Func<Task, Task> furtherAction)
    {
      return runningTask.ContinueWith(task =>
          {
            if (task.IsFaulted && task.Exception != null)
            {
              LogTaskExceptions(task.Exception);
              try
              {
                // If furtherAction is null the whole call is skipped. If it returns a null task,
                // Wait throws, and that exception is logged here. Wait blocks this continuation's
                // thread until the returned task ends.
                furtherAction?.Invoke(task).Wait();
              }
              catch (Exception ex)
              {
                Logger.Log(ex);
              }
            }
            return;
          });
    }


    /// <summary>
    /// Log exceptions encountered during a task while the exceptions are being observed / result is being access, i.e Observe-Exceptions in no - await completions of the task
    /// </summary>
    /// <param name="ex">The Exception to log</param>
    private static void LogTaskExceptions(AggregateException ex)
    {
      Logger.Log("Unhandled exception/s during task execution:");
      foreach (var exception in ex.InnerExceptions)
      {
        Logger.Log(exception);
      }
    }

    /// <summary>
    /// True only for a non-null task that has not yet completed. Null, succeeded, faulted and
    /// cancelled tasks all give false.
    /// </summary>
    internal static bool CanStartTask(this Task task)
    {
      if (task != null && !task.IsCompleted)
      {
        return true;
      }
      return false;
    }

  }
}
