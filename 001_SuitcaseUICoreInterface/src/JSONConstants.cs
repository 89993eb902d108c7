/*
 * Defines the strings that this interface layer uses as JSON object keys, enumerated values, icon
 * identifiers, status and progress keys, and a few pieces of display text, each as a public const
 * field. The fields hold no state and relate to one another only through their text. Several
 * constants share one value, so a payload carrying that string cannot show which constant its
 * writer used; the meaning comes from where the string appears. The class also implements
 * IDisposable with a public constructor and a dispose pair that release nothing, so callers can
 * create, hold and dispose an instance, although every constant is read through the type name.
 */
using System;
using System.Linq;

namespace Suitcase.UICoreInterface
{
    /// <summary>
    /// Every member is const and so implicitly static, and C# rejects reading one through an
    /// instance reference, so an instance carries no data and all reads go through
    /// JSONConstants.Name. Const values are copied into each caller at compile time, so changing a
    /// string means recompiling every assembly that uses it. The class is not sealed, and
    /// Dispose(bool) is protected virtual, so a subclass can override it.
    /// </summary>
    public class JSONConstants : IDisposable
    {
        public const string LanguageCode = "languageCode";

        // font identification keys
        public const string Path = "path";
        /// <summary>
        /// Path and DocPath both hold the text path, so a reader matching on that key treats a font
        /// path and a document path alike.
        /// </summary>
        public const string Paths = "paths";
        /// <summary>
        /// FontsRoot, FamilyGroupFonts and SortedFonts all hold fonts, so the same key text is used
        /// at a root, inside a family group and in sorted results.
        /// </summary>
        public const string FontsRoot = "fonts";
        public const string ID = "id";
        public const string DocTrackingSetID = "docTrackingSetID";
        public const string IDs = "ids";
        public const string Entry = "entry";
        public const string GlyphID = "glyphID";
        public const string SetID = "setID";
        public const string SetIDs = "setIDs";
        public const string DisplayName = "displayName";
        public const string DisplayNames = "displayNames";
        public const string DateAdded = "dateAdded";
        /// <summary>
        /// The wire text is postScriptName with a capital S, while the identifier reads
        /// PostscriptName; wherever keys are compared case-sensitively, peers must send the string
        /// exactly as it stands.
        /// </summary>
        public const string PostscriptName = "postScriptName";
        /// <summary>
        /// The identifier says Explorer, but the key actually written is canRevealInFileSystem.
        /// </summary>
        public const string CanRevealInExplorer = "canRevealInFileSystem";

        // font ui keys
        public const string Enabled = "enabled";
        public const string Exclude = "exclude";
        public const string FontType = "fontType";
        public const string FontTypeName = "fontTypeName";
        public const string FontTypeLongName = "fontTypeLongName";
        public const string Foundry = "foundry";
        public const string ActivationModeForToggle = "activationModeForToggle";
        public const string ActivationMode = "activationMode";
        public const string FavoritesToggle = "favoritesToggle";
        public const string IsFavorite = "isFavorite";
        public const string IsCorrupt = "isCorrupt";
        public const string Location = "location";
        public const string Tooltip = "tooltip";
        public const string IconTooltip = "iconTooltip";
        public const string Styles = "styles";
        /// <summary>
        /// Family, Foundry and Comment share their text with the advanced find targets
        /// Find_FamilyName, Find_Foundry and Find_Comment, so one string serves both as a font
        /// field key and as a search target.
        /// </summary>
        public const string Family = "family";
        public const string Version = "version";
        public const string FontSense = "fontSense";
        public const string Libraries = "libraries";
        public const string FontInfo = "fontInfo";
        public const string Comment = "comment";
        public const string PartialName = "partialName";
        public const string CodepointBlockID = "codepointBlockID";
        public const string Codepoints = "codepoints";
        public const string CodepointBlocks = "codepointBlocks";
        public const string Keystroke = "keystroke";
        public const string PreviewString = "previewString";


        public const string MoveInPlaceFonts = "moveInPlaceFonts";

