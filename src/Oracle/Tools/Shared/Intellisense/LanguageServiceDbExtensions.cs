/*
 * Adds one reconnect-and-retry step around three ConnectionAdapter operations: two async query
 * executions and a synchronous DataTable fill. Each wrapper runs its operation once. If that
 * throws while cancellation is not requested, and Utils.IsConnectionLost judges the connection
 * lost under the managed provider, ReconnectConnection closes and reopens the same DbConnection
 * and the operation runs a second time. Any other exception is rethrown unchanged, and a failure
 * on the second attempt propagates with no further retry.
 */
using Oracle.Management.Omo;
using Oracle.Tools.Shared.Connection.Contracts;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Threading;
using System.Threading.Tasks;
using ZalraNia.Services.ConnectionManager;
using ZalraNia.Utilities;
using ZalraNia.Infrastructure;

namespace Oracle.Tools.Shared.Intellisense
{
    /// <summary>
    /// Every wrapper here follows the same flag-then-retry shape, so a change to the retry rule has
    /// to be made in all three.
    /// </summary>
    public static class LanguageServiceDbExtensions
    {
        /// <summary>
        /// An overload of <see cref="ExecuteQueryAdapterAsync"/> with reconnect behavior.
        /// </summary>
        // Note: Extension methods can only be in a static class, otherwise CS1109 error is shown.
        internal static async Task<(DbDataReader reader, long rowsize)> ExecuteQueryAdapterExtAsync(this ConnectionAdapter connAdapter,
            string queryToexecute, CommandType cmdType, bool addtoStatementCache, bool bindbyName, int skipFrames,
            int Initlongfetchsize, List<AdapterParameter> paramCollection, DbConnection dbConnection,
            CancellationToken token, long fetcSize = default(long))
        {
            DbDataReader reader = null;
            long rowSize = 0;
            // The flag defers the reconnect until after the catch block, so exceptions from the
            // retry are not caught here and reach the caller directly.
            bool reconnectAndProcessAgain = false;
            try
            {
                (reader, rowSize) = await connAdapter.ExecuteQueryAdapterAsync(queryToexecute, cmdType, addtoStatementCache, bindbyName, skipFrames,
                    Initlongfetchsize, paramCollection, dbConnection, token, fetcSize);
            }
            catch (Exception ex)
            {
                // Only handle exception if cancellation was not requested.
                if (!token.IsCancellationRequested &&
                    Utils.IsConnectionLost(dbConnection,
                        ConnectionServiceProvider.GetProvider(OracleDBProviderType.Managed), ex))
                {
                    reconnectAndProcessAgain = true;
                }
                else
                {
                    // Covers exceptions raised after cancellation and errors not judged as a lost
                    // connection; the bare throw keeps the original stack trace.
                    throw;
                }
            }

            if (reconnectAndProcessAgain)
            {
                // If reconnecting fails, ConnectionReconnectFailedException escapes from here, no
                // retry runs, and the first query exception is not surfaced.
                ReconnectConnection(dbConnection);

                // Try again after reconnecting.
                (reader, rowSize) = await connAdapter.ExecuteQueryAdapterAsync(queryToexecute, cmdType, addtoStatementCache, bindbyName, skipFrames,
                    Initlongfetchsize, paramCollection, dbConnection, token, fetcSize);
            }

            // The initial null and 0 are never returned, because every path either assigns from a
            // successful call or throws.
            return (reader, rowSize);
        }

