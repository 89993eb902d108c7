/*
 * Turns raw strings from a progress dialog message into localized text for display. WindowTitle,
 * MessageTitle and MessageDetails each compare the stored JSON string against a fixed set of keys
 * and return the matching resource string. When nothing matches, they fall back to the application
 * name or to an empty string. The numeric fields pass straight through for a progress bar, and
 * ErrorCode reinterprets the raw error integer as AgentError.
 */
using Newtonsoft.Json;
using Suitcase.UICoreInterface;

namespace Suitcase.DataObjects
{
    public class ProgressDialogDO
    {
        public ProgressDialogDO()
        {
        }

        /// <summary>
        /// Starts from the application name and swaps in the archive or restore window title only
        /// on an exact key match. Any other value, null included, keeps the application name.
        /// </summary>
        public string WindowTitle
        {
            get
            {
                string displayText = SuitcaseResources.ApplicationName;

                if (_windowTitle == "GVaultArchiver_WindowTitle")
                {
                    displayText = SuitcaseResources.Progress_ArchiveWindowTitle;
                }
                else if (_windowTitle == "VaultRestoreWindowTitle")
                {
                    displayText = SuitcaseResources.VaultRestoreWindowTitle; ;
                }
                return displayText;
            }
        }

        public string MessageTitle
        {
            get
            {
                string displayText = string.Empty;

                // Unknown titles give an empty string. One case matches the literal English text
                // "Upgrading Database" rather than a key, so that text must arrive unchanged.
                switch(_title)
                {
                    case "GVaultArchiver_ProgressTitle":
                        displayText = SuitcaseResources.ArchiveVaultDialogMessage;
                        break;
                    case "Upgrading Database":
                        displayText = SuitcaseResources.UpgradeDatabase;
                        break;
                    case "VaultRestoreProgressTitle":
                        displayText = SuitcaseResources.VaultRestoreProgressTitle;
                        break;
                }

                return displayText;

            }
        }

        public string MessageDetails
        {
            get
            {
                string displayText = string.Empty;

                // Maps each archiver step key, plus one literal English sentence used for the
                // database upgrade, to its resource; anything else gives an empty string.
                switch(_message)
                {
                    case "Please wait while this operation completes.": //UpgradeDatabase
                        displayText = SuitcaseResources.UpgradeDatabaseMessage;
                        break;
                    case "GVaultArchiver_ShuttingDownCore":
                        displayText = SuitcaseResources.ShuttingDownCore;
                        break;
                    case "GVaultArchiver_CreatingTempDir":
                        displayText = SuitcaseResources.PreparingArchive;
                        break;
                    case "GVaultArchiver_CopyingVault":
                        displayText = SuitcaseResources.CopyingVault;
                        break;
                    case "GVaultArchiver_CollectingInPlace":
                        displayText = SuitcaseResources.CollectingInPlace;
                        break;
                    case "GVaultArchiver_Compressing":
                        displayText = SuitcaseResources.CompressingArchive;
                        break;
                    case "GVaultArchiver_RemovingTempDir":
                        displayText = SuitcaseResources.CleaningUp;
                        break;
                    case "GVaultArchiver_CreatingNewVault":
                        displayText = SuitcaseResources.CreatingNewVault;
                        break;
                    case "GVaultArchiver_DecompressingArchive":
                        displayText = SuitcaseResources.DecompressingArchive;
                        break;
                    case "GVaultArchiver_UpdatingInPlaceFonts":
                        displayText = SuitcaseResources.UpdatingInPlaceFonts;
                        break;
                    case "GVaultArchiver_ChangingVaultPath":
                        displayText = SuitcaseResources.ChangingVaultPath;
                        break;
                    case "GVaultArchiver_RemovingArchive":
                        displayText = SuitcaseResources.RemovingArchive;
                        break;

                }

                return displayText;
            }
        }

        /// <summary>
        /// Casts the raw integer without checking it, so a number outside the AgentError members
        /// still yields a value of that enum type.
        /// </summary>
        public AgentError ErrorCode
        {
            get { return (AgentError)_errorCode; }
        }

        //Progress Display
        [JsonProperty("indeterminate")]
        public bool Indeterminate { get; set; }

        /// <summary>
        /// Bounds and current position for the progress bar; no relation between min, max and value
        /// is enforced here.
        /// </summary>
        [JsonProperty("minValue")]
        public int ProgressMinValue { get; set; }

        [JsonProperty("maxValue")]
        public int ProgressMaxValue { get; set; }

        [JsonProperty("value")]
        public int ProgressValue { get; set; }

        /// <summary>
        /// Raw strings used as lookup keys by the getters above. Their setters are public so
        /// Newtonsoft.Json can fill them.
        /// </summary>
        [JsonProperty("windowTitle")]
        public string _windowTitle { get; set; }

        [JsonProperty("title")]
        public string _title { get; set; }

        [JsonProperty("message")]
        public string _message { get; set; }

        [JsonProperty("error")]
        public int _errorCode { get; set; }
    }
}
