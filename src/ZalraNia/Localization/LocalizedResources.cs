/*
 * Maps compile-checked static string properties onto lookups in an embedded resource table, so
 * callers get localized message text without handling resource keys. Each property passes a
 * private constant key to GetString, which asks one shared ResourceManager for that key under the
 * culture held by the hidden singleton Instance. Configure, called directly or through
 * HandleLocaleChanged, sets the ambient cultures and that stored culture together. Until it runs,
 * the stored culture is null and each lookup follows the caller's own UI culture. No text is
 * cached in this class, so a culture change affects every property read that follows it.
 */
using System;
using System.Globalization;
using System.Resources;
using System.Reflection;

namespace ZalraNia.Localization
{
    /// <summary>
    /// Holds the static accessors and is also the type of the private singleton. The static
    /// properties are the public surface. The instance members exist only to carry the manager and
    /// the culture that GetString reads.
    /// </summary>
    public class LocalizedResources
    {
        /// <summary>
        /// The base name 'VelbeTor.Resources' selects the neutral table embedded in the assembly
        /// that defines this class, along with its satellite tables. The name is matched against
        /// the embedded resource names, not against this class's namespace, so changing one side
        /// alone makes lookups fail. The manager loads resource sets lazily, so a base name that
        /// matches nothing surfaces as a MissingManifestResourceException at the first property
        /// read, not at startup.
        /// </summary>
        private ResourceManager _resourceManager = new ResourceManager("VelbeTor.Resources", Assembly.GetAssembly(typeof(LocalizedResources)));
        /// <summary>
        /// Null until Configure stores a locale. ResourceManager treats a null culture as the
        /// calling thread's CurrentUICulture, so before configuration each caller gets text in its
        /// own UI culture. Afterwards every caller gets the stored culture, whatever its own
        /// settings. Only the copy on Instance is ever read.
        /// </summary>
        private CultureInfo _culture;

        /// <summary>
        /// Switches the formatting culture and the UI culture of the calling context, then pins the
        /// shared lookup culture, so on this thread the message text and any number or date
        /// formatting agree. Example: after Configure(new CultureInfo("de-DE")), later lookups
        /// search de-DE, then de, then the neutral table. Other threads keep their own ambient
        /// cultures but still receive de-DE text, because the stored culture is shared.
        /// </summary>
        public static void Configure(CultureInfo locale)
        {
            // Runs before the stored culture changes. A null locale makes this setter throw
            // ArgumentNullException, so Configure(null) fails here and leaves the stored culture
            // as it was.
            CultureInfo.CurrentCulture = locale;
            // Resource lookups default to the UI culture. Setting it here means that code on this
            // same thread calling ResourceManager without an explicit culture also resolves to the
            // new locale.
            CultureInfo.CurrentUICulture = locale;
            // Writes the singleton's field rather than any instance a caller holds, so every later
            // property read on any thread sees the change. A reference assignment is atomic, so a
            // concurrent read gets either the old or the new culture, never a torn value.
            LocalizedResources.Instance._culture = locale;
        }

        /// <summary>
        /// Initialized once, when the class is first used and before any property or Configure
        /// runs. The private getter and setter keep the singleton reachable only inside this class.
        /// No member here reassigns it, so one manager and one culture serve every lookup in the
        /// process.
        /// </summary>
        private static LocalizedResources Instance { get; set; } = new LocalizedResources();

        /// <summary>
        /// Public but empty. A separately constructed instance gets its own manager and a null
        /// culture, yet GetString reads only the singleton's fields, so such an instance never
        /// changes what the static properties return.
        /// </summary>
        public LocalizedResources() 
        {            
        }

        /// <summary>
        /// The signature matches EventHandler&lt;CultureInfo&gt;, so the method can be subscribed
        /// directly to a locale-change event. The sender is ignored and the new culture arrives as
        /// the event argument.
        /// </summary>
        public static void HandleLocaleChanged(object sender, CultureInfo e)
        {
            // A null argument is dropped rather than passed on, because Configure would throw when
            // assigning a null ambient culture. The previous locale stays in effect.
            if (e != null)
            {
                // Takes the same path as a direct Configure call, so startup configuration and
                // event-driven changes follow one rule: the last call wins for all later lookups.
                Configure(e);
            }
        }

        /// <summary>
        /// Retrieves a localized string.
        /// </summary>
        /// <value> Returns a localized string </value>
        public static string VariableDoesNotExist
        {
            // Each read performs a fresh lookup, so the value follows whatever culture is stored
            // at the moment of the read. A caller that keeps the returned string keeps the old
            // language after a locale change. This property resolves the key
            // 'VariableDoesNotExist'.
            get { return Instance.GetString(_VariableDoesNotExist); }
        }

        public static string Request
        {
            // Resolves 'Request'. For this accessor the property name, the constant name without
            // its underscore, and the key text all match. That holds for the early group of keys
            // but not for the later Str-prefixed ones.
            get { return Instance.GetString(_Request); }
        }

        public static string ValidationEntityCannotBeNull
        {
            // If no table held this key, ResourceManager would return null instead of throwing.
            // Callers that format or concatenate the value would then receive null, not an error
            // naming the key.
            get { return Instance.GetString(_ValidationEntityCannotBeNull); }
        }

        public static string TestLocale
        {
            // Resolves 'TestLocale' through the shared path. Reading it under a culture that has a
            // satellite table and again under one that lacks a table shows the fallback: the
            // second read returns the neutral entry's text.
            get { return Instance.GetString(_TestLocale); }
        }

        public static string ConnectionDoesNotExist
        {
            // 'ConnectionDoesNotExist' and 'CouldnotFindConnection' are separate keys with
            // separate entries, so their texts are maintained independently even where they read
            // alike.
            get { return Instance.GetString(_ConnectionDoesNotExist); }
        }

        public static string CouldnotFindConnection
        {
            // The key 'CouldnotFindConnection' keeps its lower-case 'n' exactly. ResourceManager
            // matches names case-sensitively unless IgnoreCase is set, and it is not set here, so
            // 'CouldNotFindConnection' would not find the entry.
            get { return Instance.GetString(_CouldnotFindConnection); }
        }

        public static string WorkSpaceFileNotFound
        {
            // The key 'WorkSpaceFileNotFound' has a capital S in the middle, and the resource
            // entry has to carry the same casing.
            get { return Instance.GetString(_WorkSpaceFileNotFound); }
        }

        public static string NoQuerySelected
        {
            // The constant for this property is declared apart from the other query keys. A const
            // declaration's position has no effect on lookup; only its value does.
            get { return Instance.GetString(_NoQuerySelected); }
        }

        public static string QueryAlreadyCancelled
        {
            // The key is 'QueryAlreadyCancelled'. Key spellings form the contract with the
            // resource table and cannot be changed on one side only.
            get { return Instance.GetString(_QueryAlreadyCancelled); }
        }

        public static string QueryNotFound
        {
            // Deleting this property breaks its callers at compile time. Deleting only the
            // 'QueryNotFound' entry keeps everything compiling and turns the returned value into
            // null at run time.
            get { return Instance.GetString(_QueryNotFound); }
        }

        public static string QueryNotExecuted
        {
            // Resolves 'QueryNotExecuted'. Because the accessor is a property, not a stored field,
            // reading it in a loop repeats the name lookup each time; once the culture's resource
            // set is loaded, the manager reuses it.
            get { return Instance.GetString(_QueryNotExecuted); }
        }

        public static string InvalidQuery
        {
            get { return Instance.GetString(_InvalidQuery); }
        }

        public static string CompletedSuccessfully
        {
            // Returns the 'CompletedSuccessfully' text exactly as stored. No formatting or
            // trimming is applied in this class.
            get { return Instance.GetString(_CompletedSuccessfully); }
        }

        public static string RowsAffected
        {
            // Resolves 'RowsAffected'. If a caller passes the text to string.Format, every
            // culture's entry must use placeholder indexes that the supplied arguments cover, or
            // Format throws FormatException for that culture only.
            get { return Instance.GetString(_RowsAffected); }
        }

        public static string PLSQLCompleted
        {
            // The key 'PLSQLCompleted' is upper case throughout its first part. With
            // case-sensitive matching, a differently cased name such as 'PlSqlCompleted' would not
            // resolve.
            get { return Instance.GetString(_PLSQLCompleted); }
        }

        public static string ErrorConnectionServiceNullRequestParams
        {
            // First of four keys that start 'ErrorConnectionServiceNullRequestParams'. The bare
            // key and the OwnerUri, DataSource and UserName suffixes are distinct entries, so a
            // culture can translate some of them and fall back to neutral text for the others.
            get { return Instance.GetString(_ErrorConnectionServiceNullRequestParams); }
        }

        public static string ErrorConnectionServiceNullRequestParamsOwnerUri
        {
            get { return Instance.GetString(_ErrorConnectionServiceNullRequestParamsOwnerUri); }
        }

        public static string ErrorConnectionServiceNullRequestParamsDataSource
        {
            get { return Instance.GetString(_ErrorConnectionServiceNullRequestParamsDataSource); }
        }

        public static string ErrorConnectionServiceNullRequestParamsUserName
        {
            get { return Instance.GetString(_ErrorConnectionServiceNullRequestParamsUserName); }
        }

        public static string ErrorConnectionServiceCancelledConnection
        {
            // 'ErrorConnectionServiceCancelledConnection' shares the ErrorConnectionService prefix
            // but not the NullRequestParams part, so it is not one of the four null-parameter
            // entries.
            get { return Instance.GetString(_ErrorConnectionServiceCancelledConnection); }
        }

        public static string ValueNotInRange
        {
            // Resolves 'ValueNotInRange'. No argument checking happens here: the accessor only
            // supplies text, and the caller decides when the message applies.
            get { return Instance.GetString(_ValueNotInRange); }
        }

        public static string ValueLessThanLimit
        {
            // 'ValueLessThanLimit' is a separate entry from 'ValueNotInRange'. The caller chooses
            // between them by choosing the accessor.
            get { return Instance.GetString(_ValueLessThanLimit); }
        }

        public static string PositionLineIsOutOfRange
        {
            get { return Instance.GetString(_PositionLineIsOutOfRange); }
        }

        public static string PositionCOlumnIsOutOfRange
        {
            // The property, the constant and the key all spell 'COlumn' with a capital O. The
            // three must stay identical in case, because the key comparison is case-sensitive.
            get { return Instance.GetString(_PositionCOlumnIsOutOfRange); }
        }   

        public static string BufferPositionIncorrect
        {
            get { return Instance.GetString(_BufferPositionIncorrect); }
        }       

        public static string MsgIdentifierUnquotedMustBeginWithLetter
        {
            // First of seven 'MsgIdentifier' keys. Their constants are declared in the same order
            // as these properties, which makes a mismatched pair easy to spot but has no effect on
            // behavior.
            get { return Instance.GetString(_MsgIdentifierUnquotedMustBeginWithLetter); }
        }

        public static string MsgIdentifierUnquotedCanOnlyContainAlphaNum
        {
            get { return Instance.GetString(_MsgIdentifierUnquotedCanOnlyContainAlphaNum); }
        }

        public static string MsgIdentifierUnquotedReserved
        {
            get { return Instance.GetString(_MsgIdentifierUnquotedReserved); }
        }

        public static string MsgIdentifierTooManyTokens
        {
            get { return Instance.GetString(_MsgIdentifierTooManyTokens); }
        }

        public static string MsgIdentifierDelimiterNoToken
        {
            // 'MsgIdentifierDelimiterNoToken' and 'MsgIdentifierNoDelimiter' differ in word order.
            // Using the wrong accessor still compiles and simply shows the other text.
            get { return Instance.GetString(_MsgIdentifierDelimiterNoToken); }
        }

        public static string MsgIdentifierNoDelimiter
        {
            get { return Instance.GetString(_MsgIdentifierNoDelimiter); }
        }

        public static string MsgIdentifierEmpty
        {
            get { return Instance.GetString(_MsgIdentifierEmpty); }
        }                                                                

        public static string ScriptExecutionCancelled
        {
            get { return Instance.GetString(_ScriptExecutionCancelled); }
        }

        public static string ScriptExecutionFinished
        {
            get { return Instance.GetString(_ScriptExecutionFinished); }
        }

        public static string Name
        {
            // The static property Name resolves the key 'Name'. Its constant is _Name, so the
            // property and the key constant never collide inside this class.
            get { return Instance.GetString(_Name); }
        }

        public static string Null2
        {
            // Resolves the key 'Null2'. The trailing digit is part of the key, not a format index.
            get { return Instance.GetString(_Null2); }
        }

