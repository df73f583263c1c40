/*
 * Builds the transport pieces and shared instances. GetSerializer creates one JSON serializer on
 * first use, keeps it in a static property, and returns null for any other format. GetReaderWriter
 * opens the standard input and output streams, of the given process when one is supplied, for the
 * STD transport. It wraps them with that serializer, and for other transports it returns nulls.
 * GetCommunicator joins these into a Communicator.
 */
namespace ZalraNia.Infrastructure
{
    using ZalraNia.Contract;
    using ZalraNia.Services;
    using ZalraNia.Services.CodeNavigation;
    using ZalraNia.Services.ConnectionManager;
    using ZalraNia.Services.DataExplorer;
    using ZalraNia.Services.LanguageService;
    using ZalraNia.Services.ScriptExecutionService;
    using ZalraNia.Services.Workspace;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Text;

    public class Factory
    {
        public static ISerializer Serializer { get; private set; }
        
        public static ISerializer GetSerializer(MessageFormat protocol)
        {           
            ISerializer serDes = null;
            switch (protocol)
            {
                case MessageFormat.JSON:
                    // Later calls for JSON return the same cached instance.
                    if(Serializer == null)
                        Serializer = new JSONSerializerDeserializer();
                    serDes = Serializer;
                    break;
            }
            return serDes;
        }
 
        /// <summary>
        /// Both members of the tuple are null for any transport other than STD.
        /// </summary>
        public static (IReader reader, IWriter writer) GetReaderWriter(TransportType transport, MessageFormat protocol, Encoding encoding,Process process = null)
        {
            IReader reader = null;
            IWriter writer = null;
            switch (transport)
            {
                case TransportType.STD:
                    Logger.Log("Opening Input Ouput Streams...");
                    StreamInfo inputOptions = new StreamInfo();
                    inputOptions.StreamType = StreamType.STD_IN;
                    inputOptions.Process = process;
                    StreamInfo outputOptions = new StreamInfo();
                    outputOptions.StreamType = StreamType.STD_OUT;
                    outputOptions.Process = process;
                    Logger.Log("Geting serializer ...");
                    ISerializer serDes = GetSerializer(protocol);
                    Logger.Log("Got serializer.");
                    reader = new StreamReaderLSMsgs(inputOptions.OpenStream(), serDes, encoding);
                    writer = new StreamWriterLsMsgs(outputOptions.OpenStream(), serDes, encoding);
                    Logger.Log("Opened Input Ouput Streams.");
                    break;
            }
            return (reader, writer);
        }

        /// <summary>
        /// Lazy&lt;T&gt; with default settings builds the registry once, even when threads request
        /// it at the same moment.
        /// </summary>
        static readonly Lazy<ServiceRegistry> serviceRegistryInstance = new Lazy<ServiceRegistry>(() => new ServiceRegistry());
        

        internal static IServiceRegistry GetServiceRegistry()
        {
            return serviceRegistryInstance.Value;
        }
        private static ServiceRegistry ServiceRegistryInstance { get { return serviceRegistryInstance.Value; } }
        public static ICommunicator GetCommunicator(TransportType transport, MessageFormat messageFormat, Encoding messageEncoding, Process process = null)
        {
            Logger.Log("Initializing  Reader and Writer...");
            var transportProtocol = GetReaderWriter(transport, messageFormat, messageEncoding, process);
            var (reader, writer) = transportProtocol;
            Logger.Log("Initialized  Reader and Writer.");
            return new Communicator(reader, writer);
        }

        /// <summary>
        /// Returns a new list of the same six service instances on every call.
        /// </summary>
        internal static List<IHostedService> GetHostedServices<TInterface>(string assemblyName)
        {            
            return new List<IHostedService>() {
                new ConnectionServiceProvider(),
                new DataExplorerService(),
                new LanguageServiceProvider(),
                new ScriptExecutionService(),
                new WorkspaceService(),
                new CodeNavigationService()
            };
        }
    }
  
}
