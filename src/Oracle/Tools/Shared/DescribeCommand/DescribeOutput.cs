/*
 * Four describe output choices: none, HTML, text, or both.
 */
namespace Oracle.Tools.Shared.DescribeCommand
{ 
     public enum DescribeOutput
    {
        NONE,
        HTML,
        TEXT,
        BOTH
    }
}