        // setting/status keys
        public const string AppIdentifier = "appIdentifier";
        public const string Copy = "copy";
        public const string Create = "create";
        public const string Message = "message";
        public const string LinkText = "linkText";
        public const string LinkURL = "linkURL";
        public const string IsConnectMessage = "isConnectMessage";
        public const string Dismissable = "dismissable";
        public const string IsSuitcaseDeadToMe = "isSuitcaseDeadToMe";
        public const string WindowTitle = "windowTitle";
        /// <summary>
        /// Indeterminate and StatusIndeterminate both hold indeterminate.
        /// </summary>
        public const string Indeterminate = "indeterminate";
        public const string MinValue = "minValue";
        public const string MaxValue = "maxValue";
        /// <summary>
        /// Value, DataChangeValue and Find_Value all hold value, so a general setting value, a data
        /// change value and a find term value share one key.
        /// </summary>
        public const string Value = "value";
        /// <summary>
        /// This value is PascalCase while the keys around it are camelCase, so under case-sensitive
        /// matching it has to be sent with the capital U.
        /// </summary>
        public const string UpgradeDatabase = "UpgradeDatabase";
        public const string EnglishEULAPath = "englishEULAPath";
        public const string GoogleFontsEnabled = "googleFontsEnabled";
        public const string SmartSearchQuery = "smartSearchQuery";
        public const string ShowingFindQuery = "showingFindQuery";
        public const string FindQuery = "findQuery";
        /// <summary>
        /// The identifier mentions an index, but the key written is just page.
        /// </summary>
        public const string WizardPageIdx = "page";
        public const string Confirmed = "confirmed";
        public const string ConfirmFontDelete = "confirmFontDelete";
        public const string ShowVaultFontDeleteWarning = "showVaultFontDeleteWarning";
        public const string StopCore = "stopCore";
        /// <summary>
        /// EnableDocTracking and Enablement_DocTrackingEnabled both hold documentTrackingEnabled,
        /// so the setting and the menu enablement flag use the same key text.
        /// </summary>
        public const string EnableDocTracking = "documentTrackingEnabled";
        public const string DocSortColumn = "documentSortColumn";
        public const string IncludeDocuments = "includeDocuments";
        public const string TrackedDocumentsRoot = "trackedDocuments";

        // document keys
        public const string DocIcon_AffinityDesigner = "documenticon-ad";
        public const string DocIcon_AffinityPhoto = "documenticon-ap";
        public const string DocIcon_AffinityPublisher = "documenticon-apub";
        public const string DocIcon_AI = "documenticon-ai";
        public const string DocIcon_AEP = "documenticon-aep";
        public const string DocIcon_AIT = "documenticon-ait";
        public const string DocIcon_ICML = "documenticon-icml";
        public const string DocIcon_ICMT = "documenticon-icmt";
        public const string DocIcon_INCX = "documenticon-incx";
        public const string DocIcon_INDD = "documenticon-indd";
        public const string DocIcon_PSB = "documenticon-psb";
        public const string DocIcon_PSD = "documenticon-psd";
        public const string DocIcon_Missing = "document-missing";
        public const string DocIcon_Modified = "document-modified";
        public const string DocIcon_ModifiedList = "document-modified-list";

        public const string DocThumbnailPath = "thumbnailPath";
        /// <summary>
        /// Shares the text path with Path.
        /// </summary>
        public const string DocPath = "path";
        public const string DocModifiedDate = "lastModified";
        public const string DocCreatedDate = "createdDate";
        public const string DocIsModified = "modified";
        public const string DocIsMissing = "missing";
        /// <summary>
        /// DocType and the library key Type both hold type.
        /// </summary>
        public const string DocType = "type";
        public const string HostAppName = "hostAppName";


        // Quick Find Tags
        public const string DocQuickFind_All = "All";
        public const string DocQuickFind_FontName = "FontName";
        public const string DocQuickFind_Path = "Path";
        public const string DocQuickFind_Tags = "Keyword";
        public const string DocFileName = "fileName";

        // preference keys
        public const string IgnoreUnavailableFonts = "ignoreUnavailableFonts";