        public static string CaptionType
        {
            get { return Instance.GetString(_CaptionType); }
        }

        public static string ArgumentName
        {
            // Resolves 'ArgumentName'. Its constant is grouped with those for Name, Null2,
            // CaptionType and Default2 under the procedure-parameter heading.
            get { return Instance.GetString(_ArgumentName); }
        }

        public static string Default2
        {
            get { return Instance.GetString(_Default2); }
        }

        public static string ParameterInOut_DisplayName
        {            
            // The key keeps its underscore, 'ParameterInOut_DisplayName'. Resource names may
            // contain underscores, so the constant's value is passed to the lookup unchanged.
            get { return Instance.GetString(_ParameterInOut_DisplayName); }
        }

        public static string CyclicSynonym
        {            
            // 'CyclicSynonym' and 'MsgCyclicSynonymInDescCommand' are distinct keys, so editing
            // one entry's text never changes the other.
            get { return Instance.GetString(_CyclicSynonym); }
        }

        public static string ErrObjInvalid
        {            
            // 'ErrObjInvalid', 'ErrObjNotExist' and 'CodeObjNotExistOrInvalid' are three entries.
            // The combined one is its own text, not assembled from the other two.
            get { return Instance.GetString(_ErrObjInvalid); }
        }

        public static string MsgDescUsage
        {            
            get { return Instance.GetString(_MsgDescUsage); }
        }

        public static string NoSupportForDbLinkInDesc
        {            
            get { return Instance.GetString(_NoSupportForDbLinkInDesc); }
        }

        public static string ErrMissingIdentifier
        {            
            get { return Instance.GetString(_ErrMissingIdentifier); }
        }

        public static string MsgCyclicSynonymInDescCommand
        {            
            get { return Instance.GetString(_MsgCyclicSynonymInDescCommand); }
        }

        public static string MsgObjectTypeNotSupportedInDescCommand
        {            
            get { return Instance.GetString(_MsgObjectTypeNotSupportedInDescCommand); }
        }

        public static string MsgQueryError
        {            
            // Resolves 'StrMsgQueryError'. It carries the Str prefix even though its neighbors'
            // keys do not, because its constant is declared among the Str-prefixed keys further
            // down.
            get { return Instance.GetString(_MsgQueryError); }
        }

        public static string ErrObjNotExist
        {            
            get { return Instance.GetString(_ErrObjNotExist); }
        }

        public static string Method
        {            
            get { return Instance.GetString(_Method); }
        }

        public static string CurrentOperationCancelled
        {            
            get { return Instance.GetString(_CurrentOperationCancelled); }
        }

        public static string SaveToDBSuccessMsg
        {            
            // Success and failure texts come from the keys 'SaveToDBSuccessMsg' and
            // 'SaveToDBFailedMsg'. Their word forms differ ('Success' versus 'Failed'), so
            // searching for one name will not find the other.
            get { return Instance.GetString(_SaveToDBSuccessMsg); }
        }

        public static string SaveToDBFailedMsg
        {            
            get { return Instance.GetString(_SaveToDBFailedMsg); }
        }

        public static string ErrorLine
        {            
            get { return Instance.GetString(_ErrorLine); }
        }

        public static string ErrorColumn
        {            
            get { return Instance.GetString(_ErrorColumn); }
        }

        public static string ConsoleOutBegin
        {            
            // 'ConsoleOutBegin' and 'ConsoleOutEnd' are looked up independently. If a culture's
            // table holds only one of them, the other falls back to neutral text, so the pair can
            // appear in mixed languages.
            get { return Instance.GetString(_ConsoleOutBegin); }
        }

        public static string ConsoleOutEnd
        {            
            get { return Instance.GetString(_ConsoleOutEnd); }
        }

        public static string UserInputTimedOut
        {            
            get { return Instance.GetString(_UserInputTimedOut); }
        }

        public static string ImplicitResultSet
        {            
            get { return Instance.GetString(_ImplicitResultSet); }
        }

        public static string SuccessfullySavedToFile
        {
            get { return Instance.GetString(_SuccessfullySavedToFile); }
        }

        public static string CodeObjNotExistOrInvalid
        {
            get { return Instance.GetString(_CodeObjNotExistOrInvalid); }
        }

        /// <summary>
        /// Looks up str in the singleton's manager under the singleton's culture, whatever instance
        /// it is called on. For a stored culture of fr-CA, the search order is the fr-CA table,
        /// then fr, then the neutral table in the main assembly, and the first table holding the
        /// key supplies the text. A key found nowhere yields null, a null str throws
        /// ArgumentNullException, and an entry that is not a string throws
        /// InvalidOperationException.
        /// </summary>
        private string GetString(string str)
        {
            // Passing the stored culture explicitly, rather than letting the manager read the
            // thread's UI culture, is what lets Configure affect threads that never called it.
            return Instance._resourceManager.GetString(str, Instance._culture);
        }

        public static string BreaksNotDefined
        {
            // Declared after GetString rather than with the other accessors. The order of members
            // inside a class has no effect on lookup or on the const keys that members use.
            get { return Instance.GetString(_BreaksNotDefined); }
        }

        public static string NoComputeDefined
        {
            get { return Instance.GetString(_NoComputeDefined); }
        }
        #region Message formatting

        public static string MsgDone
        {
            // First accessor in the message formatting region. Its key 'MsgDone' has no Str
            // prefix, while most keys that follow have one, so no fixed rule derives a key from a
            // property name.
            get { return Instance.GetString(_MsgDone); }
        }

        public static string OracleSQLPlusExceptionHeaderForCodeIssue
        {
            // Trace: the property reads _OracleSQLPlusExceptionHeaderForCodeIssue, whose value is
            // 'StrOracleSQLPlusExceptionHeaderForCodeIssue'. The resource entry therefore carries
            // the Str prefix that the property name lacks.
            get { return Instance.GetString(_OracleSQLPlusExceptionHeaderForCodeIssue); }
        }

        public static string MsgCancelledByUser
        {
            // Resolves 'StrMsgCancelledByUser'. This entry, 'ScriptExecutionCancelled' and
            // 'CurrentOperationCancelled' are three separate texts, and choosing the accessor
            // chooses the text.
            get { return Instance.GetString(_MsgCancelledByUser); }
        }

        public static string MsgScriptExecutionAbortedBySystem
        {
            // Resolves 'StrMsgScriptExecutionAbortedBySystem', an entry separate from
            // 'StrMsgCancelledByUser' just above.
            get { return Instance.GetString(_MsgScriptExecutionAbortedBySystem); }
        }

        public static string InternalErrorOccured
        {
            // The key is 'StrInternalErrorOccured', with the single r of 'Occured' in both
            // constant and entry. Matching is exact.
            get { return Instance.GetString(_InternalErrorOccured); }
        }

        public static string OracleSQLPlusConnectCommandResult
        {
            get { return Instance.GetString(_OracleSQLPlusConnectCommandResult); }
        }

        public static string OracleSQLPlusFailedToDetectUnsupportedCommandsExecutionAborted
        {
            // The ...ExecutionAborted and ...ExecutionAbortedAt keys differ only by the trailing
            // 'At'. Both are separate full entries, so editing one leaves the other unchanged.
            get { return Instance.GetString(_OracleSQLPlusFailedToDetectUnsupportedCommandsExecutionAborted); }
        }

        public static string OracleSQLPlusFailedToDetectUnsupportedCommandsExecutionAbortedAt
        {
            get { return Instance.GetString(_OracleSQLPlusFailedToDetectUnsupportedCommandsExecutionAbortedAt); }
        }

        public static string OracleSQLPlusUnsupportedCommandOption
        {
            // 'StrOracleSQLPlusUnsupportedCommandOption' and
            // 'StrOracleSQLPlusUnknownCommandOption' are different keys. The caller's choice of
            // accessor decides which wording appears.
            get { return Instance.GetString(_OracleSQLPlusUnsupportedCommandOption); }
        }

        public static string OracleSQLPlusSetTimingCommandFormat
        {
            get { return Instance.GetString(_OracleSQLPlusSetTimingCommandFormat); }
        }

        public static string OracleSQLPlusAlterOutputFormat
        {
            // First of a run of per-statement output keys for alter, create, drop, delete, insert,
            // update and merge. Each statement kind reads its own entry; for example,
            // DropOutputFormat resolves 'StrOracleSQLPlusDropOutputFormat'.
            get { return Instance.GetString(_OracleSQLPlusAlterOutputFormat); }
        }

        public static string OracleSQLPlusCreateOutputFormat
        {
            get { return Instance.GetString(_OracleSQLPlusCreateOutputFormat); }
        }

        public static string OracleSQLPlusDropOutputFormat
        {
            get { return Instance.GetString(_OracleSQLPlusDropOutputFormat); }
        }

        public static string OracleSQLPlusDeleteOutputFormat
        {
            get { return Instance.GetString(_OracleSQLPlusDeleteOutputFormat); }
        }

        public static string OracleSQLPlusInsertOutputFormat
        {
            get { return Instance.GetString(_OracleSQLPlusInsertOutputFormat); }
        }

        public static string OracleSQLPlusUpdateOutputFormat
        {
            get { return Instance.GetString(_OracleSQLPlusUpdateOutputFormat); }
        }

        public static string OracleSQLPlusMergeOutputFormat
        {
            get { return Instance.GetString(_OracleSQLPlusMergeOutputFormat); }
        }

        public static string OracleSQLPlusOneRowMerged
        {
            // One-row keys such as 'StrOracleSQLPlusOneRowMerged' are separate entries from the
            // ...OutputFormat keys. The caller chooses between the one-row text and the general
            // text.
            get { return Instance.GetString(_OracleSQLPlusOneRowMerged); }
        }

        public static string OracleSQLPlusOneRowDeleted
        {
            get { return Instance.GetString(_OracleSQLPlusOneRowDeleted); }
        }

        public static string OracleSQLPlusOneRowCreated
        {
            get { return Instance.GetString(_OracleSQLPlusOneRowCreated); }
        }

        public static string OracleSQLPlusOneRowUpdated
        {
            get { return Instance.GetString(_OracleSQLPlusOneRowUpdated); }
        }

        public static string OracleSQLPlusAnonymousPLSQLOutput
        {
            get { return Instance.GetString(_OracleSQLPlusAnonymousPLSQLOutput); }
        }  

        public static string OracleSQLPlusCommitOutput
        {
            get { return Instance.GetString(_OracleSQLPlusCommitOutput); }
        }

        public static string OracleSQLPlusGrantOutput
        {
            get { return Instance.GetString(_OracleSQLPlusGrantOutput); }
        }

        public static string OracleSQLPlusRevokeOutput
        {
            get { return Instance.GetString(_OracleSQLPlusRevokeOutput); }
        }

        public static string OracleSQLPlusRollbackOutput
        {
            get { return Instance.GetString(_OracleSQLPlusRollbackOutput); }
        }

        public static string OracleSQLPlusAnalyzeOutputFormat
        {
            get { return Instance.GetString(_OracleSQLPlusAnalyzeOutputFormat); }
        }

        public static string OracleSQLPlusTruncateOutputFormat
        {
            get { return Instance.GetString(_OracleSQLPlusTruncateOutputFormat); }
        }

        public static string OracleSQLPlusSetRoleOutput
        {
            get { return Instance.GetString(_OracleSQLPlusSetRoleOutput); }
        }

        public static string OracleSQLPlusCallOutput
        {
            get { return Instance.GetString(_OracleSQLPlusCallOutput); }
        }

        public static string OracleSQLPlusFlashbackOutput
        {
            get { return Instance.GetString(_OracleSQLPlusFlashbackOutput); }
        }

        public static string OracleSQLPlusExplainOutput
        {
            get { return Instance.GetString(_OracleSQLPlusExplainOutput); }
        }

        public static string OracleSQLPlusCreateLibraryOutput
        {
            get { return Instance.GetString(_OracleSQLPlusCreateLibraryOutput); }
        }

        public static string OracleSQLPlusPurgeOutput
        {
            get { return Instance.GetString(_OracleSQLPlusPurgeOutput); }
        }

        public static string OracleSQLPlusCreateDatabaseLinkOutput
        {
            get { return Instance.GetString(_OracleSQLPlusCreateDatabaseLinkOutput); }
        }

        public static string StatementSuccessfullyExecuted
        {
            // Here the constant name differs from the property: StatementSuccessfullyExecuted
            // reads _StrStatementSuccessfullyExecuted, whose value
            // 'StrStatementSuccessfullyExecuted' is the key. Renaming the property alone needs no
            // change to the constant or the resource table.
            get { return Instance.GetString(_StrStatementSuccessfullyExecuted); }
        }

