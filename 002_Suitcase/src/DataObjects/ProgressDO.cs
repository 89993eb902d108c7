/*
 * Wraps a status item read from "statusItem" and exposes display-ready values derived from it.
 * Every computed property reads through _progressDO, so they can be used only after the item has
 * been deserialized or assigned. ProgressItem holds the raw key, message, percent and
 * indeterminate flag.
 */
using Newtonsoft.Json;

namespace Suitcase.DataObjects
{
    public class ProgressDO
    {
        public ProgressDO()
        {
        }

        /// <summary>
        /// True for any status key except the empty string.
        /// </summary>
        public bool ShowProgress
        {
            get { return _progressDO.ProgressType != ""; }
        }

        /// <summary>
        /// True when the status message has at least one character.
        /// </summary>
        public bool ShowDetails
        {
            get { return (_progressDO.Message.Length > 0); }
        }

        //Map back to requested display string
        public string Title
        {
            get
            {
                string displayText = string.Empty;

                // Translates known status keys into localized titles, and an unrecognised key
                // gives an empty string. For example, "status_add_fonts" gives the adding-fonts
                // title.
                switch (_progressDO.ProgressType)
                {
                    case "status_add_fonts":
                        displayText = SuitcaseResources.ProgressTitle_AddingFonts;
                        break;
                    case "status_replication_fontserver":
                        displayText = SuitcaseResources.ProgressTitle_SyncFonts;
                        break;
                    case "status_collect_fonts":
                        displayText = SuitcaseResources.ProgressTitle_CollectingFonts;
                        break;
                    case "status_replication_googlefonts":
                        displayText = SuitcaseResources.ProgressTitle_SyncGoogleFonts;
                        break;
                    case "status_offline":
                        displayText = SuitcaseResources.ProgressTitle_Offline;
                        break;
                    case "status_remove_fonts":
                        displayText = SuitcaseResources.ProgressTitle_RemovingFonts;
                        break;
                    case "status_move_fonts_to_vault":
                        displayText = SuitcaseResources.ProgressTitle_MoveFontsToVault;
                        break;
                    case "status_bulk_add_documents":
                        displayText = SuitcaseResources.ProgressTitle_BulkAddDocuments;
                        break;
                }

                return displayText;
            }
        }

        public string ProgressDetails
        {
            get { return _progressDO.Message; }
        }

        /// <summary>
        /// Passes the item's percent through unchanged; no clamping to 0–100 happens here.
        /// </summary>
        public int PercentComplete
        {
            get { return _progressDO.PercentCompleted; }
        }

        [JsonProperty("statusItem")]
        public ProgressItem _progressDO
        {
            get; set;
        }
    }

    /// <summary>
    /// Mirrors the JSON status item: Title switches on ProgressType, and the other getters read
    /// Message and PercentCompleted.
    /// </summary>
    public class ProgressItem
    {
        [JsonProperty("statusKey")]
        public string ProgressType { get; set; }

        [JsonProperty("indeterminate")]
        public bool Indeterminate { get; set; }

        [JsonProperty("statusMessage")]
        public string Message { get; set; }

        [JsonProperty("percent")]
        public int PercentCompleted { get; set; }
    }
}