        // View Mode keys
        public const string FamilyRoot = "familyGroups";
        public const string IsFamilyView = "isFamilyView";
        public const string IsSorted = "isSorted";
        public const string IsListView = "isListView";
        public const string FontSortColumn = "fontSortColumn";
        public const string ShowIncompatibleFonts = "showIncompatibleFonts";
        /// <summary>
        /// FamilyGroupName and the library key Name both hold name.
        /// </summary>
        public const string FamilyGroupName = "name";
        public const string FamilyGroupFonts = "fonts";
        /// <summary>
        /// The key written is librariesAndSets, not the word root.
        /// </summary>
        public const string LibrariesRoot = "librariesAndSets";
        public const string Categories = "categories";
        public const string Localize = "localize";
        public const string DeleteFromLibrary = "deleteFromLibrary";
        public const string DeleteFromSuitcase = "deleteFromSuitcase";
        public const string SortGroup = "sortGroup";
        public const string ListViewSelectionIDs = "listViewSelectionIDs";

        // Preview Mode keys
        public const string PreviewSize = "previewSize";
        public const string PreviewMode = "previewMode";
        public const string FontViewMode = "fontViewMode";
        public const string Tile = "tile";
        public const string QuickType = "quicktype";
        public const string Waterfall = "waterfall";
        public const string ABC123 = "abc123";
        public const string DocumentTile = "documentTile";
        public const string DocumentList = "documentList";

        // View All Libraries keys
        public const string FullView = "fullView";
        public const string SplitView = "splitView";

        // Selection and Expansion keys
        public const string Selected = "selected";
        public const string IsExpanded = "expanded";
        /// <summary>
        /// The timestamp keys go out as selectionUpdated and expansionUpdated; the word TimeStamp
        /// appears only in the identifiers.
        /// </summary>
        public const string SelectionTimeStamp = "selectionUpdated";
        public const string ExpansionTimeStamp = "expansionUpdated";
        /// <summary>
        /// There are four selection lists, one each for libraries, sets, smart searches and
        /// document tracking sets, matching the four parent type tags Type_Library through
        /// Type_DocTrackingSet.
        /// </summary>
        public const string Selected_Libraries = "selectedLibraries";
        public const string Selected_Sets = "selectedSets";
        public const string Selected_SmartSearches = "selectedSmartSearches";
        public const string Selected_DocTrackingSets = "selectedDocTrackingSets";
        public const string Expanded_Items = "expandedItems";
        public const string FamilyExpansionKey = "familyExpansionKey";  // for consumption by UI when some parts require fully qualified keys
        public const string FamilyExpansionKeys = "familyExpansionKeys"; // format for use in setting_set_ui_state and get_ui_setting
        public const string CheckForUpdates = "checkForUpdates";
        public const string AddInPlace = "addInPlace";

        public const string OverrideConfict = "overrideConflict";
        public const string VaultLocation = "vaultLocation";

        public const string Clipboard_RtfValue = "rtfValue";
        public const string Clipboard_PlainTextValue = "plainTextValue";

        // Machine License Dialog
        public const string PermanentActivation = "permanentActivation";
        public const string IgnoreThreshhold = "ignoreThreshold";

        public const string MatchingFonts = "matchingFonts";

        // parent tags
        public const string Type_Library = "library";
        public const string Type_StaticSet = "staticset";
        public const string Type_SmartSearch = "smartsearch";
        public const string Type_DocTrackingSet = "documenttrackingset";

        // library category tags
        public const string Category_TeamSync = "teamsync";
        public const string Category_TypeSync = "typesync";
        public const string Category_Local = "local";        
        /// <summary>
        /// The category written for this identifier is thirdParty.
        /// </summary>
        public const string Category_WebFonts = "thirdParty";
        public const string Category_SystemFonts = "systemFonts";
        public const string Category_SmartSearches = "smartSearches";