        public static string SetTransaction
        {
            // Same pattern: SetTransaction reads _StrSetTransaction and so resolves
            // 'StrSetTransaction'.
            get { return Instance.GetString(_StrSetTransaction); }
        }

        public static string OracleSQLPlusAtCommandOutput
        {
            get { return Instance.GetString(_OracleSQLPlusAtCommandOutput); }
        }

        public static string OracleSQLPlusConnectInProgressMessage
        {
            // Resolves 'StrOracleSQLPlusConnectInProgressMessage', a separate entry from the
            // 'StrOracleSQLPlusConnected' text that follows.
            get { return Instance.GetString(_OracleSQLPlusConnectInProgressMessage); }
        }

        public static string OracleSQLPlusConnected
        {
            get { return Instance.GetString(_OracleSQLPlusConnected); }
        }

        public static string OracleSQLPlusStatistics
        {
            get { return Instance.GetString(_OracleSQLPlusStatistics); }
        }

        public static string OracleSQLPlusConnectCommandUserNamePrompt
        {
            get { return Instance.GetString(_OracleSQLPlusConnectCommandUserNamePrompt); }
        }

        public static string OracleSQLPlusIgnoreUnsupportedCommandsAndExecuteScript
        {
            get { return Instance.GetString(_OracleSQLPlusIgnoreUnsupportedCommandsAndExecuteScript); }
        }

        public static string OracleSQLPlusUnsupportedCommandsDetected
        {
            get { return Instance.GetString(_OracleSQLPlusUnsupportedCommandsDetected); }
        }

        public static string OracleSQLPlusConnectCommandPwordPrompt
        {
            // The accessor and its constant use 'Pword', but the key string is
            // 'StrOracleSQLPlusConnectCommandPasswordPrompt'. The key text is what must match the
            // resource entry, so searching the resources for the accessor's spelling finds
            // nothing.
            get { return Instance.GetString(_OracleSQLPlusConnectCommandPwordPrompt); }
        }

        public static string OracleSQLPlusDisconnected
        {
            get { return Instance.GetString(_OracleSQLPlusDisconnected); }
        }

        public static string OracleSQLPlusNoOfRowsSelected
        {
            // Three entries cover selected-row messages: 'StrOracleSQLPlusNoOfRowsSelected',
            // 'StrOracleSQLPlusOneRowSelected' and 'StrOracleSQLPlusNoRowsSelected'. The caller
            // decides which one fits a given result.
            get { return Instance.GetString(_OracleSQLPlusNoOfRowsSelected); }
        }

        public static string OracleSQLPlusOneRowSelected
        {
            get { return Instance.GetString(_OracleSQLPlusOneRowSelected); }
        }

        public static string OracleSQLPlusNoRowsSelected
        {
            get { return Instance.GetString(_OracleSQLPlusNoRowsSelected); }
        }

        public static string OracleSQLPlusErrorOnLineNumber
        {
            // An exception to the surrounding pattern: the key is 'OracleSQLPlusErrorOnLineNumber'
            // without the Str prefix, although its constant sits among Str-prefixed ones. The
            // lookup succeeds only against an entry named without the prefix.
            get { return Instance.GetString(_OracleSQLPlusErrorOnLineNumber); }
        }

        public static string OracleSQLPlusDisabled
        {
            get { return Instance.GetString(_OracleSQLPlusDisabled); }
        }

        public static string DatabaseLogMode
        {
            // First of eight log-mode keys, from DatabaseLogMode through CurrentLogSequence. Each
            // is looked up on its own, so producing all eight labels performs eight lookups.
            get { return Instance.GetString(_DatabaseLogMode); }
        }

        public static string NoArchiveMode
        {
            get { return Instance.GetString(_NoArchiveMode); }
        }

        public static string AutomaticArchival
        {
            get { return Instance.GetString(_AutomaticArchival); }
        }

        public static string ArchiveLogMode
        {
            get { return Instance.GetString(_ArchiveLogMode); }
        }

        public static string ArchiveDestination
        {
            get { return Instance.GetString(_ArchiveDestination); }
        }

        public static string OldestOnlineLogSequence
        {
            get { return Instance.GetString(_OldestOnlineLogSequence); }
        }

        public static string NextLogSequenceToArchive
        {
            get { return Instance.GetString(_NextLogSequenceToArchive); }
        }

        public static string CurrentLogSequence
        {
            get { return Instance.GetString(_CurrentLogSequence); }
        }
        
        public static string EnterOldPwordForUser
        {
            // Resolves 'StrEnterOldPasswordForUser'. In this run of seven accessors the
            // identifiers use Pword while each key string has Password; for example, NewPword
            // resolves 'StrNewPassword' and PwordChanged resolves 'StrPasswordChanged'.
            get { return Instance.GetString(_EnterOldPwordForUser); }
        }

        public static string ChangingPwordMessage
        {
            get { return Instance.GetString(_ChangingPwordMessage); }
        }

        public static string EnterPwordForUser
        {
            get { return Instance.GetString(_EnterPwordForUser); }
        }

        public static string NewPword
        {
            get { return Instance.GetString(_NewPword); }
        }

        public static string RetypeNewPword
        {
            get { return Instance.GetString(_RetypeNewPword); }
        }

        public static string PwordUnchanged
        {
            get { return Instance.GetString(_PwordUnchanged); }
        }

        public static string PwordChanged
        {
            get { return Instance.GetString(_PwordChanged); }
        }

        public static string SqlplussessionExecutescript
        {
            // The key 'StrSqlplussessionExecutescript' is lower case after its first letters, and
            // that exact casing is required.
            get { return Instance.GetString(_SqlplussessionExecutescript); }
        }

        public static string SpoolCommandNotSpoolingMessage
        {
            // Not-spooling and spooling states each have an entry:
            // 'StrSpoolCommandNotSpoolingMessage' and 'StrSpoolCommandSpoolingMessage'.
            get { return Instance.GetString(_SpoolCommandNotSpoolingMessage); }
        }

        public static string SpoolCommandSpoolingMessage
        {
            get { return Instance.GetString(_SpoolCommandSpoolingMessage); }
        }

        public static string UserShowMessage
        {
            get { return Instance.GetString(_UserShowMessage); }
        }

        public static string NoErrors
        {
            get { return Instance.GetString(_NoErrors); }
        }

        public static string ShowErrorsForObject
        {
            // The ShowErrorsForObject and ShowErrorsForObjectNoSchema variants are separate
            // entries, so the variant without a schema can be worded independently.
            get { return Instance.GetString(_ShowErrorsForObject); }
        }

        public static string ShowErrorsForObjectNoSchema
        {
            get { return Instance.GetString(_ShowErrorsForObjectNoSchema); }
        }

        public static string SetWrapOn
        {
            get { return Instance.GetString(_SetWrapOn); }
        }

        public static string SetWrapOff
        {
            get { return Instance.GetString(_SetWrapOff); }
        }

        public static string SetFeedbackOnMessage
        {
            get { return Instance.GetString(_SetFeedbackOnMessage); }
        }

        public static string SetServeroutputOn
        {
            // 'StrSetServeroutputOn' has no Message suffix, while 'StrSetFeedbackOnMessage' just
            // above has one. Each key must be written as declared.
            get { return Instance.GetString(_SetServeroutputOn); }
        }

        public static string AutocommitCountMessage
        {
            get { return Instance.GetString(_AutocommitCountMessage); }
        }

        public static string OracleSQLPlusAppinfoShowMessage
        {
            get { return Instance.GetString(_OracleSQLPlusAppinfoShowMessage); }
        }

        public static string OracleSQLPlusCopyCommandEnterPword
        {
            // Another Pword accessor: its key 'StrOracleSQLPlusCopyCommandEnterPassword' is
            // spelled differently from the identifier.
            get { return Instance.GetString(_OracleSQLPlusCopyCommandEnterPword); }
        }

        public static string OracleSQLPlusTableCreated
        {
            get { return Instance.GetString(_OracleSQLPlusTableCreated); }
        }

        public static string OracleSQLPlusSelectedrows
        {
            get { return Instance.GetString(_OracleSQLPlusSelectedrows); }
        }

        public static string OracleSQLPlusInsertedrows
        {
            get { return Instance.GetString(_OracleSQLPlusInsertedrows); }
        }

        public static string OracleSQLPlusCommitedrows
        {
            // The key 'StrOracleSQLPlusCommitedrows' has a single t and a lower-case 'rows'. The
            // Selectedrows and Insertedrows keys above use the same lower-case 'rows' form.
            get { return Instance.GetString(_OracleSQLPlusCommitedrows); }
        }

        public static string OracleSQLPlusTableDropped
        {
            get { return Instance.GetString(_OracleSQLPlusTableDropped); }
        }

        public static string OracleSQLPlusCopyTypeCheckMessage
        {
            get { return Instance.GetString(_OracleSQLPlusCopyTypeCheckMessage); }
        }

        public static string OracleSQLPlusArraySizeIs
        {
            get { return Instance.GetString(_OracleSQLPlusArraySizeIs); }
        }

        public static string OracleSQLPlusWillCommitWhenDone
        {
            get { return Instance.GetString(_OracleSQLPlusWillCommitWhenDone); }
        }

        public static string OracleSQLPlusMaximumLongSizeIs
        {
            // Resolves 'StrOracleSQLPlusMaximumLongSizeIs', an entry separate from
            // 'StrOracleSQLPlusArraySizeIs' two accessors above.
            get { return Instance.GetString(_OracleSQLPlusMaximumLongSizeIs); }
        }

        public static string OracleSQLPlusWillCommitAfterNArrayBinds
        {
            get { return Instance.GetString(_OracleSQLPlusWillCommitAfterNArrayBinds); }
        }

        public static string OracleSQLPlusCopyCommandDefaultHost
        {
            get { return Instance.GetString(_OracleSQLPlusCopyCommandDefaultHost); }
        }

        public static string OracleSQLPlusSetEscCharShowMessage
        {
            get { return Instance.GetString(_OracleSQLPlusSetEscCharShowMessage); }
        }

        public static string SaveCommandFileCreated
        {
            // Three outcome texts for saving, whose keys differ only in the last word: Created,
            // Appended and Wrote.
            get { return Instance.GetString(_SaveCommandFileCreated); }
        }

        public static string SaveCommandFileAppended
        {
            get { return Instance.GetString(_SaveCommandFileAppended); }
        }

        public static string SaveCommandFileWrote
        {
            get { return Instance.GetString(_SaveCommandFileWrote); }
        }

        public static string OracleSQLPlusSetErrorLoggingShowMessage
        {
            get { return Instance.GetString(_OracleSQLPlusSetErrorLoggingShowMessage); }
        }

        public static string RepheaderText
        {
            // 'StrRepheaderTextNull' below is an ordinary entry whose name ends in Null. Reading
            // it returns the stored text, and a null reference comes back only if the key is not
            // found.
            get { return Instance.GetString(_RepheaderText); }
        }

        public static string RepheaderTextNull
        {
            get { return Instance.GetString(_RepheaderTextNull); }
        }

        public static string OracleSQLPlusClearOperationPerformed
        {
            get { return Instance.GetString(_OracleSQLPlusClearOperationPerformed); }
        }

        public static string TitleTextNull
        {
            get { return Instance.GetString(_TitleTextNull); }
        }

        public static string OracleSQLPlusTimingElementsInUse
        {
            // The timing messages use three keys (TimingElementsInUse, TimingFor, Elapsed) plus
            // the NoTimingElementsToShow and NoTimingElementsToStop pair further down. Each is a
            // separate lookup.
            get { return Instance.GetString(_OracleSQLPlusTimingElementsInUse); }
        }

        public static string OracleSQLPlusTimingFor
        {
            get { return Instance.GetString(_OracleSQLPlusTimingFor); }
        }

        public static string OracleSQLPlusElapsed
        {
            get { return Instance.GetString(_OracleSQLPlusElapsed); }
        }

        public static string OracleSQLPlusIll_Formed_Accept_Command_Starting_As
        {
            // The key 'StrOracleSQLPlusIll_Formed_Accept_Command_Starting_As' mixes underscores
            // with Pascal case and must be copied character for character.
            get { return Instance.GetString(_OracleSQLPlusIll_Formed_Accept_Command_Starting_As); }
        }

        public static string OracleSQLPlusAcceptCommandInputValueIncorrect
        {
            get { return Instance.GetString(_OracleSQLPlusAcceptCommandInputValueIncorrect); }
        }
                                                                                                                                                                                                                                                                                                                                        
