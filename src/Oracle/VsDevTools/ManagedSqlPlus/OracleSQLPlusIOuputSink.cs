/*
 * Holds a statement's result payload, its command and its implicit result sets, and closes a
 * DbDataReader payload on dispose. OracleSQLPlusUIService raises its Operation event either on a
 * new Task or synchronously, and in the synchronous case it collects the handler's answer through
 * a ResultProcessor callback. OracleSQLPlusUIServiceWrapper stores handlers by operation name and
 * by the exact pair of generic types. For each DoOperation it builds a new service, wires the
 * matching handler into it, and remembers that service's cancel action so CancelHandler cancels
 * the most recent operation.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Oracle.VsDevTools.ManagedSqlPlus.Commands;
using ZalraNia.Services.ScriptExecutionService.Contracts;
using ZalraNia.Utilities;
using ZalraNia.ManagedSqlPlus;

namespace Oracle.VsDevTools.ManagedSqlPlus
{
    /// <summary> 
    /// OracleSQLPlusResultContainer class represents result container for sql statement execution
    /// </summary>    
    internal class OracleSQLPlusResultContainer : OracleSQLPlusIResultContainer, IDisposable
    {
        private Object m_Payload;
        private bool m_isDisposed = false;

        /// <summary>
        /// If empty, no implicit results are returned
        /// </summary>
        public IImplictResultSet ImplicitResults { get; set; } = new ImplictResultSet();

        /// <summary>
        /// Sets only the command; Payload stays null until it is assigned.
        /// </summary>
        public OracleSQLPlusResultContainer(OracleSQLPlusISQLCommand cmd)
        {
            Command = cmd;
        }

        /// <summary>
        /// Stores the text as the payload and leaves Command null.
        /// </summary>
        public OracleSQLPlusResultContainer(string result)
        {
            m_Payload = result;
        }
        public OracleSQLPlusResultContainer()
        {}

        public Object Payload
        {
            get
            {
                return m_Payload;
            }

            set
            {
                m_Payload = value;
            }
        }

        public override string ToString()
        {
            if (Payload != null)
            {
                return Payload.ToString();
            }
            else
            {
                return string.Empty;
            }
        }

        public bool Wrap { get; set; }
        public OracleSQLPlusISQLCommand Command { get; set; }
       
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Only a DbDataReader payload is closed and disposed. Other payloads, such as DataSets or
        /// tuples, are left as they are, and a second call does nothing because of the flag.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (m_isDisposed)
                return;

            if (disposing)
            {
                if (Payload is DbDataReader)
                {
                    ((DbDataReader)Payload).Close();
                    ((DbDataReader)Payload).Dispose();
                    // Clearing the payload makes ToString return "" after disposal.
                    this.Payload = null;
                }
            }            
            m_isDisposed = true;
        }

        public void SetImplictResultSet(OracleSQLPlusIResultContainer resultContainer)
        {
            // Takes the other container's implicit results only when its list is non-empty, and
            // otherwise keeps the current set.
            ImplicitResults = (resultContainer.ImplicitResults != null && resultContainer.ImplicitResults.ImplicitResultSetList.Count > 0) ? resultContainer.ImplicitResults : this.ImplicitResults;            
        }
    }

    /// <summary>
    /// In OracleSQLPlusUIService the first type argument of these args is the service's return
    /// type. ResultProcessor is assigned only for synchronous operations.
    /// </summary>
    internal class OracleSQLPlusUIOperationArgs<TResult, TArgs> : EventArgs
    {
        public TArgs PayLoad { get; set; }
        public OracleSQLPlusOperationNames OperationName { get; set; }
        public OracleSQLPlusProcessingResult<TResult> ResultProcessor;
    }

    /// <summary> 
    /// OracleSQLPlusUIService class provides the Oracle sql*plus UI operations
    /// </summary> 
    internal class OracleSQLPlusUIService<TArgs, TResult> : OracleSQLPlusIUIService<TArgs, TResult>, IDisposable
    {
        private CancellationTokenSource m_cancellationTokenSource = new CancellationTokenSource();
        private bool m_Disposed = false;

        /// <summary>
        /// Reads the token from the source, which Dispose sets to null, so CancelOperation and
        /// UIOperation must not be called after Dispose.
        /// </summary>
        private CancellationToken CancellationToken { get { return m_cancellationTokenSource.Token; } }

        public OracleSQLPlusUIService()
        {
        }
        public event OracleSQLPlusUIOperation<TArgs, TResult> Operation;
        public OracleSQLPlusOperationNames Name { get; set; }
        public OracleSQLPlusScriptThreadUnblockReason ThreadUnblockReason { get; set; }

        public void CancelOperation()
        {
            // The reason is recorded before the token is cancelled.
            ThreadUnblockReason = OracleSQLPlusScriptThreadUnblockReason.UserCancelledUIOperation;
            m_cancellationTokenSource.Cancel();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }    

        /// <summary>
        /// Returns the default value when nothing is subscribed, and also in asynchronous mode,
        /// which returns without waiting for the task. In synchronous mode the handlers run on the
        /// calling thread, and the returned value is whatever a handler passed to ResultProcessor
        /// before returning; otherwise it is the default.
        /// </summary>
        public TArgs UIOperation(TResult args, bool synchronous = false)
        {
            TArgs results = default(TArgs);
            if (Operation != null)
            {
                OracleSQLPlusUIOperationArgs<TArgs, TResult> eventArgs = new OracleSQLPlusUIOperationArgs<TArgs, TResult>();
                eventArgs.OperationName = this.Name;
                eventArgs.PayLoad = args;
                if (synchronous)
                {
                    eventArgs.ResultProcessor = (result) =>
                    {                        
                        ThreadUnblockReason = OracleSQLPlusScriptThreadUnblockReason.UIOperationReturnedResults;
                        results = result;
                    };
                }                

                if(!synchronous)
                {
                    // Because the Task is created with the token, cancelling before it starts
                    // keeps the Operation handlers from running.
                    Task action = new Task(() => { Operation(this, eventArgs); }, CancellationToken);
                    if (action.CanStartTask())
                    {
                        action.Start();
                    }
                }
                else
                {   //start the operation and wait until event returns
                    Operation(this, eventArgs);
                }                
            }
            return results;              
        }

        private void Dispose(bool disposing)
        {
            if (m_Disposed)
                return;            

            if (disposing)
            {
                m_cancellationTokenSource.Dispose();
                m_cancellationTokenSource = null;
            }
            m_Disposed = true;
        }

    }

    /// <summary> 
    /// OracleSQLPlusUIServiceWrapper class wraps the UI service class as a static service to all the UI services of Oracle SQL*Plus
    /// </summary> 
    internal class OracleSQLPlusUIServiceWrapper
    {        
        /// <summary>
        /// Maps each operation name to (return type, argument type, handler) entries registered
        /// through RegisterHandler.
        /// </summary>
        Dictionary<OracleSQLPlusOperationNames, List<Tuple<Type, Type, Delegate>>> m_HandlerList =
                                    new Dictionary<OracleSQLPlusOperationNames, List<Tuple<Type, Type, Delegate>>>();

        /// <summary>
        /// Holds the cancel action of the invoker created by the latest DoOperation call; each call
        /// overwrites it.
        /// </summary>
        Action m_CurrentCancelToken;

        /// <summary>
        /// A new invoker is created on every call, and the handler must match both generic types
        /// exactly; the first match wins. With no match, UIOperation returns the default value, and
        /// isModal selects synchronous invocation.
        /// </summary>
        public TResult DoOperation<TResult, TArgs>(OracleSQLPlusOperationNames OperationName, TArgs args, bool isModal = true)
        {
            OracleSQLPlusUIService<TResult, TArgs> OperationInvoker = new OracleSQLPlusUIService<TResult, TArgs>();
            m_CurrentCancelToken = OperationInvoker.CancelOperation;
            var query = null as Tuple<Type, Type, Delegate>;
            if (m_HandlerList.ContainsKey(OperationName))
            {
                query = m_HandlerList[OperationName].Where(item => item.Item1 == typeof(TResult) && item.Item2 == typeof(TArgs)).FirstOrDefault();
            }

            if (query != null)
            {
                // The cast holds because RegisterHandler stored a delegate of this same generic
                // type under these type keys.
                OracleSQLPlusUIOperation<TResult, TArgs> handlers = (OracleSQLPlusUIOperation<TResult, TArgs>)(object)query.Item3;
                OperationInvoker.Name = OperationName;
                OperationInvoker.Operation += handlers;
            }
            return OperationInvoker.UIOperation(args, isModal);
        }

        /// <summary>
        /// Adding the same name and type pair twice keeps both entries, but DoOperation uses only
        /// the first.
        /// </summary>
        public void RegisterHandler<TResult, TArgs>(OracleSQLPlusOperationNames OperationName, OracleSQLPlusUIOperation<TResult, TArgs> handler)
        {
            if (!m_HandlerList.ContainsKey(OperationName))
            {
                m_HandlerList.Add(OperationName, new List<Tuple<Type, Type, Delegate>>());
            }
            Tuple<Type, Type, Delegate> tup = new Tuple<Type, Type, Delegate>(typeof(TResult), typeof(TArgs), handler);

            m_HandlerList[OperationName].Add(tup);
        }

        internal void CancelHandler(object sender, EventArgs args)
        {
            // This does nothing until DoOperation has been called at least once.
            if(m_CurrentCancelToken != null)
            {
                m_CurrentCancelToken();
            }
        }
    }
}
