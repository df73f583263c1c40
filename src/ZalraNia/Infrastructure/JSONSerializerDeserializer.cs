/*
 * Converts between Message objects and JSON-RPC 2.0 text. Serialize builds a JObject envelope
 * whose fields depend on the message type. Deserialize classifies incoming JSON by which of id,
 * result, error and method are present, then builds the Message through MessageFactory. ToJToken
 * converts payload objects with the camel-case settings that the constructor prepares, and
 * SerializationConstants holds the field names that both directions share.
 */
namespace ZalraNia.Infrastructure
{
    using Contract;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using Newtonsoft.Json.Serialization;

    /// <summary>
    /// Names and values used in JSON-RPC messages
    /// </summary>
    public class SerializationConstants
    {
        public const string JsonRPC = "jsonrpc";
        public const string JsonRPCVersion = "2.0";
        public const string MessageId = "id";
        public const string MessageMethod = "method";
        public const string MessageParams = "params";
        public const string MessageError = "error";
        public const string MessageResult = "result";
        public const string StrMsgType = "type";
        public const string StrMsgRequest = "request";
        public const string StrMsgEvent = "event";
        public const string StrMsgResponse = "response";
        public const string StrMsgSuccess = "success";
    }

    /// <summary>
    /// Serializes/Deserializes the json messages to and from
    /// </summary>
    internal class JSONSerializerDeserializer : ISerializer
    {
        private readonly JsonSerializer _customizedSerializer;

        /// <summary>
        /// Fetches the settings as to what gets populated.
        /// </summary>
        public JsonSerializerSettings Settings { get; private set; }

        /// <summary>
        /// Creates the serializer with camel-cased property names
        /// </summary>
        public JSONSerializerDeserializer()
        {
            // Property names become camel case, so TextDocumentSync becomes textDocumentSync, but
            // dictionary keys keep their exact spelling, so a key "MyKey" stays "MyKey".
            var resolver = new CamelCasePropertyNamesContractResolver();
            resolver.NamingStrategy.ProcessDictionaryKeys = false;

            Settings = new JsonSerializerSettings
            {
                ContractResolver = resolver
            };

            // Built once from the same Settings and reused by ToJToken for every payload.
            _customizedSerializer = JsonSerializer.Create(Settings);
        }

        #region public methods

        /// <summary>
        /// Serializes the message object as per the settings passed.
        /// </summary>
        /// <param name="message"></param>
        /// <returns>Serialized json string for the message</returns>
        public string Serialize(Message message)
        {
            // Every outgoing message starts with "jsonrpc": "2.0"; message types other than
            // Request, Event and Response get no further fields.
            var jsonString = new JObject();
            jsonString.Add(SerializationConstants.JsonRPC, JToken.FromObject(SerializationConstants.JsonRPCVersion));
            JObject contentObject = jsonString;

            // Requests carry id, method and params; events carry method and params but no id.
            if (message.Type == MessageType.Request)
            {
                contentObject.Add(SerializationConstants.MessageId, message.Id);
                contentObject.Add(SerializationConstants.MessageMethod, message.Method);
                contentObject.Add(SerializationConstants.MessageParams, message.PayLoad);
            }
            else if (message.Type == MessageType.Event)
            {
                contentObject.Add(SerializationConstants.MessageMethod, message.Method);
                contentObject.Add(SerializationConstants.MessageParams, message.PayLoad);
            }
            else if (message.Type == MessageType.Response)
            {
                contentObject.Add(SerializationConstants.MessageId, message.Id);
                // A non-null Error decides the response shape: it gets success as the string
                // "false" plus error, otherwise success as the string "true" plus result, never
                // both.
                if (message.Error != null)
                {
                    contentObject.Add(SerializationConstants.StrMsgSuccess, "false");
                    contentObject.Add(SerializationConstants.MessageError, message.Error);
                }
                else
                {
                    contentObject.Add(SerializationConstants.StrMsgSuccess, "true");
                    contentObject.Add(SerializationConstants.MessageResult, message.PayLoad);
                }
            }

            return JsonConvert.SerializeObject(contentObject, this.Settings);
        }

        /// <summary>
        /// Derserializes the json messages and construct a meaningful messages
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public Message Deserialize(string msg)
        {
            // JObject.Parse throws on malformed JSON, or when the root is not an object, before
            // any classification happens.
            JObject ojson = JObject.Parse(msg);
            Message msgobj;
            JToken token;

            // The presence of id separates responses and requests from events; the id is kept as
            // text, so a numeric id 7 becomes "7".
            if (ojson.TryGetValue(SerializationConstants.MessageId, out token))
            {
                string id = token.ToString();

                // result is checked before error, so a message carrying both becomes a plain
                // Response.
                if (ojson.TryGetValue(SerializationConstants.MessageResult, out token))
                {
                    msgobj = MessageFactory.Create(MessageType.Response, id, string.Empty, token);
                }
                else if (ojson.TryGetValue(SerializationConstants.MessageError, out token))
                {
                    msgobj = MessageFactory.Create(MessageType.Error, id, string.Empty, token);
                }
                else
                {
                    JToken method;

                    if (!ojson.TryGetValue(SerializationConstants.MessageMethod, out method))
                    {
                        method = null;
                    }

                    JToken jtContent;
                    ojson.TryGetValue(SerializationConstants.MessageParams, out jtContent);

                    // A message with an id but no result, error or method is rejected as
                    // INVALID_REQUEST; params may be missing, in which case the payload stays
                    // null.
                    if (method == null)
                    {
                        throw new MeltaRaLangServerException(LangServerErrorCodes.INVALID_REQUEST);
                    }

                    msgobj = MessageFactory.Create(MessageType.Request, id, method.ToString(), jtContent);
                }
            }
            else
            {
                JToken method;

                if (!ojson.TryGetValue(SerializationConstants.MessageMethod, out method))
                {
                    method = null;
                }

                JToken content;
                ojson.TryGetValue(SerializationConstants.MessageParams, out content);

                // Unlike the request branch, an event whose method is an empty string is also
                // rejected.
                if ((method == null) || (string.IsNullOrEmpty(method.ToString())))
                {
                    throw new MeltaRaLangServerException(LangServerErrorCodes.INVALID_REQUEST);
                }

                msgobj = MessageFactory.Create(MessageType.Event, string.Empty, method.ToString(), content);
            }

            return msgobj;
        }

        public JToken ToJToken<TResult>(TResult payLoad)
        {
            // A null payload returns null rather than a JSON null token; anything else is
            // converted with the camel-case serializer.
            if (payLoad == null)
            {
                return null;
            }

            return JToken.FromObject(payLoad, _customizedSerializer);
        }

        #endregion
    }
}