        public static string OracleSQLPlusUnknownClearOption
        {
            get { return Instance.GetString(_OracleSQLPlusUnknownClearOption); }
        }

        public static string OracleSQLPlusCommandNotImplemented
        {
            get { return Instance.GetString(_OracleSQLPlusCommandNotImplemented); }
        }

        public static string OracleSQLPlusDatatypeCannotBeCopied
        {
            get { return Instance.GetString(_OracleSQLPlusDatatypeCannotBeCopied); }
        }

        public static string OracleSQLPlusDestinationTableNotExists
        {
            get { return Instance.GetString(_OracleSQLPlusDestinationTableNotExists); }
        }

        public static string OracleSQLPlusFewerColumnListNamesThanColumnsInTheDestinationTable
        {
            // Four column-count keys cover fewer or more column-list names and fewer or more
            // select-list columns. Each direction of mismatch reads its own entry.
            get { return Instance.GetString(_OracleSQLPlusFewerColumnListNamesThanColumnsInTheDestinationTable); }
        }

        public static string OracleSQLPlusMoreColumnListNamesThanColumnsInTheDestinationTable
        {
            get { return Instance.GetString(_OracleSQLPlusMoreColumnListNamesThanColumnsInTheDestinationTable); }
        }

        public static string OracleSQLPlusSelectListHasFewerColumnsThanDestinationTable
        {
            get { return Instance.GetString(_OracleSQLPlusSelectListHasFewerColumnsThanDestinationTable); }
        }

        public static string OracleSQLPlusSelectListHasMoreColumnsThanDestinationTable
        {
            get { return Instance.GetString(_OracleSQLPlusSelectListHasMoreColumnsThanDestinationTable); }
        }

        public static string OracleSQLPlusSourceAndDestinationColumnAttributesDontMatch
        {
            get { return Instance.GetString(_OracleSQLPlusSourceAndDestinationColumnAttributesDontMatch); }
        }

        public static string OracleSQLPlusSourceAndDestinationTableAndColumnNamesDontMatch
        {
            get { return Instance.GetString(_OracleSQLPlusSourceAndDestinationTableAndColumnNamesDontMatch); }
        }

        public static string OracleSQLPlusDefineRequiresAnEqualSign
        {
            get { return Instance.GetString(_OracleSQLPlusDefineRequiresAnEqualSign); }
        }

        public static string OracleSQLPlusDefineCommandNoSymbolsCurrentlyDefined
        {
            get { return Instance.GetString(_OracleSQLPlusDefineCommandNoSymbolsCurrentlyDefined); }
        }

        public static string OracleSQLPlusDefineCommandSymbolIsUndefined
        {
            get { return Instance.GetString(_OracleSQLPlusDefineCommandSymbolIsUndefined); }
        }

        public static string OracleSQLPlusDescribeObjectNameMissingOrInvalid
        {
            get { return Instance.GetString(_OracleSQLPlusDescribeObjectNameMissingOrInvalid); }
        }

        public static string InsufficientPrivileges
        {
            // 'StrInsufficientPrivileges' has the Str prefix but not the OracleSQLPlus part
            // carried by most neighboring keys.
            get { return Instance.GetString(_InsufficientPrivileges); }
        }

        public static string OracleSQLPlusInvalidFileName
        {
            // Three invalid-file-name keys exist: 'StrOracleSQLPlusInvalidFileName',
            // 'StrSaveCommandInvalidFileName' and 'StrStoreCommandInvalidFilename'. Each command's
            // accessor reads its own entry.
            get { return Instance.GetString(_OracleSQLPlusInvalidFileName); }
        }

        public static string ListCommandInvalidLineNumber
        {
            get { return Instance.GetString(_ListCommandInvalidLineNumber); }
        }

        public static string ListCommandStartLessThanEnd
        {
            get { return Instance.GetString(_ListCommandStartLessThanEnd); }
        }

        public static string ListCommandStartOrEndInvalid
        {
            get { return Instance.GetString(_ListCommandStartOrEndInvalid); }
        }

        public static string OracleSQLPlusNameIsAlreadyUsedByAnExistingObject
        {
            get { return Instance.GetString(_OracleSQLPlusNameIsAlreadyUsedByAnExistingObject); }
        }

        public static string OracleSQLPlusNotConnected
        {
            get { return Instance.GetString(_OracleSQLPlusNotConnected); }
        }

        public static string PwordCommandNewPwordsDoNotMatch
        {
            get { return Instance.GetString(_PwordCommandNewPwordsDoNotMatch); }
        }

        public static string PasswordCommandNoOldpasswordEntered
        {
            // The property name PasswordCommandNoOldpasswordEntered differs from its constant
            // _PwordCommandNoOldpwordEntered, and the key is
            // 'StrPasswordCommandNoOldpasswordEntered'. Its neighbors keep the Pword form in their
            // property names, so callers find this one under a different spelling.
            get { return Instance.GetString(_PwordCommandNoOldpwordEntered); }
        }

        public static string PwordCommandNoPwordEntered
        {
            get { return Instance.GetString(_PwordCommandNoPwordEntered); }
        }

        public static string PwordHasExpired
        {
            get { return Instance.GetString(_PwordHasExpired); }
        }

        public static string OracleSQLPlusPrintCommandBindVariableNotDeclared
        {
            // 'StrOracleSQLPlusPrintCommandBindVariableNotDeclared' and
            // 'StrOracleSQLPlusVariableCommandBindVariableNotDeclared' are two entries, one for
            // each command.
            get { return Instance.GetString(_OracleSQLPlusPrintCommandBindVariableNotDeclared); }
        }

        public static string OracleSQLPlusPrintCommandNoBindVariablesOutput
        {
            get { return Instance.GetString(_OracleSQLPlusPrintCommandNoBindVariablesOutput); }
        }

        public static string OracleSQLPlusPrintCommandPrintingError
        {
            get { return Instance.GetString(_OracleSQLPlusPrintCommandPrintingError); }
        }

        public static string OracleSQLPlusScriptFileDoesntExist
        {
            // 'StrOracleSQLPlusScriptFileDoesntExist' and 'StrOracleSQLPlusScriptNotFound' are two
            // separate entries.
            get { return Instance.GetString(_OracleSQLPlusScriptFileDoesntExist); }
        }

        public static string OracleSQLPlusUnableToOpenFile
        {
            get { return Instance.GetString(_OracleSQLPlusUnableToOpenFile); }
        }

        public static string OracleSQLPlusSessionInitializationException
        {
            get { return Instance.GetString(_OracleSQLPlusSessionInitializationException); }
        }

        public static string OracleSQLPlusSetAppInfoSizeError
        {
            get { return Instance.GetString(_OracleSQLPlusSetAppInfoSizeError); }
        }

        public static string OracleSQLPlusSetCommandArgumentMissing
        {
            get { return Instance.GetString(_OracleSQLPlusSetCommandArgumentMissing); }
        }

        public static string SetInstanceConnectedToDatabase
        {
            get { return Instance.GetString(_SetInstanceConnectedToDatabase); }
        }

        public static string OracleSQLPlusSetStringExpectedButNotFound
        {
            // 'StrOracleSQLPlusSetStringExpectedButNotFound' and
            // 'StrOracleSQLPlusStringExpectedButNotFound' differ only by 'Set', and each resolves
            // to its own text.
            get { return Instance.GetString(_OracleSQLPlusSetStringExpectedButNotFound); }
        }

        public static string OracleSQLPlusSlashCommandNothingInSqlBufferToRun
        {
            get { return Instance.GetString(_OracleSQLPlusSlashCommandNothingInSqlBufferToRun); }
        }

        public static string OracleSQLPlusSpoolFileNameAlreadyExist
        {
            get { return Instance.GetString(_OracleSQLPlusSpoolFileNameAlreadyExist); }
        }

        public static string SqlpromptCommand
        {
            get { return Instance.GetString(_SqlpromptCommand); }
        }

        public static string OracleSQLPlusSyntaxError
        {
            get { return Instance.GetString(_OracleSQLPlusSyntaxError); }
        }

        public static string OracleSQLPlusUnknownCommand
        {
            // UnknownCommand, UnsupportedCommand and their ...Beginning forms are four separate
            // keys, so each form can be worded differently in each culture.
            get { return Instance.GetString(_OracleSQLPlusUnknownCommand); }
        }

        public static string OracleSQLPlusUnsupportedCommand
        {
            get { return Instance.GetString(_OracleSQLPlusUnsupportedCommand); }
        }

        public static string OracleSQLPlusUnsupportedCommandBeginning
        {
            get { return Instance.GetString(_OracleSQLPlusUnsupportedCommandBeginning); }
        }

        public static string OracleSQLPlusNotAllowedCommand
        {
            get { return Instance.GetString(_OracleSQLPlusNotAllowedCommand); }
        }

        public static string OracleSQLPlusVariableCommandBindVariableNotDeclared
        {
            get { return Instance.GetString(_OracleSQLPlusVariableCommandBindVariableNotDeclared); }
        }

        public static string OracleSQLPlusListCommandNoLinesInSQLBuffer
        {
            // This List key carries the OracleSQLPlus prefix, while the List range and line-number
            // keys do not; for example, the range key is 'StrListCommandInvalidLineNumberRange'.
            get { return Instance.GetString(_OracleSQLPlusListCommandNoLinesInSQLBuffer); }
        }

        public static string ListCommandInvalidLineNumberRange
        {
            get { return Instance.GetString(_ListCommandInvalidLineNumberRange); }
        }

        public static string OracleSQLPlusUnknownCommandBeginning
        {
            get { return Instance.GetString(_OracleSQLPlusUnknownCommandBeginning); }
        }

        public static string ListCommandInvalidStartLineNumber
        {
            get { return Instance.GetString(_ListCommandInvalidStartLineNumber); }
        }

        public static string ListCommandInvalidEndLineNumber
        {
            get { return Instance.GetString(_ListCommandInvalidEndLineNumber); }
        }

        public static string OracleSQLPlusCopycommitOptionNotAValidNumber
        {
            get { return Instance.GetString(_OracleSQLPlusCopycommitOptionNotAValidNumber); }
        }

        public static string OracleSQLPlusCommandProceduresMayOnlyBeNestedToADepth
        {
            get { return Instance.GetString(_OracleSQLPlusCommandProceduresMayOnlyBeNestedToADepth); }
        }

        public static string OracleSQLPlusNothingToAppend
        {
            get { return Instance.GetString(_OracleSQLPlusNothingToAppend); }
        }

        public static string OracleSQLPlusString_Missing_Terminating_Quote
        {
            get { return Instance.GetString(_OracleSQLPlusString_Missing_Terminating_Quote); }
        }

        public static string OracleSQLPlusStringExpectedButNotFound
        {
            get { return Instance.GetString(_OracleSQLPlusStringExpectedButNotFound); }
        }

        public static string OracleSQLPlusUnknownSetOption
        {
            get { return Instance.GetString(_OracleSQLPlusUnknownSetOption); }
        }

        public static string OracleSQLPlusDelCommandNoLinesToDelete
        {
            get { return Instance.GetString(_OracleSQLPlusDelCommandNoLinesToDelete); }
        }

        /// <summary>
        /// The Del keys mirror the List ones: invalid range, invalid start, invalid end,
        /// start-less-than-end and start-or-end-invalid each have a Del entry and a List entry.
        /// Rewording one command's messages leaves the other command's untouched.
        /// </summary>
        public static string DelCommandInvalidLineNumberRange
        {
            get { return Instance.GetString(_DelCommandInvalidLineNumberRange); }
        }

        public static string DelCommandInvalidStartLineNumber
        {
            get { return Instance.GetString(_DelCommandInvalidStartLineNumber); }
        }

        public static string DelCommandInvalidEndLineNumber
        {
            get { return Instance.GetString(_DelCommandInvalidEndLineNumber); }
        }

        public static string DelCommandStartLessThanEnd
        {
            get { return Instance.GetString(_DelCommandStartLessThanEnd); }
        }

        public static string DelCommandStartOrEndInvalid
        {
            get { return Instance.GetString(_DelCommandStartOrEndInvalid); }
        }

        public static string SaveCommandFileAlreadyExists
        {
            get { return Instance.GetString(_SaveCommandFileAlreadyExists); }
        }

        public static string SaveCommandFileNameMissing
        {
            get { return Instance.GetString(_SaveCommandFileNameMissing); }
        }

        public static string SaveCommandNothingToSave
        {
            get { return Instance.GetString(_SaveCommandNothingToSave); }
        }

