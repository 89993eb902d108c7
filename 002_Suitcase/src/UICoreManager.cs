/*
 * Gives the rest of the program one process-wide object for talking to the native UICore
 * component. Most public methods copy their arguments into a request DO or a small dictionary,
 * serialize it with Json.NET and pass it with a message name to UICore.SendMessageToUICore,
 * returning nothing to the caller. The instance is built lazily on first access to Instance. Its
 * constructor creates UICore and a UICoreMessageRouter, hands the router's listener to UICore, and
 * sets up three listeners that turn library-pane and info-tab UI events into core messages, plus
 * two broadcasters for preview-string and find-config changes. A few calls (vault validation, link
 * and login URL lookup, the metrics flag) return values directly from UICore. On application exit
 * the router stops processing and UICore is disposed.
 */
using Newtonsoft.Json;
using Suitcase.DataObjects;
using Suitcase.UICoreInterface;
using Suitcase.Utils;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Suitcase
{

    /// <summary>
    /// The class is sealed and its only constructor is private, so Instance is the only way to
    /// reach it. Every caller therefore shares the same uiCore handle, router, listeners and
    /// broadcasters.
    /// </summary>
    public sealed class UICoreManager
    {
        #region Private Member Variables

        // The UICore Interface
        private UICore uiCore;

        // The broadcaster of UICore messages
        private UICoreMessageRouter uiCoreMessageRouter;

        #region Listeners

        // Listeners (Target > UICoreManager)
        private AutoListener<LibraryPaneSelectionChangedEventArgs> LibraryPaneSelectionEventListener;
        /// <summary>
        /// Holds the toggle listener created in the constructor. Its handler, OnLibraryPaneToggled,
        /// turns the expanded items into an UpdateLibraryExpansion message stamped with the current
        /// UTC time.
        /// </summary>
        private AutoListener<LibraryPaneCategoryToggledEventArgs> LibraryPaneToggleEventListener;
        /// <summary>
        /// Listener for details-pane tab changes. OnFontInfoTabSelectionChanged maps the selected
        /// tab to a tab name and picks either the font or the document tab message.
        /// </summary>
        private AutoListener<FontInfoTabSelectionChangedEventArgs> FontInfoTabSelectionChangedEventListener;

        #endregion Listeners

        #region Broadcasters

        // Broadcasters (UICoreManager > Targets)
        private AutoBroadcaster<UpdatePreviewStringEventArgs> UpdatePreviewStringEvent;
        /// <summary>
        /// Fired only through FireFindConfigChangedEvent, after QuickFind or SetAdvancedFindQuery
        /// has updated the matching flag on ConfigManager. The flag therefore already holds the new
        /// value when the event goes out.
        /// </summary>
        private AutoBroadcaster<FindConfigChangedEventArgs> FindConfigChangedEvent;

        #endregion Broadcasters

        #endregion Private Member Variables

        #region Singleton Support

        /// <summary>
        /// volatile makes the unlocked read in Instance see either null or a reference to a fully
        /// constructed manager, which the double-checked pattern below depends on.
        /// </summary>
        private static volatile UICoreManager _instance;
        /// <summary>
        /// Private object used only to serialize creation of the instance. Locking on it rather
        /// than on the type keeps outside code from taking the same lock.
        /// </summary>
        private static object syncRoot = new object();

        public static UICoreManager Instance
        {
            get
            {
                // First check: once the instance exists, every later read returns it without
                // taking the lock.
                if (_instance == null)
                {
                    lock (syncRoot)
                    {
                        // Second check inside the lock. A thread that waited while another thread
                        // built the manager finds it non-null, so a second UICore is never created
                        // and ApplicationExit is never hooked twice.
                        if (_instance == null)
                        {
                            // Construction runs on whichever thread first reads Instance. As side
                            // effects it initializes UICore with the router and subscribes to
                            // Application.ApplicationExit.
                            _instance = new UICoreManager();
                        }
                    }
                }

                return _instance;
            }
        }

        #endregion Singleton Support

        #region Methods

        #region EncapsulatedMessagingMethods

        /// <summary>
        /// Tell UICore to activate the fonts with the given ids. This is fire-and-forget; and the client 
        /// should be listening for a  FontActivated event.
        /// </summary>
        /// <param name="List<int> fontIDs"></param>
        /// <param name="List<int> libraryIDs"></param>
        /// <param name="List<int> setIDs"></param>
        public void ActivateFonts(List<int> fontIDs, List<int> libraryIDs, List<int> setIDs, List<int> smartSearchIDs, bool permanent, bool ignoreThreshold)
        {
            // All four ID lists and both flags travel in one request, so a single call can name
            // fonts and containers together. Nothing is validated, filtered or deduplicated here;
            // the lists are passed through exactly as given.
            ActivateFontsRequestDO requestData = new ActivateFontsRequestDO();
            requestData.FontIDs = fontIDs;
            requestData.LibraryIDs = libraryIDs;
            requestData.SetIDs = setIDs;
            requestData.SmartSearchIDs = smartSearchIDs;
            // permanent and ignoreThreshold are copied unchanged into PermanentActivation and
            // IgnoreThreshold; their meaning is left to the receiving side.
            requestData.PermanentActivation = permanent;
            requestData.IgnoreThreshold = ignoreThreshold;

            uiCore.SendMessageToUICore("ActivateFonts", Newtonsoft.Json.JsonConvert.SerializeObject(requestData));
        }

        /// <summary>
        /// Set fonts favorite status, given list of font ids
        /// </summary>
        /// <param name="fontIDs"></param>
        /// <param name="isFavorite"></param>
        public void SetFontsFavorite(List<int> fontIDs, bool isFavorite)
        {
            // The one isFavorite value applies to every font in the list, so marking some fonts
            // and unmarking others takes two calls. The message is named SetFavoriteFonts, not
            // after this method.
            SetFontsFavoriteRequestDO requestData = new SetFontsFavoriteRequestDO();
            requestData.FontIDs = fontIDs;
            requestData.IsFavorite = isFavorite;

            uiCore.SendMessageToUICore("SetFavoriteFonts", Newtonsoft.Json.JsonConvert.SerializeObject(requestData));
        }

        /// <summary>
        /// Deactivate the given fonts
        /// </summary>
        /// <param name="fontIDs"></param>
        public void DeactivateFonts(List<int> fontIDs, List<int> libraryIDs, List<int> setIDs, List<int> smartSearchIDs)
        {
            // Same four ID lists as ActivateFonts but with no permanent or threshold flags. The
            // lists go into the request unchanged.
            DeactivateFontsRequestDO requestData = new DeactivateFontsRequestDO();
            requestData.FontIDs = fontIDs;
            requestData.LibraryIDs = libraryIDs;
            requestData.SetIDs = setIDs;
            requestData.SmartSearchIDs = smartSearchIDs;

            // Tell UICore to deactivate the fonts (which will also fire a FontDeactivatedEvent, not handled here)
            uiCore.SendMessageToUICore("DeactivateFonts", Newtonsoft.Json.JsonConvert.SerializeObject(requestData));
        }

        /// <summary>
        /// Share a library; the core may answer with PromptMoveInPlaceFonts, and the retry then
        /// moves the library's left-in-place fonts.
        /// </summary>
        public void ShareLibrary(int libraryID, bool moveInPlaceFonts)
        {
            // moveInPlaceFonts is the only field that differs between the first request and the
            // retry described in the summary, so the same libraryID has to be passed both times.
            ShareLibraryRequestDO requestData = new ShareLibraryRequestDO();
            requestData.LibraryID = libraryID;
            requestData.MoveInPlaceFonts = moveInPlaceFonts;

            uiCore.SendMessageToUICore("ShareLibrary", JsonConvert.SerializeObject(requestData));
        }

        public void UnshareLibrary(int libraryID)
        {
            // Only the library ID is sent, wrapped in the same SingleIDValueDO that
            // GetFontSupportedLanguages uses.
            SingleIDValueDO requestData = new SingleIDValueDO();
            requestData.ID = libraryID;

            uiCore.SendMessageToUICore("UnshareLibrary", JsonConvert.SerializeObject(requestData));
        }

        /// <summary>
        /// Sends Message to the UICore to deactivate System Fonts.
        /// </summary>
        public void DeactivateSystemFonts()
        {
            // The message name alone carries the request; the payload is an empty string rather
            // than null.
            uiCore.SendMessageToUICore("DeactivateSystemFonts", string.Empty);
        }

        /// <summary>
        /// Add fonts to the given library and sets. Documents is an additional flag.
        /// </summary>
        /// <param name="fontPaths"></param>
        /// <param name="libraryIDs"></param>
        /// <param name="setIDs"></param>
        /// <param name="includeDocuments"></param>
        public void AddFonts(List<string> fontPaths, List<int> libraryIDs, List<int> setIDs, bool includeDocuments)
        {
            // Paths are sent as given and are not checked for existence here. libraryIDs and
            // setIDs name the destinations, and includeDocuments is copied as a plain flag.
            AddFontsRequestDO requestData = new AddFontsRequestDO();
            requestData.PathsToAdd = fontPaths;
            requestData.LibraryIDs = libraryIDs;
            requestData.SetIDs = setIDs;
            requestData.IncludeDocuments = includeDocuments;
            uiCore.SendMessageToUICore("AddFonts", Newtonsoft.Json.JsonConvert.SerializeObject(requestData));
        }

        /// <summary>
        /// Add fonts to the default library
        /// </summary>
        /// <param name="fontPaths"></param>
        public void AddFontsToDefaultLibrary(List<string> fontPaths)
        {
            // No library or set IDs are included, so which library counts as the default is not
            // decided by this method.
            AddFontsToDefaultLibraryRequestDO requestData = new AddFontsToDefaultLibraryRequestDO();
            requestData.PathsToAdd = fontPaths;
            uiCore.SendMessageToUICore("AddFontsToDefaultLibrary", Newtonsoft.Json.JsonConvert.SerializeObject(requestData));
        }

        /// <summary>
        /// Update documents
        /// </summary>
        /// <param name="documentIDs"></param>
        public void UpdateDocuments(List<int> documentIDs)
        {
            // A one-key dictionary is used instead of a DO. For document IDs 3 and 7 the payload
            // is {"ids":[3,7]}.
            var idDict = new Dictionary<string, List<int>> { { "ids", documentIDs } };

            uiCore.SendMessageToUICore("UpdateDocuments", Newtonsoft.Json.JsonConvert.SerializeObject(idDict));
        }

        /// <summary>
        /// Open document, given its id
        /// </summary>
        /// <param name="documentID"></param>
        public void OpenDocument(int documentID)
        {
            // Same one-key shape as GetDocumentFonts, GetFontInfo and GetFontDocuments: document
            // 12 gives {"id":12}.
            var idDict = new Dictionary<string, int> { { "id", documentID } };

            uiCore.SendMessageToUICore("OpenDocument", Newtonsoft.Json.JsonConvert.SerializeObject(idDict));
        }

        /// <summary>
        /// Delete fonts given a set of font ids and library/set ids 
        /// </summary>
        /// <param name="List<int> fontIDs"></param>
        /// <param name="List<int> libraryIDs"></param>
        /// <param name="List<int> setIDs"></param>
        /// <param name="bool confirmed"></param>
        public void RemoveFonts(List<int> libraryIDs, List<int> setIDs, List<int> smartSearchIDs, List<int> fontIDs,
            bool deleteFromLibrary, bool deleteFromSuitcase, bool confirmed)
        {
            // The parameter order differs from ActivateFonts and DeactivateFonts, with the
            // container lists first and fontIDs fourth, so positional callers must match it. The
            // three booleans are independent and copied straight into the request.
            RemoveFontsRequestDO requestData = new RemoveFontsRequestDO();
            requestData.LibraryIDs = libraryIDs;
            requestData.SetIDs = setIDs;
            requestData.SmartSearchIDs = smartSearchIDs;
            requestData.FontIDs = fontIDs;
            requestData.DeleteFromLibrary = deleteFromLibrary;
            requestData.Confirmed = confirmed;
            requestData.DeleteFromSuitcase = deleteFromSuitcase;
            uiCore.SendMessageToUICore("RemoveFonts", Newtonsoft.Json.JsonConvert.SerializeObject(requestData));
        }

        /// <summary>
        /// Delete documents given a set of document ids 
        /// </summary>
        /// <param name="documentIDs"></param>
        /// <param name="confirmed"></param>
        public void RemoveDocuments(List<int> documentIDs, bool confirmed)
        {
            // The message name is DeleteDocuments even though the method is RemoveDocuments. IDs
            // and confirmed are copied unchanged.
            RemoveDocumentsRequestDO requestData = new RemoveDocumentsRequestDO();
            requestData.IDs = documentIDs;
            requestData.Confirmed = confirmed;
            uiCore.SendMessageToUICore("DeleteDocuments", Newtonsoft.Json.JsonConvert.SerializeObject(requestData));
        }

        /// <summary>
        /// Delete entire Libraries and/or Sets given a set of library/set ids 
        /// </summary>
        /// <param name="List<int> libraryIDs"></param>
        /// <param name="List<int> setIDs"></param>
        /// <param name="bool confirmed"></param>
        public void DeleteFontContainers(List<int> libraryIDs, List<int> setIDs, List<int> smartSearchIDs, bool deleteFontsFromSets, bool confirmed)
        {
            // One message covers libraries, sets and smart searches together. deleteFontsFromSets
            // is assigned to a lowercase DO member and keeps that spelling in code.
            DeleteRequestDO requestData = new DeleteRequestDO();
            requestData.LibraryIDs = libraryIDs;
            requestData.SetIDs = setIDs;
            requestData.SmartSearchIDs = smartSearchIDs;
            requestData.deleteFontsFromSets = deleteFontsFromSets;
            requestData.Confirmed = confirmed;
            uiCore.SendMessageToUICore("DeleteLibrariesOrSetsOrSmartSearches", Newtonsoft.Json.JsonConvert.SerializeObject(requestData));
        }

        public void SuppressDialog(string dialogID)
        {
            // The dialog identifier is sent unchanged inside a SuppressDialogRequestDO.
            SuppressDialogRequestDO requestData = new SuppressDialogRequestDO();
            requestData.DialogID = dialogID;

            uiCore.SendMessageToUICore("SuppressDialog", Newtonsoft.Json.JsonConvert.SerializeObject(requestData));
        }

        /// <summary>
        /// Request saving the font comment field contents
        /// </summary>
        /// <param name="fontInfoDO"></param>
        public void SaveCommentText(FontInfoDO fontInfoDO)
        {
            // The whole FontInfoDO is serialized, not just its comment text, so every property it
            // carries reaches the core under the SetComment message.
            uiCore.SendMessageToUICore("SetComment", Newtonsoft.Json.JsonConvert.SerializeObject(fontInfoDO));
        }

        public void GetDocumentFonts(int documentID)
        {
            // Same {"id":n} shape as OpenDocument. The method returns nothing; the font list is
            // not produced by this call.
            var idDict = new Dictionary<string, int> { { "id", documentID } };

            uiCore.SendMessageToUICore("GetDocumentFonts", Newtonsoft.Json.JsonConvert.SerializeObject(idDict));
        }

        /// <summary>
        /// Clear the cache of document fonts; for use when switching body of text to sample text
        /// </summary>
        public void ResetDocumentTracking()
        {
            // Empty-string payload; only the message name matters.
            uiCore.SendMessageToUICore("ResetDocumentTracking", string.Empty);
        }
        

        /// <summary>
        /// Send a single preference change to UICore
        /// </summary>
        /// <param name="prefKey"></param>
        /// <param name="prefValue"></param>
        public void SetPref<T>(string prefKey, T prefValue)
        {
            // The key is used verbatim, unlike the PrefKeys overload, which maps an enum to a name
            // first. SetPref("addInPlace", true) sends {"addInPlace":true}, the same JSON as
            // SetPref(PrefKeys.AddFontsInPlace, true).
            var prefDict = new Dictionary<string, T> { { prefKey, prefValue } };

            uiCore.SendMessageToUICore("SetPrefs", Newtonsoft.Json.JsonConvert.SerializeObject(prefDict));
        }

        /// <summary>
        /// Broadcast a copy message
        /// </summary>
        /// <param name="fontID"></param>
        public void ClipboardCopyGlyph(int fontID, string rtfValue, string plainTextValue)
        {
            // Both the RTF and the plain-text form of the glyph are sent together with the font ID
            // in one CopyGlyph message.
            ClipboardCopyGlyphDO data = new ClipboardCopyGlyphDO();
            data.FontID = fontID;
            data.RtfValue = rtfValue;
            data.PlainTextValue = plainTextValue;
            uiCore.SendMessageToUICore("CopyGlyph", JsonConvert.SerializeObject(data));
        }

        /// <summary>
        /// Change UICore's preview mode.
        /// </summary>
        /// <param name="mode"></param>
        public void SetPreviewMode(PreviewMode mode)
        {
            // The enum is wrapped by the PreviewModeDO constructor; how the mode appears in the
            // JSON is decided by that DO.
            PreviewModeDO data = new PreviewModeDO(mode);
            uiCore.SendMessageToUICore("SetPreviewMode", JsonConvert.SerializeObject(data));
        }

        /// <summary>
        /// Change UICore's font view mode.
        /// </summary>
        /// <param name="mode"></param>
        public void SetFontViewMode(FontViewMode mode)
        {
            // Same pattern as SetPreviewMode, with the FontViewModeDO constructor wrapping the
            // enum.
            FontViewModeDO data = new FontViewModeDO(mode);
            uiCore.SendMessageToUICore("SetFontViewMode", JsonConvert.SerializeObject(data));
        }

        /// <summary>
        /// Set selected codepoint
        /// </summary>
        /// <param name="codepoint"></param>
        /// <param name="glyphID"></param>
        public void SetSelectedCodepoint(int codepoint, int glyphID)
        {
            // Codepoint and glyph ID go to the DO constructor in that order. The message name
            // SetSelectedGlyphCodepoint differs from the method name.
            SetSelectedGlyphEventDO data = new SetSelectedGlyphEventDO(codepoint, glyphID);
            uiCore.SendMessageToUICore("SetSelectedGlyphCodepoint", JsonConvert.SerializeObject(data));
        }

        /// <summary>
        /// Get codepoint data for a given font
        /// </summary>
        /// <param name="fontID"></param>
        public void GetCodepointData(int fontID)
        {
            // Only the font ID is sent. Nothing is cached or returned here.
            var data = new GetCodepointDataRequestDO();
            data.FontID = fontID;

            uiCore.SendMessageToUICore("GetFontCodepointData", JsonConvert.SerializeObject(data));
        }

        /// <summary>
        /// Filter glyphs for a given font, given a unicode block ID and
        /// a partial name to match.
        /// </summary>
        /// <param name="unicodeBlockID"></param>
        /// <param name="fontID"></param>
        /// <param name="partialNameMatch"></param>
        public void FilterGlyphs(int unicodeBlockID, int fontID, string partialNameMatch)
        {
            // Block, font and partial name go in one request. The partial name is sent as given,
            // with no trimming or null handling here.
            var data = new GetFontCodepointsRequestDO();
            data.BlockID = unicodeBlockID;
            data.FontID = fontID;
            data.PartialName = partialNameMatch;
            uiCore.SendMessageToUICore("GetFontCodepointsByPartialName", JsonConvert.SerializeObject(data));
        }

        /// <summary>
        /// Get font info, given a font id
        /// </summary>
        /// <param name="fontID"></param>
        public void GetFontInfo(int fontID)
        {
            // One-key dictionary: font 42 gives {"id":42} under GetFontInfo.
            var idDict = new Dictionary<string, int> { { "id", fontID } };
            uiCore.SendMessageToUICore("GetFontInfo", JsonConvert.SerializeObject(idDict));
        }

        /// <summary>
        /// Get the documents, of this fonts parent, that use this font
        /// </summary>
        /// <param name="fontID"></param>
        public void GetFontDocuments(int fontID)
        {
            // Same {"id":n} payload as GetFontInfo; only the message name differs.
            var idDict = new Dictionary<string, int> { { "id", fontID } };
            uiCore.SendMessageToUICore("GetFontDocuments", JsonConvert.SerializeObject(idDict));
        }

        /// <summary>
        /// Tell UICore whether to emphasize family or individual font view
        /// </summary>
        /// <param name="isFamilyView"></param>
        public void SetFontPaneViewMode(bool isFamilyView)
        {
            // Sends {"isFamilyView":true} for the family view and false otherwise.
            var modeDict = new Dictionary<string, bool> { { "isFamilyView", isFamilyView } };
            uiCore.SendMessageToUICore("SetIsFamilyView", JsonConvert.SerializeObject(modeDict));
        }

        /// <summary>
        /// Set the order in which fonts/documents are sorted
        /// </summary>
        /// <param name="previewConfig"></param>
        /// <param name="sortColumn"></param>
        /// <param name="order"></param>
        public void SetSortMode(PreviewConfigEnum previewConfig, SortColumn sortColumn, SortOrder order)
        {
            // Converts the enum to the string column name used in the payload. A column not
            // handled by GetSortColumnName yields an empty name.
            var column = GetSortColumnName(sortColumn);
            var groupDict = new Dictionary<string, object>();
            var messageType = previewConfig == PreviewConfigEnum.Fonts ? "SetFontSort" : "SetDocumentSort";

            // Only Documents takes the document branch; any other PreviewConfigEnum value, not
            // just Fonts, falls to the font branch. Example: Documents, DateAdded, Descending
            // sends SetDocumentSort with
            // {"documentSortColumn":"DateAdded","isSortAscending":false}.
            if (previewConfig == PreviewConfigEnum.Documents)
            {
                messageType = "SetDocumentSort";

                groupDict["documentSortColumn"] = column;
                // Only SortOrder.Ascending counts as ascending. Every other SortOrder value sends
                // false.
                groupDict["isSortAscending"] = (order == SortOrder.Ascending);
            }
            else
            {
                messageType = "SetFontSort";

                groupDict["fontSortColumn"] = column;
                groupDict["isSortAscending"] = (order == SortOrder.Ascending);
            }

            uiCore.SendMessageToUICore(messageType, JsonConvert.SerializeObject(groupDict));
        }

        /// <summary>
        /// Show/Hide fonts that are incompatible
        /// </summary>
        /// <param name="showIncompatibleFonts"></param>
        public void SetShowIncompatibleFonts(bool showIncompatibleFonts)
        {
            // Sends {"showIncompatibleFonts":true} or false under a message of the same name.
            var pref = new Dictionary<string, bool> { { "showIncompatibleFonts", showIncompatibleFonts } };

            uiCore.SendMessageToUICore("SetShowIncompatibleFonts", JsonConvert.SerializeObject(pref));

        }

        #region Library/Set/Smart Search

        /// <summary>
        /// Create a library with the given name
        /// </summary>
        /// <param name="name"></param>
        public void CreateLibrary(string name)
        {
            // Only the new name is sent, as {"name":...}; no ID is passed for a library that does
            // not exist yet.
            var rename = new Dictionary<string, string> { { "name", name } };
            uiCore.SendMessageToUICore("CreateLibrary", JsonConvert.SerializeObject(rename));
        }

        /// <summary>
        /// Create a set at the library with the given fonts
        /// </summary>
        /// <param name="libraryID"></param>
        /// <param name="fontIDs"></param>
        public void CreateSet(int libraryID, IList<int> fontIDs)
        {
            // fontIDs is typed as IList so any list implementation can be passed. It is serialized
            // as given, including when empty.
            CreateSetRequestDO data = new CreateSetRequestDO();
            data.LibraryID = libraryID;
            data.FontIDs = fontIDs;
            uiCore.SendMessageToUICore("CreateSet", JsonConvert.SerializeObject(data));
        }

        /// <summary>
        /// Create a smart search from the given query
        /// </summary>
        /// <param name="query"></param>
        public void CreateSmartSearch(AdvancedFindQueryDO query)
        {
            // The whole query object is serialized as the smart search definition.
            uiCore.SendMessageToUICore("CreateSmartSearch", JsonConvert.SerializeObject(query));
        }

        /// <summary>
        /// Saves the given smart search.
        /// </summary>
        /// <param name="query"></param>
        public void SaveSmartSearch(AdvancedFindQueryDO query)
        {
            // Same payload type as CreateSmartSearch. Only the message name EditSmartSearch
            // distinguishes the two requests.
            uiCore.SendMessageToUICore("EditSmartSearch", JsonConvert.SerializeObject(query));
        }

        /// <summary>
        /// Create an app set at the library with the given name
        /// </summary>
        /// <param name="libraryID"></param>
        /// <param name="name"></param>
        /// <param name="appPath"></param>
        public void CreateAppSet(int libraryID, string name, string appPath)
        {
            // appPath is stored in appIdentifier and name in name. The DO members are lowercase
            // and do not match the parameter names.
            CreateAppSetRequestDO data = new CreateAppSetRequestDO();
            data.LibraryID = libraryID;
            data.name = name;
            data.appIdentifier = appPath;
            uiCore.SendMessageToUICore("CreateAppSet", JsonConvert.SerializeObject(data));
        }

        #endregion Library/Set/Smart Search

        /// <summary>
        /// Sync fonts between app sets and app folders
        /// </summary>
        public void SyncFonts()
        {
            // Passes null as the payload, as RemoveAllTempFonts and RelaunchCore do, whereas most
            // argument-less messages here pass string.Empty.
            uiCore.SendMessageToUICore("SynchronizeFonts", null);
        }

        /// <summary>
        /// Remove all temporarily activated fonts
        /// </summary>
        public void RemoveAllTempFonts()
        {
            // Null payload; the message name RemoveTempFonts alone carries the request.
            uiCore.SendMessageToUICore("RemoveTempFonts", null);
        }

        /// <summary>
        /// Login to cc connect with the given email and authcode
        /// </summary>
        /// <param name="email"></param>
        /// <param name="authCode"></param>
        public void LoginWithAuthCode(string email, string authCode)
        {
            // Shares the Login message with LoginWithIdToken. The two differ only in which keys
            // the dictionary carries: authcode here, idToken and refreshToken there.
            var dict = new Dictionary<string, string> { { "email", email }, { "authcode", authCode } };
            uiCore.SendMessageToUICore("Login", JsonConvert.SerializeObject(dict));
        }

        /// <summary>
        /// Login to cc connect with the given email and idToken
        /// </summary>
        /// <param name="email"></param>
        /// <param name="idToken"></param>
        /// <param name="refreshToken"></param>
        public void LoginWithIdToken(string email, string idToken, string refreshToken)
        {
            // Three keys are sent: email, idToken and refreshToken, each as a string value.
            var dict = new Dictionary<string, string> { { "email", email }, { "idToken", idToken }, { "refreshToken", refreshToken } };
            uiCore.SendMessageToUICore("Login", JsonConvert.SerializeObject(dict));
        }

        /// <summary>
        /// Logout of cc connect
        /// </summary>
        public void Logout()
        {
            uiCore.SendMessageToUICore("Logout", string.Empty);
        }

        /// <summary>
        /// Force logout with login credentials
        /// </summary>
        public void ForceLogout(string email, string password)
        {
            // The email and password are placed in a plain dictionary and serialized with the
            // message.
            var dict = new Dictionary<string, string> { { "email", email }, { "password", password } };
            uiCore.SendMessageToUICore("ForceLogout", JsonConvert.SerializeObject(dict));
        }

        public void PreviewActivate(ISet<int> fontIDs)
        {
            // The dictionary value is declared as ICollection<int> so the ISet can be stored
            // directly. Json.NET writes it as an array; a set holding 4 and 9 gives {"ids":[4,9]},
            // in the set's enumeration order.
            var dict = new Dictionary<string, ICollection<int>>();
            dict.Add("ids", fontIDs);
            uiCore.SendMessageToUICore("RetainFontsForPreviewActivation", JsonConvert.SerializeObject(dict));
        }

        /// <summary>
        /// Ask for a quickmatch for font
        /// </summary>
        public void QuickMatchFont(int fontID)
        {
            // The font ID is stored as TargetFontID and sent under GetQuickMatch.
            QuickMatchRequestDO data = new QuickMatchRequestDO();
            data.TargetFontID = fontID;
            uiCore.SendMessageToUICore("GetQuickMatch", JsonConvert.SerializeObject(data));
        }

        /// <summary>
        /// Notify the UICore that Suitcase is ready for interaction
        /// </summary>
        public void SignalUIStartupComplete(bool upgradeDatabase)
        {
            // The language code comes from LocalizationUtils at call time, but the EULA path is
            // always requested for "en", whatever the current language.
            SignalUIStartupCompleteDO data = new SignalUIStartupCompleteDO();
            data.LanguageCode = LocalizationUtils.GetProductLangCode();
            data.EnglishEULAFilePath = LocalizationUtils.GetEULAFilePath("en");
            data.UpgradeDatabase = upgradeDatabase;
            uiCore.SendMessageToUICore("UIStartupComplete", JsonConvert.SerializeObject(data));
        }

        /// <summary>
        /// Rename a given library (given its id)
        /// </summary>
        /// <param name="id"></param>
        /// <param name="name"></param>
        public void RenameLibrary(int id, string name)
        {
            // RenameLibrary, RenameSet and RenameSmartSearch all go through RenameFontContainer
            // and differ only in the message name.
            RenameFontContainer("RenameLibrary", id, name);
        }

        /// <summary>
        /// Rename a given set (given its id)
        /// </summary>
        /// <param name="id"></param>
        /// <param name="name"></param>
        public void RenameSet(int id, string name)
        {
            RenameFontContainer("RenameSet", id, name);
        }

        /// <summary>
        /// Rename a given Smart Search (given its id)
        /// </summary>
        /// <param name="id"></param>
        /// <param name="name"></param>
        public void RenameSmartSearch(int id, string name)
        {
            RenameFontContainer("RenameSmartSearch", id, name);
        }

        /// <summary>
        /// Set preview (name editor) string
        /// </summary>
        /// <param name="previewString"></param>
        public void SetPreviewString(string previewString)
        {
            // One call has two outputs. The local UpdatePreviewStringEvent fires first with a new
            // PreviewStringDO, and only then is the same string sent to the core, so in-process
            // listeners hear of the change before the message goes out.
            PreviewStringChangedEventDO data = new PreviewStringChangedEventDO(previewString);

            UpdatePreviewStringEventArgs eventData = new UpdatePreviewStringEventArgs();
            // Data is written on the next line, so SetDataObject has to run first.
            eventData.SetDataObject(new PreviewStringDO());
            eventData.Data.PreviewString = previewString;
            UpdatePreviewStringEvent.OnEvent(this, eventData);

            uiCore.SendMessageToUICore("SetPreviewString", JsonConvert.SerializeObject(data));
        }

        /// <summary>
        /// Set preview size
        /// </summary>
        /// <param name="previewSize"></param>
        public void SetPreviewSize(int previewSize)
        {
            // The size is wrapped by the PreviewSizeDO constructor and sent unchanged; no range
            // check is done here.
            PreviewSizeDO data = new PreviewSizeDO(previewSize);
            uiCore.SendMessageToUICore("SetPreviewSize", JsonConvert.SerializeObject(data));
        }

        /// <summary>
        /// Get font display names
        /// </summary>
        /// <param name="paths"></param>
        public void GetFontDisplayNames(IList<string> paths)
        {
            // The paths are sent as given in FilePaths. This method returns nothing.
            GetFontDisplayNamesDO data = new GetFontDisplayNamesDO();
            data.FilePaths = paths;
            uiCore.SendMessageToUICore("GetFontDisplayNames", JsonConvert.SerializeObject(data));
        }

        /// <summary>
        /// Collect fonts for output
        /// </summary>
        /// <param name="path"></param>
        public void CollectFontsForOutput(string path)
        {
            var data = new CollectForOutputRequestDO();
            data.Path = path;

            // What is collected depends on which control has focus. The four font-level controls
            // send only the selected font IDs, and every other focus sends the selected libraries,
            // sets and smart searches. The fields for the branch not taken are never assigned
            // here.
            switch (SelectionManager.Instance.FocusedControl)
            {
                case FocusedControlEnum.GlyphTile:
                case FocusedControlEnum.FontPane:
                case FocusedControlEnum.DocumentDetailsPane:
                case FocusedControlEnum.FontColumnViewPane:
                    {
                        // ToList takes a snapshot of the IDs when the call is made, so later
                        // selection changes do not alter the request.
                        data.FontIDs = SelectionManager.Instance.PotentiallyUnFocusedSelectedFonts.Select(f => f.ID).ToList();
                        break;
                    }
                default:
                    {
                        // The three container lists are read from SelectionManager separately, and
                        // each is converted to an ID list.
                        data.LibraryIDs = SelectionManager.Instance.SelectedLibraries.Select(l => l.ID).ToList();
                        data.SetIDs = SelectionManager.Instance.SelectedSets.Select(s => s.ID).ToList();
                        data.SmartSearchIDs = SelectionManager.Instance.SelectedSmartSearches.Select(s => s.ID).ToList();
                        break;
                    }

            }

            uiCore.SendMessageToUICore("CollectForOutput", JsonConvert.SerializeObject(data));
        }

        public void CollectDocFontsForOutput(int docID, string path, bool ignoreUnavailableFonts)
        {
            // A Dictionary<string, object> lets one payload mix a string, an int and a bool,
            // giving {"path":...,"id":n,"ignoreUnavailableFonts":...}.
            var data = new Dictionary<string, object>();
            data["path"] = path;
            data["id"] = docID;
            data["ignoreUnavailableFonts"] = ignoreUnavailableFonts;

            uiCore.SendMessageToUICore("CollectDocument", JsonConvert.SerializeObject(data));
        }
        /// <summary>
        /// Restart UICore 
        /// </summary>
        public void RelaunchCore()
        {
            // Null payload; the message name RelaunchCore carries the request.
            uiCore.SendMessageToUICore("RelaunchCore", null);
        }

        /// <summary>
        /// Handle a drag and drop operation on one or more fonts
        /// </summary>
        /// <param name="fontIDs"></param>
        /// <param name="targetLibraryID"></param>
        /// <param name="targetSetID"></param>
        /// <param name="copy"></param>
        public void DragDropFontsToContainer(IList<int> fontIDs, int targetLibraryID, int targetSetID, bool copy)
        {
            // The four arguments go to the DragDropFontsRequestDO constructor in the same order
            // they are received.
            var data = new DragDropFontsRequestDO(fontIDs, targetLibraryID, targetSetID, copy);
            uiCore.SendMessageToUICore("DragFontsToLibraryPane", JsonConvert.SerializeObject(data));
        }

        /// <summary>
        /// Copy one or more sets to an existing set
        /// </summary>
        /// <param name="targetSetID"></param>
        /// <param name="sourceSetIDs"></param>
        /// <param name="copy"></param>
        public void CopySetsToSet(int targetSetID, IList<int> sourceSetIDs, bool copy)
        {
            // CopySetsToSet and CopySetsToLibrary share DragSetsToFontContainer; the target ID
            // means a set here and a library there.
            DragSetsToFontContainer("CopySetsToSet", targetSetID, sourceSetIDs, copy);
        }

        /// <summary>
        /// Copy sets to a given library
        /// </summary>
        /// <param name="targetLibraryID"></param>
        /// <param name="sourceSetIDs"></param>
        /// <param name="copy"></param>
        public void CopySetsToLibrary(int targetLibraryID, IList<int> sourceSetIDs, bool copy)
        {
            // The target is a library ID; the payload shape is the same as for CopySetsToSet.
            DragSetsToFontContainer("CopySetsToLibrary", targetLibraryID, sourceSetIDs, copy);
        }

        public void AddCorruptFonts(List<string> paths, List<int> libraryIDs, List<int> setIDs)
        {
            // Same paths and destination lists as AddFonts, but with no includeDocuments flag,
            // sent under AddCorruptFonts.
            AddCorruptFontsRequestDO data = new AddCorruptFontsRequestDO();
            data.LibraryIDs = libraryIDs;
            data.SetIDs = setIDs;
            data.PathsToAdd = paths;
            uiCore.SendMessageToUICore("AddCorruptFonts", JsonConvert.SerializeObject(data));
        }

        /// <summary>
        /// Get font supported languages
        /// </summary>
        /// <param name="fontID"></param>
        public void GetFontSupportedLanguages(int fontID)
        {
            // Reuses SingleIDValueDO, giving the same payload shape as UnshareLibrary.
            SingleIDValueDO data = new SingleIDValueDO();
            data.ID = fontID;

            uiCore.SendMessageToUICore("GetFontSupportedLanguages", JsonConvert.SerializeObject(data));
        }

        /// <summary>
        /// Do Quick Find given a search string and a filter
        /// </summary>
        /// <param name="searchString"></param>
        /// <param name="filter"></param>
        public void QuickFindFonts(string searchString, string filter)
        {
            // Font and document quick find share QuickFind. Only the message name differs, and
            // both set the same IsQuickFindActive flag.
            QuickFind(searchString, filter, "QuickFind");
        }

        /// <summary> 
        /// Do Quick Find given a search string and a filter
        /// </summary>
        public void QuickFindDocuments(string searchString, string filter)
        {
            // Document search uses the DocumentQuickFind message; all other behaviour is shared
            // with QuickFindFonts.
            QuickFind(searchString, filter, "DocumentQuickFind");
        }

        /// <summary>
        /// Locate given missing fonts 
        /// </summary>
        /// <param name="path"></param>
        ///<param name="missingFontIDs"></param>
        public void LocateMissingFonts(string path, IList<int> missingFontIDs)
        {
            // The chosen folder path and the IDs of the missing fonts are sent together in one
            // request.
            LocateMissingFontsRequestDO data = new LocateMissingFontsRequestDO();
            data.Path = path;
            data.MissingFontIDs = missingFontIDs;
            uiCore.SendMessageToUICore("LocateMissingFonts", JsonConvert.SerializeObject(data));
        }

        /// <summary>
        /// Advanced Find
        /// </summary>
        /// <param name="query"></param>
        public void SetAdvancedFindQuery(AdvancedFindQueryDO query)
        {
            // A null query means clear: ClearAdvancedFind is sent with an empty payload instead of
            // a serialized null.
            if (query != null)
            {
                uiCore.SendMessageToUICore("SetAdvancedFind", JsonConvert.SerializeObject(query));
            }
            else
            {
                uiCore.SendMessageToUICore("ClearAdvancedFind", string.Empty);
            }

            // The flag is set after the message is handed to UICore and before the event fires, so
            // find-config listeners see the new state.
            ConfigManager.Instance.IsAdvancedFindActive = (query != null);
            FireFindConfigChangedEvent();
        }

        /// <summary>
        /// Stop processing messages coming from UICore
        /// </summary>
        public void StopProcessingUICoreMessages()
        {
            // Only the router stops here; UICore itself is not disposed, unlike in
            // OnApplicationExit.
            uiCoreMessageRouter.StopProcessingEvents();
        }

        /// <summary>
        /// Get attributes
        /// </summary>
        /// <param name="fontIDs"></param>
        /// <param name="libraryIDs"></param>
        /// <param name="setIDs"></param>
        /// <param name="smartSearchIDs"></param>
        public void GetAttributes(IList<int> fontIDs, IList<int> libraryIDs, IList<int> setIDs, IList<int> smartSearchIDs)
        {
            // The call proceeds when libraryIDs is non-null, or when fontIDs, setIDs and
            // smartSearchIDs are all non-null. Example: libraryIDs null and setIDs null skips the
            // call even if fontIDs holds [5].
            if (libraryIDs != null || (fontIDs != null && setIDs != null && smartSearchIDs != null))
            {
                GetAttributesRequestDO data = new GetAttributesRequestDO();
                // Zero IDs are dropped, and a null or empty font list becomes null. Example:
                // fontIDs [0, 8] gives [8]; fontIDs [0] gives an empty list, which the check below
                // treats as nothing to send.
                data.FontIDs = fontIDs != null && fontIDs.Count > 0 ? fontIDs.Where(id => id != 0).ToList() : null;
                data.LibraryIDs = libraryIDs;
                data.SetIDs = setIDs;
                data.SmartSearchIDs = smartSearchIDs;

                // The send happens only if at least one non-empty id list is left. Null lists are
                // treated as empty.
                if (((data.FontIDs != null) && (data.FontIDs.Count > 0)) || ((data.LibraryIDs != null && data.LibraryIDs.Count > 0) || (data.SetIDs != null && data.SetIDs.Count > 0) || (data.SmartSearchIDs != null && data.SmartSearchIDs.Count > 0)))
                {
                    uiCore.SendMessageToUICore("GetAttributes", JsonConvert.SerializeObject(data));
                }
            }
        }

        /// <summary>
        /// Add attribute to fonts
        /// </summary>
        /// <param name="attributeID"></param>
        /// <param name="attributeType"></param>
        public void AddAttributeToFonts(int attributeID, string attributeType)
        {
            // AddAttributeToFonts, AssignAttribute and RemoveAttributeFromFonts build the same
            // AddAttributeToFontsRequestDO. Only the message name tells them apart, and no font
            // IDs are included in the payload.
            AddAttributeToFontsRequestDO data = new AddAttributeToFontsRequestDO();
            data.AttributeID = attributeID;
            data.AttributeType = attributeType;
            uiCore.SendMessageToUICore("AddAttributeToFonts", JsonConvert.SerializeObject(data));
        }

        /// <summary>
        /// Assign attribute
        /// </summary>
        /// <param name="attributeID"></param>
        /// <param name="attributeType"></param>
        public void AssignAttribute(int attributeID, string attributeType)
        {
            // Identical payload to AddAttributeToFonts, sent as AssignAttribute.
            AddAttributeToFontsRequestDO data = new AddAttributeToFontsRequestDO();
            data.AttributeID = attributeID;
            data.AttributeType = attributeType;
            uiCore.SendMessageToUICore("AssignAttribute", JsonConvert.SerializeObject(data));
        }

        /// <summary>
        /// Remove attribute from fonts
        /// </summary>
        /// <param name="attributeID"></param>
        /// <param name="attributeType"></param>
        public void RemoveAttributeFromFonts(int attributeID, string attributeType)
        {
            // Reuses the add request type for removal; only the message name
            // RemoveAttributeFromFonts differs.
            AddAttributeToFontsRequestDO data = new AddAttributeToFontsRequestDO();
            data.AttributeID = attributeID;
            data.AttributeType = attributeType;
            uiCore.SendMessageToUICore("RemoveAttributeFromFonts", JsonConvert.SerializeObject(data));
        }

        /// <summary>
        /// Rename attribute
        /// </summary>
        /// <param name="attributeID"></param>
        /// <param name="attributeType"></param>
        /// <param name="name"></param>
        public void RenameAttribute(int attributeID, string attributeType, string name)
        {
            // The new name is sent together with the attribute's ID and type.
            RenameAttributeRequestDO data = new RenameAttributeRequestDO();
            data.AttributeID = attributeID;
            data.AttributeType = attributeType;
            data.AttributeName = name;
            uiCore.SendMessageToUICore("RenameAttribute", JsonConvert.SerializeObject(data));
        }

        /// <summary>
        /// Add Attribute/Tag
        /// </summary>
        /// <param name="attributeType"></param>
        public void AddAttribute(string attributeType)
        {
            // Only the attribute type is sent; no name or ID is supplied here.
            AddAttributeRequestDO data = new AddAttributeRequestDO();
            data.AttributeType = attributeType;
            uiCore.SendMessageToUICore("AddAttribute", JsonConvert.SerializeObject(data));
        }

        /// <summary>
        /// Remove Attribute/Tag
        /// </summary>
        /// <param name="attributeIDs"></param>
        /// <param name="attributeType"></param>
        public void RemoveAttribute(IList<int> attributeIDs, string attributeType)
        {
            // Several attributes of one type can be removed in one message. The message name is
            // plural, RemoveAttributes.
            RemoveAttributesRequestDO data = new RemoveAttributesRequestDO();
            data.AttributeIDs = attributeIDs;
            data.AttributeType = attributeType;
            uiCore.SendMessageToUICore("RemoveAttributes", JsonConvert.SerializeObject(data));
        }

        /// <summary>
        /// Get preferences asynchronously
        /// </summary>
        public void AsyncGetPrefs()
        {
            // Returns nothing; the request only names GetPrefs and carries an empty payload.
            uiCore.SendMessageToUICore("GetPrefs", string.Empty);
        }

        /// <summary>
        /// Set user preferences
        /// </summary>
        /// <param name="data"></param>
        public void SetPrefs(PrefsDO data)
        {
            // Sends the whole PrefsDO under the same SetPrefs message that both single-key SetPref
            // overloads use.
            uiCore.SendMessageToUICore("SetPrefs", JsonConvert.SerializeObject(data));
        }

        /// <summary>
        /// Send Add Document message to UICore
        /// </summary>
        /// <param name="paths"></param>
        public void AddDocuments(List<string> paths)
        {
            // The message is BulkAddDocuments, with the paths under the "paths" key.
            Dictionary<string, List<string>> args = new Dictionary<string, List<string>> { { "paths", paths } };

            uiCore.SendMessageToUICore("BulkAddDocuments", JsonConvert.SerializeObject(args));
        }

        private string GetPrefsKeyName(PrefKeys key)
        {
            // Only three PrefKeys values are mapped. Any other value leaves the initial
            // string.Empty and returns it.
            string sKeyName = string.Empty;
            switch (key)
            {
                case PrefKeys.AddFontsInPlace:
                    sKeyName = "addInPlace";
                    break;
                case PrefKeys.CheckForUpdates:
                    sKeyName = "checkForUpdates";
                    break;
                case PrefKeys.EnableGoogleFonts:
                    sKeyName = "googleFontsEnabled";
                    break;
                default:
                    break;
            }

            return sKeyName;
        }

        public void SetPref<T>(PrefKeys key, T value)
        {
            // Overload resolution picks this method when the key is a PrefKeys value and the
            // string-keyed SetPref when it is a string. Example: SetPref(PrefKeys.CheckForUpdates,
            // false) sends {"checkForUpdates":false}.
            string sKeyName = GetPrefsKeyName(key);
            var prefDict = new Dictionary<string, T> { { sKeyName, value } };

            uiCore.SendMessageToUICore("SetPrefs", JsonConvert.SerializeObject(prefDict));
        }

        public void ResetDialogSuppression()
        {
            // Empty-string payload; the message name alone carries the request.
            uiCore.SendMessageToUICore("ResetDialogSuppression", string.Empty);
        }

        public void StopCore()
        {
            // Only sends StopCore; neither the router nor UICore is disposed here.
            uiCore.SendMessageToUICore("StopCore", string.Empty);
        }

        public AgentError IsValidVault(string vaultPath, bool skipSchemaVersionCheck)
        {
            AgentError error = AgentError.kError;
            // A synchronous call into UICore, not routed through messages. Its integer result is
            // cast to AgentError before filtering.
            error = (AgentError)uiCore.IsValidVault(vaultPath, skipSchemaVersionCheck);

            // The zero value and the codes listed below pass through unchanged, and every other
            // code collapses to kError. Callers therefore only ever see this fixed set of values.
            switch (error)
            {
                case default(AgentError):
                case AgentError.kError:

                // Old Schema
                case AgentError.kSchemaVersionMismatch:
                case AgentError.FLPlatformSQLiteVersionNotUsingSchemaVersionInfo:
                case AgentError.FLPlatformObsoleteSQLiteVersion:
                case AgentError.kDatabaseOpenFailed:

                // Schema mismatches both ways (old suitcase running new schema), presumably catches older vault schemas unfound by above checks
                case AgentError.kIncompatibleDatabase:
                case AgentError.FLDB_LatestNotGreaterThanSchemaVersion:
                case AgentError.FLDB_SchemaVersionLessThanOldestSupported:

                // Bit mask/platform id mismatch
                case AgentError.FLDB_IncompatiblePlatformURWithPlatformType:
                case AgentError.URWIndexerNotFLDBIndexer:
                    break;
                default:
                    error = AgentError.kError;
                    break;
            }

            return error;
        }

        public void SetVault(string path, bool newVault, bool stopCore)
        {
            // newVault and stopCore are copied as flags next to the path and sent as
            // ChangeVaultLocation.
            SetVaultLocationRequestDO data = new SetVaultLocationRequestDO();
            data.VaultPath = path;
            data.NewVault = newVault;
            data.StopCore = stopCore;
            uiCore.SendMessageToUICore("ChangeVaultLocation", JsonConvert.SerializeObject(data));
        }

        public void ReportInstalledPlugins(IList<string> installedHostApps, IList<string> installedPlugins)
        {
            // Serialized with the DO's own FastSerialize instead of JsonConvert, so the payload
            // format is whatever that method produces.
            ReportInstalledPlugins data = new ReportInstalledPlugins();
            data.InstalledHostApps = installedHostApps;
            data.InstalledPlugins = installedPlugins;
            uiCore.SendMessageToUICore("ReportInstalledPlugins", data.FastSerialize());
        }

        public void ArchiveDatabase(string archivePath, bool upgradeDatabase)
        {
            // ArchiveDatabase and RestoreDatabase share UpgradeDatabaseEventDO. Restore sets only
            // ArchivePath, leaving UpgradeDatabase at its default.
            UpgradeDatabaseEventDO data = new UpgradeDatabaseEventDO();
            data.ArchivePath = archivePath;
            data.UpgradeDatabase = upgradeDatabase;
            uiCore.SendMessageToUICore("ArchiveUpgradeDatabase", JsonConvert.SerializeObject(data));
        }

        public void RestoreDatabase(string archivePath)
        {
            // Only the archive path is set before sending RestoreArchive.
            UpgradeDatabaseEventDO data = new UpgradeDatabaseEventDO();
            data.ArchivePath = archivePath;
            uiCore.SendMessageToUICore("RestoreArchive", JsonConvert.SerializeObject(data));
        }

        public void CancelArchiveDatabase()
        {
            // Empty payload; the message name ArchiveUpgradeCancel carries the request.
            uiCore.SendMessageToUICore("ArchiveUpgradeCancel", string.Empty);
        }

        public void AcceptEULA()
        {
            // Empty payload; the message name alone tells the core that the EULA was accepted.
            uiCore.SendMessageToUICore("AcceptEULA", string.Empty);
        }
        public void EnableGoogleFonts(bool enable)
        {
            // Sends the flag in a GoogleFontsEnabledDO under SetGoogleFontsEnabled. This is a
            // separate path from SetPref with PrefKeys.EnableGoogleFonts.
            GoogleFontsEnabledDO data = new GoogleFontsEnabledDO();
            data.Enabled = enable;
            uiCore.SendMessageToUICore("SetGoogleFontsEnabled", JsonConvert.SerializeObject(data));
        }

        public string linkinate(string docName)
        {
            // Synchronous: returns UICore.Linkinate's string directly. The Linkinate method below
            // does the same.
            return uiCore.Linkinate(docName);
        }

        public void SetWizardPage(int pageIdx)
        {
            // The page index is sent as {"page":n} with no range check here.
            var dict = new Dictionary<string, int> { { "page", pageIdx } };
            uiCore.SendMessageToUICore("SetWizardPage", JsonConvert.SerializeObject(dict));
        }

        public void CloseWizard()
        {
            uiCore.SendMessageToUICore("CloseWizard", string.Empty);
        }

        public void RevealFontsInExplorer(List<int> fontIDs)
        {
            // Same {"ids":[...]} shape as UpdateDocuments, sent as RevealInFileSystem.
            Dictionary<string, List<int>> args = new Dictionary<string, List<int>> { { "ids", fontIDs } };

            uiCore.SendMessageToUICore("RevealInFileSystem", JsonConvert.SerializeObject(args));
        }

        public void RevealDocInExplorer(int docID)
        {
            // The single document ID is sent as {"id":n} under RevealDocInFileSystem.
            var idDict = new Dictionary<string, int> { { "id", docID } };

            uiCore.SendMessageToUICore("RevealDocInFileSystem", JsonConvert.SerializeObject(idDict));
        }

        public void SetFamiliesExpanded(List<string> familyKeys, bool expanded, string timeStamp)
        {
            // The timestamp is supplied by the caller here, while the library-pane handlers
            // generate their own from UtcNow.
            SetFamiliesExpandedRequestDO data = new SetFamiliesExpandedRequestDO();
            data.FamilyExpansionKeys = familyKeys;
            data.IsExpanded = expanded;
            data.ExpansionTimeStamp = timeStamp;
            uiCore.SendMessageToUICore("ExpandOrCollapseSomeFamilies", JsonConvert.SerializeObject(data));
        }

        /// <summary>
        /// Set the selection for the current list view
        /// </summary>
        /// <param name="fontIDs"></param>
        /// <param name="timeStamp"></param>
        public void SetListViewSelection(List<int> fontIDs, string timeStamp)
        {
            // As with SetFamiliesExpanded, the selection timestamp comes from the caller, not from
            // the clock.
            SetListViewSelectionRequestDO data = new SetListViewSelectionRequestDO();
            data.IDs = fontIDs;
            data.SelectionTimeStamp = timeStamp;
            uiCore.SendMessageToUICore("SetListViewSelection", JsonConvert.SerializeObject(data));
        }

        /// <summary>
        /// Send Done button was clicked message to UICore
        /// </summary>
        public void SendClosedReachOut()
        {
            // The metric name is a fixed string literal, so this method always increments the same
            // metric.
            Dictionary<string, string> args = new Dictionary<string, string> { { "name", "close_revulytics_reachout" } };

            uiCore.SendMessageToUICore("IncrementMetric", JsonConvert.SerializeObject(args));
        }

        public string Linkinate(string docName)
        {
            return uiCore.Linkinate(docName);
        }

        public void GetConnectAutoLoginURL(string url)
        {
            // The endpoint URL is sent in the request; the method returns nothing.
            GetConnectAutoLoginURLRequestDO data = new GetConnectAutoLoginURLRequestDO();
            data.ConnectEndpointURL = url;
            uiCore.SendMessageToUICore("GetConnectAutoLoginURL", JsonConvert.SerializeObject(data));
        }

        public void SendPendoEvent(string eventType)
        {
            // The event type string is passed unchanged in SendPendoEventDO.
            SendPendoEventDO data = new SendPendoEventDO();
            data.EventType = eventType;
            uiCore.SendMessageToUICore("PendoEvent", JsonConvert.SerializeObject(data));
        }

        public string GetConnectLoginURL()
        {
            // Synchronous: returns UICore's string directly.
            return uiCore.GetConnectLoginURL();
        }

        public bool IsMetricsDisabled()
        {
            // Synchronous: returns UICore's flag directly.
            return uiCore.GetIsSendMetricsDisabled();
        }

        #endregion EncapsulatedMessagingMethods

        #region EventHandlers

        private void OnLibraryPaneSelectionChanged(object sender, LibraryPaneSelectionChangedEventArgs args)
        {
            // fire to UICore
            LibraryPaneSelectionEventDO data = new LibraryPaneSelectionEventDO();
            // Copies the four ID lists from the event args and stamps the selection with the
            // current UTC time via DateTimeExtensions.TimeStamp, so each message carries when it
            // was produced.
            data.LibraryIDs = args.LibraryIDs;
            data.SmartSearchIDs = args.SmartSearchIDs;
            data.SetIDs = args.SetIDs;
            data.DocTrackingSetIDs = args.DocTrackingSetIDs;
            data.SelectionTimeStamp = DateTimeExtensions.TimeStamp(System.DateTime.UtcNow);
            uiCore.SendMessageToUICore("UpdateLibrarySelection", JsonConvert.SerializeObject(data));
        }

        private void OnLibraryPaneToggled(object sender, LibraryPaneCategoryToggledEventArgs args)
        {
            LibraryPaneToggleEventDO data = new LibraryPaneToggleEventDO();
            // SetExpandedItems is used instead of a plain assignment to bring the args' expanded
            // items into the DO.
            data.SetExpandedItems(args.ExpandedItems);
            data.ExpansionTimeStamp = DateTimeExtensions.TimeStamp(System.DateTime.UtcNow);
            uiCore.SendMessageToUICore("UpdateLibraryExpansion", JsonConvert.SerializeObject(data));
        }

        private void OnFontInfoTabSelectionChanged(object sender, FontInfoTabSelectionChangedEventArgs args)
        {
            var data = new Dictionary<string, string>();
            var messageType = "SetFontInfoTabIndex";
            string tab = string.Empty;

            // SelectedTab is cast to DetailsPanelType. Four tabs keep SetFontInfoTabIndex, the two
            // document tabs switch to SetDocumentInfoTabIndex, and any unlisted value falls to
            // generalInfoTab under the font message. Example: DocInfo sends
            // SetDocumentInfoTabIndex with {"currentInfoTab":"documentGeneralInfoTab"}.
            switch ((DetailsPanelType)args.SelectedTab)
            {
                case DetailsPanelType.Preview:
                    {
                        tab = "previewInfoTab";
                        break;
                    }
                case DetailsPanelType.QuickMatch:
                    {
                        tab = "quickMatchInfoTab";
                        break;
                    }
                case DetailsPanelType.GlyphView:
                    {
                        tab = "glyphInfoTab";
                        break;
                    }
                case DetailsPanelType.FontInfoDocUsage:
                    {
                        tab = "documentInfoTab";
                        break;
                    }
                case DetailsPanelType.DocFontUsage:
                    {
                        messageType = "SetDocumentInfoTabIndex";
                        tab = "documentFontsInfoTab";
                        break;
                    }
                case DetailsPanelType.DocInfo:
                    {
                        messageType = "SetDocumentInfoTabIndex";
                        tab = "documentGeneralInfoTab";
                        break;
                    }
                default:
                    {
                        tab = "generalInfoTab";
                        break;
                    }
            }

            data.Add("currentInfoTab", tab);
            uiCore.SendMessageToUICore(messageType, JsonConvert.SerializeObject(data));
        }

        private void RenameFontContainer(string messageName, int id, string name)
        {
            // Libraries, sets and smart searches use the same ID and Name payload; messageName
            // alone selects which kind is renamed.
            RenameLibraryPaneContainerDO data = new RenameLibraryPaneContainerDO();
            data.ID = id;
            data.Name = name;

            uiCore.SendMessageToUICore(messageName, JsonConvert.SerializeObject(data));
        }

        private void DragSetsToFontContainer(string messageName, int targetContainerID, IList<int> sourceSetIDs, bool copy)
        {
            // The DO constructor receives the target, the source set IDs and the copy flag; the
            // caller's messageName picks the set or library target.
            DragDropSetsRequestDO data = new DragDropSetsRequestDO(targetContainerID, sourceSetIDs, copy);
            uiCore.SendMessageToUICore(messageName, JsonConvert.SerializeObject(data));
        }

        #endregion EventHandlers

        #region Constructor/Destructor

        /// <summary>
        /// Order matters. UICore and the router must exist before uiCore.Initialize receives the
        /// router's listener, and the exit hook is added last, once both objects that
        /// OnApplicationExit uses are in place.
        /// </summary>
        private UICoreManager()
        {
            // Create the underlying UICore interface
            uiCore = new UICore();

            // Create the message broadcaster
            uiCoreMessageRouter = new UICoreMessageRouter();

            // Create listeners

            LibraryPaneSelectionEventListener = new AutoListener<LibraryPaneSelectionChangedEventArgs>(OnLibraryPaneSelectionChanged);
            // Each listener is kept in a field for the manager's lifetime, bound to one private
            // handler below.
            LibraryPaneToggleEventListener = new AutoListener<LibraryPaneCategoryToggledEventArgs>(OnLibraryPaneToggled);
            FontInfoTabSelectionChangedEventListener = new AutoListener<FontInfoTabSelectionChangedEventArgs>(OnFontInfoTabSelectionChanged);

            // Create broadcasters
            UpdatePreviewStringEvent = new AutoBroadcaster<UpdatePreviewStringEventArgs>();
            // Both broadcasters are created in the constructor, before any public method such as
            // SetPreviewString or QuickFind can use them.
            FindConfigChangedEvent = new AutoBroadcaster<FindConfigChangedEventArgs>();

            // Hook up the message broadcaster to the uicore
            uiCore.Initialize(uiCoreMessageRouter.UICoreListener);

            // Listen for app exit
            Application.ApplicationExit += new System.EventHandler(OnApplicationExit);
        }

        /// <summary>
        /// Added once in the private constructor, so it runs once at process exit: the router stops
        /// first, then UICore is disposed.
        /// </summary>
        private void OnApplicationExit(object sender, System.EventArgs e)
        {
            // Stop processing events, so that the thread is unblocked
            uiCoreMessageRouter.StopProcessingEvents();

            // Dispose of the UICore
            uiCore.Dispose();
        }

        private string GetSortColumnName(SortColumn column)
        {
            // Most names match the enum member, but Favorite maps to "Favorites" and LastModified
            // to "DateModified". A column not listed returns string.Empty.
            var name = string.Empty;

            switch (column)
            {
                case SortColumn.Name:
                    {
                        name = "Name";
                        break;
                    }
                case SortColumn.Foundry:
                    {
                        name = "Foundry";
                        break;
                    }
                case SortColumn.Type:
                    {
                        name = "Type";
                        break;
                    }
                case SortColumn.Activation:
                    {
                        name = "Activation";
                        break;
                    }
                case SortColumn.Favorite:
                    {
                        name = "Favorites";
                        break;
                    }
                case SortColumn.DateAdded:
                    {
                        name = "DateAdded";
                        break;
                    }
                case SortColumn.Classification:
                    {
                        name = "Classification";
                        break;
                    }
                case SortColumn.LastModified:
                    {
                        name = "DateModified";
                        break;
                    }
                case SortColumn.PostscriptName:
                    {
                        name = "PostscriptName";
                        break;
                    }
            }
            return name;
        }

        private void QuickFind(string searchString, string filter, string messageName)
        {
            // Search string and filter are sent unchanged; messageName selects the font or
            // document search.
            var data = new QuickFindRequestDO();
            data.SearchString = searchString;
            data.Filter = filter;
            uiCore.SendMessageToUICore(messageName, JsonConvert.SerializeObject(data));

            // searchString must not be null because its Length is read. An empty string marks
            // quick find inactive, and any non-empty string marks it active.
            ConfigManager.Instance.IsQuickFindActive = (searchString.Length > 0);
            FireFindConfigChangedEvent();
        }

        private void FireFindConfigChangedEvent()
        {
            // The args carry no data of their own in this code; the flags set on ConfigManager
            // beforehand hold the state.
            FindConfigChangedEventArgs args = new FindConfigChangedEventArgs();
            FindConfigChangedEvent.OnEvent(this, args);
        }
        #endregion Constructor/Destructor

        #endregion Methods
    }
}
