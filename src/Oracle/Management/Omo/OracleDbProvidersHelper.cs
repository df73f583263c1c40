namespace Oracle.Management.Omo
{
    //this enum defines the type of dac dll
    public enum OracleDBProviderType
    {
        /// <summary>
        /// Listed first, so it is the default (0) of an unset value.
        /// </summary>
        None,
        Managed,
        ManagedCore,
        Unmanaged
    }   
}
