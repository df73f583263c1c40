/*
 * Plain data holders for IntelliSense: a request naming the objects to fetch, records for methods
 * and their parameters, synonyms, objects and columns, completion items that nest sub-objects and
 * carry method argument lists, grouped sub-object names, and a request describing what to fetch.
 * Only the constructors hold any logic, and they just set starting values so callers find lists
 * and strings ready rather than null.
 */
using Oracle.Management.Omo;
using SchemaObjectType = Oracle.Management.Omo.SchemaObjectType;

namespace Oracle.Tools.Shared.Intellisense
{
    public class FetchMultipleObjectsRequestParameter
    {
        public string URI;
        public Oracle.Management.Omo.SchemaObjectType ObjectType { get; set; }
        public string Schema;
        public string ParentObject { get; set; }
        public System.Collections.Generic.List<string> ObjectNameList;
        /// <summary>
        /// Every string and the name list start empty rather than null, and ObjectType starts as
        /// Invalid until a caller sets a real type.
        /// </summary>
        public FetchMultipleObjectsRequestParameter()
        {
            this.URI = string.Empty;
            this.ObjectType = SchemaObjectType.Invalid;
            this.Schema = string.Empty;
            this.ObjectNameList = new System.Collections.Generic.List<string>();
            this.ParentObject = string.Empty;
        }
    }

    public class OracleMethodMetaData
    {
        public string Name { get; set; }
        public OracleParameterMetaData[] Parameters;
        public bool IsProcedure { get; set; }
    }

    public class OracleParameterMetaData
    {
        public string Name { get; set; }
        public string Type { get; set; }
        public string Direction { get; set; }
    }

    public class OracleParameter
    {
        public string Name { get; set; }
        public string DataType { get; set; }
        public string Direction { get; set; }
    }

    public class SynonymData
    {
        public string Name { get; set; }
        public string TableOwner { get; set; }
        public string TableName { get; set; }
        public bool QuoteNeeded { get; set; }
    }

    public class AllObjectsData
    {
        public string Name { get; set; }
        public string Owner { get; set; }
        public SchemaObjectType Type { get; set; }
        public bool QuoteNeeded { get; set; }
    }

    public class AllColumnData
    {
        public string Name { get; set; }
        public string Owner { get; set; }
        public string TableName { get; set; }
        public bool QuoteNeeded { get; set; }
    }

    public class CompletionItem
    {
        public string Owner { get; set; }
        public string ParentName { get; set; }
        public SchemaObjectType ObjectType { get; set; }
        /// <summary>
        /// The constructor does not set SubObjects, so it stays null until assigned and readers
        /// must check it before walking nested items.
        /// </summary>
        public System.Collections.Generic.List<CompletionItem> SubObjects { get; set; }
        /// <summary>
        /// Argument lists are keyed by a decimal value; the constructor leaves the dictionary null,
        /// so a completion item without arguments has no dictionary at all.
        /// </summary>
        public System.Collections.Generic.Dictionary<decimal, System.Collections.Generic.List<OracleParameter>> MethodArgumentList;
        public string Name { get; set; }
        public bool QuoteNeeded { get; set; }

        public CompletionItem()
        {
            this.MethodArgumentList = null;
            this.QuoteNeeded = false;
        }
    }

    public class SynonymCompletionItem
    {
        public string Name { get; set; }
        public System.Collections.Generic.List<string> SubObjects { get; set; }
        public SchemaObjectType subObjectType { get; set; }
        public string Owner { get; set; }
    }

    public class OracleSubObjectInfo
    {
        public SchemaObjectType ObjectType { get; set; }
        public System.Collections.Generic.List<string> ObjectList { get; set; }
        /// <summary>
        /// ObjectList starts as an empty list, so callers can add names at once without creating
        /// it.
        /// </summary>
        public OracleSubObjectInfo()
        {
            ObjectList = new System.Collections.Generic.List<string>();
        }
    }

}

namespace Oracle.Tools.Shared.Intellisense
{
    /// <summary>
    /// There is no constructor here, so Schema starts null, ConnectedUser false and DataToFetch at
    /// its type's default value.
    /// </summary>
    public class IntelliSenseRequest
    {
        public string Schema { get; set; }
        public bool ConnectedUser { get; set; }
        public DataToFetch DataToFetch { get; set; }

    }
}
