/*
 * Turns font pane JSON into object graphs for the UI. The container classes let Json.NET bind what
 * it can and collect the unmatched top-level properties into a private data dictionary through
 * [JsonExtensionData]. An [OnDeserialized] callback then walks that dictionary to build their
 * lists, using the FastDeserialize factories for the items. Font pane JSON stores each font and
 * family object once at the top level of the fonts object, keyed by ID, and the ID lists under
 * headers or families point into it. The change classes carry per-font and per-family updates.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.Serialization;
using Suitcase.Utils;

namespace Suitcase.DataObjects.FontPane
{
    #region FontInfoTrackedDocumentsTab

    /// <summary>
    /// Documents tab: the Documents list is built after deserialization from the trackedDocuments
    /// array kept in data, not bound directly.
    /// </summary>
    public class FontInfoTrackedDocumentsTabDO
    {
        public FontInfoTrackedDocumentsTabDO()
        {
            Documents = new List<FontInfoTrackedDocumentDO>();
        }

        public List<FontInfoTrackedDocumentDO> Documents { get; set; }

        [OnDeserialized]
        void OnDeserialized(StreamingContext context)
        {
            // trackedDocuments lands in data because no member has that name; it must be present,
            // since the dictionary indexer throws KeyNotFoundException when it is missing.
            var document_list = data["trackedDocuments"];
            // Clearing first means the list holds only items from trackedDocuments, whatever was
            // added before.
            Documents.Clear();
            foreach (var item in document_list)
            {
                var info_doc = FontInfoTrackedDocumentDO.FastDeserialize(item);
                Documents.Add(info_doc);
            }
        }

        /// <summary>
        /// Receives every JSON property that no member claims; OnDeserialized reads its lists from
        /// here.
        /// </summary>
        [JsonExtensionData]
        Dictionary<string, JToken> data = new Dictionary<string, JToken>();
    }

    #endregion

    #region UpdateChanges

    /// <summary>
    /// A batch of per-font and per-family updates, built in OnDeserialized from the font_updates
    /// and familyGroup_updates objects, either of which may be absent.
    /// </summary>
    public class DataChangesDO
    {
        public DataChangesDO()
        {
            FontDataChanges = new List<FontDataChangesDO>();
            FamilyDataChanges = new List<FamilyDataChangesDO>();
        }

        public IList<FontDataChangesDO> FontDataChanges { get; set; }
        public IList<FamilyDataChangesDO> FamilyDataChanges { get; set; }

        [OnDeserialized]
        void OnDeserialized(StreamingContext context)
        {
            // TryGetValue leaves a token null when its key is absent, so a missing section just
            // yields an empty list.
            JToken family_group_updates = null;
            JToken font_updates = null;
            data.TryGetValue("familyGroup_updates", out family_group_updates);
            data.TryGetValue("font_updates", out font_updates);
            if (font_updates != null)
            {
                // Each child is a property of font_updates; First takes its value, and the
                // property name is ignored because the ID comes from the inner id field.
                // {"font_updates":{"a":{"id":12}}} adds one change with ID 12.
                foreach (var update in font_updates.Children())
                {
                    var font_update = FontDataChangesDO.FastDeserialize(update.First);
                    FontDataChanges.Add(font_update);
                }
            }
            if (family_group_updates != null)
            {
                foreach (var update in family_group_updates.Children())
                {
                    // For families the property name becomes the ID, since
                    // FamilyDataChangesDO.FastDeserialize sets none:
                    // {"familyGroup_updates":{"f9":{...}}} yields ID "f9".
                    JProperty update_prop = update as JProperty;
                    var family_update = FamilyDataChangesDO.FastDeserialize(update.First);
                    family_update.ID = update_prop.Name;
                    FamilyDataChanges.Add(family_update);
                }
            }
        }

        [JsonExtensionData]
        Dictionary<string, JToken> data = new Dictionary<string, JToken>();
    }

    /// <summary>
    /// A per-font state change: permissions, a tooltip, and activation and favorite icons resolved
    /// from their names.
    /// </summary>
    public class FontDataChangesDO
    {
        public static FontDataChangesDO FastDeserialize(JToken json)
        {
            var item = new FontDataChangesDO
            {
                ID = json.ToInt("id"),
                CanActivate = json.ToBool("canActivate"),
                CanDeactivate = json.ToBool("canDeactivate"),
                CanReveal = json.ToBool("canRevealInFileSystem"),
                CanPreview = json.ToBool("canPreview"),
                Tooltip = json.ToObject<string>("tooltip"),
                ActivationIconName = json.ToObject<string>("activationIcon")
            };
            // The icon lookup needs ActivationIconName, so it runs after the initializer assigns
            // the name; the favorite fields follow the same name-then-icon order.
            item.ActivationIcon = IconUtils.GetActivationIcon(item.ActivationIconName);
            item.IsFavorite = json.ToBool("isFavorite");
            item.FavoriteIconName = json.ToObject<string>("favoriteIcon");
            item.FavoriteIcon = IconUtils.GetFavoritesIcon(item.FavoriteIconName);
            return item;
        }

        public int ID { get; set; }
        public Image ActivationIcon { get; set; }
        public string ActivationIconName { get; set; }
        public bool CanActivate { get; set; }
        public bool CanDeactivate { get; set; }
        public bool CanPreview { get; set; }
        public bool CanReveal { get; set; }
        public string FavoriteIconName { get; set; }
        public Image FavoriteIcon { get; private set; }
        public bool IsFavorite { get; set; }
        public string Tooltip { get; set; }

        /// <summary>
        /// The hash depends only on ID, through its decimal string: ID 42 hashes like the string
        /// "42".
        /// </summary>
        public override int GetHashCode()
        {
            return ID.ToString().GetHashCode();
        }
    }

    /// <summary>
    /// A per-family state change keyed by a string ID, which DataChangesDO assigns after
    /// FastDeserialize returns.
    /// </summary>
    public class FamilyDataChangesDO
    {
        /// <summary>
        /// ActivationMode.Inactive is passed as the fallback for activationModeForToggle.
        /// </summary>
        public static FamilyDataChangesDO FastDeserialize(JToken json)
        {
            return new FamilyDataChangesDO
            {
                Tooltip = json.ToObject<string>("tooltip"),
                ActivationIconName = json.ToObject<string>("activationIcon"),
                ActivationModeForToggle = json.ToEnum<ActivationMode>("activationModeForToggle", ActivationMode.Inactive),
                FavoriteIconName = json.ToObject<string>("favoriteIcon"),
                FavoritesToggle = json.ToBool("favoritesToggle")
            };
        }

        public string ID { get; set; }
        public string Tooltip { get; set; }
        public string ActivationIconName { get; set; }
        public ActivationMode ActivationModeForToggle { get; set; }
        public bool IsFavorite { get; set; }
        public string FavoriteIconName { get; set; }
        public Image FavoriteIcon { get; private set; }
        public bool FavoritesToggle { get; private set; }

        public override int GetHashCode()
        {
            // ID must be assigned before hashing, because a null ID throws here.
            return ID.GetHashCode();
        }
    }

    #endregion

    #region TrackedDocumentsPane

    /// <summary>
    /// The tracked documents pane comes in two shapes: a flat trackedDocuments list, which is
    /// unsorted, or documents grouped under sort headers, which is sorted. The JSON's layout
    /// decides which shape applies.
    /// </summary>
    public class TrackedDocumentsPaneDO
    {
        public TrackedDocumentsPaneDO()
        {
            Documents = new List<TrackedDocumentDO>();
            SortHeaders = new List<TrackedDocumentSortHeaderDO>();
        }

        public List<TrackedDocumentDO> Documents { get; set; }
        public bool IsSorted { get; set; }
        [JsonProperty("isSortAscending")]
        public bool IsAscending { get; set; }
        [JsonProperty("documentSortColumn")]
        public string SortColumnName { get; set; }
        [JsonProperty("sortHeaders")]
        public List<string> SortHeaderKeys { get; set; }
        public List<TrackedDocumentSortHeaderDO> SortHeaders { get; set; }

        /// <summary>
        /// DateModified maps to LastModified, and a null or unlisted name falls back to Name.
        /// </summary>
        public SortColumn SortColumn
        {
            get
            {
                SortColumn sortColumn;
                switch (SortColumnName)
                {
                    case "Name":
                        sortColumn = SortColumn.Name;
                        break;
                    case "Type":
                        sortColumn = SortColumn.Type;
                        break;
                    case "DateModified":
                        sortColumn = SortColumn.LastModified;
                        break;
                    default:
                        sortColumn = SortColumn.Name;
                        break;
                }
                return sortColumn;
            }
        }

        /// <summary>
        /// Appends without clearing, so it relies on Reset having run first.
        /// </summary>
        void DeserializeDocuments(JToken documentsRoot)
        {
            foreach (var item in documentsRoot)
            {
                var info_doc = TrackedDocumentDO.FastDeserialize(item);
                Documents.Add(info_doc);
            }
        }

        /// <summary>
        /// Empties every derived field so OnDeserialized starts from nothing, whatever binding or
        /// an earlier run left behind.
        /// </summary>
        void Reset()
        {
            IsSorted = false;
            Documents.Clear();
            SortHeaders.Clear();
        }

        [OnDeserialized]
        void OnDeserialized(StreamingContext context)
        {
            Reset();
            JToken trackedDocumentsRoot = null;
            // IsSorted is derived, not read: a missing trackedDocuments means sorted, overwriting
            // any bound value. {"trackedDocuments":[...]} gives unsorted, while
            // {"sortHeaders":["h1"],"h1":{...}} gives sorted.
            IsSorted = !data.TryGetValue("trackedDocuments", out trackedDocumentsRoot);
            if (!IsSorted)
            {
                DeserializeDocuments(trackedDocumentsRoot);
            }
            else
            {
                //create each sort header object for quick access later in UI
                foreach (var header in SortHeaderKeys)
                {
                    JToken sortHeaderJson;
                    // A key with no matching property is skipped, and the found headers keep the
                    // order of the keys.
                    if (data.TryGetValue(header, out sortHeaderJson))
                    {
                        var sortHeader = TrackedDocumentSortHeaderDO.FastDeserialize(sortHeaderJson);
                        SortHeaders.Add(sortHeader);
                    }
                }
            }
        }

        /// <summary>
        /// Holds trackedDocuments or each header's object, keyed by the names listed in
        /// sortHeaders.
        /// </summary>
        [JsonExtensionData]
        Dictionary<string, JToken> data = new Dictionary<string, JToken>();
    }

    /// <summary>
    /// One sort group: a display name and the documents under it.
    /// </summary>
    public class TrackedDocumentSortHeaderDO
    {
        public TrackedDocumentSortHeaderDO()
        {
            Documents = new List<TrackedDocumentDO>();
        }

        public static TrackedDocumentSortHeaderDO FastDeserialize(JToken root)
        {
            var item = new TrackedDocumentSortHeaderDO();
            // The header object must carry trackedDocuments; a missing key gives a null token, and
            // the loop below then throws.
            var documentsRoot = root[@"trackedDocuments"];
            item.DisplayName = root.ToObject<string>("sortHeaderName");
            foreach(var trackedDocumentJson in documentsRoot)
            {
                var doc = TrackedDocumentDO.FastDeserialize(trackedDocumentJson);
                item.Documents.Add(doc);
            }
            return item;
        }

        public string DisplayName { get; set; }
        public List<TrackedDocumentDO> Documents { get; set; }
    }

    #endregion

    #region FontPane

    /// <summary>
    /// The font pane's contents. All public state is [JsonIgnore] and is filled in OnDeserialized
    /// from the fonts object in data, using one of three layouts.
    /// </summary>
    public class FontPaneDO
    {
        public FontPaneDO()
        {
            Fonts = new List<FontDO>();
            FontFamilies = new List<FamilyDO>();
            SortHeaders = new List<SortHeaderDO>();
        }

        /// <summary>
        /// Favorites maps to Favorite, and a null or unlisted name falls back to Name, so this
        /// never returns Unknown or LastModified.
        /// </summary>
        public SortColumn GetSortColumn()
        {
            SortColumn sortColumn;
            switch (FontSortColumn)
            {
                case "Name":
                    sortColumn = SortColumn.Name;
                    break;
                case "Foundry":
                    sortColumn = SortColumn.Foundry;
                    break;
                case "Type":
                    sortColumn = SortColumn.Type;
                    break;
                case "Activation":
                    sortColumn = SortColumn.Activation;
                    break;
                case "Favorites":
                    sortColumn = SortColumn.Favorite;
                    break;
                case "DateAdded":
                    sortColumn = SortColumn.DateAdded;
                    break;
                case "Classification":
                    sortColumn = SortColumn.Classification;
                    break;
                case "PostscriptName":
                    sortColumn = SortColumn.PostscriptName;
                    break;
                default:
                    sortColumn = SortColumn.Name;
                    break;
            }
            return sortColumn;
        }

        /// <summary>
        /// Sorted layout: sortHeaders lists header keys, and each header object sits at the top
        /// level of root. Every font also goes into the flat Fonts list, and in family view every
        /// family goes into FontFamilies.
        /// </summary>
        void DeserializeSortedView(JToken root)
        {
            var headers = root["sortHeaders"].ToObject<List<string>>();
            // familyExpansionKeys goes into a set so each expansion check is one lookup; the key
            // must exist even when its list is empty.
            var expansionKeys = new HashSet<string>(root["familyExpansionKeys"].Values<string>());
            foreach (var header in headers)
            {
                // The header object carries no ID of its own, so the key it was found under is
                // assigned.
                var header_item = root[header].ToObject<SortHeaderDO>();
                header_item.ID = header;

                if (IsFamilyView)
                {
                    //need to know whether families are expanded or not
                    var family_ids = root[header]["familyGroups"].ToObject<List<string>>();
                    foreach (var family_id in family_ids)
                    {
                        // Family objects are looked up at the top level of root, not inside the
                        // header. Header A with familyGroups ["fam7"] reads root["fam7"], whose
                        // fonts [101, 102] lead to root["101"] and root["102"].
                        var root_item = root[family_id];
                        var family = FamilyDO.FastDeserialize(root_item);
                        // Face IDs are read as integers and turned back into strings to index
                        // root, so they must be numeric.
                        var face_ids = root_item["fonts"].ToObject<List<int>>();
                        family.ID = family_id;
                        // A family is expanded exactly when its ExpansionKey appears in
                        // familyExpansionKeys.
                        family.IsExpanded = expansionKeys.Contains(family.ExpansionKey);
                        foreach (var id in face_ids)
                        {
                            var font = FontDO.FastDeserialize(root[id.ToString()]);
                            family.Fonts.Add(font);
                            Fonts.Add(font);
                        }
                        FontFamilies.Add(family);
                        header_item.FamilyGroups.Add(family);
                    }
                }
                else //Header view
                {
                    // In face view the header lists font IDs as strings, which key into root
                    // unchanged.
                    var face_ids = root[header]["fonts"].ToObject<List<string>>();
                    foreach (var id in face_ids)
                    {
                        var font = FontDO.FastDeserialize(root[id]);
                        header_item.Fonts.Add(font);
                        Fonts.Add(font);
                    }
                }
                SortHeaders.Add(header_item);
            }
        }
        /// <summary>
        /// Unsorted family layout: the same family and font lookups as the sorted case, but the
        /// family list comes from the top-level familyGroups and no headers are built.
        /// </summary>
        void DeserializeFamilyView(JToken root)
        {
            var family_ids = root["familyGroups"].ToObject<List<string>>();
            var expansionKeys = new HashSet<string>(root["familyExpansionKeys"].Values<string>());
            foreach (var family_id in family_ids)
            {
                var root_item = root[family_id];
                var family = FamilyDO.FastDeserialize(root_item);
                var face_ids = root_item["fonts"].ToObject<List<int>>();
                family.ID = family_id;
                family.IsExpanded = expansionKeys.Contains(family.ExpansionKey);
                foreach (var id in face_ids)
                {
                    var font = FontDO.FastDeserialize(root[id.ToString()]);
                    family.Fonts.Add(font);
                    Fonts.Add(font);
                }
                FontFamilies.Add(family);
            }
        }

        /// <summary>
        /// Unsorted face layout: ids lists the string keys of font objects at the top level of
        /// root, and FontFamilies and SortHeaders stay empty.
        /// </summary>
        void DeserializeUnsortedFaceView(JToken root)
        {
            var ids = root["ids"].ToObject<List<string>>();
            foreach(var id in ids)
            {
                var font = FontDO.FastDeserialize(root[id]);
                Fonts.Add(font);
            }
        }

        [OnDeserialized]
        void OnDeserialized(StreamingContext context)
        {
            // fonts must be present in data, or the indexer throws.
            var root = data["fonts"];
            // Clearing makes a second deserialization into the same instance replace the lists
            // instead of appending to them.
            Fonts.Clear();
            FontFamilies.Clear();
            SortHeaders.Clear();
            // An empty fonts object leaves every flag false, every list empty and
            // ListViewSelection null.
            if (root.HasValues)
            {
                // When fonts has values, each of these keys must be present; a missing one gives a
                // null token, and the call on it throws.
                IsFamilyView = root["isFamilyView"].ToObject<bool>();
                IsSorted = root["isSorted"].ToObject<bool>();
                IsSortAscending = root["isSortAscending"].ToObject<bool>();
                FontSortColumn = root["fontSortColumn"].ToObject<string>();
                ShowIncompatibleFonts = root["showIncompatibleFonts"].ToObject<bool>();
                // Both queries go through Json.NET's full conversion, unlike fonts and families,
                // which use FastDeserialize.
                SelectedSmartSearch = root["smartSearchQuery"].ToObject<AdvancedFindQueryDO>();
                AdvancedFindQuery = root["findQuery"].ToObject<AdvancedFindQueryDO>();
                ShowingFind = root["showingFindQuery"].ToObject<bool>();
                IsListView = root["isListView"].ToObject<bool>();
                // ListViewSelection is read only in list view and stays null otherwise, so readers
                // must check it.
                if(IsListView)
                {
                    ListViewSelection = root["listViewSelectionIDs"].ToObject<List<string>>();
                }

                // Sorting takes precedence: the sorted path handles both family view and face view
                // itself.
                if (IsSorted)
                {
                    DeserializeSortedView(root);
                }
                else
                {
                    if (IsFamilyView)
                    {
                        DeserializeFamilyView(root);
                    }
                    else
                    {
                        DeserializeUnsortedFaceView(root);
                    }
                }
            }
        }

        [JsonIgnore]
        public bool IsFamilyView { get; private set; }
        [JsonIgnore]
        public bool IsSorted { get; private set; }
        [JsonIgnore]
        public bool IsSortAscending { get; private set; }
        [JsonIgnore]
        public string FontSortColumn { get; set; }
        [JsonIgnore]
        public bool ShowIncompatibleFonts { get; private set; }
        [JsonIgnore]
        public IList<FontDO> Fonts { get; private set; }
        [JsonIgnore]
        public IList<FamilyDO> FontFamilies { get; private set; }
        [JsonIgnore]
        public IList<SortHeaderDO> SortHeaders { get; private set; }
        [JsonIgnore]
        public IList<string> ListViewSelection { get; private set; }
        [JsonIgnore]
        public bool IsListView { get; private set; }
        [JsonIgnore]
        public AdvancedFindQueryDO SelectedSmartSearch
        {
            get;set;
        }
        [JsonIgnore]
        public AdvancedFindQueryDO AdvancedFindQuery { get; private set; }
        [JsonIgnore]
        public bool ShowingFind { get; private set; }

        [JsonExtensionData]
        Dictionary<string, JToken> data = new Dictionary<string, JToken>();
    }

    #endregion

}
