namespace ZalraNia.Infrastructure
{
    using Contract;
    using Newtonsoft.Json.Linq;

    /// <summary>
    /// Factory to create the messages
    /// </summary>
    public class MessageFactory
    {
        /// <summary>
        /// Creates a specific message of a type
        /// </summary>
        /// <param name="msgtype"></param>
        /// <param name="id"></param>
        /// <param name="method"></param>
        /// <param name="content"></param>
        /// <returns></returns>
        public static Message Create(MessageType msgtype, string id, string method, JToken content = null)
        {
            // Jsonrpc is set by the constructor. An unknown type falls to default and returns a
            // Message with nothing else set.
            Message msgobj = new Message();

            switch (msgtype)
            {
                // None keeps every field but has no branch in Serialize, so it serializes to the
                // version member alone.
                case MessageType.None:
                    msgobj.Type = MessageType.None;
                    msgobj.Id = id;
                    msgobj.Method = method;
                    msgobj.PayLoad = content;
                    break;

                case MessageType.Request:
                    msgobj.Type = MessageType.Request;
                    msgobj.Id = id;
                    msgobj.Method = method;
                    msgobj.PayLoad = content;
                    break;

                case MessageType.Response:
                    msgobj.Type = MessageType.Response;
                    msgobj.Id = id;
                    msgobj.Method = method;
                    msgobj.PayLoad = content;
                    break;

                // Events leave Id null, and Serialize writes no id for them.
                case MessageType.Event:
                    msgobj.Type = MessageType.Event;
                    msgobj.Method = method;
                    msgobj.PayLoad = content;
                    break;

                // An error becomes a Response whose Error holds the token and whose PayLoad stays
                // null. Serialize emits "error" instead of "result" when Error is not null.
                case MessageType.Error:
                    msgobj.Type = MessageType.Response;
                    msgobj.Id = id;
                    msgobj.Method = method;
                    // Error has to be JToken hence the explicit set below
                    msgobj.Error = content;
                    break;

                default:
                    break;
            }

            return msgobj;
        }
    }

    /// <summary>
    /// A JSON-RPC message exchanged with the client
    /// </summary>
    public class Message
    {
        /// <summary>
        /// Sets the JSON-RPC version
        /// </summary>
        public Message()
        {
            // Jsonrpc has no setter, so every message carries "2.0".
            Jsonrpc = SerializationConstants.JsonRPCVersion;
        }

        /// <summary>
        /// Version of the Json protocol used.  Recommended not to touch it.
        /// </summary>              
        public string Jsonrpc { get; }

        /// <summary>
        /// To correlate the request with the response.  must be unique
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// The command that needs to be executed.
        /// </summary>
        public string Method { get; set; }

        /// <summary>
        /// The error associated with the message, if any
        /// </summary>
        public JToken Error { get; set; }

        /// <summary>
        /// The Type of the message - Request, Response, Event
        /// </summary>
        public MessageType Type { get; internal set; }

        /// <summary>
        /// The Actual message contents
        /// </summary>
        public JToken PayLoad { get; internal set; }
    }    
}