        // parent icons
        public const string Icon_Google = "library-google";
        public const string Icon_Local = "library-local";
        public const string Icon_Temporary = "library-temp";
        public const string Icon_TeamSync = "library-teamsync";
        public const string Icon_TeamSyncOffline = "library-teamsync-offline";
        public const string Icon_TypeSync = "library-typesync";
        public const string Icon_TypeSyncOffline = "library-typesync-offline";
        public const string Icon_TypeKit = "library-typekit";
        public const string Icon_System = "library-system";
        public const string Icon_SmartSearch = "set-smartsearch";
        public const string Icon_SmartSearchLocked = "set-smartsearch-locked";
        public const string Icon_StaticSet = "set-staticset";
        public const string Icon_AfterEffects = "doctrackingset-aftereffects";
        public const string Icon_Illustrator = "doctrackingset-illustrator";
        public const string Icon_InDesign = "doctrackingset-indesign";
        public const string Icon_Photoshop = "doctrackingset-photoshop";
        public const string Icon_AffinityDesigner = "doctrackingset-affinity-designer";
        public const string Icon_AffinityPhoto = "doctrackingset-affinity-photo";
        public const string Icon_AffinityPublisher = "doctrackingset-affinity-publisher";

        // activation icons
        public const string Icon_FavoritesEmpty = "favorite-empty";
        public const string Icon_FavoritesPartial = "favorite-partial";
        public const string Icon_FavoritesFull = "favorite-full";
        public const string Icon_ActivationLocked = "activation-locked-active";
        public const string Icon_ActivationActive = "activation-active";
        public const string Icon_ActivationMixed = "activation-mixed";
        public const string Icon_ActivationTemp = "activation-temp";
        public const string Icon_ActivationBad = "activation-bad";
        /// <summary>
        /// The identifier says Plugin, but the icon name written is activation-non-user.
        /// </summary>
        public const string Icon_ActivationPlugin = "activation-non-user";
        public const string Icon_ActivationInactive = "activation-inactive";
        public const string Icon_ActivationCorrupt = "activation-corrupt";
        public const string Icon_ActivationMissing = "activation-missing";
        public const string Icon_ActivationWrongPlatform = "activation-wrongplatform";

        // library keys 
        public const string Title = "title";
        public const string Type = "type";
        public const string Icon = "icon";
        public const string ListIcon = "listIcon";
        public const string ItemCount = "itemCount";
        public const string ActivationIcon = "activationIcon";
        public const string FavoriteIcon = "favoriteIcon";
        public const string Children = "children";
        public const string IsHeader = "isHeader";
        public const string Selectable = "selectable";
        public const string IsSeparator = "isSeparator";

        // library menu commands
        public const string CanAddFonts = "canAddFonts";
        public const string CanAddFiles = "canAddFiles";
        public const string Name = "name";
        public const string CanShare = "canShare";
        public const string CanUnshare = "canUnshare";
        public const string CanDelete = "canDelete";
        public const string CanDeleteFonts = "canDeleteFonts";
        public const string CanRename = "canRename";
        public const string CanCollect = "canCollect";
        public const string CanCopyBetweenLibraries = "canCopyBetweenLibraries";
        public const string CanAddItemsFromOutsideLibrary = "canAddItemsFromOutsideLibrary";
        public const string CanActivate = "canActivate";
        public const string CanDeactivate = "canDeactivate";
        public const string CanModifySets = "canModifySets";
        public const string CanPreview = "canPreview";
        public const string Classification = "classification";
        public const string ShowActivation = "showActivation";

        // changes for fully-qualifying library keys
        public const string ActivationToken = "activationToken";
        public const string LibraryID = "libraryID";
        public const string LibraryIDs = "libraryIDs";
        public const string LimitToFontLocation = "limitToFontLocation";
        public const string SmartSearchIDs = "smartSearchIDs";
        public const string ParentLibrary = "parentLibrary";
        public const string RestrictToSelection = "restrictToSelection";
        /// <summary>
        /// The key written is menuItems, not the identifier's wording.
        /// </summary>
        public const string AdvancedFindLibraries = "menuItems";

        // data prefixes
        public const string Prefixes_LibraryID = "l"; // concatenated in front of the library ID;  for fully-qualifying editable library keys
        public const string Prefixes_SetID = "s";
        /// <summary>
        /// Prefixes_SmartSearchID begins with Prefixes_SetID. A key such as sm12 starts with both s
        /// and sm, so code that splits a prefixed key must test sm before s; otherwise it reads the
        /// smart search key as set m12.
        /// </summary>
        public const string Prefixes_SmartSearchID = "sm";

