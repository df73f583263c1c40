/*
 * Defines the stack parser's token kinds, parameter directions and statement kinds, all with
 * explicit numeric values.
 */
namespace Oracle.Tools.Shared.Stackparser {
  public enum Token {
    COMMENT = 0,
    LINE_COMMENT = 1,
    QUOTED_STRING = 2,
    DQUOTED_STRING = 3,
    WS = 4,
    DIGITS = 5,
    OPERATION = 6,
    IDENTIFIER = 7,
    AUXILIARY = 8,
    PRE = 9
  }
  public enum Direction {
    None = 0,
    IN = 1,
    OUT = 2,
    IN_OUT = 3
  }
  public enum QueryType {
    Select = 0,
    Insert = 1,
    Update = 2,
    Delete = 3,
    At = 4,
    PlsqlBlock = 5,
    AnonymousPlSqlBlock = 6,
    Comment = 7,
    Desc = 8,
    Other = 9,
    RunCodeObject = 10,
    ShowData = 11,
    SQLPlus = 12,
    Alter = 13,
    Create = 14,
    UNKNOWN = 15,
    /// <summary>
    /// OTHERS reuses Other's value 9, so both names are the same enum value and compare equal.
    /// </summary>
    OTHERS = Other,
    BEGIN = 16,
    Query = 17,
    RefCursor = 18,
    Select_For_Update = 19,
    Dml_Returning = 20,
    Begin_Declare = 21,
    With = 22,
    NonQuery = 23
  }
}
