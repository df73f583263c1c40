using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using ZalraNia.Utilities;
using ZalraNia.Services.Workspace.Contracts;
using ZalraNia.Services.ScriptExecutionService.Contracts;
using ZalraNia.Infrastructure;

namespace ZalraNia.Services.Workspace
{
    /// <summary>
    /// Manages ScriptFiles open in the session.
    /// </summary>
    public class Workspace : IDisposable
    {
        // The URI file scheme as described on msdn here: https://msdn.microsoft.com/en-us/library/aa767914.aspx
        private const string EscapeCharacter = @"~";  // VS code uses ~ as escape character when it serializes the file path.
        /// <summary>
        /// Removes a backtick only when a space, '[' or ']' follows it, so "a`[1`].sql" becomes
        /// "a[1].sql". Other backticks stay.
        /// </summary>
        private const string UnEscapePathRegex = @"`(?=[ \[\]])";
        private const string VSCodeColonEscapeString = @"%3A/";
        private const string ColonWithForwardSlash = @":/";
        private const string WindowsPathPattern = @"^(?:[\w]\:|\\)";
        private const string SchemeExtractionPattern = @"^([a-z][a-z0-9+.-]*):";

        /// <summary>
        /// The two schemes are constants, so this set can be built before they are declared.
        /// Matching ignores case, but GetDocumentScheme only ever yields lowercase schemes.
        /// </summary>
        private static readonly HashSet<string> SupportedUriSchemes = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            Workspace.UntitledScheme,
            Workspace.FileScheme
        };

        private const string UntitledScheme = "untitled";
        private const string FileScheme = "file";

        public string WorkspacePath { get; set; }

        /// <summary>
        /// Keys are the lowercased resolved path. CloseFile removes by PLSQLScriptFile.Id, so Id
        /// must equal this key or a closed file stays in the map. There is no locking, so callers
        /// must not use one Workspace from several threads at once.
        /// </summary>
        private readonly Dictionary<string, PLSQLScriptFile> workspaceFiles = new Dictionary<string, PLSQLScriptFile>();

        public Workspace() {}

        /// <summary>
        /// Determines if the workspace contains the specified file.
        /// </summary>
        /// <param name="filePath">The file path at which the script resides.</param>
        public bool ContainsFile(string filePath)
        {
            Validator.IsStringNotNullOrEmpty(nameof(filePath), filePath);
            // Unlike the other lookups, this does not check the scheme first. A non-file path is
            // looked up under its own form, without any path resolution.
            string docPath = SimplifyFileURItoPath(filePath).LowercaseFilePath;
            return workspaceFiles.TryGetValue(docPath, out PLSQLScriptFile _);
        }

        /// <summary>
        /// Returns an existing file if it was previously opened, otherwise null.
        /// </summary>
        /// <param name="filePath">The file path at which the script resides.</param>
        public virtual PLSQLScriptFile GetExistingFile(string filePath)
        {
            Logger.Log("Trying to retrieve an existing file from the workspace manager", "GetExistingFile");
            PLSQLScriptFile scriptFile = null;
            Validator.IsStringNotNullOrEmpty(nameof(filePath), filePath);

            // An unsupported scheme gives null without any lookup, which looks the same as a file
            // that is not open.
            if (IsUriSchemeSupported(filePath))
            {
                ScriptPathResolvedAttributes attribs = SimplifyFileURItoPath(filePath);
                string docPath = attribs.LowercaseFilePath;

                // File exists if a PLSQLScriptFile exists for the path.
                if (!workspaceFiles.TryGetValue(docPath, out scriptFile))
                {
                    Logger.Warning("File is not found in workspace:" + attribs.LocalFilePath, "GetExistingFile");
                }
            }
            Logger.Log("Existing file retrieved from Workspace Manager", "GetExistingFile");
            return scriptFile;
        }

        /// <summary>
        /// Gets or adds a buffer file to the workspace.
        /// </summary>
        /// <param name="filePath">The file path at which the script resides.</param>
        /// <param name="initialBuffer">The buffer of the actual script file.</param>
        public PLSQLScriptFile AddFileToWorkspaceIfNeeded(string filePath, string initialBuffer)
        {
            Logger.Log("Adding a file in Workspace", "AddFileToWorkspaceIfNeeded");
            PLSQLScriptFile retVal = null;
            Validator.IsStringNotNullOrEmpty(nameof(filePath), filePath);

            // An unsupported scheme adds nothing and returns null. For a file that is already
            // open, initialBuffer is ignored and the existing buffer is kept.
            if (IsUriSchemeSupported(filePath))
            {
                ScriptPathResolvedAttributes docPathAttribs = SimplifyFileURItoPath(filePath);
                string docPath = docPathAttribs.LowercaseFilePath;

                if (!workspaceFiles.TryGetValue(docPath, out retVal))
                {
                    retVal = new PLSQLScriptFile(docPathAttribs.LocalFilePath, filePath, initialBuffer, docPathAttribs.FileResidesOnDisk);
                    // Add cannot hit a duplicate key here, because TryGetValue just failed for the
                    // same key.
                    workspaceFiles.Add(docPath, retVal);
                    Logger.Log("Created a new file and added it to workspace in memory.", "AddFileToWorkspaceIfNeeded");
                }
            }
            Logger.Log("Finished adding a file in Workspace", "AddFileToWorkspaceIfNeeded");
            return retVal;
        }