        // "data_changes" (for IPC delegation)
        public const string DataChangeRoot = "changes";
        public const string DataChangeType = "changeType";
        /// <summary>
        /// The three DataChangeType_ strings name a font count for a library, a set or a document
        /// tracking set. This value key repeats the text of Value and Find_Value.
        /// </summary>
        public const string DataChangeValue = "value";
        public const string DataChangeType_LibraryFontCount = "libraryFontCount";
        public const string DataChangeType_SetFontCount = "setFontCount";
        public const string DataChangeType_TrackingSetFontCount = "docTrackingSetFontCount";

        // login keys
        public const string Login_Email = "email";
        public const string Login_Username = "username";
        public const string Login_Password = "password";
        public const string Login_JWT = "jwt";
        public const string Login_Authcode = "authcode";
        public const string Login_IdToken = "idToken";
        public const string Login_RefreshToken = "refreshToken";
        public const string Login_ServerUserUUID = "serverUUID";
        public const string Login_CachedUserUUID = "storedUUID";
        /// <summary>
        /// Login_VaultUsername (Username) and Login_Username (username) differ only in the case of
        /// the first letter, so a lookup that ignores case would treat them as one key.
        /// </summary>
        public const string Login_VaultUsername = "Username";

        // font info dialog keys
        public const string FontInfo_SelectedTabIndex = "currentInfoTab";
        public const string FontInfo_GeneralInfoTab = "generalInfoTab";
        public const string FontInfo_PreviewInfoTab = "previewInfoTab";
        public const string FontInfo_QuickMatchInfoTab = "quickMatchInfoTab";
        public const string FontInfo_GlyphInfoTab = "glyphInfoTab";
        public const string FontInfo_DocumentInfoTab = "documentInfoTab";

        // Potentially corrupt font
        public const string CorruptFont_Paths = "CorruptPaths";
        public const string CorruptFont_PostscriptNames = "CorruptPostScriptNames";
        public const string CorruptFont_Errors = "CorruptErrors";

        // localized names for info dialog modality tables
        public const string SupportedLanguageNames = "languageNames";
        public const string Languages = "languages";
        public const string Variants = "variants";

        // document info dialog keys
        public const string DocInfo_GeneralTab = "documentGeneralInfoTab";
        public const string DocInfo_FontsTab = "documentFontsInfoTab";

        public const string SearchString = "searchString";
        public const string Filter = "filter";

        // quick find keys
        public const string All_QuickFind = "All";
        public const string DisplayName_QuickFind = "DisplayName";
        public const string PostScriptName_QuickFind = "PostScriptName";
        public const string Family_QuickFind = "Family";
        public const string Foundry_QuickFind = "Foundry";
        public const string Classification_QuickFind = "Classification";
        public const string Tag_QuickFind = "Keyword";

        // advanced find keys
        public const string Find_Criteria = "criteria";
        public const string Find_QueryTerms = "queryTerms";
        public const string Find_Target = "target";
        public const string Find_Operator = "operator";
        public const string Find_Value = "value";
        public const string Find_PostscriptName = "postscript-name";
        public const string Find_ActivationState = "activation-state";
        public const string Find_Tags = "keyword";
        public const string Find_HasTagsTarget = "has-keywords";

        public const string Find_Name = "display-name";
        public const string Find_FamilyName = "family";
        public const string Find_Duplicates = "duplicates";
        public const string Find_FontSense = "font-sense";
        public const string Find_Location = "fontLocation";
        public const string Find_TempFonts = "temporary fonts";
        public const string Find_FontType = "font-type";
        public const string Find_Version = "font-version";
        public const string Find_Favorites = "favorite";
        public const string Find_DateAdded = "date-added";
        public const string Find_Platform = "compatible-with-current-platform";
        public const string Find_Foundry = "foundry";
        public const string Find_Classification = "classification";
        public const string Find_Style = "style";
        public const string Find_Comment = "comment";
        public const string Find_HasComment = "has-comment";
        public const string Find_ProblemFonts = "problem-fonts";