        public static string SaveCommandInvalidFileName
        {
            get { return Instance.GetString(_SaveCommandInvalidFileName); }
        }

        public static string SaveCommandCantCreateSaveFile
        {
            get { return Instance.GetString(_SaveCommandCantCreateSaveFile); }
        }

        public static string SaveCommandCantAppendToFile
        {
            get { return Instance.GetString(_SaveCommandCantAppendToFile); }
        }

        public static string StoreCommandMissingSetKeyword
        {
            // 'StrStoreCommandInvalidFilename' writes 'Filename' as one lower-case word, unlike
            // 'StrSaveCommandInvalidFileName'. Each must match its own entry exactly.
            get { return Instance.GetString(_StoreCommandMissingSetKeyword); }
        }

        public static string StoreCommandInvalidFilename
        {
            get { return Instance.GetString(_StoreCommandInvalidFilename); }
        }

        public static string OracleSQLPlusStringIsTooLongMaximumSizeIsNCharacter
        {
            get { return Instance.GetString(_OracleSQLPlusStringIsTooLongMaximumSizeIsNCharacter); }
        }

        public static string OracleSQLPlusCannotCreateSpoolFile
        {
            get { return Instance.GetString(_OracleSQLPlusCannotCreateSpoolFile); }
        }

        public static string OracleSQLPlusCommandCharacterCannotBeAlphanumericOrWhitespace
        {
            get { return Instance.GetString(_OracleSQLPlusCommandCharacterCannotBeAlphanumericOrWhitespace); }
        }

        public static string OracleSQLPlusMissingTableNameForSetErrorloggingOnTable
        {
            get { return Instance.GetString(_OracleSQLPlusMissingTableNameForSetErrorloggingOnTable); }
        }

        public static string OracleSQLPlusInvalidIdentifierForSetErrorloggingOnIdentifier
        {
            get { return Instance.GetString(_OracleSQLPlusInvalidIdentifierForSetErrorloggingOnIdentifier); }
        }

        public static string OracleSQLPlusEnvironmentVariableNotFound
        {
            get { return Instance.GetString(_OracleSQLPlusEnvironmentVariableNotFound); }
        }

        public static string OracleSQLPlusCommandMustBeSetOnOrOff
        {
            get { return Instance.GetString(_OracleSQLPlusCommandMustBeSetOnOrOff); }
        }

        public static string OracleSQLPlusUnknownSetOptionBeginingIgnored
        {
            // The key spells 'Begining' with one n, and the entry is matched exactly as written.
            get { return Instance.GetString(_OracleSQLPlusUnknownSetOptionBeginingIgnored); }
        }

        public static string OracleSQLPlusSetGenericMissingSetOption
        {
            get { return Instance.GetString(_OracleSQLPlusSetGenericMissingSetOption); }
        }

        public static string OracleSQLPlusSetStoreCommandIllegal
        {
            get { return Instance.GetString(_OracleSQLPlusSetStoreCommandIllegal); }
        }

        public static string OracleSQLPlusSetStoreCommandFileAlreadExists
        {
            get { return Instance.GetString(_OracleSQLPlusSetStoreCommandFileAlreadExists); }
        }

        public static string OracleSQLPlusUnknownCommandOption
        {
            get { return Instance.GetString(_OracleSQLPlusUnknownCommandOption); }
        }

        public static string OracleSQLPlusSetUnknownSetCommandOption
        {
            get { return Instance.GetString(_OracleSQLPlusSetUnknownSetCommandOption); }
        }

        public static string OracleSQLPlusChangeCommandNothingToChange
        {
            get { return Instance.GetString(_OracleSQLPlusChangeCommandNothingToChange); }
        }

        public static string OracleSQLPlusChangeInvalidChangeString
        {
            get { return Instance.GetString(_OracleSQLPlusChangeInvalidChangeString); }
        }

        public static string OracleSQLPlusChangeCommandStringNotFound
        {
            get { return Instance.GetString(_OracleSQLPlusChangeCommandStringNotFound); }
        }

        public static string OracleSQLPlusOracleSQLPlusCommandOptionNotAValidNumber
        {
            // The doubled prefix is part of both the key
            // 'StrOracleSQLPlusOracleSQLPlusCommandOptionNotAValidNumber' and the property name.
            // Shortening the key breaks the lookup; shortening the name breaks its callers.
            get { return Instance.GetString(_OracleSQLPlusOracleSQLPlusCommandOptionNotAValidNumber); }
        }

        public static string OracleSQLPlusSaveCommandIllegalCommand
        {
            get { return Instance.GetString(_OracleSQLPlusSaveCommandIllegalCommand); }
        }

        public static string OracleSQLPlusCommandCannotBeZeroOrNegative
        {
            get { return Instance.GetString(_OracleSQLPlusCommandCannotBeZeroOrNegative); }
        }

        public static string OracleSQLPlusSetNumericOptionOutofRange
        {
            get { return Instance.GetString(_OracleSQLPlusSetNumericOptionOutofRange); }
        }

        public static string MissingColumnForBreak
        {
            get { return Instance.GetString(_MissingColumnForBreak); }
        }

        public static string UnknownBreakOption
        {
            get { return Instance.GetString(_UnknownBreakOption); }
        }

        public static string BreakSpecStartWithON
        {
            get { return Instance.GetString(_BreakSpecStartWithON); }
        }

        public static string NoComputeFunctions
        {
            get { return Instance.GetString(_NoComputeFunctions); }
        }

        public static string ONOFFKeyword
        {
            // The break and compute keys spell 'StrONOFFKeyword' and
            // 'StrMissingColsForONOFFKeyword' with an all-capital ONOFF, while
            // 'StrComputeONOFAlreadySpecified' has ONOF with a single F. Each entry must carry
            // exactly these names.
            get { return Instance.GetString(_ONOFFKeyword); }
        }

        public static string MissingColsForONOFFKeyword
        {
            get { return Instance.GetString(_MissingColsForONOFFKeyword); }
        }

        public static string UnKnownComputeOption
        {
            // 'StrUnKnownComputeOption' has a capital K, while 'StrUnknownBreakOption' does not.
            // The two keys follow different casing and are each matched as written.
            get { return Instance.GetString(_UnKnownComputeOption); }
        }

        public static string MissingONKeyword
        {
            get { return Instance.GetString(_MissingONKeyword); }
        }

        public static string ComputeONOFAlreadySpecified
        {
            get { return Instance.GetString(_ComputeONOFAlreadySpecified); }
        }

        public static string OracleSQLPlusColumnValueNotValid
        {
            get { return Instance.GetString(_OracleSQLPlusColumnValueNotValid); }
        }

        public static string OracleSQLPlusReportTextLengthTooLong
        {
            get { return Instance.GetString(_OracleSQLPlusReportTextLengthTooLong); }
        }

        public static string OracleSQLPlusNoTimingElementsToShow
        {
            get { return Instance.GetString(_OracleSQLPlusNoTimingElementsToShow); }
        }

        public static string OracleSQLPlusNoTimingElementsToStop
        {
            get { return Instance.GetString(_OracleSQLPlusNoTimingElementsToStop); }
        }

        public static string OracleSQLPlusObjectIsInvalidItMayNotBeDescribed
        {
            get { return Instance.GetString(_OracleSQLPlusObjectIsInvalidItMayNotBeDescribed); }
        }

        public static string OracleSQLPlusIllegalVariableName
        {
            get { return Instance.GetString(_OracleSQLPlusIllegalVariableName); }
        }

        public static string OracleSQLPlusDefineRequiresAValueFollowingEqualSign
        {
            get { return Instance.GetString(_OracleSQLPlusDefineRequiresAValueFollowingEqualSign); }
        }

        public static string OracleSQLPlusMsgBindVariableLengthExceededChars
        {
            // 'StrOracleSQLPlusMsgBindVariableLengthExceededChars' and
            // 'StrOracleSQLPlusMsgBindVariableLengthExceeded' are separate entries; the first is
            // not the second plus a suffix at run time.
            get { return Instance.GetString(_OracleSQLPlusMsgBindVariableLengthExceededChars); }
        }

        public static string OracleSQLPlusMsgBindVariableLengthExceeded
        {
            get { return Instance.GetString(_OracleSQLPlusMsgBindVariableLengthExceeded); }
        }

        public static string OracleSqlPlusinvalidcombinationofARCHIVELOGoptions
        {
            // These four accessors spell 'OracleSqlPlus' instead of 'OracleSQLPlus' in the
            // property, the constant and the key alike; for example,
            // 'StrOracleSqlPlusillegalARCHIVELOGoption'. The difference in case is significant to
            // the lookup.
            get { return Instance.GetString(_OracleSqlPlusinvalidcombinationofARCHIVELOGoptions); }
        }

        public static string OracleSqlPlusillegalARCHIVELOGoption
        {
            get { return Instance.GetString(_OracleSqlPlusillegalARCHIVELOGoption); }
        }

        public static string OracleSqlPlusCopyCommandPartSyntaxError
        {
            get { return Instance.GetString(_OracleSqlPlusCopyCommandPartSyntaxError); }
        }

        public static string OracleSqlPlusPrintCommandErrorPrintingVariable
        {
            get { return Instance.GetString(_OracleSqlPlusPrintCommandErrorPrintingVariable); }
        }

        public static string OracleSQLPlusESCCharLongString
        {
            get { return Instance.GetString(_OracleSQLPlusESCCharLongString); }
        }

        public static string MsgOldSql
        {
            get { return Instance.GetString(_MsgOldSql); }
        }

        public static string MsgNewSql
        {
            get { return Instance.GetString(_MsgNewSql); }
        }

        public static string CaptionExpPlanOperation
        {
            // First of twelve caption keys for plan columns, from Operation through Time. Each
            // heading is read separately, so a full set of headings costs twelve lookups.
            get { return Instance.GetString(_CaptionExpPlanOperation); }
        }

        public static string CaptionExpPlanOptimizer
        {
            get { return Instance.GetString(_CaptionExpPlanOptimizer); }
        }

        public static string CaptionExpPlanCost
        {
            get { return Instance.GetString(_CaptionExpPlanCost); }
        }

        public static string CaptionExpPlanCardinality
        {
            get { return Instance.GetString(_CaptionExpPlanCardinality); }
        }

        public static string CaptionExpPlanBytes
        {
            get { return Instance.GetString(_CaptionExpPlanBytes); }
        }

        public static string CaptionExpPlanCPUCost
        {
            get { return Instance.GetString(_CaptionExpPlanCPUCost); }
        }

        public static string CaptionExpPlanIOCost
        {
            get { return Instance.GetString(_CaptionExpPlanIOCost); }
        }

        public static string CaptionExpPlanPartitionStart
        {
            get { return Instance.GetString(_CaptionExpPlanPartitionStart); }
        }

        public static string CaptionExpPlanPartitionStop
        {
            get { return Instance.GetString(_CaptionExpPlanPartitionStop); }
        }

        public static string CaptionExpPlanAccessPredicates
        {
            get { return Instance.GetString(_CaptionExpPlanAccessPredicates); }
        }

        public static string CaptionExpPlanFilterPredicates
        {
            get { return Instance.GetString(_CaptionExpPlanFilterPredicates); }
        }

        public static string CaptionExpPlanTime
        {
            get { return Instance.GetString(_CaptionExpPlanTime); }
        }

        public static string NULL
        {
            // The property named NULL resolves 'StrNULL' and returns that entry's text. It is
            // unrelated to the C# null literal and to the Null2 accessor, which reads the
            // different key 'Null2'.
            get { return Instance.GetString(_NULL); }
        }

        public static string MsgCommandExecuting
        {
            get { return Instance.GetString(_MsgCommandExecuting); }
        }

        public static string OmoExceptionUnsupportedDatatype
        {
            // Six keys share the 'StrOmoException' prefix. 'StrOmoExceptionParamterEmpty' keeps
            // the spelling 'Paramter' and 'StrOmoExceptionObjectDoesnotExist' has a lower-case
            // 'not'; both are required as written.
            get { return Instance.GetString(_OmoExceptionUnsupportedDatatype); }
        }

        public static string OmoExceptionInternalError
        {
            get { return Instance.GetString(_OmoExceptionInternalError); }
        }

        public static string OmoExceptionOperationNotSupported
        {
            get { return Instance.GetString(_OmoExceptionOperationNotSupported); }
        }

        public static string OmoExceptionParamterEmpty
        {
            get { return Instance.GetString(_OmoExceptionParamterEmpty); }
        }

        public static string OmoExceptionObjectDoesnotExist
        {
            get { return Instance.GetString(_OmoExceptionObjectDoesnotExist); }
        }

