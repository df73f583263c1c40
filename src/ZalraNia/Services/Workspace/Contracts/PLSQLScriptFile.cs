using System;
using System.Collections.Generic;
using System.Linq;
using ZalraNia.Infrastructure;
using ZalraNia.Localization;
using ZalraNia.Utilities;

namespace ZalraNia.Services.Workspace.Contracts
{
    /// <summary>
    /// Represents an in-memory PL/SQL script file and the edits applied to it.
    /// </summary>
    public class PLSQLScriptFile
    {
        /// <summary>
        /// Holds the unique identifier (URI) of the script file
        /// </summary>
        internal string FileUri { get; private set; }

        /// <summary>
        /// Lower-cased, so paths that differ only in letter case give the same Id. Throws if
        /// FilePhysicalPath is null.
        /// </summary>
        internal string Id => FilePhysicalPath.ToLower();

        /// <summary>
        /// Gets the path of the local file that contains the script contents
        /// the path is user/client based path so that server can access the file
        /// </summary>
        internal string FilePhysicalPath { get; private set; }

        /// <summary>
        /// Gets a boolean indicating if the script file is in memory file.
        /// </summary>
        public bool IsInMemory { get; private set; }

        /// <summary>
        /// Get full document text
        /// </summary>
        public virtual string Contents
        {
            get
            {
                // Lines are always rejoined with a single \n, whatever line ending was split on
                // when the content was loaded.
                return string.Join("\n", FileLines);
            }
        }

        internal const char newLineOnly = '\n';
        internal const char carriageReturn = '\r';
        internal const string NewLineChars = "\n";

        /// <summary>
        /// Get full file content as lines (array of strings)
        /// </summary>
        internal IList<string> FileLines { get; private set; }

        /// <summary>
        /// Gets the array of indices at which each line begins
        /// </summary>
        internal List<int> LineStarts { get; private set; }

        /// <summary>
        /// ctor of workspace script file
        /// </summary>
        public PLSQLScriptFile(string physicalFilePath, string uniqueFileIdentifier, string fileContent, bool isNonFileUriScheme)
        {
            FilePhysicalPath = physicalFilePath;
            FileUri = uniqueFileIdentifier;
            SetUpFileContentAsLines(fileContent);
            IsInMemory = isNonFileUriScheme;
        }

        /// <summary>
        /// Takes a one-based line number, so 1 returns FileLines[0]. The number is checked against
        /// 1..FileLines.Count.
        /// </summary>
        public string GetLine(int lineNumber)
        {
            // NOTE: the values sent from editor service are 1 based and need to be converted to 0 based (i.e. 34,5 --> becomes 33,5)
            Validator.ChkValueInRange(nameof(lineNumber), lineNumber, 1, FileLines.Count);
            return FileLines[lineNumber - 1];
        }

        public string GetFileContentBetweenRange(FileRangeStartAtOne range)
        {
            // Joined with \n, the same way as Contents.
            return string.Join("\n", GetFileLinesInRange(range));
        }

        /// <summary>
        /// The range is one-based and the end character is exclusive. For example, on line
        /// "abcdefg", (2,3) to (2,6) gives "cde". Lines between the start and end lines are
        /// returned whole.
        /// </summary>
        public virtual List<string> GetFileLinesInRange(FileRangeStartAtOne bufferRange)
        {
            Logger.Log("Get text between a range of start and end position");
            // NOTE: include validation of index value here and raise argument exception
            ValidatePosition(bufferRange.Start.Line, bufferRange.Start.Character);
            ValidatePosition(bufferRange.End.Line, bufferRange.End.Character);
            // Converts a one-based column to the zero-based index that Substring expects.
            const int firstOffset = 1;
            
            var lineList = new List<string>();
            int start_line = bufferRange.Start.Line;
            int end_line = bufferRange.End.Line;
            for (int line = start_line; line <= end_line; line++)
            {
                string text = FileLines[line - 1];
                int start_column = 1;
                if (line == start_line)
                {
                    start_column = bufferRange.Start.Character;
                }
                // Length + 1 is one past the last character, so a line that does not end the range
                // keeps its full tail.
                int end_column = text.Length + 1;
                if (line == end_line)
                {
                    end_column = bufferRange.End.Character;
                }
                text = text.Substring(start_column - firstOffset, end_column - start_column);
                lineList.Add(text);
            }
            Logger.Log("Extracted file content between a range of start and end position");

            return lineList;
        }

