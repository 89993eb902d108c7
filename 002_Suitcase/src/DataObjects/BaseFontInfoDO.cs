/*
 * Holds the descriptive fields shared by font records. They are filled either by Newtonsoft.Json
 * attribute mapping or by FastDeserializeBase, which reads each key from a JToken by hand. Both
 * paths turn the raw "activationIcon" string into an Image through IconUtils. Until then, the
 * constructor supplies the off icon.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Suitcase.Utils;

namespace Suitcase.DataObjects
{
    public class BaseFontInfoDO
    {
        /// <summary>
        /// Reads each known key from json into fontInfo and keeps json itself in JsonInfo; the
        /// activation mode is not read here. A missing or unparseable "dateAdded" leaves DateAdded
        /// unchanged, so a newly built object keeps DateTime.MinValue.
        /// </summary>
        public static void FastDeserializeBase<T>(JToken json, ref T fontInfo) where T : BaseFontInfoDO
        {
            DateTime parsedDateAdded = DateTime.MinValue;
            fontInfo.JsonInfo = json;

            fontInfo._activationIcon = JTokenUtils.ToObject<string>(json, "activationIcon");
            fontInfo.ActivationIcon = IconUtils.GetActivationIcon(fontInfo._activationIcon);
            fontInfo.Classification = JTokenUtils.ToObject<string>(json, "classification");

            if (DateTime.TryParse(JTokenUtils.ToObject<string>(json, "dateAdded"), out parsedDateAdded))
            {
                fontInfo.DateAdded = parsedDateAdded;
            }

            fontInfo.FontSense = JTokenUtils.ToObject<string>(json, "fontSense");
            fontInfo.FontTypeShortName = JTokenUtils.ToObject<string>(json, "fontTypeName");
            fontInfo.Foundry = JTokenUtils.ToObject<string>(json, "foundry");
            fontInfo.DisplayName = JTokenUtils.ToObject<string>(json, "displayName");
            fontInfo.Path = JTokenUtils.ToObject<string>(json, "path");
            fontInfo.PostscriptName = JTokenUtils.ToObject<string>(json, "postScriptName");
            fontInfo.Tooltip = JTokenUtils.ToObject<string>(json, "tooltip");
            fontInfo.Version = JTokenUtils.ToObject<string>(json, "version");
        }

        /// <summary>
        /// Runs after Newtonsoft.Json has populated the object, so the raw icon string set through
        /// _activationIcon is available to pick the image.
        /// </summary>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            ActivationIcon = IconUtils.GetActivationIcon(_activationIcon);
        }

        public BaseFontInfoDO()
        {
            this.ActivationIcon = SuitcaseResources.ActivationIcon_Off;
        }
        public string DisplayName { get; set; }

        [JsonProperty("classification")]
        public string Classification { get; set; }

        [JsonProperty("postScriptName")]
        public string PostscriptName { get; set; }

        [JsonProperty("fontTypeName")]
        public string FontTypeShortName { get; set; }

        [JsonProperty("foundry")]
        public string Foundry { get; set; }

        [JsonProperty("path")]
        public string Path { get; set; }

        [JsonProperty("version")]
        public string Version { get; set; }

        [JsonProperty("dateAdded")]
        public DateTime DateAdded { get; set; }

        #region Activation 
        /// <summary>
        /// Backing field for Activation, which reads and writes it with no other logic.
        /// </summary>
        private ActivationMode activationMode;

        [JsonProperty("activationMode")]
        public ActivationMode Activation
        {
            get
            {
                return activationMode;
            }
            set
            {
                activationMode = value;
            }
        }

        public Image ActivationIcon { get; set; }

        /// <summary>
        /// Raw icon name from the JSON. The getter is private, so it is read only inside this class
        /// to resolve ActivationIcon.
        /// </summary>
        [JsonProperty("activationIcon")]
        public string _activationIcon { private get; set; }
        #endregion

        [JsonProperty("tooltip")]
        public string Tooltip { get; set; }

        [JsonProperty("fontSense")]
        public string FontSense { get; set; }

        /// <summary>
        /// Source token stored by FastDeserializeBase.
        /// </summary>
        public JToken JsonInfo { get; set; }
    }
}
