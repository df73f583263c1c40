/// <summary>
/// Tags a describe-object message as carrying data (0) or an error (1).
/// </summary>
public enum DataExplorerDescribeObjectMessageType
{
    Data = 0,
    Error = 1,
}