        /// <summary>
        /// Replaces the text between the one-based start and end positions with InsertString. The
        /// end character is exclusive.
        /// </summary>
        public void ApplyChange(FileTextChangeRepresentation contentChange)
        {
            Logger.Log("Applying document changes from the doc to workspace manager in memory file");
            // Multiple change requests can be received that we need to process
            // All requests are 1 based
            // NOTE: include validation of index value here and raise argument exception
            ValidatePosition(contentChange.StartLine, contentChange.StartCharacter);
            ValidatePosition(contentChange.EndLine, contentChange.EndCharacter);
            // The text kept before StartCharacter on the start line. It is read before any line is
            // removed, because removal shifts the indices.
            string firstStringChange = FileLines[contentChange.StartLine - 1].Substring(0, contentChange.StartCharacter - 1);
            // The text kept from EndCharacter to the end of the end line. For example, line
            // "abcdef" with EndCharacter 4 gives "def".
            string lastStringChange = FileLines[contentChange.EndLine - 1].Substring(contentChange.EndCharacter - 1, FileLines[contentChange.EndLine - 1].Length - contentChange.EndCharacter + 1);

            //RemoveChangedLines = EndLine - StartLine
            for (int lineIdx = 0; lineIdx <= contentChange.EndLine - contentChange.StartLine; lineIdx++)
            {
                // Removes EndLine - StartLine + 1 lines, always at the same index, because each
                // removal moves the next line down into that slot.
                FileLines.RemoveAt(contentChange.StartLine - 1);
            }
            
            // An empty InsertString still splits into one empty element. At least one line is
            // therefore reinserted, and it joins the kept prefix and suffix.
            string[] lines = SplitToLines(contentChange.InsertString);
            
            for (int i = 0; i < lines.Length; i++)
            {
                string lineToInsert = lines[i];
                // First line ?
                if (i == 0)
                {
                    // The first inserted line is prefixed with the text kept from the start line.
                    lineToInsert = (firstStringChange ?? string.Empty) + lineToInsert;
                }
                // Last line ?
                if (i == lines.Length - 1)
                {
                    // For a single-line insert, the prefix and suffix land on the same line. For
                    // example, "abcdef" with (1,3)-(1,5) replaced by "XY" gives "abXYef".
                    lineToInsert = lineToInsert + (lastStringChange ?? string.Empty);
                }
                FileLines.Insert((contentChange.StartLine - 1) + i, lineToInsert);
            }

            Logger.Log("Done Applying document changes from the doc to workspace manager in memory file");
        }

        /// <summary>
        /// Splits on both Environment.NewLine and \n. Where NewLine is "\r\n", both CRLF and bare
        /// LF end a line.
        /// </summary>
        private string[] SplitToLines(string text, StringSplitOptions options = StringSplitOptions.None) => 
            text.Split(new[] { Environment.NewLine, "\n" }, options);

        private void SetUpFileContentAsLines(string content)
        {
            FileLines = SplitToLines(content).ToList();
        }

        /// <summary>
        /// Records the offset at which each line starts in Contents, counting one character for
        /// each \n joiner. For example, lines "ab" and "c" give 0 and 3.
        /// </summary>
        internal void UpdateLineStarts()
        {
            LineStarts = new List<int>();
            int pos = 0;
            foreach (string line in FileLines)
            {
                LineStarts.Add(pos);
                pos += line.Length + 1;
            }
        }
        
        /// <summary>
        /// Maps a character offset to a zero-based line index. LineStarts is built here only when
        /// it is null.
        /// </summary>
        internal int GetLineNumber(int pos)
        {
            if (LineStarts == null)
            {
                UpdateLineStarts();
            }
            int index = LineStarts.BinarySearch(pos);
            if (index < 0)
            {
                return ~index - 1;
            }
            return index;
        }

        /// <summary>
        /// Positions are one-based. A character may sit one past the last character of the line.
        /// </summary>
        private void ValidatePosition(int lineInFile, int characterInLine)
        {
            Logger.Log("Validating a position inside a file");
            if (lineInFile < 1 || lineInFile > (FileLines.Count + 1))
            {
                throw new ArgumentOutOfRangeException(nameof(lineInFile), LocalizedResources.PositionLineIsOutOfRange);
            }

            int lengthOfProvidedLine = FileLines[lineInFile - 1].Length;
            // Line "abc" allows characters 1..4, while an empty line allows only 1.
            int maxValueOfCharInLine = lengthOfProvidedLine > 0 ? lengthOfProvidedLine + 1 : 1;
            if (characterInLine < 1 || characterInLine > maxValueOfCharInLine)
            {
                throw new ArgumentOutOfRangeException(nameof(characterInLine), string.Format(LocalizedResources.PositionCOlumnIsOutOfRange, lineInFile));
            }
            Logger.Log("Done validating a position inside a file");
        }
    }
}