        public static string OmoExceptionNotSupportedInThisVersion
        {
            get { return Instance.GetString(_OmoExceptionNotSupportedInThisVersion); }
        }

        public static string UnsupportedCommandsInScriptMessageHeader
        {
            // The whole-script and selected-script header variants are two entries whose keys
            // differ by 'Selected'.
            get { return Instance.GetString(_UnsupportedCommandsInScriptMessageHeader); }
        }

        public static string UnsupportedCommandsInSelectedScriptMessageHeader
        {
            get { return Instance.GetString(_UnsupportedCommandsInSelectedScriptMessageHeader); }
        }

        public static string OracleSQLPlusHorizontalRule
        {
            get { return Instance.GetString(_OracleSQLPlusHorizontalRule); }
        }

        public static string MsgScriptExecutingHeader
        {
            get { return Instance.GetString(_MsgScriptExecutingHeader); }
        }

        public static string OracleSQLPlusReconnectCommandPrompt
        {
            get { return Instance.GetString(_OracleSQLPlusReconnectCommandPrompt); }
        }

        public static string OracleSQLPlusReconnectFailed
        {
            get { return Instance.GetString(_OracleSQLPlusReconnectFailed); }
        }

        public static string InvalidObject
        {
            get { return Instance.GetString(_InvalidObject); }
        }

        public static string UnsupportedColumnDatatype
        {
            get { return Instance.GetString(_UnsupportedColumnDatatype); }
        }

        public static string CannotCreateOtherSchemaObjects
        {
            get { return Instance.GetString(_CannotCreateOtherSchemaObjects); }
        }

        public static string RemoveAdditionalStmtAndRetry
        {
            get { return Instance.GetString(_RemoveAdditionalStmtAndRetry); }
        }

        public static string InvalidIPAddress
        {
            // The key 'StrInvalidIPAddress' keeps 'IP' in capitals.
            get { return Instance.GetString(_InvalidIPAddress); }
        }

        public static string ErrCannotGenerateStatement
        {
            // The next three keys have no prefix: 'ErrCannotGenerateStatement',
            // 'StartExecutingLoginScript' and 'LoginScriptPath'.
            get { return Instance.GetString(_ErrCannotGenerateStatement); }
        }

        public static string StartExecutingLoginScript
        {
            get { return Instance.GetString(_StartExecutingLoginScript); }
        }

        public static string LoginScriptPath
        {
            get { return Instance.GetString(_LoginScriptPath); }
        }

        public static string OracleSQLPlusScriptNotFound
        {
            // The last accessor returns to the Str prefix with 'StrOracleSQLPlusScriptNotFound'. A
            // new message follows the same two steps: a private const holding the exact resource
            // key, and a static getter that passes that const to GetString.
            get { return Instance.GetString(_OracleSQLPlusScriptNotFound); }
        }

        #endregion Message formatting

        #region ConnectionService

        // resource strings
        //
        // Defining resource id using which strings will be retrived from the portable resource file.
        private const string _TestLocale = "TestLocale";
        /// <summary>
        /// Each value is the exact resource name handed to ResourceManager. Because these are
        /// const, the compiler inlines the text at each use. Editing a value here changes only
        /// which entry is read, never the property that reads it.
        /// </summary>
        private const string _ConnectionDoesNotExist = "ConnectionDoesNotExist";
        private const string _CouldnotFindConnection = "CouldnotFindConnection";
        private const string _WorkSpaceFileNotFound = "WorkSpaceFileNotFound";
        private const string _QueryAlreadyCancelled = "QueryAlreadyCancelled";
        private const string _QueryNotFound = "QueryNotFound";
        private const string _QueryNotExecuted = "QueryNotExecuted";
        private const string _InvalidQuery = "InvalidQuery";
        private const string _CompletedSuccessfully = "CompletedSuccessfully";
        private const string _RowsAffected = "RowsAffected";
        private const string _PLSQLCompleted = "PLSQLCompleted";
        /// <summary>
        /// Every value in this first block equals its constant name without the leading underscore;
        /// for example, _QueryNotFound holds 'QueryNotFound'.
        /// </summary>
        private const string _MsgIdentifierUnquotedMustBeginWithLetter = "MsgIdentifierUnquotedMustBeginWithLetter";
        private const string _MsgIdentifierUnquotedCanOnlyContainAlphaNum = "MsgIdentifierUnquotedCanOnlyContainAlphaNum";
        private const string _MsgIdentifierUnquotedReserved = "MsgIdentifierUnquotedReserved";
        private const string _MsgIdentifierTooManyTokens = "MsgIdentifierTooManyTokens";
        private const string _MsgIdentifierDelimiterNoToken = "MsgIdentifierDelimiterNoToken";
        private const string _MsgIdentifierNoDelimiter = "MsgIdentifierNoDelimiter";
        private const string _MsgIdentifierEmpty = "MsgIdentifierEmpty";   
        private const string _BufferPositionIncorrect = "BufferPositionIncorrect";             
        private const string _ValueNotInRange = "ValueNotInRange";
        private const string _ValueLessThanLimit = "ValueLessThanLimit";
        private const string _PositionLineIsOutOfRange="PositionLineIsOutOfRange";
        private const string _PositionCOlumnIsOutOfRange="PositionCOlumnIsOutOfRange";
        
        private const string _ErrorConnectionServiceNullRequestParams = "ErrorConnectionServiceNullRequestParams";
        private const string _ErrorConnectionServiceNullRequestParamsOwnerUri= "ErrorConnectionServiceNullRequestParamsOwnerUri";
        private const string _ErrorConnectionServiceNullRequestParamsDataSource = "ErrorConnectionServiceNullRequestParamsDataSource";
        private const string _ErrorConnectionServiceNullRequestParamsUserName = "ErrorConnectionServiceNullRequestParamsUserName";
        private const string _ErrorConnectionServiceCancelledConnection = "ErrorConnectionServiceCancelledConnection";

        // ScriptExecutionHandler messages
        private const string _ScriptExecutionCancelled = "ScriptExecutionCancelled";
        private const string _ScriptExecutionFinished = "ScriptExecutionFinished";
        
        // DB Object Model:  Procedure parameter constants
        private const string _Name = "Name";
        private const string _Null2 = "Null2";
        private const string _CaptionType = "CaptionType";
        private const string _ArgumentName = "ArgumentName";
        private const string _Default2 = "Default2";

        //Datatool
        private const string _ParameterInOut_DisplayName = "ParameterInOut_DisplayName";
        private const string _CyclicSynonym = "CyclicSynonym"; 
        private const string _ErrObjInvalid = "ErrObjInvalid";
        private const string _MsgDescUsage = "MsgDescUsage";
        private const string _NoSupportForDbLinkInDesc = "NoSupportForDbLinkInDesc";
        private const string _ErrMissingIdentifier = "ErrMissingIdentifier";
        private const string _MsgCyclicSynonymInDescCommand = "MsgCyclicSynonymInDescCommand";
        private const string _MsgObjectTypeNotSupportedInDescCommand = "MsgObjectTypeNotSupportedInDescCommand";
        private const string _ErrObjNotExist = "ErrObjNotExist";        
        private const string _Method = "Method";
        private const string _CurrentOperationCancelled = "CurrentOperationCancelled";
        private const string _SaveToDBSuccessMsg = "SaveToDBSuccessMsg";
        private const string _SaveToDBFailedMsg = "SaveToDBFailedMsg";
        private const string _ErrorLine = "ErrorLine";
        private const string _ErrorColumn = "ErrorColumn";
        private const string _ConsoleOutBegin = "ConsoleOutBegin";
        private const string _ConsoleOutEnd = "ConsoleOutEnd";

        private const string _NoQuerySelected = "NoQuerySelected";
        private const string _UserInputTimedOut= "UserInputTimedOut";
        private const string _ImplicitResultSet= "ImplicitResultSet";
        private const string _SuccessfullySavedToFile = "SuccessfullySavedToFile";
        private const string _CodeObjNotExistOrInvalid = "CodeObjNotExistOrInvalid";
        private const string _NoComputeDefined = "NoComputeDefined";
        private const string _BreaksNotDefined = "BreaksNotDefined";
        private const string _ValidationEntityCannotBeNull = "ValidationEntityCannotBeNull";
        private const string _Request = "Request";
        private const string _VariableDoesNotExist = "VariableDoesNotExist";