        // advanced find query operators
        public const string Find_Any = "Any";
        public const string Find_All = "All";
        public const string Op_Activated = "Activated";
        public const string Op_AutoActivated = "AutoActive";
        public const string Op_Deactivated = "NotActivated";
        public const string Op_Contains = "Contains";
        public const string Op_NotContains = "NotContains";
        public const string Op_StartsWith = "StartsWith";
        public const string Op_NotStartsWith = "NotStartsWith";
        public const string Op_Matches = "Matches";
        public const string Op_NotMatches = "NotMatches";
        public const string Op_GreaterThan = "GreaterThan";
        public const string Op_LessThan = "LessThan";
        
        // advanced find query values
        public const string Find_Yes = "1";
        public const string Find_No = "0";
        public const string Find_Recent = "Recent";
        public const string Find_DuplicatePSName = "FontFace__postscript_name";
        public const string Find_DuplicateFSense = "FontFace__fontsense_chk";
        public const string Find_CID = "CID";
        /// <summary>
        /// The font type values contain spaces and hyphens, such as OpenType - PS, and Find_Unknown
        /// is two hyphens, so they only match when compared as whole strings.
        /// </summary>
        public const string Find_OpenTypePS = "OpenType - PS";
        public const string Find_OpenTypeTT = "OpenType - TT";
        public const string Find_PostScript = "PostScript";
        public const string Find_PostScriptMM = "PostScript - MM";
        public const string Find_TrueType = "TrueType";
        public const string Find_TTCollection = "TrueType Collection";
        public const string Find_Unknown = "--";
        public const string Find_Vault = "Vault";
        public const string Find_LeftInPlace = "LeftInPlace";
        /// <summary>
        /// Find_Temporary is LeftInPlaceTemp, which begins with Find_LeftInPlace, so a StartsWith
        /// test for LeftInPlace also matches temporary fonts; only an exact comparison keeps the
        /// two apart.
        /// </summary>
        public const string Find_Temporary = "LeftInPlaceTemp";
        public const string Find_AllSystem = "AllSystemFonts";
        public const string Find_Google = "Google";
        public const string Find_Typekit = "Typekit";

        // naming patterns
        public const string Localize_EntireFont = "Entire Font ({0} Glyphs) (LOCALIZE ME)";

        // menu enablement keys

        public const string Enablement_State = "_state";
        public const string Enablement_SyncMenuEnabled = "syncMenuEnabled";
        public const string Enablement_DeleteFontsEnabledMultiSelect = "deleteFontsEnabledMultiSelect";

        public const string Enablement_DocTrackingEnabled = "documentTrackingEnabled";

        // preferences about hiding menu options
        public const string HideMenuItemsForMachineLicensing = "hideMenuItemsForMachineLicensing";
        public const string HideMenuItemsForExcludingPersonalLibraries = "hideMenuItemsForExcludingPersonalLibraries";

        // don't show again dialogs

        public const string SuppressionKey = "suppressionKey";
        public const string SuppressDialog_DeleteAllTempFonts = "suppressDeleteAllTempFontsDialog";
        public const string SuppressDialog_RemoveDocuments = "suppressRemoveDocumentsConfirmation";
        public const string SuppressDialog_DeleteAttributes = "suppressDeleteAttributesDialog";

        // Status Updates

        public const string StatusItem = "statusItem";
        public const string StatusKey = "statusKey";
        public const string StatusIndeterminate = "indeterminate";
        public const string StatusPercent = "percent";
        public const string StatusMessage = "statusMessage";
        public const string Status_NoStatus = "";
        /// <summary>
        /// Every non-empty status value begins with status_, and the two replication values share
        /// status_replication_, so a prefix test on that longer string covers both.
        /// </summary>
        public const string Status_AddFonts = "status_add_fonts";
        public const string Status_RemoveFonts = "status_remove_fonts";
        public const string Status_Collect = "status_collect_fonts";
        public const string Status_Offline = "status_offline";
        public const string Status_FontServerReplication = "status_replication_fontserver";
        public const string Status_GoogleFontReplication = "status_replication_googlefonts";
        public const string Status_MoveFontsToVault = "status_move_fonts_to_vault";
        public const string Status_BulkAddDocuments = "status_bulk_add_documents";

