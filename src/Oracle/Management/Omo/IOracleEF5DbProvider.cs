namespace Oracle.Management.Omo
{
    /// <summary>
    /// Marks a DbProvider as usable by the Entity Framework tooling. It declares no members:
    /// the tooling reaches the provider through the members of DbProvider.
    /// </summary>
    public interface IOracleEF5DbProvider
    {
    }
}
