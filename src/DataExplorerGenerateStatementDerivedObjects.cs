/// <summary>
/// Tags a generate-statement message as data (0) or an error (1).
/// </summary>
public enum DataExplorerGenerateStatementMessageType
{
    Data = 0,
    Error = 1,
}

public enum DataExplorerGenerateStatementType
{
    Insert = 0,
    Select = 1,
    Delete = 2,
}
