/*
 * Reads framed messages from a byte stream. Each message is an ASCII header block ending in CR LF
 * CR LF, which must contain Content-Length, followed by that many bytes of body. StreamInfo
 * chooses the stream: the console, or a child process's pipes. StreamReaderLSMsgs fills an
 * auto-resizing buffer and runs a two-state parser (Header, then Content) over it. ListenAsync
 * parses bytes already buffered first and reads more from the stream only when a part is
 * incomplete. The decoded body goes to the serializer to become a Message.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using ZalraNia.Contract;
using ZalraNia.Utilities;

namespace ZalraNia.Infrastructure
{
    /// <summary>
    /// Without a Process the console streams are used. With one, the roles cross: STD_IN reads the
    /// child's standard output, and STD_OUT writes to the child's standard input.
    /// </summary>
    internal class StreamInfo
    {
         internal Process Process;

        public virtual Stream OpenStream()
        {
            Stream returnStream = null;
            switch (StreamType)
            {
                case StreamType.STD_IN:
                    if (Process == null)
                    {
                        returnStream = Console.OpenStandardInput();
                    }
                    else
                    {
                        returnStream = Process.StandardOutput.BaseStream;
                    }

                    break;
                case StreamType.STD_OUT:
                    if (Process == null)
                    {
                        returnStream = Console.OpenStandardOutput();
                    }
                    else
                    {
                        returnStream = Process.StandardInput.BaseStream;
                    }

                    break;
                case StreamType.None:
                    break;
                default:
                    break;
            }
            // StreamType.None, or any other value, yields null.
            return returnStream;
        }

        public StreamType StreamType { get; set; } = StreamType.None;
    }

    /// <summary>
    /// A stream based implementation that reads messages from stream
    /// </summary>
    internal class StreamReaderLSMsgs : IReader
    {
        private Stream streamToRead;
        private readonly ISerializer serializer;

        // Variable declarations for the headers of message
        private const byte CARRIAGE = 0x0D, NEWLINE = 0X0A;
        /// <summary>
        /// Header text is split on the platform newline. Where that is LF alone, every header line
        /// except the last keeps a trailing CR. Keys are trimmed, and int.TryParse accepts trailing
        /// whitespace.
        /// </summary>
        private readonly string[] NEWLINES = { Environment.NewLine };
        private readonly string[] HeaderSplitter = new string[] { ":" };

        // Variable declarations for internal Message Buffer

        /// <summary>
        /// This is expanded when full to accomadate the remaining content in the stream
        /// </summary>
        private AutoResizeBuffer<byte> InternalMessageBuffer;
        /// <summary>
        /// Rebuilt from scratch for every header block parsed.
        /// </summary>
        private Dictionary<string, string> Headers;
        private const string CONTENTLENGTH = "Content-Length";

        // Variabe declaration for the Content
        private bool readAgain = true;
        /// <summary>
        /// Body length in bytes, taken from the latest Content-Length header.
        /// </summary>
        private int ContentLengthToRead;
        /// <summary>
        /// Alternates Header, then Content, then Header again. It stays on the incomplete part
        /// while more bytes are read.
        /// </summary>
        private MessageParts processMessagePart;
        /// <summary>
        /// Last decoded body. It is overwritten each time a full message is read.
        /// </summary>
        private string Content;

        private readonly Encoding textMsgEncoding;

        /// <summary>
        /// Initializes an instance of the StreamReaderLSMsgs
        /// </summary>
        /// <param name="streamToRead">The messages read from here</param>
        /// <param name="messageConverter">This will define how the readStream will be converted.</param>
        /// <param name="messageEncoding">The encoding in which the message cna be read</param>
        public StreamReaderLSMsgs(Stream streamToRead, ISerializer messageConverter, Encoding messageEncoding)
        {
            // Validate Parameters
            Logger.Log("Reader : Initializing...");
            Validator.IsParamNotNull(nameof(streamToRead), streamToRead);
            Validator.IsParamNotNull(nameof(messageConverter), messageConverter);

            // Initialize the read buffer
            this.streamToRead = streamToRead;
            serializer = messageConverter;
            textMsgEncoding = messageEncoding;
            InternalMessageBuffer = new AutoResizeBuffer<byte>();
            this.processMessagePart = MessageParts.Header;
            // Starting with false means the first loop pass parses whatever is buffered before
            // reading from the stream.
            this.readAgain = false;
            Logger.Log("Reader : Initialized.");
        }

        public void Initialize()
        {
            Logger.Log("Opening Input Stream...");
            Logger.Log("Opened Input Stream.");
        }

        /// <summary>
        /// The loop condition reads from the stream only when readAgain is set. After a full
        /// message readAgain stays false, so the next call first parses any leftover bytes already
        /// buffered. For example, with "Content-Length:2\r\n\r\n{}" buffered from index 0, the
        /// header ends at 16, the read index moves to 20, 22-20=2 bytes are available, Content
        /// becomes "{}", and the read index ends at 22.
        /// </summary>
        public async Task<Message> ListenAsync()
        {
            while (!readAgain || await ReadBytesAsync())
            {
                readAgain = false;
                // We have our Header. We should read the content now
                if (processMessagePart == MessageParts.Header &&
                    !ReadAndSeparateHeader())
                {
                    readAgain = true;
                    continue;
                }
                if (processMessagePart == MessageParts.Content &&
                !ReadContentFromBuffer())
                {
                    readAgain = true;
                    continue;
                }
                break;
            }
            // Hands the consumed byte count to the buffer once a message has been taken.
            InternalMessageBuffer.ShrinkBuffer(InternalMessageBuffer.ReadBufferIndex);
            // A Content-Length of 0 gives an empty body, and the method returns null instead of a
            // message.
            if (!string.IsNullOrEmpty(Content))
            {
                Logger.Log("Reader : Deserializing message.");
                var msg = serializer.Deserialize(Content);
                Logger.Log($"Reader : Message Received. Id:{msg.Id}, Type:{msg.Type}, Method:{msg.Method}");
                return msg;
            }

            return null;
        }
        /// <summary>
        /// Returns false while fewer than ContentLengthToRead bytes lie after the read index,
        /// leaving the state on Content. On success it decodes exactly that many bytes with the
        /// configured encoding, advances past them and switches back to Header.
        /// </summary>
        private bool ReadContentFromBuffer()
        {
            if (InternalMessageBuffer.EndBufferIndex - InternalMessageBuffer.ReadBufferIndex < ContentLengthToRead)
            {
                //Stream does not hold whole content. We need to read moreBytes
                return false;
            }

            Content = textMsgEncoding.GetString(InternalMessageBuffer.Buffer, InternalMessageBuffer.ReadBufferIndex, this.ContentLengthToRead);
            processMessagePart = MessageParts.Header;
            InternalMessageBuffer.ReadBufferIndex = InternalMessageBuffer.ReadBufferIndex + this.ContentLengthToRead;
            return true;
        }

        /// <summary>
        /// Reads the header from the buffer and returns the index where the buffer stops
        /// </summary>
        /// <returns></returns>
        private int ReadHeaderFromBuffer(AutoResizeBuffer<byte> buffertoCheck)
        {
            // Scans from the read index for CR LF CR LF and returns the position of its first CR,
            // or -1. The i + 3 bound keeps all four compared bytes inside the filled part of the
            // buffer.
            int i = buffertoCheck.ReadBufferIndex;
            for (; i + 3 < buffertoCheck.EndBufferIndex; i++)
            {
                if (buffertoCheck.Buffer[i] == CARRIAGE &&
                    buffertoCheck.Buffer[i + 1] == NEWLINE &&
                    buffertoCheck.Buffer[i + 2] == CARRIAGE &&
                    buffertoCheck.Buffer[i + 3] == NEWLINE)
                    break;
            }
            // i + 3 < EndBufferIndex holds after the loop only if the break was hit.
            return (i + 3 < buffertoCheck.EndBufferIndex) ? i : -1;
        }

        private bool ReadAndSeparateHeader()
        {
            int headerEndIndex = ReadHeaderFromBuffer(InternalMessageBuffer);

            if (headerEndIndex > 0)
            {
                // Decodes the header as ASCII, excluding the four terminator bytes.
                var strHeader = Encoding.ASCII.GetString(InternalMessageBuffer.Buffer, InternalMessageBuffer.ReadBufferIndex, headerEndIndex);

                //Split the Headers
                var headerParts = strHeader.Split(NEWLINES, StringSplitOptions.RemoveEmptyEntries);
                try
                {
                    Headers = new Dictionary<string, string>();
                    foreach (var str in headerParts)
                    {
                        // Splits at the first colon only, so a value may itself contain colons. A
                        // line with no colon is rejected as an invalid header.
                        int i = str.IndexOf(HeaderSplitter[0]);
                        if (i < 0)
                        {
                            throw new MeltaRaLangServerException(LangServerErrorCodes.INVALID_HEADER);
                        }

                        var key = str.Substring(0, i);
                        var value = string.Empty;
                        if (i + 1 < str.Length)
                        {
                            value = str.Substring(i + 1);
                        }

                        // Keys are trimmed but values are not. A repeated header name makes
                        // Dictionary.Add throw, which goes to the catch below.
                        Headers.Add(key.Trim(), value);
                    }

                    string lenth = string.Empty;
                    // The lookup uses the dictionary's default comparer, so only the exact
                    // spelling Content-Length matches.
                    if (Headers.TryGetValue(CONTENTLENGTH, out lenth) == false)
                    {
                        throw new MeltaRaLangServerException(LangServerErrorCodes.INVALID_HEADER);
                    }

                    if (int.TryParse(lenth, out ContentLengthToRead) == false)
                    {
                        throw new MeltaRaLangServerException(LangServerErrorCodes.INVALID_CONTENT);
                    }
                }
                catch (Exception)
                {
                    // Before rethrowing, the buffer is shrunk by the header length plus its four
                    // terminator bytes, the same span a successful parse skips. The state stays on
                    // Header.
                    InternalMessageBuffer.ShrinkBuffer(headerEndIndex + 4);
                    throw;
                }
                // The + 4 skips the CR LF CR LF that ends the header block.
                InternalMessageBuffer.ReadBufferIndex = InternalMessageBuffer.ReadBufferIndex + headerEndIndex + 4;
                processMessagePart = MessageParts.Content;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Grows the buffer if needed, then reads into the free space between EndBufferIndex and
        /// the buffer's end. A read of zero bytes means the stream has closed and throws
        /// STREAM_ENDED. The method never returns false, so ListenAsync's loop ends only by break
        /// or exception.
        /// </summary>
        private async Task<bool> ReadBytesAsync()
        {
            InternalMessageBuffer.ResizeIfNeeded();

            int numBytesRead = await streamToRead.ReadAsync(InternalMessageBuffer.Buffer,
               InternalMessageBuffer.EndBufferIndex,
               InternalMessageBuffer.Buffer.Length - InternalMessageBuffer.EndBufferIndex);

            if (numBytesRead == 0)
            {
                throw new MeltaRaLangServerException(LangServerErrorCodes.STREAM_ENDED);
            }
            InternalMessageBuffer.EndBufferIndex = InternalMessageBuffer.EndBufferIndex + numBytesRead;
            return true;
        }
    }
}
