/*
 * Models the waits a script run can pause on: a base record holds the execution and message ids, a
 * cancellation token and the task being waited on, and two subclasses end that wait in different
 * ways. A user-input wait marks its input parameters as cancelled and then, if the waiting task
 * can start, passes them to its stored handler. An acknowledgment wait passes the abort flag to
 * its handler under the same check.
 */
using ZalraNia.Services.DataExplorer.Contracts;
using ZalraNia.Utilities;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace ZalraNia.Services.ScriptExecutionService
{
    public abstract class OracleTask
    {
        internal string OwnerUri;

        public OracleTask()
        {
        }

        public string ExecutionId { get; set; }
        public CancellationToken CancelToken { get; internal set; }
        public Task WaitingTaskHandle { get; set; }

        public string MessageId { get; set; }

        public virtual void FinishTask(bool abortSession)
        {
        }
    }

    public class OracleWaitForUserInputTask : OracleTask
    {
        public Func<UserInputParams, UserInputParams> HandlerToFinishWaitingTask { get; internal set; }
        public UserInputParams UserInputParams { get; set; }

        public Query Query { get; internal set; }

        public OracleWaitForUserInputTask()
        {
        }

        public override void FinishTask(bool abortSession)
        {
            base.FinishTask(abortSession);
            if (UserInputParams != null)
            {
                // The flag is set before the handler runs, so the handler receives parameters that
                // already say the script is to stop, not input to continue with.
                UserInputParams.CancelScript = true;
            }

            if (WaitingTaskHandle.CanStartTask())
            {
                HandlerToFinishWaitingTask?.Invoke(UserInputParams);
            }
        }
    }

    public class OracleWaitForAcknowledgmentTask : OracleTask
    {
        public bool CancelTask { get; set; }

        public Action<bool> CallableHandlerToAcknowledgeMessage { get; internal set; }

        public OracleWaitForAcknowledgmentTask()
        {
        }

        public override void FinishTask(bool abortSession)
        {
            base.FinishTask(abortSession);
            if (WaitingTaskHandle.CanStartTask())
            {
                // The abortSession argument is passed on unchanged, so the handler learns whether
                // the whole session is being aborted or only this wait is ending.
                CallableHandlerToAcknowledgeMessage?.Invoke(abortSession);
            }
        }
    }
}
