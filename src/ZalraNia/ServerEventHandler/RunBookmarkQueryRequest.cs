/*
 * Defines the queryBookmarkManager/runBookmarkQuery request. It carries an owner URI, an execution
 * id, the SQL text, a flag for running without a connection, and the bookmark's item and folder
 * names. The response type has no members, so a reply carries no data.
 */
using System;
using Oracle.VsDevTools.ManagedSqlPlus;
using ZalraNia.Services.ScriptExecutionService.Contracts;
using ZalraNia.Contract;

namespace ZalraNia.ServerEventHandler
{
    public class RunBookmarkQueryRequest
    {
        public static readonly
         RequestStronglyTyped<RunBookmarkQueryParams, RunBookmarkQueryResponse> Type =
            RequestStronglyTyped<RunBookmarkQueryParams, RunBookmarkQueryResponse>.
            GetInstance("queryBookmarkManager/runBookmarkQuery");
    }

    public class RunBookmarkQueryParams
    {
        //ExecuteQueryNoDDLCheck API contracts
        public string OwnerUri { get; set; }
        public string ExecutionId { get; set; }

        public string SqlQuery { get; set; }

        //ExecuteQueryNoDDLCheck API contracts
        public bool ExecuteWithoutConnection { get; set; }

        //Runtime only parameters
        public string bookMarkItemName { get; set; }

        public string bookMarkFolderName { get; set; }
    }

    //Bookmark response params for bookmark manager
    public class RunBookmarkQueryResponse
    {}
}
