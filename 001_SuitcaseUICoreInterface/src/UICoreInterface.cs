/*
 * Declares shared types for a UI layer and its core: a callback type for named string messages, a
 * table of integer result codes, a small set of machine license states, and font format kinds.
 * These types hold no state or behavior; callers only pass and compare their values. Result codes
 * in AgentError are plain ints, so equality is exact and a specific code never matches a generic
 * one such as kError. Some names share a value, so turning a value back into a name cannot tell
 * those names apart.
 */
namespace Suitcase.UICoreInterface
{
    /// <summary>
    /// Takes a message name and its payload as two strings and returns nothing, so a receiver gives
    /// no answer through the call. As with any C# delegate, several handlers can be combined into
    /// one; each runs in subscription order, and an exception thrown by one stops the rest from
    /// running.
    /// </summary>
    public delegate void MessageRouterDelegate(string messageName, string data);

    /// <summary>
    /// The values are backed by int. Outside the first block, codes come in runs that share their
    /// lower 24 bits and differ only in the top byte, for example kFileNotFound 0x01001005 and
    /// kDirectoryNotFound 0x02001005; members in the first block have all of their lower 24 bits
    /// zero. Casting any int to AgentError succeeds even when no member has that value, so a switch
    /// over it can receive values that have no name.
    /// </summary>
    public enum AgentError
    {
        /// <summary>
        /// kUnknown is the only negative member, so it cannot collide with any of the positive
        /// codes below.
        /// </summary>
        kUnknown = -1,
        kAlreadyInitialized = 0x12000000,
        kDatabaseError = 0x0D000000,
        kError = 0x01000000,
        kFatalError = 0x02000000,
        kIndexOutOfRange = 0x0C000000,
        kInvalidParam = 0x04000000,
        kItemAlreadyExists = 0x09000000,
        kItemNotHandled = 0x0A000000,
        kMissingParam = 0x13000000,
        kNotANumber = 0x0F000000,
        kNotFound = 0x07000000,
        kNotImplemented = 0x08000000,
        kNotInitialized = 0x11000000,
        kNotSupported = 0x10000000,
        kNullPointer = 0x05000000,
        kOutOfMemory = 0x06000000,
        kStopped = 0x14000000,
        /// <summary>
        /// This member is zero, so default(AgentError) and an unassigned field of this type read as
        /// kSuccess, not kUnknown.
        /// </summary>
        kSuccess = 0x00000000,
        kUnstatic = 0x03000000,
        kVersionMismatch = 0x0E000000,

        kCorruptedFontNeedToRestartComputer = 0x02004002,
        kScanInterruptedByFontActivationChange = 0x01004002,

        /// <summary>
        /// kAgentUninitialized is 0x0100200D, while the generic kNotInitialized above is
        /// 0x11000000, so a check against one of them never catches the other.
        /// </summary>
        kAgentShutdown = 0x0200200D,
        kAgentUninitialized = 0x0100200D,
        kDateParsingError = 0x01001014,
        kExcluded = 0x0100101A,
        kInvalidXML = 0x0200101A,

        kFileNotOpen = 0x01001004,
        kOpenFailed = 0x02001004,

        kCouldNotDecodeInput = 0x03001005,

        kDirectoryFull = 0x08001005,
        kDirectoryNotEmpty = 0x06001005,
        kDirectoryNotFound = 0x02001005,
        kDiskFull = 0x09001005,
        kEnumFolderContentsCanceled = 0x07001005,
        kFileIsLocked = 0x0A001005,
        kFileNotFound = 0x01001005,
        kFileOrDirectoryAlreadyExists = 0x04001005,

        kInvalidCharacterForFileSystemRepresentation = 0x0C001005,
        kInvalidPath = 0x05001005,

        kMoveFailed = 0x0B001005,

        kIllFormattedPathData = 0x03001016,

        kVaultNotInitialized = 0x01001016,
        kVersionConflict = 0x02001016,

        kCantActivateDueToNonSystemFontConflict = 0x05004001,
        kCantActivateDueToSystemFontConflict = 0x07004001,
        kCantDeActivateSystemFonts = 0x08004001,
        kCantChangeRequiredFontActivation = 0x0E004001,

        kActivatedOverConflict = 0x0F004001,
        kFontChangedActivationState = 0x04004001,
        kInvalidActivationMode = 0x0A004001,
        kInvalidFontIDs = 0x09004001,
        kOSActivationError = 0x02004001,
        kOSDeactivationError = 0x03004001,
        kOSFileSystemError = 0x01004001,
        kPathTooLongToActivate = 0x0B004001,
        kVersionsEqual = 0x06004001,

