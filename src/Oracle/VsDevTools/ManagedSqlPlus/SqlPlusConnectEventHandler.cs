using System;

namespace Oracle.VsDevTools.ManagedSqlPlus
{
    /// <summary>
    /// Raised by the session after CONNECT opened a new connection
    /// </summary>
    public delegate void SqlPlusConnectEventHandler(object sender, EventArgs e);

    /// <summary>
    /// Raised by the session after DISCONNECT (or a CONNECT) closed its connection
    /// </summary>
    public delegate void SqlPlusDisconnectEventHandler(object sender, EventArgs e);
}