        /// <summary>
        /// An overload of <see cref="ExecuteQueryAdapterAsync(DbCommand,CancellationToken)"/> with reconnect behavior.
        /// </summary>
        // Note: Extension methods can only be in a static class, otherwise CS1109 error is shown.
        internal static async Task<DbDataReader> ExecuteQueryAdapterExtAsync(this ConnectionAdapter connAdapter,
            DbCommand cmd, CancellationToken cancellationToken)
        {
            DbDataReader reader = null;
            bool reconnectAndProcessAgain = false;

            try
            {
                // Loss detection and reconnection both use cmd.Connection, so recovery depends on
                // the command being bound to a connection.
                reader = await connAdapter.ExecuteQueryAdapterAsync(cmd, cancellationToken);
            }
            catch (Exception ex)
            {
                // Only handle exception if cancellation was not requested.
                if (!cancellationToken.IsCancellationRequested &&
                    Utils.IsConnectionLost(cmd.Connection,
                        ConnectionServiceProvider.GetProvider(OracleDBProviderType.Managed), ex))
                {
                    reconnectAndProcessAgain = true;
                }
                else
                {
                    throw;
                }
            }

            if (reconnectAndProcessAgain)
            {
                // The same DbCommand object runs again after its connection reopens, reusing its
                // text and parameters as they are.
                ReconnectConnection(cmd.Connection);

                // Try again after reconnecting.
                reader = await connAdapter.ExecuteQueryAdapterAsync(cmd, cancellationToken);
            }

            return reader;
        }

        /// <summary>
        /// An overload of <see cref="ConnectionAdapter.FillDataTable"/> with reconnect behavior.
        /// </summary>
        // Note: Extension methods can only be in a static class, otherwise CS1109 error is shown.
        internal static void FillDataTableExt(this ConnectionAdapter connAdapter, string queryToexecute,
            DataTable dataTable, CommandType cmdType, bool addtoStatementCache, bool bindbyName, int Initlongfetchsize,
            List<AdapterParameter> paramCollection, DbConnection dbConnection)
        {
            bool reconnectAndProcessAgain = false;

            try
            {
                // No token is passed to this synchronous fill, so the cancellation check in the
                // catch reads connAdapter.IsCancellationRequested instead.
                connAdapter.FillDataTable(queryToexecute, dataTable, cmdType, addtoStatementCache, bindbyName,
                    Initlongfetchsize, paramCollection, dbConnection);
            }
            catch (Exception ex)
            {
                // Only handle exception if cancellation was not requested.
                if (!connAdapter.IsCancellationRequested &&
                    Utils.IsConnectionLost(dbConnection,
                        ConnectionServiceProvider.GetProvider(OracleDBProviderType.Managed), ex))
                {
                    reconnectAndProcessAgain = true;
                }
                else
                {
                    throw;
                }
            }

            if (reconnectAndProcessAgain)
            {
                // The retry reuses the same dataTable and paramCollection instances that were
                // passed to the first attempt.
                ReconnectConnection(dbConnection);

                // Try again after reconnecting.
                connAdapter.FillDataTable(queryToexecute, dataTable, cmdType, addtoStatementCache, bindbyName,
                    Initlongfetchsize, paramCollection, dbConnection);
            }
        }

        /// <summary>
        /// Closes and re-opens DB connection.
        /// </summary>
        /// <exception cref="ConnectionReconnectFailedException">Thrown when reconnecting fails.</exception>
        private static void ReconnectConnection(DbConnection dbConnection)
        {
            Logger.Log("Trying to reconnect Connection");
            // Only an Open connection is closed first; any other state skips the close and goes
            // straight to Open.
            if (dbConnection.State == ConnectionState.Open)
            {
                Logger.Log("Connection state is Open. Trying to close connection before reconnecting.");
                // A close failure is logged and swallowed so that reopening is still attempted.
                try
                {
                    dbConnection.Close();
                    Logger.Log("Connection closed.");
                }
                catch
                {
                    Logger.Log("Error on closing Connection.");
                }
            }

            try
            {
                // Open is synchronous, so the async wrappers hold their current thread while the
                // reconnect runs.
                dbConnection.Open();
            }
            catch
            {
                Logger.Log("Error on re-opening Connection. Reconnecting of Connection failed.");
                // The exception from Open is discarded, so callers see only this type, with no
                // inner exception or message.
                throw new ConnectionReconnectFailedException();
            }

            Logger.Log("Reconnecting of Connection succeeded");
        }
    }

    /// <summary>
    /// Signals that reopening failed after a lost connection; it carries no data, so the cause
    /// appears only in the log.
    /// </summary>
    public class ConnectionReconnectFailedException : Exception
    {
        public ConnectionReconnectFailedException() : base()
        {
        }
    }
}