        kFontNotAvailableYet = 0x01002003,
        kSomePreviewDeactivationErrors = 0x02002003,

        /// <summary>
        /// The run ending 0x004018 is reused below: kFailedToConnect and kServerError carry the
        /// same values as the proxy members here.
        /// </summary>
        kFontServerProxyBadRequest = 0x02004018,
        kFontServerProxyFailedToConnect = 0x01004018,
        kFontServerProxyServerError = 0x03004018,
        kFontServerProxyUnknownError = 0x04004018,
        kFontsNotDownloaded = 0x09004018,
        kReplicationDisconnected = 0x02004017,

        /// <summary>
        /// Same value as kFontServerProxyFailedToConnect, so the two names compare equal, and
        /// Enum.ToString may print either one.
        /// </summary>
        kFailedToConnect = 0x01004018,

        /// <summary>
        /// Same value as kFontServerProxyServerError, so a switch cannot list both as separate case
        /// labels, because C# rejects duplicate case constants.
        /// </summary>
        kServerError = 0x03004018,

        kSignInFailed = 0x0C004018,
        kDemoExpired = 0x0F004018,
        kSessionExpired = 0x0D004018,
        kSessionDeleted = 0x10004018,
        kIncompatibleClient = 0x0B004018,
        kProductOveruseDetected = 0x0E004018,

        kFontToolCrashed = 0x01004006,
        kFontToolFailedToLaunch = 0x02004006,
        kCorruptCantRepair = 0x0200400D,
        kNotAFontFile = 0x0100400D,
        kPrinterFileMissing = 0x0400400D,
        kRepairFailed = 0x0300400D,
        kCorrupt = 0x0500400D,

        kHTTPFailedToConnectToHost = 0x0100101C,
        kIPCClientReplyTimeout = 0x0200100E,
        kIPCClientServiceUnavailable = 0x0300100E,
        kIPCReceiverCreateFailed = 0x02001009,
        kIPCReceiverInvalidName = 0x01001009,
        kIPCReceiverMessageTooLarge = 0x03001009,
        kIPCReceiverNotWaiting = 0x04001009,
        kIPCSenderConnectFailed = 0x0200100A,
        kIPCSenderInvalidName = 0x0100100A,
        kIPCSenderReceiverNotAvailable = 0x0300100A,
        kIPCSenderSendDataFailed = 0x0400100A,
        kInvalidPathKeys = 0x01007003,
        kPathDataNotSpecified = 0x03007003,
        kVaultRootDoesNotExist = 0x02007003,
        kInvalidMessage = 0x01004015,
        kFontAdderDoneProcessing = 0x04004005,
        kFontAdderNothingToProcess = 0x03004005,
        /// <summary>
        /// This upper-case name is an ordinary member like the others; its value places it in the
        /// 0x004005 run with kFontAdderDoneProcessing and kFontAdderNothingToProcess.
        /// </summary>
        ADD_FONTS_INSUFFICIENT_PERMISSIONS = 0x01004005,
        kKVTreeMisformedFormatString = 0x0100101B,
        kXMLParseFailed = 0x0100100F,
        kXMLDocNullObject = 0x01001010,
        kXMLNodeNullObject = 0x01001011,
        kXMLNodeUnexpectedNodes = 0x03001011,
        kXMLNodeWrongNodeType = 0x02001011,
        kXMLSerializableInvalidAttribute = 0x04001008,
        kXMLSerializableInvalidAttributeContent = 0x0A001008,
        kXMLSerializableInvalidCDATASection = 0x06001008,
        kXMLSerializableInvalidChildElement = 0x05001008,
        kXMLSerializableInvalidChildNode = 0x07001008,
        kXMLSerializableInvalidTextContent = 0x03001008,
        kXMLSerializableMissingRequiredAttribute = 0x08001008,
        kXMLSerializableMissingRequiredChildElement = 0x09001008,
        kXMLSerializableRequiredTextIsBlank = 0x0B001008,
        kXMLSerializableWrongElementName = 0x02001008,
        kXMLSerializableWrongNodeType = 0x01001008,
        kLockBusyErr = 0x0100100C,
        kMutexDeadlockErr = 0x0100100B,
        kMutexInvalidErr = 0x0200100B,
        kAssetManagerBusy = 0x0100400C,
        kFontMissing = 0x0300400C,
        kAssetManagerFontPlatformIncompatibility = 0x0200400C,

