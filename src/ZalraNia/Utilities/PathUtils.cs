using ZalraNia.Infrastructure;
using ZalraNia.Services.Workspace.Contracts;
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace ZalraNia.Utilities
{
  /// <summary>
  /// Path helpers shared outside the workspace. They differ from Workspace in one step: on
  /// non-Windows, a leading slash is stripped only when the path does not exist.
  /// </summary>
  internal class PathUtils
  {
    #region Private Variables
    private const string EscapeCharacter = "~";
    private const string UnEscapePathRegex = "`(?=[ \\[\\]])";
    private const string VSCodeColonEscapeString = "%3A/";
    private const string ColonWithForwardSlash = ":/";
    private const string WindowsPathPattern = "^(?:[\\w]\\:|\\\\)";
    //scheme to be added to doc path
    private const string SchemeExtractionPattern = "^([a-z][a-z0-9+.-]*):";

    public const string UntitledScheme = "untitled";
    public const string FileScheme = "file";
    #endregion
    /// <summary>
    /// On Windows every path goes through GetFullPath. Elsewhere only relative paths do, so
    /// "a/b.sql" is resolved against the current directory. Exceptions other than
    /// NotSupportedException, such as ArgumentException for invalid characters, propagate to the
    /// caller.
    /// </summary>
    public static ScriptPathResolvedAttributes ChkPathIsValid(string filePath)
    {
      ScriptPathResolvedAttributes result = null;
      try
      {
        // Normalizing relative paths to full Path, making the case of the drive letter upper case also

        // IsPathFullyQualified is incompatible with long file paths in windows, hence process it as before
        if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows) || !Path.IsPathFullyQualified(filePath))
        {
          result = new ScriptPathResolvedAttributes(Path.GetFullPath(filePath), true);
        }
        else
        {
          result = new ScriptPathResolvedAttributes(filePath, true);
        }
      }
      catch (NotSupportedException ex)
      {
        // Only suppress this from the logs instead of failing control flow, the editor recognizes the wrong uri and throws an exception
        Logger.Log(ex);
        // We failed to simplify the URI
        result = new ScriptPathResolvedAttributes(filePath, false);
      }

      return result;
    }


    /// <summary>
    /// This method removes the escape characters from the string like "~", 
    /// which will be returned by the editor. Doing this from server side because
    /// the .Net core treats "~" as a normal character and gives it as a part of the the path.
    /// Server code is common between windows and linux hence doing a generic code so that same
    /// logic for removing "~" will be applicable both for linux and windows.
    /// </summary>
    /// <param name="docPath"></param>
    private static string UnescapePathForDotNetUse(string docPath)
    {
      // Without "~" the path is returned as it is, and backticks are not touched.
      if (!docPath.Contains(EscapeCharacter))
      {
        return docPath;
      }

      return Regex.Replace(docPath, UnEscapePathRegex, string.Empty);
    }
    public static ScriptPathResolvedAttributes SimplifyFileURItoPath(string filePath)
    {
      Logger.Log("Extracting file path from the URI");

      ScriptPathResolvedAttributes result = null;

      //Process only file scheme uris
      if (IsPathUriSchemeFileBased(filePath))
      {
        // Remove Colon (:) escape character from windows file path e.g C:/
        filePath = filePath.Replace(VSCodeColonEscapeString, ColonWithForwardSlash, StringComparison.OrdinalIgnoreCase);

        filePath = UnescapePathForDotNetUse(filePath);

        // This crazy little method is the best way to get a good file URI in all platforms
        Uri scriptUri = new Uri(filePath);

        filePath = scriptUri.LocalPath;

        // Doing this only if needed, because on Windows, replace slashes is corrupting the local path as the local path is without the prefix
        // Even if we move the this logic to left of the method in the path where it is checking for Linux, we will end up calling uri.LocalPath twice
        // Hence doing a null check and then calling the replace,ideally removing this and doing a seperate call for linux will be a more cleaner way 
        if (!RuntimeInformation.IsOSPlatform(OSPlatform.Windows) && !File.Exists(filePath))
        { filePath = ReplaceSlashes(filePath); }

        // If it is on linux environment, then go ahead and convert all the back slashes to forward slashes
        // As Uri.LocalPath will be returning in Windows platform back slashes even for remote file
        if (!RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
        {
          // This runs after the slash stripping, so a backslash-led path is not stripped.
          filePath = filePath.Replace('\\', '/');
        }
        result = PathUtils.ChkPathIsValid(filePath);
      }
      else
      {
        // Non-file uris are not resolved to a path
        result = new ScriptPathResolvedAttributes(filePath, false);
      }

      Logger.Log("Resolved the document path.", "SimplifyFileURItoPath");
      return result;
    }

    /*Removes one leading slash or back slash from the path
     */
    public static string ReplaceSlashes(string docPath)
    {

      if (docPath.StartsWith("//") || docPath.StartsWith("\\\\") || docPath.StartsWith("/"))
      {
        docPath = docPath.Substring(1);
      }

      return docPath;

    }

    /*
      * Checks whether the uri uses the file scheme
      * @para path 
      * @returns true for file scheme uris
      */
    public static bool IsPathUriSchemeFileBased(string path)
    {
      bool result = false;

      var docScheme = PathUtils.GetDocumentScheme(path);
      if (!string.IsNullOrEmpty(docScheme))
      {
        result = docScheme.Equals(PathUtils.FileScheme, StringComparison.OrdinalIgnoreCase);
      }

      return result;

    }

    /*
       * To find the document Scheme
       * @para uri 
       * @returns DocumentScheme
       */
    public static string GetDocumentScheme(string uri)
    {

      string scheme = null;

      // Case sensitive, so "FILE:" or an uppercase drive letter "C:" gives no scheme and counts as
      // non-file.
      var schemeMatch = Regex.Match(uri, SchemeExtractionPattern);
      if (schemeMatch != null && schemeMatch.Success)
      {
        scheme = schemeMatch.Groups[1].Value;
      }

      return scheme;
    }
  }
}
