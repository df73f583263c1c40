namespace Oracle.Tools.Shared.DescribeCommand
{
    /// <summary>
    /// The output of a DESCRIBE: the object's description as HTML and/or text, or a message in their place
    /// </summary>
    public class DescribeResult
    {
        /// <summary>
        /// Fixed at construction; decides which property GetResult returns.
        /// </summary>
        private readonly DescribeOutput m_output;

        /// <summary>
        /// A result in the given output format
        /// </summary>
        public DescribeResult(DescribeOutput output)
        {
            m_output = output;
        }

        /// <summary>
        /// The description as HTML
        /// </summary>
        public string HTMLFormat { get; set; }

        /// <summary>
        /// The description as text
        /// </summary>
        public string TextFormat { get; set; }

        /// <summary>
        /// Sets a message (an error or a notice) as the result in every format
        /// </summary>
        public void SetMessage(string message)
        {
            // Writing both keeps the message visible whatever format GetResult picks.
            HTMLFormat = message;
            TextFormat = message;
        }

        /// <summary>
        /// The description in the output format asked for: text for TEXT and NONE, HTML for HTML and BOTH
        /// </summary>
        public string GetResult()
        {
            return m_output == DescribeOutput.HTML || m_output == DescribeOutput.BOTH ? HTMLFormat : TextFormat;
        }

        /// <summary>
        /// The description as the output shows it
        /// </summary>
        public override string ToString()
        {
            // A format that was never filled is null; this turns it into an empty string.
            return GetResult() ?? string.Empty;
        }
    }
}
