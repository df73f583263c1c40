using ZalraNia.Contract;

namespace ZalraNia.Services.ConnectionManager.Contracts
{
    /// <summary>
    /// Identifies which pending connect attempt to cancel. Type defaults to
    /// ConnectionUsageType.Default, so callers that omit it target the default connection for that
    /// Uri.
    /// </summary>
    public class CancelConnectRequestParameters
    {
        public string Uri { get; set; }

        public string Type { get; set; } = ConnectionUsageType.Default;

        public string WindowUri { get; set; }
    }

    public static class CancelConnectRequestParametersExtension
    {
        /// <summary>
        /// Returns false for null parameters or a null or empty Uri. Type and WindowUri are not
        /// checked.
        /// </summary>
        public static bool Validate(this CancelConnectRequestParameters parameters)
        {
            bool isvalid = true;
            if (parameters == null || string.IsNullOrEmpty(parameters.Uri))
            {
                isvalid = false;
            }
            return isvalid;
        }
    }

    public class CancelOnGoingConnectRequests
    {
        public static readonly
            RequestStronglyTyped<CancelConnectRequestParameters, bool> Request =
                RequestStronglyTyped<CancelConnectRequestParameters, bool>.GetInstance("connection/cancelconnect");
    }

    /// <summary>
    /// Used as a key for storing the cancellation token
    /// source for interrupting a connect call.
    /// </summary>
    public class ConnectCancelTokenHashKey : CancelConnectRequestParameters, System.IEquatable<ConnectCancelTokenHashKey>
    {
        /// <summary>
        /// True if this object is the same as the object given.
        /// </summary>
        public bool Equals(ConnectCancelTokenHashKey obj)
        {
            // WindowUri is left out of equality, so keys that differ only by window match the same
            // token source.
            return (obj.Uri == this.Uri && obj.Type == this.Type);
        }

        /// <summary>
        /// Overridden method for getting the hashcode for this object.
        /// </summary>
        public override int GetHashCode()
        {
            // Must hash exactly the fields Equals compares; adding a field to one without the
            // other breaks dictionary lookups.
            return System.HashCode.Combine(Uri, Type);
        }

        /// <summary>
        /// True if this object is the same as the object given.
        /// </summary>
        public override bool Equals(object obj)
        {
            ConnectCancelTokenHashKey key = obj as ConnectCancelTokenHashKey;

            if (key == null)
                return false;

            return (key.Uri == this.Uri && key.Type == this.Type);
        }

    }


}
