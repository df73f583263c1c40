/*
 * Defines two requests under the queryBookmarkManager method prefix, each tied to its parameter
 * and response types through a static Type. The first sends an owner URI with a script selection
 * and is answered with a list of queries plus validity and connect-first flags. The second sends a
 * script with its owner URI and is answered only with whether the script starts with a connect.
 */
using System;
using System.Collections.Generic;
using ZalraNia.Services.ScriptExecutionService.Contracts;
using ZalraNia.Contract;

namespace ZalraNia.ServerEventHandler
{
    //Query Bookmark request
    public class QueryBookmarkRequest
    {
        public static readonly
         RequestStronglyTyped<BookmarkQueryParams, BookmarkQueryResponse> Type =
            RequestStronglyTyped<BookmarkQueryParams, BookmarkQueryResponse>.
            GetInstance("queryBookmarkManager/bookmarkQuery");
    }

    //Detect connect as start SQL request
    public class DetectConnectAsStartSQLRequest
    {
        public static readonly
         RequestStronglyTyped<DetectConnectAsStartSQLParams, DetectConnectAsStartSQLResponse> Type =
            RequestStronglyTyped<DetectConnectAsStartSQLParams, DetectConnectAsStartSQLResponse>.
            GetInstance("queryBookmarkManager/bookmarkQueryConnectFirstSQL");
    }

    //Bookmark params for bookmark manager
    public class BookmarkQueryParams
    {
        //ExecuteQueryNoDDLCheck API contracts
        public string OwnerUri { get; set; }
        public ScriptSelection Selection { get; set; }
    }

    public class DetectConnectAsStartSQLParams
    {
        public string Script { get; set; }
        public string OwnerUri { get; set; }

        /// <summary>
        /// Sets both properties from the arguments; the class has no parameterless constructor.
        /// </summary>
        public DetectConnectAsStartSQLParams(string query, string ownerURI)
        {
            Script = query;
            OwnerUri = ownerURI;
        }
    }

    public class DetectConnectAsStartSQLResponse
    {
        public bool ConnectFirstSQL { get; set; }

        public DetectConnectAsStartSQLResponse(bool connectFirstSQL)
        {
            ConnectFirstSQL = connectFirstSQL;
        }
    }


    public class BookmarkQueryResponse
    {
        /// <summary>
        /// This constructor sets ConnectFirstSQL to false and leaves IsInvalidQuery at its default
        /// of false.
        /// </summary>
        public BookmarkQueryResponse(List<string> queries)
        {
            Queries = queries;
            ConnectFirstSQL = false;
        }

        public BookmarkQueryResponse(List<string> queries, bool isInvalid, bool connectFirstSQL)
        {
            Queries = queries;
            IsInvalidQuery = isInvalid;
            ConnectFirstSQL = connectFirstSQL;
        }

        //List of queries defined in the file
        public List<string> Queries { get; set; }

        //To determine the file is valid or not
        public bool IsInvalidQuery { get; set; }

        //To determine the start query contains Connect or not
        public bool ConnectFirstSQL { get; set; }
    }
}
