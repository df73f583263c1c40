/*
 * Holds the user and proxy user names, a DBA privilege and two server names, and works out from
 * the names whether a proxy or the "/" integrated login is in use. The server names arrive as
 * lists of Unicode code points and are kept as read-only SecureString values, which Dispose
 * releases.
 */
using System.Security;
using System.Collections.Generic;
using System;

namespace Oracle.Management.Omo
{
  /// <summary>
  /// The database credential.
  /// </summary>
  public class DBCredential : IDisposable
  {
    private SecureString lblServer;
    private SecureString lblServer2;
    private bool disposedValue = false;

    /// <summary>
    /// True when either name is exactly "/"; if both names are null or anything else, the result is
    /// false.
    /// </summary>
    public bool IntegratedAuthentication
    {
      get
      {
        if ((UserName != null && UserName == "/") || (ProxyUserName != null && ProxyUserName == "/"))
        {
          return true;
        }
        return false;
      }
    }

    public String UserName
    {
      get;
      set;
    }

    public String ProxyUserName
    {
      get;
      set;
    }

    public bool UseProxy
    {
      get
      {
        if (ProxyUserName != null && ProxyUserName.Length > 0)
        {
          return true;
        }
        return false;
      }
    }

    public void setLBLServerName(List<int> serverName)
    {
        LblServer = ConvertServerName(serverName);
    }

    public void setLBLServerName2(List<int> serverNameString)
    {
        LblServer2 = ConvertServerName(serverNameString);
    }


    /// <summary>
    /// A null list gives null rather than an empty SecureString; otherwise the result is sealed
    /// read-only, so any later AppendChar on it throws.
    /// </summary>
    private static SecureString ConvertServerName(List<Int32> serverNameString)
    {
        SecureString ssString = null;
        if (serverNameString != null)
        {
            ssString = new System.Security.SecureString();
            char[] cString = DBCredential.FromCodePointToString(serverNameString).ToCharArray();
            foreach (char ch in cString)
            {
                ssString.AppendChar(ch);
            }
            ssString.MakeReadOnly();
        }
        return ssString;
    }

    /// <summary>
    /// Each code point becomes one char, or a surrogate pair above U+FFFF, so [65, 66] gives "AB";
    /// an empty list gives "" and a null list throws.
    /// </summary>
    public static String FromCodePointToString(List<Int32> serverNameString)
    {
      String str = "";
      foreach (Int32 chars in serverNameString)
      {
        str = str + Char.ConvertFromUtf32(chars);
      }
      return str;
    }

    public DBAPrivilege DBAPrivilege
    {
      get;
      set;
    }

    public System.Security.SecureString LblServer2
    {
      get
      {
        return lblServer2;
      }
      private set
      {
        lblServer2 = value;
      }
    }

    public System.Security.SecureString LblServer
    {
      get
      {
        return lblServer;
      }
      private set
      {
        lblServer = value;
      }
    }

    /// <summary>
    /// The flag is set even when disposing is false, so any later call releases nothing.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
      if (!disposedValue)
      {
        if (disposing)
        {
          lblServer?.Dispose();
          lblServer2?.Dispose();
        }
      }
      disposedValue = true;
    }

    public void Dispose()
    {
      Dispose(true);
    }
  }
}
