using ZalraNia.Contract;
using System;

namespace ZalraNia.Services.DataExplorer.Contracts
{
    /// <summary>
    /// Represents Initialized Event parameters beign sent to extension before data explorer is intialized
    /// </summary>
    public class DataExplorerInitializedEventParams
    {
        /// <summary>
        /// Storage directory for WelvaRa extension
        /// </summary>
        public string StorageDirectory;
    }

    /// <summary>
    /// This event goes from the server to the extension. Its params carry only the storage
    /// directory.
    /// </summary>
    public class DataExplorerInitializedEvent
    {
        /// <summary>
        /// Event to be sent to extension before data explorer is intialized
        /// </summary>
        public static readonly EventStronglyTyped<DataExplorerInitializedEventParams> Type = EventStronglyTyped<DataExplorerInitializedEventParams>.GetInstance("dataExplorer/initialized");
    }

    /// <summary>
    /// EditorOpened Event parameters beign sent from extension after SqlEditor is opened
    /// </summary>
    public class DataExplorerEditorOpenedEventParams
    {
        /// <summary>
        /// Owner Uri for opened SqlEditor or Script File connection 
        /// </summary>
        public string OwnerUri;

        /// <summary>
        /// File Uri for opened Script File connection, only for SqlEditor itself this parameter will be empty 
        /// </summary>
        public string FileUri;
    }

    /// <summary>
    /// This event goes from the extension to the server. An empty FileUri means the SqlEditor
    /// itself, not a script file.
    /// </summary>
    public class DataExplorerEditorOpenedEvent
    {
        /// <summary>
        /// Event to be sent after SqlEditor connection is opened
        /// </summary>
        public static readonly EventStronglyTyped<DataExplorerEditorOpenedEventParams> Type = EventStronglyTyped<DataExplorerEditorOpenedEventParams>.GetInstance("dataExplorer/editorOpened");
    }
}
