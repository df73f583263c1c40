using System.Diagnostics;

namespace ZalraNia.Services.Workspace.Contracts
{
    [DebuggerDisplay("Position = {Line}:{Character}")]
    public abstract class PositionBase
    {
        // NOTE: Line and column are uint in the protocol but that is not CLS-compliant
        // From the protocol documentation:
        // Line position in a document (line start at 0).
        // If a line number is greater than the number of lines in a document, it defaults back to the number of lines in the document.
        // If a line number is negative, it defaults to 0.
        //
        // Character offset on a line in a document (first character is at position 0).
        // The resulting position is the one that's closest to the target position horizontally and vertically. If the target position is within an existing character, the resulting position will be positioned at the beginning of the character. If the target character offset is greater than the line length, the position will be set at the end of the line (before the line break). If the target character offset is negative, it defaults to 0.
        // NOTE: We could use uint as they are but it restricts us to line length 0-2^32 and adds casts everywhere.
        /// <summary>
        /// Line position in a document (line start at 0).
        /// If a line number is greater than the number of lines in a document, it defaults back to the number of lines in the document.a
        /// If a line number is negative, it defaults to 0.
        /// </summary>
        public int Line { get; set; }

        /// <summary>
        /// Character offset on a line in a document (first character is at position 0).
        /// The resulting position is the one that's closest to the target position horizontally and vertically. If the target position is within an existing character, the resulting position will be positioned at the beginning of the character. If the target character offset is greater than the line length, the position will be set at the end of the line (before the line break). If the target character offset is negative, it defaults to 0.
        /// </summary>
        public int Character { get; set; }


        public override bool Equals(object obj)
        {
            // The concrete type is not compared, so a zero-based and a one-based position holding
            // the same numbers are equal.
            if (obj == null || !(obj is PositionBase))
            {
                return false;
            }
            var other = (PositionBase)obj;
            return Line == other.Line && Character == other.Character;
        }

        /// <summary>
        /// Uses the same two fields as Equals, so equal positions hash alike.
        /// </summary>
        public override int GetHashCode() => System.HashCode.Combine(Line, Character);

        // greater than, ignores null values given the implied null start or end value depending on what ordering (desc/asc) we want
        // return true if first > second
        public static bool GreaterThan(PositionBase first, PositionBase second)
        {
            // A null first is never greater, and any non-null first is greater than a null second.
            if (first == null)
            {
                return false;
            }

            // first is not null, second is null
            if (second == null)
            {
                return true;
            }

            // The line decides first, and the character only breaks ties on the same line. Equal
            // positions give false.
            if (first.Line > second.Line)
            {
                return true;
            }

            if (first.Line == second.Line && first.Character > second.Character)
            {
                return true;
            }

            return false;
        }

        public static bool LessThan(PositionBase first, PositionBase second)
        {
            if (first == null)
            {
                // The arguments are swapped into GreaterThan. A null first gives false, and a null
                // second also gives false there.
                return false;
            }
            return PositionBase.GreaterThan(second, first);
        }
    }

    /// <summary>
    /// Data container for a location in a text file
    /// </summary>
    [DebuggerDisplay("TextPosition = {Line}:{Column}")]
    public class TextPositionStartAtZero : PositionBase
    {
        public TextPositionStartAtZero(int line, int column)
        {
            Line = line;
            Character = column;
        }

        public TextPositionStartAtZero()
        {
            // The parameterless constructor gives -1,-1, the same values as None.
            Line = -1;
            Character = -1;
        }

        /// <summary>
        /// A positon that indicates when the value is unset or no value is applicable.
        /// </summary>
        public static readonly TextPositionStartAtZero None = new TextPositionStartAtZero(-1, -1);
    }

    /// <summary>
    /// Data container for a location in a file
    /// </summary>
    [DebuggerDisplay("FileBufferPosition = {Line}:{Column}")]
    public class FilePositionStartAtOne : PositionBase
    {
        public FilePositionStartAtOne(int line, int column)
        {
            Line = line;
            Character = column;
        }

        /// <summary>
        /// A positon that indicates when the value is unset or no value is applicable.
        /// </summary>
        public static readonly FilePositionStartAtOne None = new FilePositionStartAtOne(-1, -1);
    }
}
