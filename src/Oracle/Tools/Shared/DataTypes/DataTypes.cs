/*
 * Declares a parameterless callback for object alterations and a public TypeInfo enum whose
 * members match, in the same order, the internal DataModel TypeInfo.
 */
namespace Oracle.Tools.Shared.DataTypes
{
    internal delegate void ObjectAltered();

    public enum TypeInfo
    {
        Character,
        Numeric,
        Date,
        Long,
        Lob,
        Rowid,
        Composite,
        Reference,
        Boolean,
        XML,
        Special,
        Binary,
        NotExists,
        System,
        NationalCharacter
    }
}