        /// <summary>
        /// Closes a currently open script file.
        /// </summary>
        /// <param name="scriptFile">The script file to remove from the workspace.</param>
        public void CloseFile(PLSQLScriptFile scriptFile)
        {
            Logger.Log("Removing a file from Workspace Manager", "CloseFile");
            Validator.IsParamNotNull(nameof(scriptFile), scriptFile);

            // Removing an Id that is not present is a no-op.
            workspaceFiles.Remove(scriptFile.Id);
            Logger.Log("Done Removing a file from Workspace Manager", "CloseFile");
        }

        private static string UnescapePathForDotNetUse(string docPath)
        {
            // Unescaping the uri as it is needed to in a format that dot.Net understands utilities.
            if (docPath.Contains(Workspace.EscapeCharacter))
            {
                // This runs only when the path contains "~". A path with backticks but no "~"
                // keeps its backticks.
                return Regex.Replace(docPath, Workspace.UnEscapePathRegex, string.Empty);
            }
            return docPath;
        }
        /// <summary>
        /// If the given document path is a file Uri, extracts the file path from the document path.
        /// Otherwise the path is returned as is.
        /// </summary>
        /// <param name="filePath">The document path to process</param>
        /// <returns>Path of the file on the disk resolved from the Document Path</returns>
        private ScriptPathResolvedAttributes SimplifyFileURItoPath(string filePath)
        {        
            Logger.Log("Extracting file path from the URI", "SimplifyFileURItoPath");
            ScriptPathResolvedAttributes docPath = null;
            if (IsPathUriSchemeFileBased(filePath))
            {
                filePath = filePath.Replace(Workspace.VSCodeColonEscapeString, Workspace.ColonWithForwardSlash, StringComparison.OrdinalIgnoreCase);
                filePath = Workspace.UnescapePathForDotNetUse(filePath);
                // using the Uri class's LocalPath property to handle platform specific path seperators
                var uri = new Uri(filePath);
                filePath = uri.LocalPath;
                // Remove the leading slash or backslash of the local path.
                filePath = RuntimeInformation.IsOSPlatform(OSPlatform.Windows) && !filePath.StartsWith("\\\\") ? ReplaceSlashes(filePath) : filePath;
                // On non-Windows platforms use forward slashes as separators.
                if (!RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
                {
                    filePath = filePath.Replace('\\', '/');
                }
                // FileResidesOnDisk is true unless the path was rejected with
                // NotSupportedException.
                docPath = PathUtils.ChkPathIsValid(filePath);

            }
            else
            {
                // Non-file schemes such as "untitled:" keep the raw string as the path and are
                // marked as not on disk.
                docPath = new ScriptPathResolvedAttributes(filePath, false);
            }
            Logger.Log("Resolved the document path.", "SimplifyFileURItoPath");
            return docPath;
        }

        /// <summary>
        /// Removes the first character if the path starts with a forward slash or two backslashes.
        /// </summary>
        /// <param name="docPath">The path to process</param>
        private string ReplaceSlashes(string docPath)
        {
            // At most one character is removed, even for "//": "//srv/x" becomes "/srv/x".
            if (docPath.StartsWith("//") || docPath.StartsWith("\\\\") || docPath.StartsWith("/"))
            {
                docPath = docPath.Substring(1);
            }
            return docPath;
        }

        /// <summary>
        /// Whether the given path uses the file Uri scheme.
        /// </summary>
        /// <param name="path">The path of the document to test</param>
        /// <returns>Whether the given path uses the file scheme or not</returns>
        private static bool IsPathUriSchemeFileBased(string path)
        {
            bool retVal = false;
            string docScheme = GetDocumentScheme(path);

            if (!string.IsNullOrEmpty(docScheme))
            {
                retVal = docScheme.Equals(Workspace.FileScheme, StringComparison.OrdinalIgnoreCase);
            }
            return retVal;
        }

        private static string GetDocumentScheme(string uri)
        {
            string docScheme = null;
            var schemaMatch = Regex.Match(uri, SchemeExtractionPattern);
            if (schemaMatch != null && schemaMatch.Success)
            {
                docScheme = schemaMatch.Groups[1].Value;
            }
            return docScheme;
        }

        private bool IsUriSchemeSupported(string path)
        {
            bool retVal = false;
            var docScheme = GetDocumentScheme(path);
            if (!string.IsNullOrEmpty(docScheme))
            {
                retVal = SupportedUriSchemes.Contains(docScheme);
            }
            return retVal;
        }

        public void Dispose()
        {
        }

    }
}
