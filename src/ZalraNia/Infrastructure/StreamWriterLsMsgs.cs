/*
 * Writes messages to a stream in Content-Length framing. The Message overload serializes the
 * message, encodes it with the configured encoding, writes an ASCII header and the body, and then
 * flushes. The MessageProp overload first builds a Message through MessageFactory from the type,
 * id, method and a JToken of the payload. It logs and swallows any exception, while the Message
 * overload lets exceptions reach its caller.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using ZalraNia.Contract;
using ZalraNia.Utilities;
using System.Text;

namespace ZalraNia.Infrastructure
{
    /// <summary>
    /// Stream based implementation for writing messages
    /// </summary>
    internal class StreamWriterLsMsgs : IWriter
    {
        private Stream streamWriter;
        private readonly ISerializer serializer;
        private Encoding messageEncoding;

        public StreamWriterLsMsgs(Stream streamToWrite, ISerializer messageConverter, Encoding messageEncoding)
        {
            Logger.Log("Writer : Initializing...");
            Validator.IsParamNotNull(nameof(streamWriter), streamToWrite);
            Validator.IsParamNotNull(nameof(messageConverter), messageConverter);
            streamWriter = streamToWrite;
            serializer = messageConverter;
            this.messageEncoding = messageEncoding;
            Logger.Log("Writer : Initialized.");
        }

        public void Initialize()
        {
            Logger.Log("Opening Out Stream...");
            Logger.Log("Opened Out Stream.");
        }

        public async Task WriteAsync(MessageProp messageProp)
        {
            try
            {
                // If the stream is not writable, the message is dropped without an error.
                if (streamWriter.CanWrite)
                {
                    var type = MessageFactory.Create(messageProp.messsageType, messageProp.id, messageProp.method, serializer.ToJToken<object>(messageProp.payLoad));
                    await WriteAsync(type);
                }
            }
            catch (Exception e)
            {
                Logger.Log(e);
            }
        }

        public async Task WriteAsync(Message response)
        {
            Logger.Log($"Writer : Writing message. Id:{response.Id}, Type:{response.Type}, Method:{response.Method}");
            var serializedMessageContent = serializer.Serialize(response);

            var contentArray = messageEncoding.GetBytes(serializedMessageContent);

            // The length counts encoded bytes, not characters. For example, {"a":"é"} is 9
            // characters but 10 UTF-8 bytes. The blank line after the header is the terminator the
            // reader scans for.
            var headerContent = Encoding.ASCII.GetBytes($"Content-Length:{contentArray.Length}\r\n\r\n");
            Logger.Log($"Bytes to be trasported {contentArray.Length}");
            // The header and body are written separately, and FlushAsync then pushes both out
            // before the method completes.
            await streamWriter.WriteAsync(headerContent, 0, headerContent.Length);
            await streamWriter.WriteAsync(contentArray, 0, contentArray.Length);
            await streamWriter.FlushAsync();
            Logger.Log("Writer : Written.");
        }
    }
}