        // libraries and sets: reusable attributes

        public const string AttributesClassifications = "classifications";
        public const string AttributesFoundries = "foundries";
        /// <summary>
        /// AttributesStyles and Styles both hold styles.
        /// </summary>
        public const string AttributesStyles = "styles";
        public const string AttributesTags = "tags";
        public const string AttributeFamilies = "families";
        public const string AttributesNumFonts = "numFonts";
        public const string AttributesIsLocked = "isLocked";
        public const string AttributesState = "state";

        // menu item check states
        public const string CheckedState_All = "all";
        public const string CheckedState_None = "none";
        public const string CheckedState_Mixed = "mixed";

        // Right-click commands from attribute panels
        public const string AttributeID = "attributeID";
        public const string AttributeIDs = "attributeIDs";
        public const string AttributeType = "attributeType";

        // Host/Plugins keys
        public const string InstalledHostApps = "installedHostApps";
        public const string InstalledPlugins = "installedPlugins";

        // Progress Keys ones that start with GVaultArchiver are for legacy reasons
        public const string Progress_ArchiverWindowTitle = "GVaultArchiver_WindowTitle";
        public const string Progress_ArchiverTitle = "GVaultArchiver_ProgressTitle";
        public const string Progress_ArchiverStartMessage = "GVaultArchiver_ProgressStartMessage";
        public const string Progress_ArchiverFinishedMessage = "GVaultArchiver_ProgressFinishedMessage";
        /// <summary>
        /// These three restore keys lack the GVaultArchiver_ prefix, so a prefix test on
        /// GVaultArchiver_ does not cover every Progress_ constant.
        /// </summary>
        public const string Progress_ArchiverRestoreTitle = "VaultRestoreProgressTitle";
        public const string Progress_ArchiverRestoreStartMessage = "VaultRestoreProgressStartMessage";
        public const string Progress_ArchiverRestoreWindowTitle = "VaultRestoreWindowTitle";
        public const string Progress_ArchiverRestartUI = "GVaultArchiver_RestartUI";

        /// <summary>
        /// These two hold English sentences with spaces and punctuation, not identifier-style keys
        /// like the surrounding progress constants.
        /// </summary>
        public const string Progress_UpgradeDBTitle = "Upgrading Database";
        public const string Progress_UpgradeDBMessage = "Please wait while this operation completes.";

        // Vault Archive
        public const string Progress_ArchiverShuttingDownCore = "GVaultArchiver_ShuttingDownCore";
        public const string Progress_ArchiverCreatingTempDir = "GVaultArchiver_CreatingTempDir";
        public const string Progress_ArchiverCopyingVault = "GVaultArchiver_CopyingVault";
        public const string Progress_ArchiverCollectingInPlace = "GVaultArchiver_CollectingInPlace";
        public const string Progress_ArchiverCompressing = "GVaultArchiver_Compressing"; 
        public const string Progress_ArchiverCleanup = "GVaultArchiver_RemovingTempDir";
                
        // Vault Restore
        public const string Progress_ArchiverCreatingNewVault = "GVaultArchiver_CreatingNewVault";
        public const string Progress_ArchiverDecompressingArchive = "GVaultArchiver_DecompressingArchive";
        public const string Progress_ArchiverUpdatingInPlaceFonts = "GVaultArchiver_UpdatingInPlaceFonts";

        // Change Vault Path
        public const string Progress_ArchiverChangingVaultPath = "GVaultArchiver_ChangingVaultPath";
        public const string Progress_ArchiverRemovingArchive = "GVaultArchiver_RemovingArchive";

        public const string ErrorCode = "error";
        public const string ErrorData = "errorData";
        public const string Fatal = "fatal";
        public const string TaskType = "taskType";

        /// <summary>
        /// Each task type value carries TaskType_ inside the string itself, so the text written
        /// under the taskType key is, for example, TaskType_Collect rather than Collect.
        /// </summary>
        public const string ErrorTaskType_FontsAddRemove = "TaskType_FontsAddRemove";
        public const string ErrorTaskType_Libraries = "TaskType_Libraries";
        public const string ErrorTaskType_Activation = "TaskType_Activation";
        public const string ErrorTaskType_Collect = "TaskType_Collect";

