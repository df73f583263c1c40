/*
 * Delegate signature for cancel notifications, carrying a sender and event arguments.
 */
using System;

namespace Oracle.VsDevTools.ManagedSqlPlus
{
    public delegate void CancelEventHandler(object sender, EventArgs e); 
}
