namespace Oracle.Management.Omo
{
  /// <summary>
  /// Summary description for DatabaseObject.
  /// </summary>
  public class DatabaseObject
  {
    /// <summary>
    /// The name of the object's schema owner
    /// </summary>
    public string Schema
    {
      get;
      set;
    }

    /// <summary>
    /// The object's name
    /// </summary>
    public string Name
    {
      get;
      set;
    }

    /// <summary>
    /// Leaves Schema and Name null; nothing here requires either to be set.
    /// </summary>
    public DatabaseObject()
    {
    }
  }
}