        #region Message formatting
        /// <summary>
        /// This Message formatting region is nested inside the ConnectionService region. Regions
        /// only group lines for editors, and the constants inside them have the same class scope as
        /// every other member.
        /// </summary>
        private const string _MsgDone = "MsgDone";
        /// <summary>
        /// From here most values add a Str prefix to the constant name without its underscore; for
        /// example, _OracleSQLPlusExceptionHeaderForCodeIssue holds
        /// 'StrOracleSQLPlusExceptionHeaderForCodeIssue'. Exceptions in this block include
        /// _MsgDone, _OracleSQLPlusErrorOnLineNumber and the three login and statement keys near
        /// the end.
        /// </summary>
        private const string _OracleSQLPlusExceptionHeaderForCodeIssue = "StrOracleSQLPlusExceptionHeaderForCodeIssue";
        private const string _MsgCancelledByUser = "StrMsgCancelledByUser";
        private const string _MsgScriptExecutionAbortedBySystem = "StrMsgScriptExecutionAbortedBySystem";
        private const string _InternalErrorOccured = "StrInternalErrorOccured";
        private const string _OracleSQLPlusConnectCommandResult = "StrOracleSQLPlusConnectCommandResult";
        private const string _OracleSQLPlusFailedToDetectUnsupportedCommandsExecutionAborted = "StrOracleSQLPlusFailedToDetectUnsupportedCommandsExecutionAborted";
        private const string _OracleSQLPlusFailedToDetectUnsupportedCommandsExecutionAbortedAt = "StrOracleSQLPlusFailedToDetectUnsupportedCommandsExecutionAbortedAt";
        private const string _OracleSQLPlusUnsupportedCommandOption = "StrOracleSQLPlusUnsupportedCommandOption";
        private const string _OracleSQLPlusSetTimingCommandFormat = "StrOracleSQLPlusSetTimingCommandFormat";
        private const string _OracleSQLPlusAlterOutputFormat = "StrOracleSQLPlusAlterOutputFormat";
        private const string _OracleSQLPlusCreateOutputFormat = "StrOracleSQLPlusCreateOutputFormat";
        private const string _OracleSQLPlusDropOutputFormat = "StrOracleSQLPlusDropOutputFormat";
        private const string _OracleSQLPlusDeleteOutputFormat = "StrOracleSQLPlusDeleteOutputFormat";
        private const string _OracleSQLPlusInsertOutputFormat = "StrOracleSQLPlusInsertOutputFormat";
        private const string _OracleSQLPlusUpdateOutputFormat = "StrOracleSQLPlusUpdateOutputFormat";
        private const string _OracleSQLPlusMergeOutputFormat = "StrOracleSQLPlusMergeOutputFormat";
        private const string _OracleSQLPlusOneRowMerged = "StrOracleSQLPlusOneRowMerged";
        private const string _OracleSQLPlusOneRowDeleted = "StrOracleSQLPlusOneRowDeleted";
        private const string _OracleSQLPlusOneRowCreated = "StrOracleSQLPlusOneRowCreated";
        private const string _OracleSQLPlusOneRowUpdated = "StrOracleSQLPlusOneRowUpdated";
        private const string _OracleSQLPlusAnonymousPLSQLOutput = "StrOracleSQLPlusAnonymousPLSQLOutput";
        private const string _OracleSQLPlusCommitOutput = "StrOracleSQLPlusCommitOutput";
        private const string _OracleSQLPlusGrantOutput = "StrOracleSQLPlusGrantOutput";
        private const string _OracleSQLPlusRevokeOutput = "StrOracleSQLPlusRevokeOutput";
        private const string _OracleSQLPlusRollbackOutput = "StrOracleSQLPlusRollbackOutput";   
        private const string _OracleSQLPlusAnalyzeOutputFormat = "StrOracleSQLPlusAnalyzeOutputFormat";
        private const string _OracleSQLPlusTruncateOutputFormat = "StrOracleSQLPlusTruncateOutputFormat";
        private const string _OracleSQLPlusSetRoleOutput = "StrOracleSQLPlusSetRoleOutput";
        private const string _OracleSQLPlusCallOutput = "StrOracleSQLPlusCallOutput";
        private const string _OracleSQLPlusFlashbackOutput = "StrOracleSQLPlusFlashbackOutput";
        private const string _OracleSQLPlusExplainOutput = "StrOracleSQLPlusExplainOutput";
        private const string _OracleSQLPlusCreateLibraryOutput = "StrOracleSQLPlusCreateLibraryOutput";
        private const string _OracleSQLPlusPurgeOutput = "StrOracleSQLPlusPurgeOutput";   
        private const string _OracleSQLPlusCreateDatabaseLinkOutput = "StrOracleSQLPlusCreateDatabaseLinkOutput";
        /// <summary>
        /// These two constants already carry Str in their names. Their values equal the name
        /// without the underscore rather than gaining a second prefix.
        /// </summary>
        private const string _StrStatementSuccessfullyExecuted = "StrStatementSuccessfullyExecuted";
        private const string _StrSetTransaction = "StrSetTransaction";
        private const string _OracleSQLPlusAtCommandOutput = "StrOracleSQLPlusAtCommandOutput";
        private const string _OracleSQLPlusConnectInProgressMessage = "StrOracleSQLPlusConnectInProgressMessage";
        private const string _OracleSQLPlusConnected = "StrOracleSQLPlusConnected";
        private const string _OracleSQLPlusStatistics = "StrOracleSQLPlusStatistics";
        private const string _OracleSQLPlusConnectCommandUserNamePrompt = "StrOracleSQLPlusConnectCommandUserNamePrompt";
        private const string _OracleSQLPlusIgnoreUnsupportedCommandsAndExecuteScript = "StrOracleSQLPlusIgnoreUnsupportedCommandsAndExecuteScript";
        private const string _OracleSQLPlusUnsupportedCommandsDetected = "StrOracleSQLPlusUnsupportedCommandsDetected";
        private const string _OracleSQLPlusConnectCommandPwordPrompt = "StrOracleSQLPlusConnectCommandPasswordPrompt";
        private const string _OracleSQLPlusDisconnected = "StrOracleSQLPlusDisconnected";
        private const string _OracleSQLPlusNoOfRowsSelected = "StrOracleSQLPlusNoOfRowsSelected";
        private const string _OracleSQLPlusOneRowSelected = "StrOracleSQLPlusOneRowSelected";
        private const string _OracleSQLPlusNoRowsSelected = "StrOracleSQLPlusNoRowsSelected";
        private const string _OracleSQLPlusErrorOnLineNumber = "OracleSQLPlusErrorOnLineNumber";
        private const string _OracleSQLPlusDisabled = "StrOracleSQLPlusDisabled";
        private const string _DatabaseLogMode = "StrDatabaseLogMode";
        private const string _NoArchiveMode = "StrNoArchiveMode";
        private const string _AutomaticArchival = "StrAutomaticArchival";
        private const string _ArchiveLogMode = "StrArchiveLogMode";
        private const string _ArchiveDestination = "StrArchiveDestination";
        private const string _OldestOnlineLogSequence = "StrOldestOnlineLogSequence";
        private const string _NextLogSequenceToArchive = "StrNextLogSequenceToArchive";
        private const string _CurrentLogSequence = "StrCurrentLogSequence";
        private const string _EnterOldPwordForUser = "StrEnterOldPasswordForUser";
        private const string _ChangingPwordMessage = "StrChangingPasswordMessage";
        private const string _EnterPwordForUser = "StrEnterPasswordForUser";
        private const string _NewPword = "StrNewPassword";
        private const string _RetypeNewPword = "StrRetypeNewPassword";
        private const string _PwordUnchanged = "StrPasswordUnchanged";
        private const string _PwordChanged = "StrPasswordChanged";
        private const string _SqlplussessionExecutescript = "StrSqlplussessionExecutescript";
        private const string _SpoolCommandNotSpoolingMessage = "StrSpoolCommandNotSpoolingMessage";
        private const string _SpoolCommandSpoolingMessage = "StrSpoolCommandSpoolingMessage";
        private const string _UserShowMessage = "StrUserShowMessage";
        private const string _NoErrors = "StrNoErrors";
        private const string _ShowErrorsForObject = "StrShowErrorsForObject";
        private const string _ShowErrorsForObjectNoSchema = "StrShowErrorsForObjectNoSchema";
        private const string _SetWrapOn = "StrSetWrapOn";
        private const string _SetWrapOff = "StrSetWrapOff";
        private const string _SetFeedbackOnMessage = "StrSetFeedbackOnMessage";
        private const string _SetServeroutputOn = "StrSetServeroutputOn";
        private const string _AutocommitCountMessage = "StrAutocommitCountMessage";
        private const string _OracleSQLPlusAppinfoShowMessage = "StrOracleSQLPlusAppinfoShowMessage";
        private const string _OracleSQLPlusCopyCommandEnterPword = "StrOracleSQLPlusCopyCommandEnterPassword";
        private const string _OracleSQLPlusTableCreated = "StrOracleSQLPlusTableCreated";
        private const string _OracleSQLPlusSelectedrows = "StrOracleSQLPlusSelectedrows";
        private const string _OracleSQLPlusInsertedrows = "StrOracleSQLPlusInsertedrows";
        private const string _OracleSQLPlusCommitedrows = "StrOracleSQLPlusCommitedrows";
        private const string _OracleSQLPlusTableDropped = "StrOracleSQLPlusTableDropped";
        private const string _OracleSQLPlusCopyTypeCheckMessage = "StrOracleSQLPlusCopyTypeCheckMessage";
        private const string _OracleSQLPlusArraySizeIs = "StrOracleSQLPlusArraySizeIs";
        private const string _OracleSQLPlusWillCommitWhenDone = "StrOracleSQLPlusWillCommitWhenDone";
        private const string _OracleSQLPlusMaximumLongSizeIs = "StrOracleSQLPlusMaximumLongSizeIs";
        private const string _OracleSQLPlusWillCommitAfterNArrayBinds = "StrOracleSQLPlusWillCommitAfterNArrayBinds";
        private const string _OracleSQLPlusCopyCommandDefaultHost = "StrOracleSQLPlusCopyCommandDefaultHost";
        private const string _OracleSQLPlusSetEscCharShowMessage = "StrOracleSQLPlusSetEscCharShowMessage";
        private const string _SaveCommandFileCreated = "StrSaveCommandFileCreated";
        private const string _SaveCommandFileAppended = "StrSaveCommandFileAppended";
        private const string _SaveCommandFileWrote = "StrSaveCommandFileWrote";
        private const string _OracleSQLPlusSetErrorLoggingShowMessage = "StrOracleSQLPlusSetErrorLoggingShowMessage";
        private const string _RepheaderText = "StrRepheaderText";
        private const string _RepheaderTextNull = "StrRepheaderTextNull";
        private const string _OracleSQLPlusClearOperationPerformed = "StrOracleSQLPlusClearOperationPerformed";
        private const string _TitleTextNull = "StrTitleTextNull";
        private const string _OracleSQLPlusTimingElementsInUse = "StrOracleSQLPlusTimingElementsInUse";
        private const string _OracleSQLPlusTimingFor = "StrOracleSQLPlusTimingFor";
        private const string _OracleSQLPlusElapsed = "StrOracleSQLPlusElapsed";     
        private const string _OracleSQLPlusIll_Formed_Accept_Command_Starting_As = "StrOracleSQLPlusIll_Formed_Accept_Command_Starting_As";
        private const string _OracleSQLPlusAcceptCommandInputValueIncorrect = "StrOracleSQLPlusAcceptCommandInputValueIncorrect";                                                                                                                                                                                                                                                                  
        private const string _OracleSQLPlusUnknownClearOption = "StrOracleSQLPlusUnknownClearOption";
        private const string _OracleSQLPlusCommandNotImplemented = "StrOracleSQLPlusCommandNotImplemented";
        private const string _OracleSQLPlusDatatypeCannotBeCopied = "StrOracleSQLPlusDatatypeCannotBeCopied";
        private const string _OracleSQLPlusDestinationTableNotExists = "StrOracleSQLPlusDestinationTableNotExists";
        private const string _OracleSQLPlusFewerColumnListNamesThanColumnsInTheDestinationTable = "StrOracleSQLPlusFewerColumnListNamesThanColumnsInTheDestinationTable";
        private const string _OracleSQLPlusMoreColumnListNamesThanColumnsInTheDestinationTable = "StrOracleSQLPlusMoreColumnListNamesThanColumnsInTheDestinationTable";
        private const string _OracleSQLPlusSelectListHasFewerColumnsThanDestinationTable = "StrOracleSQLPlusSelectListHasFewerColumnsThanDestinationTable";
        private const string _OracleSQLPlusSelectListHasMoreColumnsThanDestinationTable = "StrOracleSQLPlusSelectListHasMoreColumnsThanDestinationTable";
        private const string _OracleSQLPlusSourceAndDestinationColumnAttributesDontMatch = "StrOracleSQLPlusSourceAndDestinationColumnAttributesDontMatch";
        private const string _OracleSQLPlusSourceAndDestinationTableAndColumnNamesDontMatch = "StrOracleSQLPlusSourceAndDestinationTableAndColumnNamesDontMatch";
        private const string _OracleSQLPlusDefineRequiresAnEqualSign = "StrOracleSQLPlusDefineRequiresAnEqualSign";
        private const string _OracleSQLPlusDefineCommandNoSymbolsCurrentlyDefined = "StrOracleSQLPlusDefineCommandNoSymbolsCurrentlyDefined";
        private const string _OracleSQLPlusDefineCommandSymbolIsUndefined = "StrOracleSQLPlusDefineCommandSymbolIsUndefined";
        private const string _OracleSQLPlusDescribeObjectNameMissingOrInvalid = "StrOracleSQLPlusDescribeObjectNameMissingOrInvalid";
        private const string _InsufficientPrivileges = "StrInsufficientPrivileges";
        private const string _OracleSQLPlusInvalidFileName = "StrOracleSQLPlusInvalidFileName";       
        private const string _ListCommandInvalidLineNumber = "StrListCommandInvalidLineNumber";
        private const string _ListCommandStartLessThanEnd = "StrListCommandStartLessThanEnd";
        private const string _ListCommandStartOrEndInvalid = "StrListCommandStartOrEndInvalid";
        private const string _OracleSQLPlusNameIsAlreadyUsedByAnExistingObject = "StrOracleSQLPlusNameIsAlreadyUsedByAnExistingObject";
        private const string _OracleSQLPlusNotConnected = "StrOracleSQLPlusNotConnected";       
        private const string _PwordCommandNewPwordsDoNotMatch = "StrPasswordCommandNewPasswordsDoNotMatch";
        private const string _PwordCommandNoOldpwordEntered = "StrPasswordCommandNoOldpasswordEntered";
        private const string _PwordCommandNoPwordEntered = "StrPasswordCommandNoPasswordEntered";
        private const string _PwordHasExpired = "StrPasswordHasExpired";
        private const string _OracleSQLPlusPrintCommandBindVariableNotDeclared = "StrOracleSQLPlusPrintCommandBindVariableNotDeclared";
        private const string _OracleSQLPlusPrintCommandNoBindVariablesOutput = "StrOracleSQLPlusPrintCommandNoBindVariablesOutput";
        private const string _OracleSQLPlusPrintCommandPrintingError = "StrOracleSQLPlusPrintCommandPrintingError";
        private const string _OracleSQLPlusScriptFileDoesntExist = "StrOracleSQLPlusScriptFileDoesntExist";
        private const string _OracleSQLPlusUnableToOpenFile = "StrOracleSQLPlusUnableToOpenFile";
        private const string _OracleSQLPlusSessionInitializationException = "StrOracleSQLPlusSessionInitializationException";
        private const string _OracleSQLPlusSetAppInfoSizeError = "StrOracleSQLPlusSetAppInfoSizeError";
        private const string _OracleSQLPlusSetCommandArgumentMissing = "StrOracleSQLPlusSetCommandArgumentMissing";
        private const string _SetInstanceConnectedToDatabase = "StrSetInstanceConnectedToDatabase";
        private const string _OracleSQLPlusSetStringExpectedButNotFound = "StrOracleSQLPlusSetStringExpectedButNotFound";
        private const string _OracleSQLPlusSlashCommandNothingInSqlBufferToRun = "StrOracleSQLPlusSlashCommandNothingInSqlBufferToRun";
        private const string _OracleSQLPlusSpoolFileNameAlreadyExist = "StrOracleSQLPlusSpoolFileNameAlreadyExist";
        private const string _SqlpromptCommand = "StrSqlpromptCommand";
        private const string _OracleSQLPlusSyntaxError = "StrOracleSQLPlusSyntaxError";
        private const string _OracleSQLPlusUnknownCommand = "StrOracleSQLPlusUnknownCommand";
        private const string _OracleSQLPlusUnsupportedCommand = "StrOracleSQLPlusUnsupportedCommand";
        private const string _OracleSQLPlusUnsupportedCommandBeginning = "StrOracleSQLPlusUnsupportedCommandBeginning";
        private const string _OracleSQLPlusNotAllowedCommand = "StrOracleSQLPlusNotAllowedCommand";
        private const string _OracleSQLPlusVariableCommandBindVariableNotDeclared = "StrOracleSQLPlusVariableCommandBindVariableNotDeclared";
        private const string _OracleSQLPlusListCommandNoLinesInSQLBuffer = "StrOracleSQLPlusListCommandNoLinesInSQLBuffer";
        private const string _ListCommandInvalidLineNumberRange = "StrListCommandInvalidLineNumberRange";
        private const string _OracleSQLPlusUnknownCommandBeginning = "StrOracleSQLPlusUnknownCommandBeginning";       
        private const string _ListCommandInvalidStartLineNumber = "StrListCommandInvalidStartLineNumber";
        private const string _ListCommandInvalidEndLineNumber = "StrListCommandInvalidEndLineNumber";
        private const string _OracleSQLPlusCopycommitOptionNotAValidNumber = "StrOracleSQLPlusCopycommitOptionNotAValidNumber";
        private const string _OracleSQLPlusCommandProceduresMayOnlyBeNestedToADepth = "StrOracleSQLPlusCommandProceduresMayOnlyBeNestedToADepth";
        private const string _OracleSQLPlusNothingToAppend = "StrOracleSQLPlusNothingToAppend";
        private const string _OracleSQLPlusString_Missing_Terminating_Quote = "StrOracleSQLPlusString_Missing_Terminating_Quote";
        private const string _OracleSQLPlusStringExpectedButNotFound = "StrOracleSQLPlusStringExpectedButNotFound";
        private const string _OracleSQLPlusUnknownSetOption = "StrOracleSQLPlusUnknownSetOption";
        private const string _OracleSQLPlusDelCommandNoLinesToDelete = "StrOracleSQLPlusDelCommandNoLinesToDelete";
        private const string _DelCommandInvalidLineNumberRange = "StrDelCommandInvalidLineNumberRange";
        private const string _DelCommandInvalidStartLineNumber = "StrDelCommandInvalidStartLineNumber";
        private const string _DelCommandInvalidEndLineNumber = "StrDelCommandInvalidEndLineNumber";
        private const string _DelCommandStartLessThanEnd = "StrDelCommandStartLessThanEnd";
        private const string _DelCommandStartOrEndInvalid = "StrDelCommandStartOrEndInvalid";
        private const string _SaveCommandFileAlreadyExists = "StrSaveCommandFileAlreadyExists";
        private const string _SaveCommandFileNameMissing = "StrSaveCommandFileNameMissing";
        private const string _SaveCommandNothingToSave = "StrSaveCommandNothingToSave";
        private const string _SaveCommandInvalidFileName = "StrSaveCommandInvalidFileName";
        private const string _SaveCommandCantCreateSaveFile = "StrSaveCommandCantCreateSaveFile";
        private const string _SaveCommandCantAppendToFile = "StrSaveCommandCantAppendToFile";
        private const string _StoreCommandMissingSetKeyword = "StrStoreCommandMissingSetKeyword";
        private const string _StoreCommandInvalidFilename = "StrStoreCommandInvalidFilename";
        private const string _OracleSQLPlusStringIsTooLongMaximumSizeIsNCharacter = "StrOracleSQLPlusStringIsTooLongMaximumSizeIsNCharacter";
        private const string _OracleSQLPlusCannotCreateSpoolFile = "StrOracleSQLPlusCannotCreateSpoolFile";
        private const string _OracleSQLPlusCommandCharacterCannotBeAlphanumericOrWhitespace = "StrOracleSQLPlusCommandCharacterCannotBeAlphanumericOrWhitespace";
        private const string _OracleSQLPlusMissingTableNameForSetErrorloggingOnTable = "StrOracleSQLPlusMissingTableNameForSetErrorloggingOnTable";
        private const string _OracleSQLPlusInvalidIdentifierForSetErrorloggingOnIdentifier = "StrOracleSQLPlusInvalidIdentifierForSetErrorloggingOnIdentifier";
        private const string _OracleSQLPlusEnvironmentVariableNotFound = "StrOracleSQLPlusEnvironmentVariableNotFound";
        private const string _OracleSQLPlusCommandMustBeSetOnOrOff = "StrOracleSQLPlusCommandMustBeSetOnOrOff";
        private const string _OracleSQLPlusUnknownSetOptionBeginingIgnored = "StrOracleSQLPlusUnknownSetOptionBeginingIgnored";
        private const string _OracleSQLPlusSetGenericMissingSetOption = "StrOracleSQLPlusSetGenericMissingSetOption";
        private const string _OracleSQLPlusSetStoreCommandIllegal = "StrOracleSQLPlusSetStoreCommandIllegal";
        private const string _OracleSQLPlusSetStoreCommandFileAlreadExists = "StrOracleSQLPlusSetStoreCommandFileAlreadExists";
        private const string _OracleSQLPlusUnknownCommandOption = "StrOracleSQLPlusUnknownCommandOption";        
        private const string _OracleSQLPlusSetUnknownSetCommandOption = "StrOracleSQLPlusSetUnknownSetCommandOption";
        private const string _OracleSQLPlusChangeCommandNothingToChange = "StrOracleSQLPlusChangeCommandNothingToChange";
        private const string _OracleSQLPlusChangeInvalidChangeString = "StrOracleSQLPlusChangeInvalidChangeString";
        private const string _OracleSQLPlusChangeCommandStringNotFound = "StrOracleSQLPlusChangeCommandStringNotFound";
        private const string _OracleSQLPlusOracleSQLPlusCommandOptionNotAValidNumber = "StrOracleSQLPlusOracleSQLPlusCommandOptionNotAValidNumber";
        private const string _OracleSQLPlusSaveCommandIllegalCommand = "StrOracleSQLPlusSaveCommandIllegalCommand";
        private const string _OracleSQLPlusCommandCannotBeZeroOrNegative = "StrOracleSQLPlusCommandCannotBeZeroOrNegative";
        private const string _OracleSQLPlusSetNumericOptionOutofRange = "StrOracleSQLPlusSetNumericOptionOutofRange";
        private const string _MissingColumnForBreak = "StrMissingColumnForBreak";
        private const string _UnknownBreakOption = "StrUnknownBreakOption";
        private const string _BreakSpecStartWithON = "StrBreakSpecStartWithON";
        private const string _NoComputeFunctions = "StrNoComputeFunctions";
        private const string _ONOFFKeyword = "StrONOFFKeyword";
        private const string _MissingColsForONOFFKeyword = "StrMissingColsForONOFFKeyword";
        private const string _UnKnownComputeOption = "StrUnKnownComputeOption";
        private const string _MissingONKeyword = "StrMissingONKeyword";
        private const string _ComputeONOFAlreadySpecified = "StrComputeONOFAlreadySpecified";
        private const string _OracleSQLPlusColumnValueNotValid = "StrOracleSQLPlusColumnValueNotValid";
        private const string _OracleSQLPlusReportTextLengthTooLong = "StrOracleSQLPlusReportTextLengthTooLong";
        private const string _OracleSQLPlusNoTimingElementsToShow = "StrOracleSQLPlusNoTimingElementsToShow";
        private const string _OracleSQLPlusNoTimingElementsToStop = "StrOracleSQLPlusNoTimingElementsToStop";
        private const string _OracleSQLPlusObjectIsInvalidItMayNotBeDescribed = "StrOracleSQLPlusObjectIsInvalidItMayNotBeDescribed";
        private const string _OracleSQLPlusIllegalVariableName = "StrOracleSQLPlusIllegalVariableName";
        private const string _OracleSQLPlusDefineRequiresAValueFollowingEqualSign = "StrOracleSQLPlusDefineRequiresAValueFollowingEqualSign";
        private const string _OracleSQLPlusMsgBindVariableLengthExceededChars = "StrOracleSQLPlusMsgBindVariableLengthExceededChars";
        private const string _OracleSQLPlusMsgBindVariableLengthExceeded = "StrOracleSQLPlusMsgBindVariableLengthExceeded";
        private const string _OracleSqlPlusinvalidcombinationofARCHIVELOGoptions = "StrOracleSqlPlusinvalidcombinationofARCHIVELOGoptions";
        private const string _OracleSqlPlusillegalARCHIVELOGoption = "StrOracleSqlPlusillegalARCHIVELOGoption";
        private const string _OracleSqlPlusCopyCommandPartSyntaxError = "StrOracleSqlPlusCopyCommandPartSyntaxError";
        private const string _OracleSqlPlusPrintCommandErrorPrintingVariable = "StrOracleSqlPlusPrintCommandErrorPrintingVariable";
        private const string _OracleSQLPlusESCCharLongString = "StrOracleSQLPlusESCCharLongString";       
        private const string _MsgOldSql = "StrMsgOldSql";
        private const string _MsgNewSql = "StrMsgNewSql";
        private const string _CaptionExpPlanOperation = "StrCaptionExpPlanOperation";
        private const string _CaptionExpPlanOptimizer = "StrCaptionExpPlanOptimizer";
        private const string _CaptionExpPlanCost = "StrCaptionExpPlanCost";
        private const string _CaptionExpPlanCardinality = "StrCaptionExpPlanCardinality";
        private const string _CaptionExpPlanBytes = "StrCaptionExpPlanBytes";
        private const string _CaptionExpPlanCPUCost = "StrCaptionExpPlanCPUCost";
        private const string _CaptionExpPlanIOCost = "StrCaptionExpPlanIOCost";
        private const string _CaptionExpPlanPartitionStart = "StrCaptionExpPlanPartitionStart";
        private const string _CaptionExpPlanPartitionStop = "StrCaptionExpPlanPartitionStop";
        private const string _CaptionExpPlanAccessPredicates= "StrCaptionExpPlanAccessPredicates";
        private const string _CaptionExpPlanFilterPredicates = "StrCaptionExpPlanFilterPredicates";
        private const string _CaptionExpPlanTime = "StrCaptionExpPlanTime";
        private const string _MsgQueryError = "StrMsgQueryError";
        private const string _NULL = "StrNULL";
        private const string _MsgCommandExecuting = "StrMsgCommandExecuting";
        private const string _OmoExceptionUnsupportedDatatype = "StrOmoExceptionUnsupportedDatatype";
        private const string _OmoExceptionInternalError = "StrOmoExceptionInternalError";
        private const string _OmoExceptionOperationNotSupported = "StrOmoExceptionOperationNotSupported";
        private const string _OmoExceptionParamterEmpty = "StrOmoExceptionParamterEmpty";
        private const string _OmoExceptionObjectDoesnotExist = "StrOmoExceptionObjectDoesnotExist";
        private const string _OmoExceptionNotSupportedInThisVersion = "StrOmoExceptionNotSupportedInThisVersion";
        private const string _UnsupportedCommandsInScriptMessageHeader = "StrUnsupportedCommandsInScriptMessageHeader";
        private const string _UnsupportedCommandsInSelectedScriptMessageHeader = "StrUnsupportedCommandsInSelectedScriptMessageHeader";
        private const string _OracleSQLPlusHorizontalRule = "StrOracleSQLPlusHorizontalRule";
        private const string _MsgScriptExecutingHeader = "StrMsgScriptExecutingHeader";
        private const string _OracleSQLPlusReconnectCommandPrompt = "StrOracleSQLPlusReconnectCommandPrompt";
        private const string _OracleSQLPlusReconnectFailed = "StrOracleSQLPlusReconnectFailed";
        private const string _InvalidObject = "StrInvalidObject";
        private const string _UnsupportedColumnDatatype = "StrUnsupportedColumnDatatype";
        private const string _CannotCreateOtherSchemaObjects = "StrCannotCreateOtherSchemaObjects";
        private const string _RemoveAdditionalStmtAndRetry = "StrRemoveAdditionalStmtAndRetry";
        private const string _InvalidIPAddress = "StrInvalidIPAddress";
        private const string _ErrCannotGenerateStatement = "ErrCannotGenerateStatement";
        private const string _StartExecutingLoginScript = "StartExecutingLoginScript";
        private const string _LoginScriptPath = "LoginScriptPath";
        private const string _OracleSQLPlusScriptNotFound = "StrOracleSQLPlusScriptNotFound";
        #endregion Message formatting

        #endregion ConnectionService
    }        
}