        kLoginSessionRequired = 0x01002005,
        kAgentRunningInWrongMode = 0x03002005,
        kCannotUpgradeDatabase = 0x01002009,
        kCannotDeleteLockedAttribute = 0x03002001,
        kCannotEditLockedAttribute = 0x02002001,
        kOneOrMoreClassificationsNotFound = 0x05002001,
        kOneOrMoreFoundriesNotFound = 0x04002001,
        kOneOrMoreKeywordsNotFound = 0x01002001,
        kOneOrMoreStylesNotFound = 0x06002001,
        kCannotRemoveFonts = 0x14002001,
        kCannotAddNonGoogleFontsToSet = 0x11002001,
        kCannotAddNonGoogleFontsToWorkgroup = 0x10002001,

        kCouldNotCopyFile = 0x04004007,
        kCouldNotCreateFolder = 0x03004007,
        kFontUnavailableToExport = 0x0D004007,
        kNoAvailableFontsToExport = 0x0E004007,
        kNoFontsToExport = 0x06004007,
        kNotGrantedPermissionToExportFonts = 0x09004007,
        kPathTooLong = 0x0C004007,
        kTaskStopped = 0x02004007,
        COLLECT_FAILED_ERRORS = 0x01004007,
        COLLECT_FAILED_FATAL = 0x05004007,
        COLLECT_FAILED_INCOMPLETE = 0x07004007,

        kDestContainerDoesNotExist = 0x0300400A,
        kFontNotInSourceContainer = 0x0200400A,

        kFontDoesNotMatch = 0x0700400A,
        kInvalidMove = 0x0100400A,
        kSrcContainerDoesNotExist = 0x0400400A,

        kNoMissingFontsFound = 0x0800400A,
        kInvalidVault = 0x01002008,
        kVaultInUse = 0x02002008,
        IsStation64VaultDirectory = 0x03002008,
        kAlreadyLoggedIn = 0x02002004,
        kAlreadyOffline = 0x04002004,
        kAlreadyOnline = 0x05002004,
        kNotLoggedIn = 0x01002004,

        kOffline = 0x03002004,
        OFFLINE_CANNOT_LAUNCH_MANAGE_SUITCASE_BROWSER = 0x06002004,

        kSetManagerCannotAddSystemFontsToSet = 0x06004009,
        /// <summary>
        /// Its value sits in the run ending 0x002001, next to kCannotAddSystemFontsToSet, not in
        /// the 0x004009 run that most kSetManager names use; the next two members also end in
        /// 0x002001.
        /// </summary>
        kSetManagerCannotAddSystemFontsToWorkgroup = 0x08002001,
        kSetManagerCannotAddTypekitFontsToSet = 0x13002001,
        kSetManagerCannotAddTypekitFontsToWorkgroup = 0x12002001,
        kSetManagerCannotCreateSharedSetsInAllFontsWorkgroup = 0x0B004009,
        kSetManagerGlobalSmartSetNotSupported = 0x09004009,
        kSetManagerIncompatibleSetType = 0x07004009,
        kSetManagerInvalidMove = 0x02004009,
        kSetManagerInvalidSetCopy = 0x05004009,
        kSetManagerInvalidSetMove = 0x04004009,
        kSetManagerInvalidSetType = 0x03004009,
        kProblemFontsNotCopiedToDestSet = 0x0E004009,

        kSetManagerSetNotFound = 0x08004009,
        kSetManagerWorkGroupIDDoesNotExist = 0x01004009,
        kSetManagerWorkgroupNotFound = 0x0A004009,
        kCannotAddSystemFontsToSet = 0x09002001,
        kCannotAddFontsToUnsupportedWorkgroup = 0x0200400B,
        kCannotRemoveSystemFonts = 0x0100400B,

        kRestrictedWorkgroup = 0x0700400B,
        kFromRestrictedWorkgroup = 0x0800400B,
        kCannotDeleteFromWorkgroup = 0x0900400B,
        DOWNLOAD_LIB_FAILED_BEING_SHARED = 0x0A00400B,

        kAlreadyExited = 0x06001015,
        kFailedToLaunch = 0x04001015,
        kNotExecutableFile = 0x03001015,
        kProcessAlreadyLaunched = 0x01001015,
        kProcessMustBeLaunched = 0x02001015,
        kStillRunning = 0x05001015,

