using ZalraNia.Infrastructure;
using System;

namespace ZalraNia.Contract
{
    /// <summary>
    /// Message to update the client in intialization of the language service
    /// </summary>
    public class InitializeRequest
    {
        /// <summary>
        /// Both fields are filled from the client's "initialize" request; neither is checked here.
        /// </summary>
        public string RootPath { get; set; }
        public ClientCapabilities Capabilities { get; set; }

        /// <summary>
        /// Initialize request
        /// </summary>
        public static readonly RequestStronglyTyped<InitializeRequest, InitializeResult>
            Request = RequestStronglyTyped<InitializeRequest, InitializeResult>.GetInstance("initialize");
    }

    /// <summary>
    /// Only carries the "initialized" event descriptor and declares no payload fields of its own.
    /// </summary>
    public class InitializationEvent
    {
        /// <summary>
        /// Event to send the response message to client (VS Code UI Client)
        /// </summary>
        public static readonly EventStronglyTyped<InitializationEvent> Event =
            EventStronglyTyped<InitializationEvent>.GetInstance("initialized");
    }

    /// <summary>
    /// The "capabilities/list" request carries the host name and version, and expects a
    /// CapabilitiesResult back.
    /// </summary>
    public class CapabilitiesRequest
    {
        public string HostName { get; set; }
        public string HostVersion { get; set; }

        /// <summary>
        /// capabilities request
        /// </summary>
        public static readonly RequestStronglyTyped<CapabilitiesRequest, CapabilitiesResult>
            Request = RequestStronglyTyped<CapabilitiesRequest, CapabilitiesResult>.GetInstance("capabilities/list");
    }
    public class CapabilitiesResult
    {
        public ServerCapabilities Capabilities { get; set; }
    }
    /// <summary>
    /// Payload of the "communication/error" event; only a message text is carried.
    /// </summary>
    public class CommunincationErrorParams
    {
        public String Message { get; set; }
    }
    public class CommunincationErrorEvent
    {
        public static readonly EventStronglyTyped<CommunincationErrorParams> Event =
            EventStronglyTyped<CommunincationErrorParams>.GetInstance("communication/error");
    }

    /// <summary>
    /// Plain code and message pair; no range is enforced on Code here.
    /// </summary>
    public class Error
    {
        public int Code { get; set; }
        public string Message { get; set; }
    }

    /// <summary>
    /// Echo-style request: untyped params, string result, bound to "echo".
    /// </summary>
    public class EchoRequest
    {
        public static readonly RequestStronglyTyped<object, string> RequestedMethodName =
            RequestStronglyTyped<object, string>.GetInstance("echo");
    }

    /// <summary>
    /// Same shape as EchoRequest, bound to its own method name.
    /// </summary>
    public class EchoRequest1
    {
        public static readonly RequestStronglyTyped<object, string> RequestedMethodName =
            RequestStronglyTyped<object, string>.GetInstance("jsmith");
    }

    /// <summary>
    /// Bound to "errorTest"; like the echo requests, params are untyped and the result is a string.
    /// </summary>
    public class ErrorBrokenRequest
    {
        public static readonly RequestStronglyTyped<object, string> RequestedMethodName =
            RequestStronglyTyped<object, string>.GetInstance("errorTest");
    }

    /// <summary>
    /// Response to InitializeRequest, which declares it as its TResult.
    /// </summary>
    public class InitializeResult
    {
        // The capabilities the language server provides.
        public ServerCapabilities Capabilities { get; set; }
    }

    /// <summary>
    /// Declares no members, so it carries no client capability data.
    /// </summary>
    public class ClientCapabilities
    {
    }

    public class InitializeError
    {
        // indicates whether the client execute the following retry logic:
        // (1) show the message provided by the ResponseError object to the user
        // (2) user selects retry or cancel
        // (3) if user selected retry the initialize method is sent again.
        public bool Retry { get; set; }
    }
    /// <summary>
    /// Server capabilities to be implemented
    /// </summary>
    public class ServerCapabilities
    {

        /// <summary>
        /// Defines how text documents are synced. Is either a detailed structure defining each notification or
        /// for backwards compatibility the TextDocumentSyncKind number. If omitted it defaults to `TextDocumentSyncKind.None`.
        /// </summary>
        public TextDocumentSyncKind? TextDocumentSync { get; set; }

        /// <summary>
        /// The server provides hover support.
        /// </summary>
        public Boolean? HoverProvider { get; set; }

        /// <summary>
        /// The server provides completion support.
        /// </summary>
        public CompletionOptions CompletionProvider { get; set; }

        /// <summary>
        /// The server provides signature help support.
        /// </summary>
        public SignatureHelpOptions SignatureHelpProvider { get; set; }

        /// <summary>
        /// The server provides goto definition support.
        /// </summary>
        public Boolean? DefinitionProvider { get; set; }

        /// <summary>
        /// The server provides find references support.
        /// </summary>
        public Boolean? ReferencesProvider { get; set; }

        /// <summary>
        /// The server provides document highlight support.
        /// </summary>
        public Boolean? DocumentHighlightProvider { get; set; }

        /// <summary>
        /// The server provides document formatting.
        /// </summary>
        public Boolean? DocumentFormattingProvider { get; set; }

        /// <summary>
        /// The server provides document range formatting.
        /// </summary>
        public Boolean? DocumentRangeFormattingProvider { get; set; }

        /// <summary>
        /// The server provides document symbol support.
        /// </summary>
        public Boolean? DocumentSymbolProvider { get; set; }

        /// <summary>
        /// The server provides workspace symbol support.
        /// </summary>
        public Boolean? WorkspaceSymbolProvider { get; set; }
    }

    /// <summary>
    /// Both members are nullable or reference types, so an unset value stays null rather than false
    /// or empty.
    /// </summary>
    public class CompletionOptions
    {
        // The server provides support to resolve additional information for a completion item.
        public bool? ResolveProvider { get; set; }

        // The characters that trigger completion automatically
        public string[] TriggerCharacters { get; set; }
    }
    /// <summary>
    /// Same trigger-character shape as CompletionOptions, without a resolve flag.
    /// </summary>
    public class SignatureHelpOptions
    {
        // The characters that trigger completion automatically
        public string[] TriggerCharacters { get; set; }
    }
}
