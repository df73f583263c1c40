using System.IO;

namespace ZalraNia.Utilities
{
  /// <summary>
  /// This class holds Global constants that will be used across the solution
  /// </summary>
  public static class Constants
  {
    // default moniker for the descovery options.
    public const string defaultValueMoniker = "%Default%";


    #region General

    /// <summary>
    /// {0} is the body length. The blank line formed by the second CRLF ends the header block, so
    /// both CRLF pairs are required.
    /// </summary>
    public const string formatterforContentLengthHeader = "Content-Length:{0}\r\n\r\n";

    #endregion General

    public const string ORACLELANGID = "oraclesql";

    public const string EXTENSIONOWNER = "Oracle";

    // Wait timeout in milliseconds (60 seconds)
    public const int WaitTimeout = 60000;

    //quantifier to work any null value
    public const string NullString = "<NULL>";

    //quantifier to work any default/empty value reported by the database
    public const string DefaultString = "<DEFAULT>";

    //quantifier to get the return value from the result set
    public const string RETURN_VALUE = "\"ReturnValue\"";

    //holds the language name value
    public const string OracleLanguageName = "Oracle-SQL and PLSQL";

    //constant for filename
    public const string TNSNamesDotOra = "tnsnames.ora";

    /// <summary>
    /// These are mutable static fields, not constants. networkAdminPathPortion reads them once
    /// during type initialization, in textual order. Changing them later does not affect it, and
    /// moving it above them would pass nulls to Path.Combine.
    /// </summary>
    public static string network = "network";

    public static string admin = "admin";

    public static string oracle = "Oracle";

    /// <summary>
    /// These hold environment variable names, not directory paths.
    /// </summary>
    public static string userProfile = "USERPROFILE";

    public static string home = "HOME";

    //Anchor point for User specific TNS directory.  This is also known as the Classic Oracle setup for sqlplus
    internal static string networkAdminPathPortion = Path.Combine(oracle, network, admin);

    #region Trigger Characters

    /// <summary>
    /// Representation of all characters that trigger completions i.e.
    /// <para>'.' dot character - take action after a object is typed e.g. completing columns after schema.table.</para>
    /// <para>',' comma character - take action after typing a parameter or column in a column list.</para>
    /// </summary>
    public static readonly string[] CompletionTriggers = new string[] { ".", ","};

    #endregion Trigger Characters
  }
}