        public const string MachineLicenseDialog = "MachineLicenseDialog";

        // sorting
        public const string SortHeaders = "sortHeaders";
        public const string SortHeaderName = "sortHeaderName";
        public const string SortedFonts = "fonts";
        public const string SortedFamilyGroups = "familyGroups";
        public const string IsSortAscending = "isSortAscending";

        // sort headers
        public const string SortName = "Name";
        public const string SortType = "Type";
        public const string SortFoundry = "Foundry";
        public const string SortActivation = "Activation";
        public const string SortFavorites = "Favorites";
        public const string SortDateAdded = "DateAdded";
        public const string SortClassification = "Classification";
        /// <summary>
        /// The sort header written for this identifier is DateModified, while SortDateAdded stays
        /// DateAdded.
        /// </summary>
        public const string SortLastModified = "DateModified";
        public const string SortPostscriptName = "PostscriptName";

        /// <summary>
        /// These two keys use an underscore, unlike the camelCase keys elsewhere.
        /// </summary>
        public const string FontUpdates = "font_updates";
        public const string FamilyGroupUpdates = "familyGroup_updates";

        public const string Metric_ClosedReachOut = "close_revulytics_reachout";

        // caution dialog results: match panel font replacement
        public const string PossibleMatches = "possibleReplacements";
        public const string FontMatchedIcon = "fontMatchedIcon";
        /// <summary>
        /// The match results share the FontMatch_ prefix followed by one lowercase word: perfect,
        /// possible or missing.
        /// </summary>
        public const string FontMatchPerfect = "FontMatch_perfect";
        public const string FontMatchPossible = "FontMatch_possible";
        public const string FontMatchMissing = "FontMatch_missing";

        public const string ConnectEndpointURL = "connectEndpointURL"; // url to open connect when we call it in the browser
        public const string ConnectAutoLoginURL = "connectAutoLoginURL"; // url that contains auth tokens for opening connect with auto login functionality

        // Pendo events
        public const string PendoEventType = "EventType";
        public const string PendoEvent_QuavavanConnectClick = "Native Client Quavavan Connect Button Click";
        public const string PendoEvent_ProductivityTipsClick = "Native Client Productivity Tips Button Click";
        public const string PendoEvent_AdministrationClick = "Native Client Administration Click";

        public const string PendoEvent_UpgradeBannerClicked = "Native Client Upgrade Banner Click";
        public const string PendoEvent_UpgradeBannerClosed = "Native Client Upgrade Banner Close";

        /// <summary>
        /// This is a relative path with a query string, not a full address, so it has to be
        /// appended to a base address before use; the query text must be kept exactly as written.
        /// </summary>
        public const string ProTipURL_GeneralTips = "fonts?pendo=EeL09BtXR-dFkIvwtCG2W-N9w-4";
        /// <summary>
        /// A bare path segment that, like the tips path, needs a base address in front of it.
        /// </summary>
        public const string ConnectURL_Administration = "administration";

        /// <summary>
        /// Takes no arguments and sets nothing, because the class has no instance fields; it only
        /// makes it possible to create an instance to hold or dispose.
        /// </summary>
        public JSONConstants() { }

        // NOTE: despite the following functions standard boilerplate for the dispose pattern, 
        //       because all values contained in this class are contant, it is really safe to do nothing on dispose
        //       this can safely be ignored, it's really just used to have a clean interface to hold on to an instance in which these 
        //       string values live in.

        protected virtual void Dispose(bool disposeManagedResources)
        {
            // Dispose() passes true, so on that path this branch is skipped and the method does
            // nothing. Only a call that passes false reaches SuppressFinalize here.
            if (!disposeManagedResources)
            {
                // no unmanaged resources to clean up.
                GC.SuppressFinalize(this);
            }
        }

        /// <summary>
        /// Calls Dispose(true), which does nothing, then GC.SuppressFinalize(this). The class
        /// declares no finalizer and every member is a constant, so calling this more than once
        /// just repeats that request.
        /// </summary>
        public void Dispose()
        {
            // no unmanaged resources to clean up.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void pb() { }
    }
}
