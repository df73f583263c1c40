using System;
using System.Collections.Generic;

namespace Oracle.Tools.Shared.DataModel
{
    /// <summary>
    /// Enumerates the memory sizes.
    /// </summary>
    public enum MemoryUnit
    {
        /// <summary>
        /// Kilo bytes
        /// </summary>
        KiloBytes,
        /// <summary>
        /// Mega bytes
        /// </summary>
        MegaBytes,
        /// <summary>
        /// Simply bytes
        /// </summary>
        Bytes
    }
    /// <summary>
    /// This enumerates the AUTHID options.
    /// </summary>
    public enum AuthID
    {
        CurrentUser,
        Definer
    }
    /// <summary>
    /// This enumerates the utility package options.
    /// </summary>
    public enum PackageOption
    {
        /// <summary>
        /// Drop options - both spec and body
        /// </summary>
        Package,
        /// <summary>
        /// Drop options - body
        /// </summary>
        Body,
        /// <summary>
        /// Drop options - specification
        /// </summary>
        Specification
    }
    /// <summary>
    /// This enumerates the DataBase types.
    /// </summary>
    public enum DataBaseType
    {
        /// <summary>
        /// VARCHAR2 is 0 and UNDEFINED is the last member, 42, so default(DataBaseType) is
        /// VARCHAR2, not UNDEFINED. Multiword type names use underscores where SQL has spaces, so
        /// ToString() does not give the SQL spelling.
        /// </summary>
        VARCHAR2,
        NVARCHAR2,
        CHAR,
        NCHAR,
        NUMBER,
        BINARY_FLOAT,
        BINARY_DOUBLE,
        LONG,
        RAW,
        LONG_RAW,
        DATE,
        TIMESTAMP,
        TIMESTAMP_WITH_TIME_ZONE,
        TIMESTAMP_WITH_LOCAL_TIME_ZONE,
        INTERVAL_YEAR_TO_MONTH,
        INTERVAL_DAY_TO_SECOND,
        ROWID,
        UROWID,
        MLSLABEL,
        CLOB,
        NCLOB,
        BLOB,
        BFILE,
        CHARACTER,
        CHARACTER_VARYING,
        CHAR_VARYING,
        NATIONAL_CHARACTER,
        NATIONAL_CHAR,
        NATIONAL_CHARACTER_VARYING,
        NATIONAL_CHAR_VARYING,
        NCHAR_VARYING,
        NUMERIC,
        DECIMAL,
        INTEGER,
        INT,
        SMALLINT,
        FLOAT,
        DOUBLE_PRECISION,
        REAL,
        XMLTYPE,
        USERDEFINEDTYPE,
        REF,
        UNDEFINED
    }
    /// <summary>
    /// Enumerates the PSQL Base object types
    /// </summary>
    public enum SchemaObjectType
    {
        /// <summary>
        /// Undefined is set to -1, so StoredProcedure is 0 and is what default(SchemaObjectType)
        /// and an unset field hold. Only an explicit assignment yields Undefined.
        /// </summary>
        Undefined = -1,
        StoredProcedure, Function, Table, View, Package,
        PackageBody, Sequence, Synonym, JavaClass, ObjectType,
        ObjectTypeBody, CollectionType, XmlSchema, DatabaseLink, Queue,
        QueueTable, Transformation, Trigger, Assembly, ADDMTask,
        SQLTuningAdvisorTask, MaterializedView, RelationalTable, XMLTable,
        ObjectTable, RelationalView, XMLView, ObjectView, JavaSource,
        JavaResource, DatabaseTrigger, TableTrigger, ViewTrigger, SchemaTrigger,
        TableConstraint, TableIndex
    }
    /// <summary>
    /// Enumerates the advisor recommendation actions.
    /// </summary>
    public enum ActionCode
    {
        /// <summary>
        /// Undefined is 0 and is the default value. Every other member is numbered by position, so
        /// new actions belong at the end to keep existing values stable.
        /// </summary>
        Undefined,
        RunSQLTuningAdvisor,
        CreateIndex,
        CreateMaterializedView,
        CreateMaterializedViewLog,
        NeverCreateIndex,
        NeverCreateMaterializedView,
        NeverCreateMaterializedViewLog,
        NeverDropIndex,
        NeverDropMaterializedView,
        NeverModifyIndex,
        SetIndexMaximumCount,
        SetIndexSchema,
        SetIndexTablespace,
        SetMaterializedViewSchema,
        SetMaterializedViewTablespace,
        SetStorageSize,
        DropIndex,
        DropMaterializedView,
        DropMaterializedViewLog,
        RetainIndex,
        RetainMaterializedView,
        RetainMaterializedViewLog,
        CreateSubMaterializedView,
        DropSubMaterializedView,
        CreateRewriteEquivalence,
        DropRewriteEquivalence,
        AlterMaterializedViewLog,
        GatherTableStatistics,
        GatherIndexStatistics,
        SetUndoRetention,
        SetUndoTablespaceSize,
        AcceptSQLProfile,
        RewriteQuery,
        RunSegmentAdvisor,
        AlterParameter,
        ShrinkSize,
        ReorgObject,
        PartitionTable,
        PartitionIndex,
        PartitionMaterializedView,
        AcceptSQLPatch,
    }
    /// <summary>
    /// Same members in the same order as the public TypeInfo in Oracle.Tools.Shared.DataTypes, but
    /// this is a distinct internal type. A cast between the two maps by position, so both lists
    /// must change together.
    /// </summary>
    internal enum TypeInfo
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
    public enum FindingType
    {
        /// <summary>
        /// Unknown is 0, so an unset finding reads as Unknown.
        /// </summary>
        Unknown,
        Problem,
        Symptom,
        Error,
        Information
    }
    /// <summary>
    /// Enumaretes the DatabaseObject types.
    /// </summary>
    public enum TypeOfDatabaseObject
    {
        /// <summary>
        /// Undefined is -1, so ADDMTask takes 0 and is the default value of this enum. Members
        /// after it are numbered by position, so inserting a member shifts every later value.
        /// </summary>
        Undefined = -1,
        ADDMTask,
        AdvisorTaskAction,
        AdvisorTaskExecution,
        AdvisorTaskFinding,
        AdvisorTaskParameter,
        AdvisorTaskRec,
        Assembly,
        AWRSnapshot,
        Column,
        CollectionType,
        Connection,
        CheckConstraint,
        DatabaseLink,
        ForeignKeyConstraint,
        Index,
        IndexedColumn,
        Function,
        Procedure,
        JavaClass,
        MaterializedView,
        ObjectAttribute,
        ObjectMethod,
        ObjectType,
        ObjectTypeBody,
        ObjectTable,
        ObjectView,
        Package,
        PackageBody,
        PackageMethod,
        Parameter,
        PluggableDB,
        PrimaryKeyConstraint,
        Profile,
        Queue,
        QueueTable,
        Propagation,
        Subscriber,
        Transformation,
        RefConstraint,
        RelationalTable,
        RelationalView,
        Role,
        Schema,
        Sequence, SQLStatement, SQLTuningAdvisorTask, Synonym, Table,
        TableSpace, Trigger, UniqueConstraint,
        User,
        View,
        XmlSchema,
        XmlTable,
        XmlView
    }
    /// <summary>
    /// Enumerates the connection types.
    /// </summary>
    public enum ConnectionType
    {
        /// <summary>
        /// Numbering starts at 1, so default(ConnectionType) is 0 and matches neither member. An
        /// uninitialised value reads as undefined rather than as DataAccess.
        /// </summary>
        DataAccess=1,
        ManagedDataAccess
    }
    /// <summary>
    /// Trigger based on options.
    /// </summary>
    internal enum TriggerBasedOn
    {
        /// <summary>
        /// DML
        /// </summary>
        DML,
        /// <summary>
        /// DDL or EVENTS
        /// </summary>
        DDLOrEvent
    }
    /// <summary>
    /// Enumerates the supported DDEX object types.
    /// </summary>
    public enum OracleDDEXObjectTypes
    {
        /// <summary>
        /// Values are implicit and positional, so OraDDEX_Database is 0. Adding or removing a
        /// member in the middle renumbers every member after it.
        /// </summary>
        OraDDEX_Database,
        OraDDEX_Connection,
        OraDDEX_User,
        OraDDEX_Role,
        OraDDEX_Schema,
        OraDDEX_Table,
        OraDDEX_RelationalTable,
        OraDDEX_XMLTable,
        OraDDEX_ObjectTable,
        OraDDEX_View,
        OraDDEX_RelationalView,
        OraDDEX_XMLView,
        OraDDEX_ObjectView,
        OraDDEX_Procedure,
        OraDDEX_PackageProcedure,
        OraDDEX_Function,
        OraDDEX_PackageFunction,
        OraDDEX_StoredProcedureParameter,
        OraDDEX_FunctionParameter,
        OraDDEX_PackageStoredProcedureParameter,
        OraDDEX_Package,
        OraDDEX_PackageBody,
        OraDDEX_TableColumn,
        OraDDEX_ViewColumn,
        OraDDEX_IndexColumn,
        OraDDEX_TriggerColumn,
        OraDDEX_TableTriggerMain,
        OraDDEX_ViewTriggerMain,
        OraDDEX_DatabaseTriggerMain,
        OraDDEX_SchemaTriggerMain,
        OraDDEX_Constraint,
        OraDDEX_Synonym,
        OraDDEX_Sequence,
        OraDDEX_XMLSchema,
        OraDDEX_Assembly,
        OraDDEX_JavaClass,
        OraDDEX_UserDataType,
        OraDDEX_UDTAttribute,
        OraDDEX_UDTMethod,
        OraDDEX_UDTMethodParameter,
        OraDDEX_UDTMethodResult,
        OraDDEX_PackageMethod,
        OraDDEX_UDTTypeBody,
        OraDDEX_Queue,
        OraDDEX_QueueTable,
        OraDDEX_QueuePropagation,
        OraDDEX_QueueSubscriber,
        OraDDEX_ADDMTask,
        OraDDEX_SQLTuningAdvisorTask,
        OraDDEX_AdvisorTaskExecution,
        OraDDEX_AWRSnapshot,
        OraDDEX_StoredProcedureColumn,
        OraDDEX_PackageStoredProcedureColumn,
        OraDDEX_PluggableDB,
        OraDDEX_MaterializedView,
        OraDDEX_RelationalTableIndexColumn,
        OraDDEX_RelationalTableConstraintColumn,
        OraDDEX_RelationalTableIndex,
        OraDDEX_RelationalTableTrigger,
        OraDDEX_RelationalTableConstraint,
        OraDDEX_RelationalTableColumn,
        OraDDEX_XMLTableIndexColumn,
        OraDDEX_XMLTableConstraintColumn,
        OraDDEX_XMLTableIndex,
        OraDDEX_XMLTableTrigger,
        OraDDEX_XMLTableConstraint,
        OraDDEX_XMLTableColumn,
        OraDDEX_ObjectTableIndexColumn,
        OraDDEX_ObjectTableConstraintColumn,
        OraDDEX_ObjectTableIndex,
        OraDDEX_ObjectTableTrigger,
        OraDDEX_ObjectTableConstraint,
        OraDDEX_ObjectTableColumn,
        OraDDEX_RelationalViewTrigger,
        OraDDEX_RelationalViewColumn,
        OraDDEX_XMLViewTrigger,
        OraDDEX_XMLViewColumn,
        OraDDEX_ObjectViewTrigger,
        OraDDEX_ObjectViewColumn,
        OraDDEX_MaterializedViewTrigger,
        OraDDEX_MaterializedViewColumn,
        OraDDEX_IndexMain,
        OraDDEX_PackageBodyPrivateMethod,
        OraDDEX_PackageBodyMethod
    }
    /// <summary>
    /// Enumerates the supported DDEX restriction types.
    /// </summary>
    public enum OracleDDEXRestrictionType
    {
        /// <summary>
        /// Numbered by position from OraDDEXRestriction_OwnerName = 0. Reordering changes the
        /// integer behind each restriction.
        /// </summary>
        OraDDEXRestriction_OwnerName,
        OraDDEXRestriction_ObjectName,
        OraDDEXRestriction_ObjectId,
        OraDDEXRestriction_ParentObjectName,
        OraDDEXRestriction_DefinerObjectName,
        OraDDEXRestriction_DefinerObjectId,
        OraDDEXRestriction_IncludeSchemas,
        OraDDEXRestriction_ExcludeSchemas,
        OraDDEXRestriction_ConstraintType,
        OraDDEXRestriction_StartIndex,
        OraDDEXRestriction_EndIndex,
        OraDDEXRestriction_CategoryFilter,
        OraDDEXRestriction_ObjectOwnerSchema
    }
    /// <summary>
    /// Enumerates the adjust actions
    /// </summary>
    internal enum ObjectNamesListOperation
    {
        /// <summary>
        /// Add an object 
        /// </summary>
        Add,
        Drop,
        Rename,
    }
    /// <summary>
    /// Object states.
    /// </summary>
    internal enum InternalObjectState
    {
        /// <summary>
        /// New state
        /// </summary>
        New,
        /// <summary>
        /// Modified state.
        /// </summary>
        Modified,
        /// <summary>
        /// Dropped state.
        /// </summary>
        Dropped,
        /// <summary>
        /// Database state.
        /// </summary>
        Database
    }
    /// <summary>
    /// Enumerates the StatusForObjectNamesList.
    /// </summary>
    public enum StatusForObjectNamesList
    {
        /// <summary>
        /// Object names list is not fetched.
        /// </summary>
        NotFetched,
        /// <summary>
        /// Object name list has been fetched.
        /// </summary>
        Fetched,
        /// <summary>
        /// There was an exception during the object names fetch.
        /// </summary>
        ExceptionDuringFetch,
        /// <summary>
        /// Fetching is in progress.
        /// </summary>
        Fetching
    }
    /// <summary>
    /// Enumerates the DataToFetch actions.
    /// </summary>
    internal enum DataToFetch
    {
        /// <summary>
        /// Fetching objects
        /// </summary>
        Objects,
        /// <summary>
        /// Fetching objects names only
        /// </summary>
        ObjectNames,
        /// <summary>
        /// Fetching dependencies
        /// </summary>
        Dependencies,
        /// <summary>
        /// Fetching debug flags
        /// </summary>
        DebugFlags
    }
    /// <summary>
    /// Enumerates the GrantRevokeQuery query options.
    /// </summary>
    public enum GrantRevokeQuery
    {
        /// <summary>
        /// Grant statement
        /// </summary>
        Grant,
        /// <summary>
        /// Revoker
        /// </summary>
        Revoke,
        /// <summary>
        /// Grant with admin option
        /// </summary>
        WithGrantableOption
    }
    /// <summary>
    /// Enumerates the access options.
    /// </summary>
    public enum AccessOptions
    {
        Default,
        Owned,
        All
    }
    /// <summary>
    /// Enumerates the buffer pools.
    /// </summary>
    public enum BufferPool
    {
        Default,
        Keep,
        Recycle
    }
    /// <summary>
    /// Enumerates the collection types.
    /// </summary>
    public enum CollType
    {
        Varray,
        NestedTable
    }
    /// <summary>
    /// Enumerates the column types.
    /// </summary>
    public enum ColumnType
    {
        RelationalTable,
        Object,
        NestedTable,
        SpecialType,
        RelationalView
    }
    /// <summary>
    /// Enumerates the connect as options.
    /// </summary>
    public enum ConnectAs
    {
        ConnectedUser,
        CurrentUser,
        FixedUser
    }
    /// <summary>
    /// Enumerates the constraint initial states.
    /// </summary>
    public enum ConstraintInitialState
    {
        Immediate,
        Deferred
    }
    /// <summary>
    /// Enumerates the constraint types.
    /// </summary>
    public enum ConstraintType
    {
        PrimaryKey,
        Ref,
        Unique,
        ForeignKey,
        Check
    }
    /// <summary>
    /// Enumerates the DBA privilege types.
    /// </summary>
    public enum DBAPrivilegeType
    {
        Default,
        SysDBA,
        SysOPER
    }
    /// <summary>
    /// Enumerates the RAC cluster states.
    /// </summary>
    public enum DBRacClusterStatus
    {
        /// <summary>
        /// NotDefined is -1, so NoRacCluster is 0 and is the default value. A status that was never
        /// set looks like "no cluster" unless NotDefined is assigned explicitly.
        /// </summary>
        NotDefined = -1,
        NoRacCluster,
        RacCluster
    }
    /// <summary>
    /// Enumerates the database versions.
    /// </summary>
    public enum DatabaseVersion
    {
        /// <summary>
        /// Values are the major version times ten plus the release, e.g. Ora10gR2 = 102 and Ora11g
        /// = 110. They rise with the version, so ordered comparisons such as version &gt;= Ora10g
        /// follow release order. The default value 0 matches no member.
        /// </summary>
        Ora8i = 80,
        Ora9iR1 = 90,
        Ora9iR2 = 92,
        Ora10g = 100,
        Ora10gR2 = 102,
        Ora11g = 110,
        Ora12g = 120
    }
    /// <summary>
    /// Enumerates the delivery modes.
    /// </summary>
    public enum DeliveryMode
    {
        /// <summary>
        /// Default is -1, so Persistent is 0 and is what default(DeliveryMode) yields. The member
        /// named Default is not the language default.
        /// </summary>
        Default = -1,
        Persistent,
        Buffered,
        PersistentOrBuffered
    }
    /// <summary>
    /// Enumerates the error types.
    /// </summary>
    public enum ErrorType
    {
        Error,
        Warning
    }
    /// <summary>
    /// Enumerates the explain plan types.
    /// </summary>
    public enum ExplainPlanType
    {
        /// <summary>
        /// Starts at 1, so 0 is not a valid plan type and marks an unset value.
        /// </summary>
        Original = 1,
        Adjusted,
        SQLProfile,
        Index
    }
    /// <summary>
    /// Enumerates the extent allocation options.
    /// </summary>
    public enum ExtentAllocation
    {
        System,
        Uniform,
        User
    }
    /// <summary>
    /// Enumerates the extent management options.
    /// </summary>
    public enum ExtentManagement
    {
        Dictionary,
        Local
    }
    /// <summary>
    /// Enumerates the identity column generation types.
    /// </summary>
    public enum GenType
    {
        ALWAYS,
        BYDEFAULT,
        BYDEFAULTONNULL
    }
    /// <summary>
    /// Enumerates the index key types.
    /// </summary>
    public enum IndexKeyType
    {
        /// <summary>
        /// None is the last member, 3, so default(IndexKeyType) is PrimaryKey rather than None.
        /// </summary>
        PrimaryKey,
        UniqueKey,
        ForeignKey,
        None
    }
    /// <summary>
    /// Enumerates the index organized table types.
    /// </summary>
    public enum IndexOrganizedTableType
    {
        None,
        IOT,
        IOTOverflow,
        IOTMapping
    }
    /// <summary>
    /// Enumerates the index types.
    /// </summary>
    public enum IndexType
    {
        Bitmap,
        Cluster,
        Domain,
        FunctionBasedDomain,
        FunctionBasedBitmap,
        FunctionBasedNormal,
        FunctionBasedNormalRev,
        IOT,
        LOB,
        Normal,
        NormalRev
    }
    /// <summary>
    /// Enumerates the length semantics.
    /// </summary>
    public enum LengthSemantics
    {
        Default,
        Byte,
        Char
    }
    /// <summary>
    /// Enumerates the method types.
    /// </summary>
    public enum MethodType
    {
        Procedure,
        Function
    }
    /// <summary>
    /// Enumerates the nested table return options.
    /// </summary>
    public enum NestedReturnAs
    {
        Locator,
        Value
    }
    /// <summary>
    /// Enumerates the OID types.
    /// </summary>
    public enum OIDType
    {
        /// <summary>
        /// SystemGeneratedAndUserDefined is a separate member with value 2, not a bitwise union of
        /// the other two.
        /// </summary>
        UserDefined,
        SystemGenerated,
        SystemGeneratedAndUserDefined
    }
    /// <summary>
    /// Enumerates the object method types.
    /// </summary>
    public enum ObjectMethodType
    {
        Public,
        Constructor,
        Map,
        Order
    }
    /// <summary>
    /// Enumerates the object states.
    /// </summary>
    public enum ObjectState
    {
        NotInDatabase,
        InDatabase
    }
    /// <summary>
    /// Enumerates the foreign key delete actions.
    /// </summary>
    public enum OnForeignKeyDelete
    {
        NoAction,
        Cascade,
        SetNull
    }
    /// <summary>
    /// Enumerates the provider data types.
    /// </summary>
    public enum OraDbType
    {
        /// <summary>
        /// Members carry fixed numbers from 101 to 144, so renaming or reordering them does not
        /// change stored or compared values. 118 is not assigned. default(OraDbType) is 0, which is
        /// outside the range and matches no member.
        /// </summary>
        BFile = 101,
        Blob = 102,
        Byte = 103,
        Char = 104,
        Clob = 105,
        Date = 106,
        Decimal = 107,
        Double = 108,
        Long = 109,
        LongRaw = 110,
        Int16 = 111,
        Int32 = 112,
        Int64 = 113,
        IntervalDS = 114,
        IntervalYM = 115,
        NClob = 116,
        NChar = 117,
        NVarchar2 = 119,
        Raw = 120,
        RefCursor = 121,
        Single = 122,
        TimeStamp = 123,
        TimeStampLTZ = 124,
        TimeStampTZ = 125,
        Varchar2 = 126,
        XmlType = 127,
        BinaryInt = 128,
        Float = 129,
        MlsLabel = 130,
        Object = 131,
        PLSBoolean = 132,
        PLSRecord = 133,
        PLSTable = 134,
        Ref = 135,
        RowID = 136,
        Table = 137,
        Time = 138,
        TimeWithZone = 139,
        Undefined = 140,
        Varray = 141,
        Number = 142,
        URowID = 143,
        Unknown = 144
    }
    /// <summary>
    /// Enumerates the PL/SQL compile options.
    /// </summary>
    public enum PLSQLCompileAsEnum
    {
        Interpreted,
        Native,
        Default
    }
    /// <summary>
    /// Enumerates the PL/SQL optimization levels.
    /// </summary>
    public enum PLSQLOptimizationLevelEnum
    {
        /// <summary>
        /// Zero through Three have the numeric values 0 to 3, equal to the level they name. Default
        /// is 4 and is not a level, so using the numeric value as a level is only valid below
        /// Default.
        /// </summary>
        Zero,
        One,
        Two,
        Three,
        Default
    }
    /// <summary>
    /// Enumerates the PL/SQL scope settings.
    /// </summary>
    public enum PLSQLScopeSettingsEnum
    {
        IncludeAllIdentifiers,
        IncludeNoIdentifier,
        Default
    }
    /// <summary>
    /// Enumerates the PL/SQL warning settings.
    /// </summary>
    public enum PLSQLWarningsEnum
    {
        Enable,
        Disable,
        Error,
        None
    }
    /// <summary>
    /// Enumerates the pluggable database close modes.
    /// </summary>
    public enum PluggableDBCloseMode
    {
        /// <summary>
        /// Starts at 1, so default(PluggableDBCloseMode) matches neither mode.
        /// </summary>
        Immediate = 1,
        Normal
    }
    /// <summary>
    /// Enumerates the pluggable database drop modes.
    /// </summary>
    public enum PluggableDBDropMode
    {
        /// <summary>
        /// Starts at 1, so the default value 0 matches neither drop mode.
        /// </summary>
        IncludingDataFiles = 1,
        KeepDataFiles
    }
    /// <summary>
    /// Enumerates the pluggable database open modes.
    /// </summary>
    public enum PluggableDBOpenMode
    {
        /// <summary>
        /// Unknown is 0 and is the default value of an unset open mode.
        /// </summary>
        Unknown,
        ReadWrite,
        ReadOnly,
        Mounted
    }
    /// <summary>
    /// Enumerates the queue table compatibility options.
    /// </summary>
    public enum QTCompatible
    {
        /// <summary>
        /// Default is -1, so EightZero is 0 and is the language default, not the member named
        /// Default.
        /// </summary>
        Default = -1,
        EightZero,
        EightOne,
        TenZero
    }
    /// <summary>
    /// Enumerates the queue table message grouping options.
    /// </summary>
    public enum QTMessageGrouping
    {
        /// <summary>
        /// Default is -1, so None is 0 and is the value an unset field holds.
        /// </summary>
        Default = -1,
        None,
        Transactional
    }
    /// <summary>
    /// Enumerates the queue table sort lists.
    /// </summary>
    public enum QTSortList
    {
        /// <summary>
        /// Default is -1, so Priority is 0 and is the language default for this enum.
        /// </summary>
        Default = -1,
        Priority,
        EnqueueTime,
        CommitTime,
        PE,
        EP,
        PC
    }
    /// <summary>
    /// Enumerates the queue types.
    /// </summary>
    public enum QType
    {
        /// <summary>
        /// Default is -1, so Normal is 0 and is the language default.
        /// </summary>
        Default = -1,
        Normal,
        Exception
    }
    /// <summary>
    /// Enumerates the query selection decisions.
    /// </summary>
    internal enum QuerySelectionDecision
    {
        DefaultQuery,
        OwnedQuery,
        AllQuery,
        OnlySharedQuery,
        OnlySysQuery,
        SysAndSharedQuery
    }
    /// <summary>
    /// Enumerates the queue payload types.
    /// </summary>
    public enum QueuePayloadType
    {
        XML,
        RAW,
        VARIANT,
        UDT
    }
    /// <summary>
    /// Enumerates the required collections.
    /// </summary>
    public enum RequiredCollection
    {
        /// <summary>
        /// This is not a [Flags] enum, so members cannot be combined with |. All is its own member
        /// with value 3.
        /// </summary>
        Constraint,
        Index,
        Trigger,
        All
    }
    /// <summary>
    /// Enumerates the segment space management options.
    /// </summary>
    public enum SegmentSpaceManagement
    {
        Manual,
        Auto
    }
    /// <summary>
    /// Enumerates the special type storage options.
    /// </summary>
    public enum SpecialTypeStoreAs
    {
        Default,
        Objectrelational,
        CLOB,
        Binary
    }
    /// <summary>
    /// Enumerates the object status.
    /// </summary>
    public enum Status
    {
        Valid,
        Invalid
    }
    /// <summary>
    /// Enumerates the table OID types.
    /// </summary>
    public enum TableOIDType
    {
        UserDefined,
        SystemGenerated
    }
    /// <summary>
    /// Enumerates the tablespace contents.
    /// </summary>
    public enum TableSpaceContents
    {
        Undo,
        Permanent,
        Temporary
    }
    /// <summary>
    /// Enumerates the tablespace states.
    /// </summary>
    public enum TableSpaceStatus
    {
        Online,
        Offline,
        ReadOnly
    }
    /// <summary>
    /// Enumerates the trigger base object types.
    /// </summary>
    public enum TriggerBaseObjectType
    {
        /// <summary>
        /// Starts at 1, so Database is 1, Schema is 4, and 0 matches no base object type.
        /// </summary>
        Database = 1,
        View,
        Table,
        Schema
    }
    /// <summary>
    /// Enumerates the trigger types.
    /// </summary>
    public enum TriggerType
    {
        InsteadOf,
        After,
        Before
    }
    /// <summary>
    /// Enumerates the table and view types.
    /// </summary>
    public enum Type
    {
        /// <summary>
        /// Inside Oracle.Tools.Shared.DataModel this enum hides System.Type despite the using
        /// System directive, so code in this namespace must write System.Type to reach the
        /// framework type.
        /// </summary>
        RelationalType,
        ObjectType,
        XMLType
    }
    /// <summary>
    /// Enumerates the type DDL options.
    /// </summary>
    public enum TypeDDLOption
    {
        Type,
        Specification,
        Body
    }
    /// <summary>
    /// Enumerates the type drop options.
    /// </summary>
    internal enum TypeDropOption
    {
        Type,
        Body
    }
    /// <summary>
    /// Enumerates the XML schema delete options.
    /// </summary>
    public enum XMLSchemaDeleteOption
    {
        /// <summary>
        /// Starts at 1, so DeleteRestrict is 1 through DeleteCascadeForce at 4, and the default
        /// value 0 is no option.
        /// </summary>
        DeleteRestrict = 1,
        DeleteInvalidate,
        DeleteCascade,
        DeleteCascadeForce
    }
}