        kInvalidResultSpecContents = 0x02007002,
        kInvalidResultSpecPath = 0x01007002,

        kFailedToAcquireLock = 0x0100101D,

        /// <summary>
        /// The run ending 0x001012 fills every top byte from 0x01 through 0x15, 21 codes in all,
        /// listed here in name order, not value order.
        /// </summary>
        kAuthorizationDenied = 0x14001012,
        kCallbackAborted = 0x07001012,
        kConstraintViolation = 0x11001012,
        kDatabaseCorrupted = 0x0B001012,
        kDatabaseEmpty = 0x0F001012,
        kDatabaseFull = 0x0C001012,
        kDatabaseIOError = 0x0A001012,
        kDatabaseLocked = 0x05001012,
        kDatabaseNotAttached = 0x01001012,
        kDatabaseOpenFailed = 0x0D001012,
        kDatabaseReadonly = 0x08001012,
        kDatabaseSchemaChanged = 0x10001012,
        kInvalidDatabaseFile = 0x15001012,
        kLockProtocolError = 0x0E001012,
        kOperationInterrupted = 0x09001012,
        kPermissionDenied = 0x06001012,
        kSchemaDefNotAttached = 0x04001012,
        kSqliteMisuse = 0x13001012,
        kTransactionAlreadyPending = 0x03001012,
        kTransactionNotPending = 0x02001012,
        kTypeMismatch = 0x12001012,

        /// <summary>
        /// kDatabaseNotSet and the schema-version members after it form the separate run ending
        /// 0x001013, numbered 0x01 through 0x08.
        /// </summary>
        kDatabaseNotSet = 0x01001013,

        kSchemaVersionMismatch = 0x02001013,
        FLPlatformSQLiteVersionNotUsingSchemaVersionInfo = 0x03001013,
        FLPlatformObsoleteSQLiteVersion = 0x04001013,
        FLDB_LatestNotGreaterThanSchemaVersion = 0x05001013,
        FLDB_SchemaVersionLessThanOldestSupported = 0x06001013,
        FLDB_IncompatiblePlatformURWithPlatformType = 0x07001013,
        URWIndexerNotFLDBIndexer = 0x08001013,
        kColumnNotFoundInSchemaDef = 0x02001019,
        kNoColumnsAdded = 0x01001019,
        kMissingOperand = 0x01001017,

        kDatabaseSessionMismatch = 0x02004019,
        kFontsManagerBusy = 0x0100400F,
        kTaskAlreadyBusy = 0x01004016,
        kWaitTimedOutErr = 0x0100100D,
        kInvalidUUIDFormat = 0x0100101E,
        kArrayIndexError = 0x02001007,
        kEmptyValueBytes = 0x03001007,
        kValueConversionError = 0x05001007,
        kValueSizeMismatch = 0x04001007,
        kValueTypeError = 0x01001007,
        kRunningOutOfDiskSpace = 0x01002016,
        kPermissionsIssue = 0x02002016,
        kInvalidArchive = 0x03002016,
        kInvalidDatabase = 0x04002016,
        kIncompatibleDatabase = 0x05002016
    }

    /// <summary>
    /// Members start at 3, so default(MachineLicenseState), which is 0, has no name, and 1 and 2
    /// have no name either; a freshly created field of this type holds an unnamed value.
    /// </summary>
    public enum MachineLicenseState
    {
        kMachineLicenseLoginAuthFailed = 4,
        kMachineLicenseLoginPending = 3,
        kMachineLicenseServerConnectFailed = 5
    }

    /// <summary>
    /// Values run from -1 to 12 with no gaps, so a cast int within that range always maps to a
    /// named member.
    /// </summary>
    public enum FontType
    {
        /// <summary>
        /// kInvalid and kUnknown are distinct values: zero, and so default(FontType), is kUnknown,
        /// while kInvalid has to be set explicitly as -1.
        /// </summary>
        kInvalid = -1,
        kUnknown = 0,
        kTrueType = 1,
        kPostscript = 2,
        kPostscriptOutline = 3,
        kOpenTypeTrueType = 4,
        kOpenTypePostscript = 5,
        kPostscriptMultipleMaster = 6,
        kDoubleByteOCF = 7,
        kDoubleByteCID = 8,
        kTrueTypeCollection = 9,
        TypeKit = 10,
        WOFF = 11,
        SVG = 12
    }
}
