using System.Collections.Generic;
using Oracle.Tools.Shared.Intellisense;
using ZalraNia.Contract;

namespace ZalraNia.Services.LanguageService.Contracts
{
    /// <summary>
    /// Parameters of intellisense/schemaList: the schemas of the connected database
    /// </summary>
    public class IntelliSenseSchemaListEventParams
    {
        /// <summary>
        /// The script whose connection the list was read from, so the client files the data under
        /// that script.
        /// </summary>
        public string OwnerUri { get; set; }

        public string Schema { get; set; }

        public List<string> SchemaList { get; set; }
    }

    /// <summary>
    /// intellisense/schemaList event
    /// </summary>
    public class IntelliSenseSchemaList
    {
        /// <summary>
        /// The client matches events by this name, so it must stay exactly as written.
        /// </summary>
        public static readonly EventStronglyTyped<IntelliSenseSchemaListEventParams> Event =
            EventStronglyTyped<IntelliSenseSchemaListEventParams>.GetInstance("intellisense/schemaList");
    }

    /// <summary>
    /// Parameters of intellisense/allObjects: a batch of the tables, views, sequences, procedures, functions, packages
    /// and synonyms of a schema
    /// </summary>
    public class IntelliSenseAllObjectsDataEventParams
    {
        public string OwnerUri { get; set; }

        public string Schema { get; set; }

        /// <summary>
        /// One batch of a schema's objects; more batches may follow before intellisense/ready for
        /// the same script.
        /// </summary>
        public List<AllObjectsData> ObjectList { get; set; }
    }

    /// <summary>
    /// intellisense/allObjects event
    /// </summary>
    public class IntelliSenseAllObjectsData
    {
        public static readonly EventStronglyTyped<IntelliSenseAllObjectsDataEventParams> Event =
            EventStronglyTyped<IntelliSenseAllObjectsDataEventParams>.GetInstance("intellisense/allObjects");
    }

    /// <summary>
    /// Parameters of intellisense/columns: a batch of the columns of the connected user's tables and views
    /// (ConnUser true) or of the other schemas' ones
    /// </summary>
    public class IntelliSenseColumnsDataEventParams
    {
        public string OwnerUri { get; set; }

        public string Schema { get; set; }

        /// <summary>
        /// Tells the connected user's columns apart from other schemas', since names without a
        /// schema are looked up in the connected user's schema.
        /// </summary>
        public bool ConnUser { get; set; }

        /// <summary>
        /// One batch; a schema's columns may come in several events.
        /// </summary>
        public List<AllColumnData> ColumnList { get; set; }
    }

    /// <summary>
    /// intellisense/columns event
    /// </summary>
    public class IntelliSenseColumnsData
    {
        public static readonly EventStronglyTyped<IntelliSenseColumnsDataEventParams> Event =
            EventStronglyTyped<IntelliSenseColumnsDataEventParams>.GetInstance("intellisense/columns");
    }

    /// <summary>
    /// Parameters of intellisense/publicSynonyms: a batch of the public synonyms with the objects they stand for
    /// </summary>
    public class IntelliSensePublicSynonymsDataEventParams
    {
        public string OwnerUri { get; set; }

        public string Schema { get; set; }

        /// <summary>
        /// One batch; each item pairs a public synonym with the object it stands for.
        /// </summary>
        public List<SynonymData> PublicSynonymList { get; set; }
    }

    /// <summary>
    /// intellisense/publicSynonyms event
    /// </summary>
    public class IntelliSensePublicSynonymsData
    {
        public static readonly EventStronglyTyped<IntelliSensePublicSynonymsDataEventParams> Event =
            EventStronglyTyped<IntelliSensePublicSynonymsDataEventParams>.GetInstance("intellisense/publicSynonyms");
    }

    /// <summary>
    /// Parameters of intellisense/ready
    /// </summary>
    public class IntellisenseReadyParameters
    {
        /// <summary>
        /// URI of the script whose metadata has been sent
        /// </summary>
        public string Uri { get; set; }
    }

    /// <summary>
    /// intellisense/ready event: all the metadata of a connection has been sent
    /// </summary>
    public class IntelliSenseReadyEvent
    {
        /// <summary>
        /// Sent after the last batch, so the client can treat the metadata of that script as
        /// complete.
        /// </summary>
        public static readonly EventStronglyTyped<IntellisenseReadyParameters> Event =
            EventStronglyTyped<IntellisenseReadyParameters>.GetInstance("intellisense/ready");
    }
}
